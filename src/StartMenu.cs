/*
 * Drives the start menu. Start waits one second, finds the panels and option controls by name,
 * then loads or initializes the saved globals. It also applies the stored sound, music and
 * language, makes sure a Music object exists, and hides every panel and tank. Play starts a tank
 * choice tracked by stage: stage 1 records player one's tank as IDs 0–2, stage 2 records player
 * two's shifted to 3–5, and then the location buttons appear. A location button loads its scene
 * after Global saves. Back returns to stage 0 and clears both choices, and the sliders and
 * dropdown write the PlayerPrefs keys that InGameMenu also reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartMenu : MonoBehaviour
{
    /// <summary>
    /// These are looked up by exact name in Start. GameObject.Find returns only active objects, so
    /// each panel must be active when Start runs, and Start then hides it itself.
    /// </summary>
    GameObject options_prefab;
    GameObject developer_prefab;
    GameObject loading_prefab;
    GameObject location_buttons;
    GameObject tank_buttons;

    /// <summary>
    /// Tank previews: indices 0–2 are the choices shown to player one and 3–5 those shown to player
    /// two. Button_Play and Button_Tank index them directly, so at least six entries are required.
    /// </summary>
    public GameObject[] tanks_AR;
    public GameObject[] cameras_AR;

    Slider sound_slider;
    Text soundHandleText;
    Slider music_slider;
    Text musicHandleText;
    Dropdown languageDropdown;

    AudioSource buttonsSound;
    AudioSource music_sound;

    /// <summary>
    /// The tints switch to RED while player one picks and to BLUE while player two picks, which
    /// shows whose turn it is.
    /// </summary>
    public Image[] tank_button_images_AR;
    public Color tank_button_color_RED;
    public Color tank_button_color_BLUE;

    /// <summary>
    /// 0 is the main menu, 1 means player one is choosing and 2 means player two is choosing;
    /// Button_Tank branches on this value.
    /// </summary>
    int stage;
    int first_load_level = 1;

    /// <summary>
    /// Start runs as a coroutine: WaitForSeconds counts scaled time, so the wait relies on
    /// timeScale being nonzero on arrival. The scene loaders in InGameMenu and NextLevel_click set
    /// it to 1 before loading.
    /// </summary>
    IEnumerator Start()
    {
        // 1 sec. delay
        yield return new WaitForSeconds(1f);

        // Menu
        options_prefab = GameObject.Find("Options_prefabs");
        developer_prefab = GameObject.Find("Developer_prefab");
        loading_prefab = GameObject.Find("Loading_prefab");
        location_buttons = GameObject.Find("Location_buttons");
        tank_buttons = GameObject.Find("Tank_buttons");

        // Sound
        sound_slider = GameObject.Find("sound_slider").GetComponent<Slider>();
        soundHandleText = GameObject.Find("soundHandleText").GetComponent<Text>();
        music_slider = GameObject.Find("music_slider").GetComponent<Slider>();
        musicHandleText = GameObject.Find("musicHandleText").GetComponent<Text>();
        languageDropdown = GameObject.Find("language_dropdown").GetComponent<Dropdown>();

        // SAVE
        if (PlayerPrefs.HasKey("game_was_started"))
        {
            // A stored value of 1 means saved data exists, so Global.Load runs; a missing key or
            // any other value leads to Global.FirstLoad.
            if (PlayerPrefs.GetInt("game_was_started") == 1)
            {
                Global.Load();
            }
            else
            {
                Global.FirstLoad();
            }
        }
        else
        {
            Global.FirstLoad();
        }

        // SET SOUND VALUE
        sound_slider.value = PlayerPrefs.GetFloat("sound");
        AudioListener.volume = PlayerPrefs.GetFloat("sound");
        float soundValue = PlayerPrefs.GetFloat("sound") * 100f;
        // The slider's 0–1 value is shown as a whole percent: 0.756 becomes 75.6, and the int cast
        // truncates it to 75.
        soundHandleText.text = string.Empty + (int)soundValue;

        // Time scale
        Time.timeScale = 1f;

        // GET LANGUAGE VALUE (+UpdateTexts)
        languageDropdown.value = PlayerPrefs.GetInt("Language");
        // SelectLanguage also refreshes every registered label, so the texts match the stored
        // language as soon as the menu appears.
        Translator.SelectLanguage(PlayerPrefs.GetInt("Language"));

        // MUSIC
        if (!GameObject.FindWithTag("Music"))
        {
            // A Music object is created from the Resources prefab MUSIC only when none is tagged
            // Music, so any existing music object is reused.
            Instantiate(Resources.Load<GameObject>("MUSIC"));
        }
        // The check runs again because the result of Instantiate is not kept; the new object is
        // found by tag, so the MUSIC prefab must carry the Music tag.
        if (GameObject.FindWithTag("Music"))
        {
            music_sound = GameObject.FindWithTag("Music").GetComponent<AudioSource>();
            music_sound.volume = PlayerPrefs.GetFloat("music");
        }

        // SET MUSIC VALUE
        music_slider.value = PlayerPrefs.GetFloat("music");
        float musicValue = PlayerPrefs.GetFloat("music") * 100f;
        musicHandleText.text = string.Empty + (int)musicValue;

        // buttonsSound is assigned late in Start, so the Escape check in Update passes only after
        // the lookups and settings above are done.
        buttonsSound = GetComponent<AudioSource>();

        // SetActive
        options_prefab.SetActive(false);
        developer_prefab.SetActive(false);
        loading_prefab.SetActive(false);
        location_buttons.SetActive(false);
        tank_buttons.SetActive(false);
        // Everything starts hidden at stage 0; Button_Play later shows player one's three tanks.
        stage = 0;
        foreach (GameObject item in tanks_AR)
        {
            item.SetActive(false);
        }
    }

    void Update()
    {
        // The menu's fields are set only after Start's one-second delay.
        if (Input.GetKeyDown(KeyCode.Escape) && buttonsSound)
        {
            Button_Back();
        }
    }
    public void Button_Play()
    {
        buttonsSound.Play();

        // Menu
        options_prefab.SetActive(false);
        developer_prefab.SetActive(false);
        tank_buttons.SetActive(true);
        stage = 1;

        // Tanks and cameras SetActive
        tanks_AR[0].SetActive(true);
        // Only player one's previews, indices 0–2, are shown at this step.
        tanks_AR[1].SetActive(true);
        tanks_AR[2].SetActive(true);
        foreach (GameObject item in cameras_AR)
        {
            item.SetActive(true);
        }
        // All tank buttons are tinted RED for player one's turn.
        foreach (Image item in tank_button_images_AR)
        {
            item.color = tank_button_color_RED;
        }

        // Saves the keys the sliders and dropdown wrote through PlayerPrefs.SetFloat and SetInt.
        PlayerPrefs.Save();
    }
    public void Button_Options()
    {
        buttonsSound.Play();

        // Menu
        options_prefab.SetActive(true);
        developer_prefab.SetActive(false);
    }
    public void Button_Developer()
    {
        buttonsSound.Play();

        // Menu
        developer_prefab.SetActive(true);
        options_prefab.SetActive(false);
    }
    public void Button_Exit()
    {
        buttonsSound.Play();

        // SAVE
        PlayerPrefs.Save();

        // Quit
        Application.Quit();
    }
    // DIFFICULTY SLIDER
    public void Difficulty_slider(float difficulty_value)
    {
        // Save
        PlayerPrefs.SetInt("difficulty", (int)difficulty_value);

        // Logs the stored difficulty; the int cast above truncates, so a slider value of 2.7 is
        // saved as 2.
        print("ПП сложности = " + PlayerPrefs.GetInt("difficulty"));
    }
    // ----- TANK -----
    public void Button_Tank(int tank_ID)
    {
        // At stage 1 the button index is stored unchanged as player one's tank, every preview is
        // hidden, and player two's set 3–5 is shown.
        if (stage == 1)
        {
            // Player 1
            foreach (Image item in tank_button_images_AR)
            {
                item.color = tank_button_color_BLUE;
            }
            Global.player_1_tank_ID = tank_ID;

            // SetActive
            foreach (GameObject item in tanks_AR) // все танки SetActive false!
            {
                item.SetActive(false);
            }
            tanks_AR[3].SetActive(true);
            tanks_AR[4].SetActive(true);
            tanks_AR[5].SetActive(true);

            stage = 2;
        }
        else if (stage == 2)
        {
            // Player 2
            foreach (Image item in tank_button_images_AR)
            {
                item.color = tank_button_color_RED;
            }
            // The same three buttons serve both players, so adding 3 maps button 1 to tank ID 4,
            // matching tanks_AR[4].
            Global.player_2_tank_ID = tank_ID + 3;

            // SetActive
            foreach (GameObject item in tanks_AR) // все танки SetActive false!
            {
                item.SetActive(false);
            }
            // After both picks the tank row and cameras hide and the location row appears; stage
            // stays at 2 until Button_Back resets it.
            location_buttons.SetActive(true);
            tank_buttons.SetActive(false);
            foreach (GameObject item in cameras_AR) // camera SetActive false!
            {
                item.SetActive(false);
            }
        }

        buttonsSound.Play();
    }
    // ------ LOCATION ------
    public void Button_Location(int scene_ID)
    {
        buttonsSound.Play();

        // SAVE
        Global.Save(); // for LocationSelection values
        Global.Load(); // for next level

        // LOAD
        loading_prefab.SetActive(true);
        // scene_ID is a build index taken from the button's event argument.
        SceneManager.LoadScene(scene_ID);
    }
    // BACK
    public void Button_Back()
    {
        // Escape is also routed here, so pressing it on any panel returns to the main menu and
        // drops both tank choices.
        buttonsSound.Play();

        // Menu
        options_prefab.SetActive(false);
        developer_prefab.SetActive(false);
        location_buttons.SetActive(false);
        tank_buttons.SetActive(false);
        stage = 0;

        // Player values
        Global.player_1_tank_ID = 0;
        Global.player_2_tank_ID = 0;

        // SetActive
        foreach (GameObject item in tanks_AR) // все танки SetActive false!
        {
            item.SetActive(false);
        }
        foreach (GameObject item in cameras_AR) // камеры SetActive false!
        {
            item.SetActive(false);
        }

        PlayerPrefs.Save();
    }
    // SLIDER VALUES
    public void Sound_slider(float sound_volume)
    {
        // Save
        PlayerPrefs.SetFloat("sound", sound_volume);

        // SET
        AudioListener.volume = sound_volume;

        // There are (float) values from sliders!
        float soundValue = sound_volume * 100f;
        // For example, 0.5 shows 50, and 0.999 shows 99 because the cast truncates.
        soundHandleText.text = string.Empty + (int)soundValue;
    }
    public void Music_slider(float music_volume)
    {
        // Save
        PlayerPrefs.SetFloat("music", music_volume);

        // SET
        music_sound.volume = music_volume;

        // There are (float) values from sliders!
        float musicValue = music_volume * 100f;
        musicHandleText.text = string.Empty + (int)musicValue;
    }
    /// <summary>
    /// The dropdown index is stored as Language and used directly as the table row, so the
    /// dropdown's option order must match the row order in Translator.
    /// </summary>
    public void LanguageChange(int languageID)
    {
        // Save
        PlayerPrefs.SetInt("Language", languageID);

        // SET
        Translator.SelectLanguage(PlayerPrefs.GetInt("Language"));
    }

    public void Button_BAY()
    {
        // Each link button plays the click and then hands a fixed address to Application.OpenURL.
        buttonsSound.Play();
        Application.OpenURL("https://store.example/apps/ultra-tanks-arena");
    }
    public void Button_FACEBOOK()
    {
        buttonsSound.Play();
        Application.OpenURL("https://facebook.example/gamestudio");
    }
    public void Button_GOOGLE()
    {
        buttonsSound.Play();
        Application.OpenURL("https://google.example/gamestudio");
    }
    public void Button_TWITTER()
    {
        buttonsSound.Play();
        Application.OpenURL("https://twitter.example/gamestudio");
    }
    public void Button_VKONTAKTE()
    {
        buttonsSound.Play();
        Application.OpenURL("https://vk.example/gamestudio");
    }
    public void Button_YouTube()
    {
        buttonsSound.Play();
        Application.OpenURL("https://youtube.example/gamestudio");
    }
    public void Button_Site()
    {
        buttonsSound.Play();
        Application.OpenURL("http://gamestudio.example/");
    }
    public void Button_FACEBOOK_MP()
    {
        buttonsSound.Play();
        Application.OpenURL(string.Empty);
    }
    public void Button_VKONTAKTE_MP()
    {
        buttonsSound.Play();
        Application.OpenURL(string.Empty);
    }
    public void Button_Website_MP()
    {
        buttonsSound.Play();
        Application.OpenURL(string.Empty);
    }
}
