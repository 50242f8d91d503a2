/*
 * Loads the arena scene with Game.Arena and checks the in-game menu, the developer console with
 * test mode, and text translation. Keys are fed through Host.Press and take effect on the next
 * Host.Frame. Menu buttons and console commands are called directly. Console commands go through
 * the Command helper, which fills the console InputField and submits it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PauseTests
{
    [Fact]
    public void J18_EscapePausesAndResumesTheMenuButtonsWorkAndTheHiddenTestMenuOpensAfterZeroOneTwo()
    {
        Game.Arena();
        Host.Frame();
        InGameMenu menu = Game.One<InGameMenu>();
        // Loading the arena records last_loaded_level as 1.
        Assert.Equal(1, PlayerPrefs.GetInt("last_loaded_level"));
        AudioSource engine = Game.One<VictoryCounter>().GetComponent<AudioSource>();
        AudioSource knob = Game.Obj("knob", "interactionObj").AddComponent<AudioSource>();
        engine.Play();
        knob.Play();

        // Escape pauses: the time scale is set to 0 and the engine sound stops. Sounds on
        // interactionObj-tagged objects and the menu's own AudioSource keep playing, and no
        // Joystick_Canvas exists.
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.True(menu.menu_On && menu.InGameMenu_prefab.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(engine.isPlaying);
        Assert.True(knob.isPlaying && menu.GetComponent<AudioSource>().isPlaying);
        Assert.Null(GameObject.Find("Joystick_Canvas"));

        // A partial 0, 1 sequence followed by resume and reopen does not carry over. Button_2
        // alone then fails, and the full 0, 1, 2 sequence opens the test menu.
        menu.Button_0();
        menu.Button_1();
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.True(engine.isPlaying);
        Host.Press(KeyCode.Escape);
        Host.Frame();
        menu.Button_2();
        Assert.False(menu.testMenuPrefab.activeSelf);
        menu.Button_0();
        menu.Button_1();
        menu.Button_2();
        Assert.True(menu.testMenuPrefab.activeSelf);
        menu.FPS_ON();
        Assert.True(menu.fps_counter.activeSelf);
        menu.FPS_ON();
        Assert.False(menu.fps_counter.activeSelf);

        // Continue closes every menu panel, restores the time scale to 1 and resumes the engine
        // sound.
        menu.Button_Continue();
        Assert.False(menu.menu_On || menu.InGameMenu_prefab.activeSelf || menu.testMenuPrefab.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(engine.isPlaying);

        // Restart reloads scene 1, so the old menu is destroyed and compares false.
        menu.Button_Restart();
        Host.Frame();
        Assert.False(menu);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        // Leaving for the start menu loads scene 0 and clears player one's victory count.
        Global.player_1_victory_count = 2;
        Game.One<InGameMenu>().Button_ExitInStartMenu();
        Host.Frame();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(0, Global.player_1_victory_count);
    }

    [Fact]
    public void J19_UAndLOpenTheConsoleItsCommandsWorkAndTheTestModeKeysToo()
    {
        Game.Arena();
        Host.Frame();
        ForTesting testing = Game.One<ForTesting>();
        InputField console = Game.Part("ForTesting", "console").GetComponent<InputField>();
        GameObject fps = Game.Part("ForTesting", "fps_counter");
        void Command(string text) { console.text = text; testing.CONSOLE(); }

        // L alone does nothing. U and L together open the console and unlock the cursor.
        Host.Press(KeyCode.L);
        Host.Frame();
        Assert.False(console.gameObject.activeSelf);
        Host.Press(KeyCode.U);
        Host.Press(KeyCode.L);
        Host.Frame();
        Assert.True(console.gameObject.activeSelf);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);

        Command("lang 1");
        Assert.Equal(1, PlayerPrefs.GetInt("Language"));
        Command("dif 2");
        Assert.Equal(2, PlayerPrefs.GetInt("difficulty"));
        Command("fps");
        Assert.True(fps.activeSelf);
        // "pp null" sets current_inventory_volume to 3. After "pp del", difficulty is gone, yet
        // music reads 0.2 and numberOfDead exists.
        Command("pp null");
        Assert.Equal(3, PlayerPrefs.GetInt("current_inventory_volume"));
        Command("pp del");
        Assert.False(PlayerPrefs.HasKey("difficulty"));
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("music"));
        Assert.True(PlayerPrefs.HasKey("numberOfDead"));

        Host.Press(KeyCode.M);
        Host.Frame();
        Global._player_HP = 10;
        // With test mode on, the keys pressed together in one frame hide the Aim image, restore HP
        // from 10 to 100, turn the fps counter off and set the time scale to 0. Alpha9 sets it
        // back to 1.
        Command("test");
        Assert.Equal(1, PlayerPrefs.GetInt("test_mode_ON"));
        Host.Press(KeyCode.X);
        Host.Press(KeyCode.M);
        Host.Press(KeyCode.F9);
        Host.Press(KeyCode.Alpha8);
        Host.Frame();
        Assert.False(GameObject.Find("Aim").GetComponent<Image>().enabled);
        Assert.Equal(100, Global._player_HP);
        Assert.False(fps.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Host.Press(KeyCode.Alpha9);
        Host.Frame();
        Assert.Equal(1f, Time.timeScale);
        // After "test off", F9 no longer turns the fps counter on.
        Command("test off");
        Host.Press(KeyCode.F9);
        Host.Frame();
        Assert.False(fps.activeSelf);

        // "reload" reloads scene 1 and destroys this ForTesting, and "s0" switches to scene 0.
        Command("reload");
        Host.Frame();
        Assert.False(testing);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Command("s0");
        Host.Frame();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void J20_SelectingALanguageUpdatesEveryRegisteredTextAndEnablingATextRefreshesThem()
    {
        Game.Arena();
        Host.Frame();
        // continue_text is found before the menu opens, exit_text only after Escape. Selecting
        // language 8 still updates both.
        Text continueText = Game.Part("InGameMenu_Canvas", "InGameMenu_prefab/continue_text").GetComponent<Text>();
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Text exitText = Game.Part("InGameMenu_Canvas", "InGameMenu_prefab/exit_text").GetComponent<Text>();
        Translator.SelectLanguage(8);
        Assert.Equal("继续比赛", continueText.text);
        Assert.Equal("退出", exitText.text);

        Host.Press(KeyCode.Escape);
        Host.Frame();
        // A text with textID 17 that is inactive during SelectLanguage(2). Enabling it translates
        // it and refreshes the registered texts, so the blanked continue text shows the German
        // string again.
        Text late = Game.Obj("late_text").AddComponent<Text>();
        late.gameObject.AddComponent<TranslatableText>().textID = 17;
        late.gameObject.SetActive(false);
        Translator.SelectLanguage(2);
        Assert.Equal("Fortsetzen", continueText.text);
        continueText.text = "";
        late.gameObject.SetActive(true);
        Assert.Equal("Starten Sie neu", late.text);
        Assert.Equal("Fortsetzen", continueText.text);
    }
}
