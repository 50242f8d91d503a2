/*
 * Tests for hint text, a click teleport, a door that changes level, a loader kept across loads,
 * landing sounds, wind blend shapes, texture cycling, look-at limits, button scaling, font keys
 * and timed pairs. Each test builds bare objects, sets script fields directly, and drives the
 * scripts with SendMessage, direct calls, Host.Press and Host.Run before asserting on the result.
 * Set fills fields by name, so the two hint scripts can share one test body. Game.New starts each
 * test, or each loop pass, from cleared state.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LookTests
{
    /// <summary>
    /// Writes a public field by name through reflection; GetField returns null for a wrong or
    /// non-public name, so such a name throws at SetValue.
    /// </summary>
    static void Set(object script, string field, object value) => script.GetType().GetField(field).SetValue(script, value);

    [Fact]
    public void J24_AHintShowsItsTextWhileTouchingHidesAfterAndASetKeyRetiresIt()
    {
        // Both hint scripts go through identical steps, which needs the same public field names on
        // each.
        foreach (System.Type type in new[] { typeof(Hint_on_collision), typeof(Hint_on_collision_PISTOL_and_SILINIUM) })
        {
            Game.New();
            GameObject up = Game.Obj("up_text");
            AudioSource sound = up.AddComponent<AudioSource>();
            // The up-text object starts inactive; the hint is expected to show it and fill both
            // language Text children.
            up.SetActive(false);
            Text ru = Game.Obj("ru", parent: up).AddComponent<Text>(), en = Game.Obj("en", parent: up).AddComponent<Text>();
            GameObject hint = Game.Obj("hint");
            Component script = hint.AddComponent(type);
            foreach (var (field, value) in new (string, object)[] { ("PP_key_name", "pistol_taken"), ("up_text_prefab", up), ("up_text_RU", ru),
                ("up_text_EN", en), ("text_RU", "Возьми пистолет"), ("text_EN", "Take the pistol") })
                Set(script, field, value);
            Host.Frame();

            // Enter plays the sound and Stay shows the text. A second Stay at 1.5 s keeps it up,
            // so at 3 s it is still shown; 0.6 s later, 2.1 s after the last Stay, it is hidden
            // and both texts are empty.
            hint.SendMessage("OnCollisionEnter");
            Assert.True(sound.isPlaying);
            hint.SendMessage("OnCollisionStay");
            Assert.True(up.activeSelf);
            Assert.Equal("Возьми пистолет", ru.text);
            Assert.Equal("Take the pistol", en.text);
            Host.Run(1.5f);
            hint.SendMessage("OnCollisionStay");
            Host.Run(1.5f);
            Assert.True(up.activeSelf);
            Host.Run(0.6f);
            Assert.False(up.activeSelf);
            Assert.Equal("", ru.text + en.text);

            // Once the key is set, the next enter deactivates the hint object itself.
            PlayerPrefs.SetInt("pistol_taken", 1);
            hint.SendMessage("OnCollisionEnter");
            Assert.False(hint.activeSelf);
        }
    }

    [Fact]
    public void J25_NearEnoughTheAimShowsAndAClickTeleportsThePlayer()
    {
        Game.New();
        GameObject player = Game.Obj("Player", "Player"), camera = Game.Obj("PlayerCamera"), aim = Game.Obj("aim");
        aim.SetActive(false);
        GameObject obj = Game.Obj("teleport");
        AudioSource sound = obj.AddComponent<AudioSource>();
        Click_teleport_obj teleport = obj.AddComponent<Click_teleport_obj>();
        teleport.player = player;
        teleport.aimCanDrag_2 = aim;
        teleport.teleport_point = Game.Obj("point").transform;
        teleport.teleport_point.position = new Vector3(5, 0, 5);
        teleport.teleport_point.rotation = Quaternion.Euler(0, 90, 0);
        // A camera at z = 2 counts as too far from the object at the origin and z = 1 counts as
        // near, so the distance limit lies between 1 and 2.
        camera.transform.position = new Vector3(0, 0, 2);
        Host.Frame();

        // Enter and click while too far: no aim, no sound, and the player stays at the origin.
        obj.SendMessage("OnMouseEnter");
        obj.SendMessage("OnMouseDown");
        Assert.False(aim.activeSelf || sound.isPlaying);
        Assert.Equal(Vector3.zero, player.transform.position);

        camera.transform.position = new Vector3(0, 0, 1);
        Host.Frame();
        obj.SendMessage("OnMouseOver");
        Assert.True(aim.activeSelf);
        // The click copies the point's position (5,0,5) and its 90° yaw onto the player.
        obj.SendMessage("OnMouseDown");
        Assert.Equal(new Vector3(5, 0, 5), player.transform.position);
        Assert.Equal(90f, player.transform.eulerAngles.y, 2);
        Assert.True(sound.isPlaying);
        obj.SendMessage("OnMouseExit");
        Assert.False(aim.activeSelf);
    }

    [Fact]
    public void J26_TheDoorTurnsItsKnobSavesHPAndLoadsTheNextLevel()
    {
        Game.New();
        Host.Scene(3, () => Game.Obj("level_3"));
        GameObject door = Game.Obj("door"), knob = Game.Obj("knob", parent: door), loading = Game.Obj("loading");
        loading.SetActive(false);
        door.AddComponent<AudioSource>();
        NextLevel_click next = door.AddComponent<NextLevel_click>();
        next.next_level_ID = 3;
        next.doorKnob = knob;
        // With knobXYZ_012 = 1 the test expects the knob's local Y angle to become 45°.
        next.knobXYZ_012 = 1;
        next.nextLevelLoadingImage_PREF = loading;
        Host.Frame();
        Global._player_HP = 55;
        // A timeScale of 0.5 before the click checks that the door sets it back to 1.
        Time.timeScale = 0.5f;

        // Knob turn, loading image, sound, the saved player_HP of 55 and the timeScale reset all
        // happen at the click; the switch to scene 3 shows only after the next frame.
        door.SendMessage("NextLevel_CLICK");
        Assert.Equal(45f, knob.transform.localRotation.eulerAngles.y, 2);
        Assert.True(loading.activeSelf && door.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(55, PlayerPrefs.GetInt("player_HP"));
        Assert.Equal(1f, Time.timeScale);
        Host.Frame();
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(GameObject.Find("level_3"));
    }

    [Fact]
    public void J27_TheLoadingObjectLivesAcrossLoadsAndGoesAtSceneZero()
    {
        Game.New();
        // objTransform is static and survives between tests, so it is cleared before the first
        // load.
        DontDestroyOnLoad_OBJ.objTransform = null;
        // Both scene builders create a Loading_OBJ; after loading scene 3 One must still find the
        // first one, which fails if a second was kept.
        void Level()
        {
            GameObject keeper = Game.Obj("Loading_OBJ");
            keeper.AddComponent<DontDestroyOnLoad_OBJ>().loadingPrefab = Game.Obj("loading", parent: keeper);
        }
        Host.Scene(2, Level);
        Host.Scene(3, Level);
        Game.Load(2);
        DontDestroyOnLoad_OBJ kept = Game.One<DontDestroyOnLoad_OBJ>();
        // The loading child is switched on in scene 2 and must be hidden again after scene 3
        // loads.
        kept.loadingPrefab.SetActive(true);
        Game.Load(3);
        Assert.Same(kept, Game.One<DontDestroyOnLoad_OBJ>());
        Assert.True(kept.loadingPrefab && !kept.loadingPrefab.activeSelf);
        // Loading scene 0 destroys the kept object, so its bool conversion is false.
        Game.Load(0);
        Assert.False(kept);
    }

    [Fact]
    public void J28_AFallingBodySoundsOnceWhenItLandsButNeverInItsFirstTwoSeconds()
    {
        Game.New();
        GameObject box = Game.Obj("box");
        AudioSource sound = box.AddComponent<AudioSource>();
        Rigidbody body = box.AddComponent<Rigidbody>();
        box.AddComponent<CollisionSound>();
        var ground = new Collision(Game.Obj("ground").AddComponent<Collider>());
        // Upward velocity at the first contact, inside the first two seconds: the sound plays, but
        // muted.
        body.velocity = Vector3.up;
        Host.Frame();
        box.SendMessage("OnCollisionEnter", ground);
        Assert.True(sound.mute && sound.isPlaying);
        sound.Stop();

        // After 2 s, an exit and a frame: a Player contact is ignored, a ground contact plays
        // unmuted, and with zero velocity another ground hit stays silent.
        Host.Run(2f);
        box.SendMessage("OnCollisionExit", ground);
        Host.Frame();
        box.SendMessage("OnCollisionEnter", new Collision(Game.Obj("Player", "Player").AddComponent<Collider>()));
        Assert.False(sound.mute || sound.isPlaying);
        box.SendMessage("OnCollisionEnter", ground);
        Assert.True(sound.isPlaying);
        sound.Stop();
        body.velocity = Vector3.zero;
        box.SendMessage("OnCollisionEnter", ground);
        Assert.False(sound.isPlaying);
    }

    [Fact]
    public void J29_WindMovesBlendShapesPicturesCycleAndTheLookAtKeepsItsLimits()
    {
        Game.New();
        GameObject plant = Game.Obj("plant"), grass = Game.Obj("grass");
        SkinnedMeshRenderer plantMesh = plant.AddComponent<SkinnedMeshRenderer>(), grassMesh = grass.AddComponent<SkinnedMeshRenderer>();
        BlendShapesWind curve = plant.AddComponent<BlendShapesWind>();
        // The curve rises linearly from 0 to 100 over 10 s, and the loop expects weight = time × 2
        // × 10, for example a weight of 10 at 0.5 s.
        curve.animCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(10, 100));
        curve.wind_сurve_ON = true;
        // The noise-driven grass must keep its weight between 50 and 60.
        grass.AddComponent<BlendShapesWind>().wind_noise_ON = true;
        Texture[] frames = Enumerable.Range(0, 8).Select(i => new Texture { name = "frame_" + i }).ToArray();
        Renderer eight = Game.Obj("eight").AddComponent<Renderer>(), five = Game.Obj("five").AddComponent<Renderer>();
        eight.gameObject.AddComponent<Pictures_change>().textures = frames;
        // Null in slot 3: the shown order skips it, giving 0, 1, 2, 4 and repeating.
        five.gameObject.AddComponent<Pictures_change_5>().textures = new[] { frames[0], frames[1], frames[2], null, frames[4] };
        LookAt_WithLimiter look = Game.Obj("eyes").AddComponent<LookAt_WithLimiter>();
        // X_freeze leaves yaw only: the target (5,5,5) seen from the origin gives (0,45,0) with no
        // pitch.
        look.X_freeze = true;
        look.target = Game.Obj("target").transform;
        look.target.position = new Vector3(5, 5, 5);
        GameObject head = Game.Obj("head");
        LookAt_WithLimiter eye = Game.Obj("eye", parent: head).AddComponent<LookAt_WithLimiter>();
        // The target lies straight along world +z from the head at (5,5,0), so the eye facing it
        // has forward equal to Vector3.forward even though its parent is turned 90°.
        eye.x_MIN = eye.y_MIN = -1;
        eye.target = look.target;
        head.transform.position = new Vector3(5, 5, 0);
        head.transform.eulerAngles = new Vector3(0, 90, 0);

        var shown8 = new List<Texture>();
        var shown5 = new List<Texture>();
        for (int i = 0; i < 60; i++)
        {
            Host.Frame();
            // A texture is recorded only when it changes, so each list holds the order of distinct
            // pictures rather than one entry per frame.
            if (eight.material.mainTexture != shown8.LastOrDefault()) shown8.Add(eight.material.mainTexture);
            if (five.material.mainTexture != shown5.LastOrDefault()) shown5.Add(five.material.mainTexture);
            Assert.Equal(Time.time * 2 * 10, plantMesh.GetBlendShapeWeight(0), 1);
            Assert.InRange(grassMesh.GetBlendShapeWeight(0), 50f, 60f);
        }
        // All eight frames, then a wrap back to 0 and 1, within sixty frames.
        Assert.Equal(frames.Concat(frames.Take(2)), shown8.Take(10));
        Assert.Equal(new[] { 0, 1, 2, 4, 0, 1, 2, 4, 0, 1 }.Select(i => frames[i]), shown5.Take(10));
        Assert.Equal(new Vector3(0, 45, 0), look.transform.eulerAngles);
        Assert.Equal(Vector3.forward, eye.transform.forward);
    }

    [Fact]
    public void J30_ButtonsScaleOnHoverAndClickAndKeysSwapFonts()
    {
        Game.New();
        GameObject button = Game.Obj("button");
        button.transform.localScale = Vector3.one * 2;
        ButtonScale scale = button.AddComponent<ButtonScale>();
        Test_ChangeFont fonts = Game.Obj("fonts").AddComponent<Test_ChangeFont>();
        fonts.keyCode_AR = new[] { KeyCode.Alpha0, KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha8 };
        fonts.font_AR = new[] { new Font("a"), new Font("b"), new Font("c"), new Font("d") };
        fonts.texts_AR = new[] { Game.Obj("t1").AddComponent<Text>(), Game.Obj("t2").AddComponent<Text>() };
        Host.Frame();

        // From a scale of 2: hover sets 1.2 and press sets 0.8 as absolute values, release
        // restores 2, and hover followed by exit also ends at 2.
        scale.OnEnter();
        Assert.Equal(Vector3.one * 1.2f, button.transform.localScale);
        scale.OnClickDown();
        Assert.Equal(Vector3.one * 0.8f, button.transform.localScale);
        scale.OnClickUp();
        Assert.Equal(Vector3.one * 2, button.transform.localScale);
        scale.OnEnter();
        scale.OnExit();
        Assert.Equal(Vector3.one * 2, button.transform.localScale);

        // Alpha2 is at index 2 and Alpha8 at index 3 of keyCode_AR, so fonts are picked by array
        // position, not by key number.
        Host.Press(KeyCode.Alpha2);
        Host.Frame();
        Assert.All(fonts.texts_AR, t => Assert.Same(fonts.font_AR[2], t.font));
        Host.Press(KeyCode.Alpha8);
        Host.Frame();
        Assert.All(fonts.texts_AR, t => Assert.Same(fonts.font_AR[3], t.font));
    }

    [Fact]
    public void J31_PairsSwitchOnAtRandomTimesUntilNoneAreLeft()
    {
        Game.New();
        Start_Fred fred = Game.Obj("fred").AddComponent<Start_Fred>();
        fred.obj_LIST = new List<GameObject> { Game.Obj("door_1"), Game.Obj("door_2") };
        fred.mobs_LIST = new List<GameObject> { Game.Obj("mob_1"), Game.Obj("mob_2") };
        GameObject[] all = fred.obj_LIST.Concat(fred.mobs_LIST).ToArray();
        foreach (GameObject o in all) o.SetActive(false);
        // The start delay falls between 1 and 2 s: after 1.05 s exactly one door–mob pair with
        // matching index is on, and one second later all are on and the end-of-list message has
        // been printed.
        fred.minRandomStart_time = 1;
        fred.maxRandomStart_time = 2;
        Host.Frame();
        Host.Run(1.05f);
        Assert.Equal(2, all.Count(o => o.activeSelf));
        Assert.Equal(all[0].activeSelf, all[2].activeSelf);
        Assert.Contains("Массив закончен", Game.Output(() => Host.Run(1f)));
        Assert.All(all, o => Assert.True(o.activeSelf));
    }
}
