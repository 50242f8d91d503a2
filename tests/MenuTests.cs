/*
 * Drives the start menu scene through a simulated host. Each test resets the game, loads scene 0
 * and advances simulated time with Host.Run. It then calls StartMenu's button and slider handlers
 * directly and checks PlayerPrefs, UI widgets, audio and the active scene. Open fills the shared
 * static menu, so every test except the first calls Open before it touches the menu. URL opening
 * and quitting are checked through the text that Game.Output returns for an action.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests
{
    /// <summary>
    /// Root of the instantiated start-menu canvas. Unity appends "(Clone)" to instantiated prefabs,
    /// so every Game.Part lookup here starts from this name.
    /// </summary>
    const string Menu = "StartMenu_Canvas(Clone)";

    [Fact]
    public void J01_FirstLaunchWritesDefaultsAndALaterLaunchLoadsThem()
    {
        // The culture is set before Game.New so that the first launch derives its language from
        // it. A Russian UI culture is expected to give Language 1 and Russian play text.
        CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
        Game.New();
        Game.Load(0);
        // At 0.9 s the first-launch key is still absent, and after another 0.2 s the defaults
        // below are present. The first-launch setup therefore happens between 0.9 s and 1.1 s
        // after the load.
        Host.Run(0.9f);
        Assert.False(PlayerPrefs.HasKey("game_was_started"));
        Host.Run(0.2f);

        Assert.Equal(1, PlayerPrefs.GetInt("Language"));
        Assert.Equal(0.7f, PlayerPrefs.GetFloat("music"));
        // Slider values show as whole percentages: sound 1 shows "100", and music 0.7 shows "70".
        Assert.Equal(1f, Game.Part(Menu, "Options_prefabs/sound_slider").GetComponent<Slider>().value);
        Assert.Equal("100", Game.Part(Menu, "Options_prefabs/soundHandleText").GetComponent<Text>().text);
        Assert.Equal(0.7f, Game.Part(Menu, "Options_prefabs/music_slider").GetComponent<Slider>().value);
        Assert.Equal("70", Game.Part(Menu, "Options_prefabs/musicHandleText").GetComponent<Text>().text);
        Assert.Equal(1, Game.Part(Menu, "Options_prefabs/language_dropdown").GetComponent<Dropdown>().value);
        Assert.Equal("Играть", Game.Part(Menu, "play_text").GetComponent<Text>().text);
        Assert.Equal(0.7f, Game.One<Music>().GetComponent<AudioSource>().volume);

        // Loading scene 0 again must not create a second Music object.
        Game.Load(0);
        Host.Run(1.1f);
        Assert.Single(Object.FindObjectsOfType<Music>());

        // Simulates a later launch. The culture changes and a sound value is stored before
        // Host.Reset, and the saved Language 1 still wins over the German culture. The stored 0.25
        // shows as "25" and becomes the listener volume.
        CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
        PlayerPrefs.SetFloat("sound", 0.25f);
        Host.Reset();
        Scenes.Register();
        Game.Load(0);
        Host.Run(1.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("Language"));
        Assert.Equal("25", Game.Part(Menu, "Options_prefabs/soundHandleText").GetComponent<Text>().text);
        Assert.Equal(0.25f, AudioListener.volume);
    }

    /// <summary>
    /// Shared by all tests through Open and overwritten on every call. It is only valid after Open
    /// has run in the same test.
    /// </summary>
    static StartMenu menu;

    /// <summary>
    /// Starts a fresh game on scene 0 and runs 1.1 s, past the first-launch window seen in J01,
    /// before looking up the StartMenu.
    /// </summary>
    static void Open()
    {
        Game.New();
        Game.Load(0);
        Host.Run(1.1f);
        menu = Game.One<StartMenu>();
    }

    [Fact]
    public void J02_TheSlidersTheLanguageAndTheDifficultySaveAndApply()
    {
        Open();
        // Each handler saves and applies its value at once. Sound 0.5 sets AudioListener.volume
        // and the "50" label, music 0.3 sets the Music source volume, and LanguageChange(3)
        // switches play_text to French. Difficulty_slider takes a float, but difficulty is read
        // back as the int 2.
        menu.Sound_slider(0.5f);
        menu.Music_slider(0.3f);
        menu.LanguageChange(3);
        menu.Difficulty_slider(2f);

        Assert.Equal(0.5f, PlayerPrefs.GetFloat("sound"));
        Assert.Equal(0.5f, AudioListener.volume);
        Assert.Equal("50", Game.Part(Menu, "Options_prefabs/soundHandleText").GetComponent<Text>().text);
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("music"));
        Assert.Equal(0.3f, Game.One<Music>().GetComponent<AudioSource>().volume);
        Assert.Equal("30", Game.Part(Menu, "Options_prefabs/musicHandleText").GetComponent<Text>().text);
        Assert.Equal(3, PlayerPrefs.GetInt("Language"));
        Assert.Equal("Démarrer le jeu", Game.Part(Menu, "play_text").GetComponent<Text>().text);
        Assert.Equal(2, PlayerPrefs.GetInt("difficulty"));
    }

    [Fact]
    public void J03_PlayerOnePicksATankThenPlayerTwoThenTheArenaLoads()
    {
        Open();
        // Six tank models. The activeSelf patterns below show the first three belong to player
        // one's choice and the last three to player two's.
        GameObject[] tanks = menu.tanks_AR;
        menu.Button_Play();
        Assert.True(Game.Part(Menu, "Tank_buttons").activeSelf);
        Assert.Equal(new[] { true, true, true, false, false, false }, tanks.Select(t => t.activeSelf));
        Assert.All(menu.tank_button_images_AR, i => Assert.Equal(menu.tank_button_color_RED, i.color));

        // Player one's pick of button 1 stores ID 1, then the view switches to the last three
        // tanks and the buttons turn blue.
        menu.Button_Tank(1);
        Assert.Equal(1, Global.player_1_tank_ID);
        Assert.Equal(new[] { false, false, false, true, true, true }, tanks.Select(t => t.activeSelf));
        Assert.All(menu.tank_button_images_AR, i => Assert.Equal(menu.tank_button_color_BLUE, i.color));

        // The second pick goes to player two: button 2 stores ID 5 here. The panel then moves on
        // to locations and hides every tank model.
        menu.Button_Tank(2);
        Assert.Equal(5, Global.player_2_tank_ID);
        Assert.True(Game.Part(Menu, "Location_buttons").activeSelf);
        Assert.False(Game.Part(Menu, "Tank_buttons").activeSelf);
        Assert.All(tanks, t => Assert.False(t.activeSelf));

        // Choosing a location shows the loading panel first. One frame later scene 1 is active and
        // both tanks are spawned under the Player_1 and Player_2 tags, named after the chosen IDs.
        menu.Button_Location(1);
        Assert.True(Game.Part(Menu, "Loading_prefab").activeSelf);
        Host.Frame();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("Tank_1(Clone)", GameObject.FindWithTag("Player_1").name);
        Assert.Equal("Tank_5(Clone)", GameObject.FindWithTag("Player_2").name);
    }

    [Fact]
    public void J04_OptionsDeveloperEscapeResetsTheChoiceAndExitSavesAndQuits()
    {
        Open();
        // Opening Developer hides Options, so only one of these panels is visible at a time.
        menu.Button_Options();
        Assert.True(Game.Part(Menu, "Options_prefabs").activeSelf);
        menu.Button_Developer();
        Assert.True(Game.Part(Menu, "Developer_prefab").activeSelf);
        Assert.False(Game.Part(Menu, "Options_prefabs").activeSelf);

        menu.Button_Play();
        menu.Button_Tank(2);
        // Escape undoes the half-finished selection: player one's ID returns to 0 and every panel
        // and tank model is hidden. Button_Tank(1) afterwards has no effect on the ID.
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.Equal(0, Global.player_1_tank_ID);
        Assert.False(Game.Part(Menu, "Developer_prefab").activeSelf);
        Assert.False(Game.Part(Menu, "Tank_buttons").activeSelf);
        Assert.All(menu.tanks_AR, t => Assert.False(t.activeSelf));
        menu.Button_Tank(1);
        Assert.Equal(0, Global.player_1_tank_ID);

        menu.Sound_slider(0.4f);
        // Exit is expected to persist prefs before quitting. The sound value 0.4 set just before
        // appears in PlayerPrefs.txt as a tab-separated float entry.
        Assert.Contains("Application.Quit", Game.Output(menu.Button_Exit));
        Assert.Contains("f\tsound\t0.4", File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt")));
    }

    [Fact]
    public void J05_EachLinkOpensItsAddressAndTheBuyButtonShowsAndHidesOnItsTimer()
    {
        Open();
        // Each link button is expected to add an "OpenURL: " line with its address to the captured
        // output.
        string opened = Game.Output(() =>
        {
            menu.Button_BAY(); menu.Button_FACEBOOK(); menu.Button_GOOGLE(); menu.Button_TWITTER();
            menu.Button_VKONTAKTE(); menu.Button_YouTube(); menu.Button_Site();
        });
        foreach (string url in new[] { "https://store.example/apps/ultra-tanks-arena", "https://facebook.example/gamestudio",
            "https://google.example/gamestudio", "https://twitter.example/gamestudio", "https://vk.example/gamestudio",
            "https://youtube.example/gamestudio", "http://gamestudio.example/" })
            Assert.Contains("OpenURL: " + url + "\n", opened);

        // Buy-button timing counted from the end of Open. The button is hidden at first and shown
        // after 2 s, is still shown 3.8 s later, is hidden after 0.2 s more and is shown again 2 s
        // after that.
        GameObject bay = Game.Part(Menu, "BAY/bay_button");
        Assert.False(bay.activeSelf);
        Host.Run(2f);
        Assert.True(bay.activeSelf);
        Host.Run(3.8f);
        Assert.True(bay.activeSelf);
        Host.Run(0.2f);
        Assert.False(bay.activeSelf);
        Host.Run(2f);
        Assert.True(bay.activeSelf);
    }

    [Fact]
    public void J06_TheMusicStartsOnARandomTrackThenPlaysTheNextBeforeEachEndsAndWraps()
    {
        Open();
        AudioSource source = Game.One<Music>().GetComponent<AudioSource>();
        AudioClip[] tracks = Game.One<Music>().tracks_AR;
        Assert.True(source.isPlaying);
        // Computing second as 1 - first relies on exactly two tracks.
        int first = System.Array.IndexOf(tracks, source.clip), second = 1 - first;
        // The track change is expected about 3 s before a clip ends, falling between two checks
        // 0.2 s apart. After the second track the playlist wraps back to the first.
        Host.Run(tracks[first].length - 3.1f);
        Assert.Same(tracks[first], source.clip);
        Host.Run(0.2f);
        Assert.Same(tracks[second], source.clip);
        Host.Run(tracks[second].length - 3f);
        Assert.Same(tracks[first], source.clip);
    }
}
