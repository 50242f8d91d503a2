/*
 * Tests that build small scenes from bare GameObjects, drive scripts by sending Unity message
 * names such as OnTriggerEnter and OnParticleCollision through SendMessage, and then assert on
 * objects, PlayerPrefs, Global fields and the active scene. LevelTests registers a builder for
 * scene index 2 and follows a belch attack through to the death reload. TriggerTests covers
 * enable, disable, switch, spawn, random, light and saved-key triggers. Each test calls Game.New
 * first so the shared state starts from zero.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests
{
    // A first-person level: the player, a mob that belches at it, and the death trigger.
    static void MobLevel()
    {
        GameObject player = Game.Obj("Player", "Player");
        player.transform.position = new Vector3(0, 0, 4);
        // The controller is added but disabled; the test only reads its otherDirection field after
        // a hit.
        player.AddComponent<TankPhisController>().enabled = false;
        GameObject mob = Game.Obj("Mob", "mob");
        mob.AddComponent<NavMeshAgent>();
        Mob_AI ai = mob.AddComponent<Mob_AI>();
        // A one-slot waypoint array with a null entry and an attack force of 2; the push checked
        // later, (0,0,8), equals the player's position (0,0,4) scaled by this 2.
        ai.wp_AR = new Transform[1];
        ai.attack_force = 2;
        // The belch is a child of the mob, and the test finds it by the name "belch".
        Game.Obj("belch", parent: mob).AddComponent<Belch_attack>();
        // Death trigger object: at zero HP the test expects numberOfDead to rise and scene 2 to be
        // rebuilt.
        Game.Obj("death_player_TRIG").AddComponent<DeathPlayer_TRIG>();
    }

    [Fact]
    public void J33_ABelchHurtsAndPushesThePlayerAndAtZeroHPTheDeathIsCountedAndTheLevelReloads()
    {
        Game.New();
        // MobLevel is registered as the builder for index 2 before loading; HP is set only after
        // the extra frame, so the test controls the starting value of 60.
        Host.Scene(2, MobLevel);
        Game.Load(2);
        Host.Frame();
        Global._player_HP = 60;
        GameObject belch = GameObject.Find("belch"), player = GameObject.FindWithTag("Player");

        // First hit: 60 → 20, so each belch costs 40 HP, and with HP still above zero no death is
        // counted.
        belch.SendMessage("OnParticleCollision", player);
        Assert.Equal(20, Global._player_HP);
        Assert.Equal(new Vector3(0, 0, 8), player.GetComponent<TankPhisController>().otherDirection);
        Assert.Equal(0, PlayerPrefs.GetInt("numberOfDead"));

        // Second hit takes HP from 20 past zero (20 − 40), and the death count is expected in
        // PlayerPrefs at once, before any frame runs.
        belch.SendMessage("OnParticleCollision", player);
        Assert.Equal(1, PlayerPrefs.GetInt("numberOfDead"));
        Host.Frame();
        // After one frame the old belch is destroyed, so Unity's bool conversion gives false, and
        // MobLevel has rebuilt scene 2, so a new "belch" exists.
        Assert.False(belch);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(GameObject.Find("belch"));
    }
}

public class TriggerTests
{
    /// <summary>
    /// Gives a named, tagged object a Collider to pass as the other-collider argument of trigger
    /// messages.
    /// </summary>
    static Collider Body(string name, string tag = "Untagged") => Game.Obj(name, tag).AddComponent<Collider>();
    /// <summary>
    /// Two new objects, "a" and "b", set to the given active state and used as a trigger's target
    /// array.
    /// </summary>
    static GameObject[] Objs(bool active) => new[] { Game.Obj("a"), Game.Obj("b") }.Select(o => { o.SetActive(active); return o; }).ToArray();

    [Fact]
    public void J21_TriggersEnableDisableSwitchSpawnAndRandomlyEnable()
    {
        Game.New();
        Collider player = Body("Player", "Player");
        Enable_TRIG enable = Game.Obj("enable").AddComponent<Enable_TRIG>();
        enable.enableDisable_obj_AR = Objs(false);
        Disable_if_enabled_TRIG untilDisabled = Game.Obj("until").AddComponent<Disable_if_enabled_TRIG>();
        // Linked to enable: entering it should switch off enable's targets, and a later enter on
        // enable turns them back on.
        untilDisabled._Enable_TRIG = enable;
        EnableDisableSwitch_TRIG inside = Game.Obj("switch").AddComponent<EnableDisableSwitch_TRIG>();
        inside.enableDisable_obj_AR = Objs(false);
        Disable_TRIG disable = Game.Obj("disable").AddComponent<Disable_TRIG>();
        disable.disable_obj_AR = Objs(true);
        Instantiate_TRIG spawn = Game.Obj("spawn").AddComponent<Instantiate_TRIG>();
        // Registered prefab; the clone is expected to keep its (1,2,3) position.
        GameObject prefab = Host.Prefab(Game.Obj("crate"));
        prefab.transform.position = new Vector3(1, 2, 3);
        spawn.inst_obj_AR = new[] { prefab };
        RandomEnable_TRIG random = Game.Obj("random").AddComponent<RandomEnable_TRIG>();
        random.enableDisable_obj_AR = Objs(false);
        // minRandomValue 1 is how this test makes the random trigger fire on its one enter.
        random.minRandomValue = 1;
        Host.Frame();

        // Every trigger gets the same Player collider: enable, switch and random should activate
        // their targets, disable should deactivate its targets, and spawn should produce
        // "crate(Clone)".
        foreach (MonoBehaviour trigger in new MonoBehaviour[] { enable, inside, disable, spawn, random })
            trigger.gameObject.SendMessage("OnTriggerEnter", player);
        Assert.All(enable.enableDisable_obj_AR.Concat(inside.enableDisable_obj_AR).Concat(random.enableDisable_obj_AR), o => Assert.True(o.activeSelf));
        Assert.All(disable.disable_obj_AR, o => Assert.False(o.activeSelf));
        Assert.Equal(new Vector3(1, 2, 3), GameObject.Find("crate(Clone)").transform.position);

        untilDisabled.gameObject.SendMessage("OnTriggerEnter", player);
        Assert.All(enable.enableDisable_obj_AR, o => Assert.False(o.activeSelf));
        enable.gameObject.SendMessage("OnTriggerEnter", player);
        Assert.True(enable.enableDisable_obj_AR[0].activeSelf);
        // Leaving the switch trigger turns its targets off again.
        inside.gameObject.SendMessage("OnTriggerExit", player);
        Assert.All(inside.enableDisable_obj_AR, o => Assert.False(o.activeSelf));
    }

    [Fact]
    public void Triggers_MatchByTagByNameOrAnyColliderAndTheirOneShotOptionsTurnThemOff()
    {
        Game.New();
        // One collider tagged Player and two untagged ones named door and stone, one for each
        // match mode.
        Collider player = Body("Player", "Player"), door = Body("door"), stone = Body("stone");
        Enable_TRIG byTag = Game.Obj("byTag").AddComponent<Enable_TRIG>(), byName = Game.Obj("byName").AddComponent<Enable_TRIG>(), any = Game.Obj("any").AddComponent<Enable_TRIG>();
        byTag.enableDisable_obj_AR = Objs(false);
        // byTag keeps the default tag check, which should reject stone and accept Player;
        // disable_after then deactivates the trigger object itself.
        byTag.disable_after = true;
        byName.enableDisable_obj_AR = Objs(false);
        // byName drops the tag check and matches the collider name "door", so Player is rejected.
        byName.tag_check_ON = false;
        byName.name_check_ON = true;
        byName.obj_name = "door";
        any.enableDisable_obj_AR = Objs(false);
        // With both checks off, any collider fires it, here stone.
        any.tag_check_ON = false;
        RandomEnable_TRIG never = Game.Obj("never").AddComponent<RandomEnable_TRIG>(), always = Game.Obj("always").AddComponent<RandomEnable_TRIG>();
        never.enableDisable_obj_AR = Objs(false);
        // A needed value of 2 is never reached, so never enables nothing, yet disable_after_enter
        // still switches it off on that enter.
        never.needValueForEnable = 2;
        never.disable_after_enter = true;
        always.enableDisable_obj_AR = Objs(false);
        always.minRandomValue = 1;
        // always enables its targets first, and disable_after_work then switches it off.
        always.disable_after_work = true;
        Host.Frame();

        byTag.gameObject.SendMessage("OnTriggerEnter", stone);
        byName.gameObject.SendMessage("OnTriggerEnter", player);
        // The mismatches come first: stone on byTag and Player on byName must change nothing.
        Assert.False(byTag.enableDisable_obj_AR[0].activeSelf || byName.enableDisable_obj_AR[0].activeSelf);
        byTag.gameObject.SendMessage("OnTriggerEnter", player);
        byName.gameObject.SendMessage("OnTriggerEnter", door);
        any.gameObject.SendMessage("OnTriggerEnter", stone);
        Assert.True(byTag.enableDisable_obj_AR[0].activeSelf && byName.enableDisable_obj_AR[0].activeSelf && any.enableDisable_obj_AR[0].activeSelf);
        // Only byTag had a one-shot option, so only byTag is inactive and byName stays on.
        Assert.False(byTag.gameObject.activeSelf);
        Assert.True(byName.gameObject.activeSelf);

        never.gameObject.SendMessage("OnTriggerEnter", player);
        always.gameObject.SendMessage("OnTriggerEnter", player);
        Assert.False(never.enableDisable_obj_AR[0].activeSelf || never.gameObject.activeSelf);
        Assert.True(always.enableDisable_obj_AR[0].activeSelf);
        Assert.False(always.gameObject.activeSelf);
    }

    [Fact]
    public void J22_TriggersSwitchLightsAndALightFlickers()
    {
        Game.New();
        Light a = Game.Obj("a").AddComponent<Light>(), b = Game.Obj("b").AddComponent<Light>(), both = Game.Obj("both").AddComponent<Light>();
        a.enabled = false;
        LightsDisabler switcher = Game.Obj("lights").AddComponent<LightsDisabler>();
        switcher.lights_for_enable_AR = new[] { a, both };
        // both sits in both lists and must end up disabled, so the disable list wins; the null
        // entry sits among real lights that must still switch.
        switcher.lights_for_disable_AR = new[] { b, both, null };
        LightsDisabler_TRIG back = Game.Obj("lights_TRIG").AddComponent<LightsDisabler_TRIG>();
        back.lights_for_enable_AR = new[] { b, null };
        back.lights_for_disable_AR = new[] { a };
        Light lamp = Game.Obj("lamp").AddComponent<Light>();
        lamp.gameObject.AddComponent<randomLight>();
        Host.Frame();

        switcher.gameObject.SendMessage("OnTriggerEnter", Body("Player"));
        Assert.True(a.enabled);
        Assert.False(b.enabled || both.enabled);
        // No collider argument is sent, so back is expected to fire without checking who entered.
        back.gameObject.SendMessage("OnTriggerEnter");
        Assert.True(b.enabled);
        Assert.False(a.enabled);

        var seen = new System.Collections.Generic.HashSet<float>();
        // Twenty half-second steps: the intensity must stay within [2, 4] and take more than 10
        // distinct values, so it keeps changing.
        for (int i = 0; i < 20; i++)
        {
            Host.Run(0.5f);
            Assert.InRange(lamp.intensity, 2f, 4f);
            seen.Add(lamp.intensity);
        }
        Assert.True(seen.Count > 10);
    }

    [Fact]
    public void J23_ASavedKeyHidesObjectsThatAreNoLongerNeeded()
    {
        Game.New();
        // Only mission_done is set; mission_open is absent because Game.New cleared the prefs.
        PlayerPrefs.SetInt("mission_done", 1);
        PP_key_check_and_disable_AR done = Game.Obj("done").AddComponent<PP_key_check_and_disable_AR>(), open = Game.Obj("open").AddComponent<PP_key_check_and_disable_AR>();
        done.PP_key_name = "mission_done";
        // A null slot sits next to door, and door must still be hidden.
        done.disabled_objects_AR = new[] { Game.Obj("door"), null };
        open.PP_key_name = "mission_open";
        open.disabled_objects_AR = new[] { Game.Obj("gate") };
        // Hiding is expected during the first frame, with no trigger message, based only on
        // whether the key exists.
        Host.Frame();
        Assert.False(done.disabled_objects_AR[0].activeSelf);
        Assert.True(open.disabled_objects_AR[0].activeSelf);
    }
}
