/*
 * Runs the in-level pause menu. Escape toggles it: opening freezes time with timeScale 0 and
 * pauses every AudioSource not tagged interactionObj, and closing or Continue undoes both using
 * the same collected sources. Restart reloads the current build index, and the start-menu exit
 * resets the two-player victory counts and loads scene 0. Three hidden buttons unlock
 * testMenuPrefab when Button_2 is pressed last, and every menu transition clears that sequence.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InGameMenu : MonoBehaviour // SCRIPT ON PLAYER -> LEVEL CANVAS -> MENU BUTTONS(BACKGROUND)
{
    public GameObject InGameMenu_prefab;

    public GameObject loading_prefab;

    AudioSource buttonsSound;
    AudioSource[] sounds;

    [HideInInspector]
    public bool menu_On;

    GameObject playerCam;
    AudioSource music_sound;

    GameObject JoystickCanvas;

    public GameObject testMenuPrefab;
    /// <summary>
    /// Flags for the hidden test buttons: index i becomes 1 when Button_i is pressed and returns to
    /// 0 on any reset.
    /// </summary>
    int[] testMenuNumbers_AR = new int[3];

    public GameObject fps_counter;

    void Awake()
    {
        // Runs in Awake so saved globals are in place before the Start methods of objects in the
        // freshly loaded scene read them.
        Global.Load();
    }

    void Start()
    {
        // Joystick Canvas
        JoystickCanvas = GameObject.Find("Joystick_Canvas");

        // Sound
        AudioListener.volume = PlayerPrefs.GetFloat("sound");

        // The AudioSource on this object plays the click sound for every menu action.
        buttonsSound = GetComponent<AudioSource>();

        // Language
        Translator.SelectLanguage(PlayerPrefs.GetInt("Language"));
        Translator.UpdateTexts();

        // Camera
        playerCam = GameObject.FindWithTag("MainCamera");

        // MUSIC
        if (GameObject.FindWithTag("Music"))
        {
            // The music object is optional; music_sound stays null when no Music-tagged object
            // exists, and the exit buttons check for that before unpausing.
            music_sound = GameObject.FindWithTag("Music").GetComponent<AudioSource>();
        }

        // Time scale
        Time.timeScale = 1f;

        // levels saving
        if (SceneManager.GetActiveScene().buildIndex != 0)
        {
            // Scene 0 is the scene Button_ExitInStartMenu returns to, so it is never recorded as
            // last_loaded_level.
            PlayerPrefs.SetInt("last_loaded_level", SceneManager.GetActiveScene().buildIndex);
        }
    }

    void Update()
    {
        // Branches on menu_On, and both branches end by playing the click sound below.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!menu_On)
            {
                menu_On = true;
                JoystickCanvas.SetActive(false);
                InGameMenu_prefab.SetActive(true);
                // timeScale 0 halts scaled motion and physics steps, but Update keeps running,
                // which lets Escape close the menu again.
                Time.timeScale = 0f;
                // pause sounds
                sounds = FindObjectsOfType<AudioSource>();

                for (int i = 0; i < sounds.Length; i++)
                {
                    // Unity's bool conversion skips sources destroyed since the scan;
                    // interactionObj sounds keep playing through the pause.
                    if (sounds[i] && sounds[i].gameObject.tag != "interactionObj")
                    {
                        sounds[i].Pause();
                    }
                }

                // testMenuPrefab SetActive false
                testMenuPrefab.SetActive(false);
                // testMenu array clear
                for (int i = 0; i < testMenuNumbers_AR.Length; i++)
                {
                    testMenuNumbers_AR[i] = 0;
                }
            }
            else
            {
                // Closing unpauses only the sources collected when the menu opened; any source
                // created while paused is not in that array.
                menu_On = false;
                JoystickCanvas.SetActive(true);
                InGameMenu_prefab.SetActive(false);
                Time.timeScale = 1f;
                // unpause sounds
                for (int i = 0; i < sounds.Length; i++)
                {
                    if (sounds[i] && sounds[i].gameObject.tag != "interactionObj")
                    {
                        sounds[i].UnPause();
                    }
                }

                // testMenuPrefab SetActive false
                testMenuPrefab.SetActive(false);
                // testMenu array clear
                for (int i = 0; i < testMenuNumbers_AR.Length; i++)
                {
                    testMenuNumbers_AR[i] = 0;
                }
            }

            buttonsSound.Play();
        }
    }

    /// <summary>
    /// Button_0 and Button_1 only set their flags, in either order; only Button_2 checks the total.
    /// </summary>
    public void Button_0()
    {
        testMenuNumbers_AR[0] = 1;
    }
    public void Button_1()
    {
        testMenuNumbers_AR[1] = 1;
    }
    public void Button_2()
    {
        testMenuNumbers_AR[2] = 1;
        print(string.Empty + testMenuNumbers_AR[0] + testMenuNumbers_AR[1] + testMenuNumbers_AR[2]);

        // The sum reaches 3 only when all flags are set. For example, 0,1,2 or 1,0,2 unlocks; 0
        // then 2 gives 2 and leaves both flags set, so a later 1 then 2 still unlocks.
        if (testMenuNumbers_AR[0] + testMenuNumbers_AR[1] + testMenuNumbers_AR[2] == 3)
        {
            testMenuPrefab.SetActive(true);
            for (int i = 0; i < testMenuNumbers_AR.Length; i++)
            {
                testMenuNumbers_AR[i] = 0;
            }
        }
    }

    /// <summary>
    /// Flips the counter based on its own activeSelf, so opening or closing the menu never changes
    /// it.
    /// </summary>
    public void FPS_ON()
    {
        if (!fps_counter.activeSelf)
        {
            // fps ON
            fps_counter.SetActive(true);
        }
        else
        {
            // fps OFF
            fps_counter.SetActive(false);
        }
    }

    // QUIT
    public void Button_Continue()
    {
        PlayerPrefs.Save();

        // Back also saves PlayerPrefs and plays the click sound.
        Back();

        menu_On = false;
        InGameMenu_prefab.SetActive(false);
        JoystickCanvas.SetActive(true);
        Time.timeScale = 1f;

        buttonsSound.Play();
        // Unpause other sounds
        for (int i = 0; i < sounds.Length; i++)
        {
            if (sounds[i] && sounds[i].gameObject.tag != "interactionObj")
            {
                sounds[i].UnPause();
            }
        }
        // Go into the game with unpausing the music
        if (music_sound)
        {
            music_sound.UnPause();
        }

        // testMenuPrefab SetActive false
        testMenuPrefab.SetActive(false);
        // testMenu array clear
        for (int i = 0; i < testMenuNumbers_AR.Length; i++)
        {
            testMenuNumbers_AR[i] = 0;
        }
    }
    // RESTART
    public void Button_Restart()
    {
        // Go into the game with unpausing the music
        if (music_sound)
        {
            music_sound.UnPause();
        }

        menu_On = false;
        InGameMenu_prefab.SetActive(false);
        // timeScale carries over across scene loads, so it is reset before the reload.
        Time.timeScale = 1f;

        // The loading overlay is shown while the reload is pending; LoadScene finishes on a later
        // frame, so the reset lines after it still run on this object.
        loading_prefab.SetActive(true);

        buttonsSound.Play();

        // Load level
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);

        // testMenuPrefab SetActive false
        testMenuPrefab.SetActive(false);
        // testMenu array clear
        for (int i = 0; i < testMenuNumbers_AR.Length; i++)
        {
            testMenuNumbers_AR[i] = 0;
        }
    }
    // QUIT TO START MENU
    public void Button_ExitInStartMenu()
    {
        // Go into the game with unpausing the music
        if (music_sound)
        {
            music_sound.UnPause();
        }

        Time.timeScale = 1f;

        // CONTINUE BUTTON: refreshing of saved value
        PlayerPrefs.Save();
        loading_prefab.SetActive(true);

        buttonsSound.Play();

        // 2 PlAYERS VICTORY COUNT = 0!
        Global.player_1_victory_count = 0;
        // The victory counts live in Global and survive scene loads, so they are zeroed before the
        // game returns to scene 0.
        Global.player_2_victory_count = 0;

        // Load level
        SceneManager.LoadScene(0);

        // testMenuPrefab SetActive false
        testMenuPrefab.SetActive(false);
        // testMenu array clear
        for (int i = 0; i < testMenuNumbers_AR.Length; i++)
        {
            testMenuNumbers_AR[i] = 0;
        }
    }

    // BACK
    public void Back()
    {
        // Writes the PlayerPrefs changes to disk; Button_Continue calls this method as its first
        // step.
        PlayerPrefs.Save();
        buttonsSound.Play();
    }
}
