/*
 * Builds minimal mob scenes by hand and fires trigger callbacks with SendMessage instead of
 * physics, advancing simulated time with Host.Run. Level creates the player, its camera and two
 * waypoints and stores them in static fields. Mob reads those waypoints, so Level must run first
 * in each test. The tests cover patrolling, sight and alerting nearby mobs, chasing and losing the
 * player, waypoint and target triggers, melee and ranged attacks, and wave spawning with
 * difficulty steps.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class MobTests
{
    /// <summary>
    /// Filled by Level for each test and shared by Mob and the test bodies.
    /// </summary>
    static GameObject player;
    static Transform[] waypoints;

    /// <summary>
    /// Creates a mob with a collider, NavMeshAgent, Animator and Mob_AI. Walk and start speed are 1
    /// and run speed is 5. Random starting waypoints are switched off so the first target is
    /// predictable, and the vision mask holds only the bit for layer 8, the player's layer. The
    /// eyes child becomes the vision point used for line-of-sight checks.
    /// </summary>
    static Mob_AI Mob(string name, Vector3 position)
    {
        GameObject mob = Game.Obj(name, "mob");
        mob.transform.position = position;
        mob.AddComponent<Collider>();
        mob.AddComponent<NavMeshAgent>();
        mob.AddComponent<Animator>();
        Mob_AI ai = mob.AddComponent<Mob_AI>();
        ai.startAgentSpeed = ai.walkSpeed = 1;
        ai.runSpeed = 5;
        ai.canRun = true;
        ai.random_wp_onStart = false;
        ai.wp_AR = waypoints;
        ai.visionTrig_LayerMask = 1 << 8;
        ai.visionPoint = Game.Obj("eyes", parent: mob);
        return ai;
    }

    // A level: the player (on a layer that the mobs' sight ignores) with its camera, and two waypoints.
    static void Level()
    {
        Game.New();
        player = Game.Obj("Player", "Player");
        player.layer = 8;
        player.AddComponent<Collider>();
        Game.Obj("PlayerCamera", parent: player);
        // The player stands 20 units ahead on z. wp_0 lies 5 units ahead on z and wp_1 5 units
        // along x.
        player.transform.position = new Vector3(0, 0, 20);
        waypoints = new[] { Game.Obj("wp_0").transform, Game.Obj("wp_1").transform };
        waypoints[0].position = new Vector3(0, 0, 5);
        waypoints[1].position = new Vector3(5, 0, 0);
    }

    [Fact]
    public void J32_AMobPatrolsSeesThePlayerTellsNearMobsChasesAndLosesThePlayer()
    {
        Level();
        // The second mob stands 20 units away on x and is listed as a near mob that should share
        // sightings.
        Mob_AI mob = Mob("mob", Vector3.zero), near = Mob("near", new Vector3(-20, 0, 0));
        mob.otherMobs_alsoSee = true;
        mob.nearMobs_AR = new[] { near.gameObject };
        mob.afterTargetLossTime = 1;
        GameObject vision = Game.Obj("vision", parent: mob.gameObject);
        vision.AddComponent<MobVisionTRIG>();
        WP_TRIG trigger = waypoints[0].gameObject.AddComponent<WP_TRIG>();
        trigger.wp_AR = waypoints;
        // Heading for wp_0 at speed 1, the mob covers about 1.02 units in 1.02 s. Its z rounds to
        // 1.0 at one decimal place.
        Host.Run(1.02f);
        Assert.Equal(1f, mob.transform.position.z, 1);

        // Reaching wp_0 through its WP_TRIG advances the target to wp_1.
        waypoints[0].gameObject.SendMessage("OnTriggerEnter", mob.GetComponent<Collider>());
        Assert.Same(waypoints[1], mob.target);

        // Another mob inside the vision trigger does not count as seeing the player.
        vision.SendMessage("OnTriggerStay", near.GetComponent<Collider>());
        Assert.False(mob.sees_player);
        // Seeing the player alerts the near mob as well, retargets to the player and switches to
        // run speed 5. One second at that speed carries the mob past z 5.
        vision.SendMessage("OnTriggerStay", player.GetComponent<Collider>());
        Assert.True(mob.sees_player && near.sees_player);
        Assert.Same(player.transform, mob.target);
        Assert.Equal(5f, mob.agent.speed);
        Host.Run(1f);
        Assert.True(mob.transform.position.z > 5);

        // A wall halfway between the eyes and the player blocks the line of sight. With
        // afterTargetLossTime of 1, sight is still held at 0.9 s and lost by 1.1 s. The mob then
        // returns to a waypoint at walk speed.
        Collider wall = Game.Obj("wall").AddComponent<Collider>();
        wall.transform.position = (mob.visionPoint.transform.position + player.transform.position) / 2;
        vision.SendMessage("OnTriggerStay", player.GetComponent<Collider>());
        Host.Run(0.9f);
        Assert.True(mob.sees_player);
        Host.Run(0.2f);
        Assert.False(mob.sees_player);
        Assert.Contains(mob.target, waypoints);
        Assert.Equal(1f, mob.agent.speed);
    }

    [Fact]
    public void WaypointTriggers_RetargetHaltAndAlertMobsAndIgnoreOthers()
    {
        Level();
        Mob_AI mob = Mob("mob", Vector3.zero), second = Mob("second", Vector3.zero);
        // Both mobs pause for 1 s on waypoint triggers. The second mob checks that the trigger
        // handles every mob entering it, not only the first.
        mob.delay_on_WP_TRIG = second.delay_on_WP_TRIG = true;
        mob.delay_on_WP_TRIG_time = second.delay_on_WP_TRIG_time = 1;
        GameObject guide = Game.Obj("wpPlayer_TRIG", parent: mob.gameObject);
        Mob_wpPlayer_TRIG follow = guide.AddComponent<Mob_wpPlayer_TRIG>();
        follow.subtitles_text = Game.Obj("subtitles").AddComponent<UnityEngine.UI.Text>();
        WP_TRIG trigger = waypoints[0].gameObject.AddComponent<WP_TRIG>();
        trigger.wp_AR = waypoints;
        // With nameCheck on, this trigger only reacts to an object named "other".
        mob_newTarget_TRIG byName = Game.Obj("newTarget").AddComponent<mob_newTarget_TRIG>();
        byName.nameCheck = true;
        byName.necessaryName = "other";
        Host.Frame();

        // Each mob stops on entering wp_0. After the 1 s delay both target wp_1 and move at walk
        // speed again.
        waypoints[0].gameObject.SendMessage("OnTriggerEnter", mob.GetComponent<Collider>());
        waypoints[0].gameObject.SendMessage("OnTriggerEnter", second.GetComponent<Collider>());
        Assert.Equal(0f, mob.agent.speed);
        Host.Run(1.05f);
        Assert.All(new[] { mob, second }, m => Assert.Same(waypoints[1], m.target));
        Assert.Equal(1f, mob.agent.speed);

        // The player entering the guide trigger leaves the mob's target unchanged and shows a
        // subtitle. The subtitle is cleared again within about 4 s.
        guide.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Assert.Same(waypoints[1], mob.target);
        Assert.Equal("Follow me.", follow.subtitles_text.text);
        Host.Run(4.05f);
        Assert.Equal("", follow.subtitles_text.text);

        // A static waypoint trigger linked to the guide halts the mob that enters it and
        // deactivates both the guide and waypoint 1.
        GameObject.Find("wp_1").AddComponent<Mob_wp_static_TRIG>().mob_wpPlayer_TRIG = guide;
        Host.Frame();
        waypoints[1].gameObject.SendMessage("OnTriggerEnter", mob.GetComponent<Collider>());
        Assert.Equal(0f, mob.agent.speed);
        Assert.False(guide.activeSelf || waypoints[1].gameObject.activeSelf);

        Game.Obj("sees").AddComponent<sees_player_TRIG>().gameObject.SendMessage("OnTriggerEnter", mob.GetComponent<Collider>());
        Assert.True(mob.sees_player);
        // The mob is named "mob", so the name-checked trigger ignores it. With the check off, the
        // same trigger clears sees_player and sets the target back to wp_0.
        byName.gameObject.SendMessage("OnTriggerEnter", mob.GetComponent<Collider>());
        Assert.True(mob.sees_player);
        byName.nameCheck = false;
        byName.gameObject.SendMessage("OnTriggerEnter", mob.GetComponent<Collider>());
        Assert.False(mob.sees_player);
        Assert.Same(waypoints[0], mob.target);
    }

    [Fact]
    public void J33_TheAttackTriggerAttacksAPlayerInSightDrawsTheCameraAndTheRangedAttackEmits()
    {
        Level();
        Game.Obj("GENERAL_SCRIPTS").AddComponent<Scene>();
        // The player stands 2 units ahead, within the attack setup.
        player.transform.position = new Vector3(0, 0, 2);
        Mob_AI mob = Mob("mob", Vector3.zero);
        mob.can_attack = true;
        GameObject ranged = Game.Obj("spit", parent: mob.gameObject);
        ranged.AddComponent<ParticleSystem>();
        ranged.AddComponent<AudioSource>();
        mob.distance_attack_obj = ranged;
        // A clip of 100 samples at 100 Hz, one second long, used as the ranged-attack sound.
        mob.dist_attack_sounds_AR = new[] { AudioClip.Create("spit", 100, 1, 100, false) };
        GameObject reach = Game.Obj("attack_TRIG", parent: mob.gameObject);
        reach.AddComponent<Collider>();
        MobAttack_TRIG attack = reach.AddComponent<MobAttack_TRIG>();
        attack.visionPoint = mob.visionPoint;
        attack.mob_head_trans = mob.transform;
        attack.hand_capture_cam_point = Game.Obj("hand", parent: mob.gameObject).transform;
        attack.hand_capture_cam_point.position = new Vector3(0, 0, 1);
        attack.layerMask = 1 << 8;
        // The attack collider starts disabled and is enabled about one second in.
        Host.Frame();
        Assert.False(reach.GetComponent<Collider>().enabled);
        Host.Run(1.05f);
        Assert.True(reach.GetComponent<Collider>().enabled);

        // Entering the attack trigger starts an attack only once the mob sees the player. The
        // attack stops the agent, and leaving the trigger returns the mob to running at speed 5.
        reach.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Assert.False(mob.GetComponent<Animator>().GetBool("mob_attack"));
        mob.SEES_PLAYER();
        reach.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Assert.True(mob.GetComponent<Animator>().GetBool("mob_attack"));
        Assert.Equal(0f, mob.agent.speed);
        reach.SendMessage("OnTriggerExit", player.GetComponent<Collider>());
        Assert.False(mob.GetComponent<Animator>().GetBool("mob_attack"));
        Assert.True(mob.GetComponent<Animator>().GetBool("mob_run"));
        Assert.Equal(5f, mob.agent.speed);

        // A ranged attack emits 20 particles and plays a sound on the spit object.
        mob.gameObject.SendMessage("Distance_attack");
        Assert.Equal(20, ranged.GetComponent<ParticleSystem>().particleCount);
        Assert.True(ranged.GetComponent<AudioSource>().isPlaying);

        // With player_cam_move_to_mob on, the PlayerCamera becomes a child of the hand point and
        // reaches its position within one second.
        attack.player_cam_move_to_mob = true;
        Host.Run(1f);
        Transform camera = attack.hand_capture_cam_point.Find("PlayerCamera");
        Assert.Equal(attack.hand_capture_cam_point.position, camera.position);
    }

    [Fact]
    public void J34_ZonesSpawnWavesAwayFromThePlayerKillsBringTheNextWaveAndDifficultyStepsUp()
    {
        Level();
        // The mob is registered with Host.Prefab as the spawn prefab, and its waypoint array holds
        // one empty slot.
        GameObject mobPrefab = Mob("mob", Vector3.zero).gameObject;
        mobPrefab.GetComponent<Mob_AI>().wp_AR = new Transform[1];
        Host.Prefab(mobPrefab);
        MobSpawnSystem system = Game.Obj("MobSpawnSystem").AddComponent<MobSpawnSystem>();
        system.spawn_ON = true;
        // Wave size bounds. With 6 and 7 the test expects exactly 6 mobs per wave.
        system.random_mobs_MIN = 6;
        system.random_mobs_MAX = 7;
        system.mobs_AR = new[] { mobPrefab };
        system._MobSpawnSystem_TRIG_AR = Enumerable.Range(0, 2).Select(i =>
        {
            MobSpawnSystem_TRIG zone = Game.Obj("zone_" + i).AddComponent<MobSpawnSystem_TRIG>();
            zone._MobSpawnSystem = system;
            zone.trig_number = i;
            zone.spawn_points_AR = new[] { Game.Obj("point_" + i).transform };
            return zone;
        }).ToArray();
        Host.Frame();
        // The player enters zone 1.
        system._MobSpawnSystem_TRIG_AR[1].gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());

        int Alive() => Object.FindObjectsOfType<Mob_AI>().Length;
        // Destroys one mob, lets a frame pass so the destruction takes effect, and then reports
        // the kill through AddToMobCounter.
        void Kill(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Object.Destroy(Object.FindObjectsOfType<Mob_AI>()[0].gameObject);
                Host.Frame();
                system.AddToMobCounter();
            }
        }
        // After 6.1 s the first wave of six is out. Zone 1, where the player stands, received none
        // of them.
        Host.Run(6.1f);
        Assert.Equal(6, Alive());
        Assert.Equal(6, system.all_mobs_quantity);
        Assert.Equal(0, system.points_mobs_quantity_AR[1]);

        Kill(2);
        Assert.Equal(4, Alive());
        // The third kill of the wave brings a new wave: 4 - 1 + 6 = 9 alive. Likewise 7 - 1 + 6 =
        // 12 after the next third kill.
        Kill(1);
        Assert.Equal(9, Alive());
        Host.Run(2.1f);
        Kill(2);
        Assert.Equal(7, Alive());
        Kill(1);
        Assert.Equal(12, Alive());
        // Difficulty starts at 0, is 1 after another 600 s of play and 2 after a further 900 s.
        Assert.Equal(0, PlayerPrefs.GetInt("difficulty"));
        Host.Run(600f, 1f);
        Assert.Equal(1, PlayerPrefs.GetInt("difficulty"));
        Host.Run(900f, 1f);
        Assert.Equal(2, PlayerPrefs.GetInt("difficulty"));
    }
}
