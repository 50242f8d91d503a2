// The host's part: the game's two build scenes, built as the game's scenes hold the scripts, with
// blank placeholders for art and silent clips for sounds.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public const int RocketLayer = 9;
    static GameObject[] tankPrefabs;

    /// <summary>Build scene 0 (start menu), build scene 1 (arena), and the MUSIC resource.</summary>
    public static void Register()
    {
        Host.Resource("MUSIC", Music());
        GameObject startMenu = Host.Prefab(StartMenuPrefab());
        GameObject rocket = RocketPrefab(), parts = Host.Prefab(Obj("TankParts"));
        tankPrefabs = Enumerable.Range(0, 6).Select(i => Tank(i, rocket, parts)).ToArray();
        Host.Scene(0, () => Obj("Test_0").AddComponent<Test_0>().startMenu = startMenu);
        Host.Scene(1, Arena);
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        if (parent) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static GameObject Ui(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, GameObject parent, int textID = -1)
    {
        Text text = Ui(name, parent).AddComponent<Text>();
        if (textID >= 0) text.gameObject.AddComponent<TranslatableText>().textID = textID;
        return text;
    }

    static AudioClip Silence(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    static GameObject Music()
    {
        GameObject go = Obj("MUSIC");
        go.tag = "Music";
        go.AddComponent<AudioSource>();
        go.AddComponent<Music>().tracks_AR = new[] { Silence("track_0", 120), Silence("track_1", 90) };
        return go;
    }

    static GameObject StartMenuPrefab()
    {
        GameObject canvas = Ui("StartMenu_Canvas");
        canvas.AddComponent<AudioSource>();
        StartMenu menu = canvas.AddComponent<StartMenu>();
        Label("play_text", canvas, 15);
        GameObject options = Ui("Options_prefabs", canvas);
        Ui("sound_slider", options).AddComponent<Slider>();
        Label("soundHandleText", options, -1);
        Ui("music_slider", options).AddComponent<Slider>();
        Label("musicHandleText", options, -1);
        Ui("language_dropdown", options).AddComponent<Dropdown>();
        Label("language_text", options, 12);
        Ui("Developer_prefab", canvas);
        Label("loading_text", Ui("Loading_prefab", canvas), 13);
        Ui("Location_buttons", canvas);
        GameObject tankButtons = Ui("Tank_buttons", canvas);
        menu.tank_button_images_AR = Enumerable.Range(0, 3).Select(i => Ui("tank_button_" + i, tankButtons).AddComponent<Image>()).ToArray();
        menu.tank_button_color_RED = new Color(1, 0, 0);
        menu.tank_button_color_BLUE = new Color(0, 0, 1);
        menu.tanks_AR = Enumerable.Range(0, 6).Select(i => Obj("menu_tank_" + i, canvas)).ToArray();
        GameObject camera = Obj("menu_tanks_camera", canvas);
        camera.AddComponent<Camera>();
        menu.cameras_AR = new[] { camera };
        GameObject bay = Ui("BAY", canvas);
        GameObject bayButton = Label("bay_button", bay, 24).gameObject;
        bayButton.SetActive(false);
        bay.AddComponent<BAY_button>().bay_button = bayButton;
        return canvas;
    }

    static GameObject RocketPrefab()
    {
        GameObject go = Obj("Rocket");
        go.layer = RocketLayer;
        go.transform.localScale = Vector3.one * 0.3f;
        go.AddComponent<Collider>();
        go.AddComponent<AudioSource>();
        Rocket rocket = go.AddComponent<Rocket>();
        rocket.move_speed = 20;
        rocket.mesh = Obj("mesh", go);
        rocket.fireParticles = Obj("fireParticles", go);
        rocket.exlosion = Obj("exlosion", go);
        rocket.exlosion.AddComponent<BlastWave>();
        rocket.exlosion.SetActive(false);
        return Host.Prefab(go);
    }

    // Tanks 0-2 are player 1's, 3-5 player 2's; each type has one, two or three fire points.
    static GameObject Tank(int i, GameObject rocket, GameObject parts)
    {
        int player = i < 3 ? 1 : 2;
        GameObject tank = Obj("Tank_" + i);
        tank.tag = "Player_" + player;
        tank.transform.localScale = Vector3.one * 2;
        tank.AddComponent<Collider>();
        Rigidbody body = tank.AddComponent<Rigidbody>();
        GameObject frame = Obj("frame_mesh", tank), smoke = Obj("smoke_LOW_HP", tank);
        smoke.SetActive(false);
        AudioSource engine = Obj("engine_sound", tank).AddComponent<AudioSource>();
        GameObject tower = Obj("TowersPrefab", tank);
        tower.AddComponent<LookAtSmooth>();
        Obj("shoot_ray_point", tower, 0, 0, 0.25f);
        GameObject weapon = Obj("RocketsWeapon", tower);
        weapon.AddComponent<Animator>();
        weapon.AddComponent<AudioSource>();
        RocketsWeapon rockets = weapon.AddComponent<RocketsWeapon>();
        rockets.rocket = rocket;
        int points = i % 3 + 1;
        rockets.fire_points_AR = Enumerable.Range(0, points).Select(p => Obj("fire_point_" + p, weapon, 0.15f * (2 * p - points + 1), 0, 0.3f).transform).ToArray();

        TankPlayer tankPlayer = tank.AddComponent<TankPlayer>();
        tankPlayer.player_ID = player;
        tankPlayer.weapons_AR = new[] { weapon };
        tankPlayer.tankParts_PREFAB = parts;
        tankPlayer.frame_mesh = frame;
        tankPlayer.towersPrefab = tower;
        tankPlayer.smoke_LOW_HP = smoke;
        tankPlayer.layerMask = ~(1 << RocketLayer);
        TankPhisController controller = tank.AddComponent<TankPhisController>();
        controller.playerRigidbody = body;
        controller.move_sound = engine;
        return Host.Prefab(tank);
    }

    static void Arena()
    {
        TankEnabler enabler = Obj("TankEnabler").AddComponent<TankEnabler>();
        enabler.tanks_AR = tankPrefabs;
        enabler.player_1_points_AR = new[] { -6, 0, 6 }.Select(z => Obj("spawn_1", null, -10, 0, z).transform).ToArray();
        enabler.player_2_points_AR = new[] { -6, 0, 6 }.Select(z => Obj("spawn_2", null, 10, 0, z).transform).ToArray();

        GameObject victory = Ui("VictoryCounter_Canvas");
        victory.AddComponent<AudioSource>();
        VictoryCounter counter = victory.AddComponent<VictoryCounter>();
        counter.CounterPrefab = Ui("CounterPrefab", victory);
        counter.player_1_red_text_AR = new[] { Label("player_1_count", counter.CounterPrefab) };
        counter.player_2_blue_text_AR = new[] { Label("player_2_count", counter.CounterPrefab) };
        counter.CounterPrefab.SetActive(false);
        counter.winnerPrefab = Ui("WinnerPrefab", victory);
        counter.winner_red_text_AR = new[] { Label("winner_red", counter.winnerPrefab) };
        counter.winner_blue_text_AR = new[] { Label("winner_blue", counter.winnerPrefab) };
        counter.winnerPrefab.SetActive(false);
        counter.HP_P1_red_image = Ui("HP_P1_red", victory).AddComponent<Image>();
        counter.HP_P2_blue_image = Ui("HP_P2_blue", victory).AddComponent<Image>();

        GameObject rig = Obj("TwoPlayersCamera", null, 0, 20, -12);
        rig.AddComponent<TwoPlayersCamera>();
        GameObject camera = Obj("Camera", rig);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        GameObject pause = Ui("InGameMenu_Canvas");
        pause.AddComponent<AudioSource>();
        InGameMenu menu = pause.AddComponent<InGameMenu>();
        menu.InGameMenu_prefab = Ui("InGameMenu_prefab", pause);
        Label("continue_text", menu.InGameMenu_prefab, 1);
        Label("restart_text", menu.InGameMenu_prefab, 17);
        Label("exit_text", menu.InGameMenu_prefab, 4);
        menu.InGameMenu_prefab.SetActive(false);
        menu.loading_prefab = Ui("Loading_prefab", pause, false);
        menu.testMenuPrefab = Ui("TestMenu_prefab", pause, false);
        menu.fps_counter = Ui("fps_counter", pause, false);
        Ui("Aim", Ui("Joystick_Canvas")).AddComponent<Image>();

        GameObject testing = Ui("ForTesting");
        Ui("console", testing, false).AddComponent<InputField>();
        Ui("fps_counter", testing, false);
        testing.AddComponent<ForTesting>();

        Obj("FallDeath_TRIG", null, 0, -10, 0).AddComponent<FallDeath_TRIG>();
    }
}
