/*
 * Tests the arena in the test host's simulated frames. Each test sets up through Game.Arena,
 * Game.New or Game.Load, drives tanks with Host.Axis, moves time on with Host.Frame or Host.Run,
 * and finds tanks by their Player_1 and Player_2 tags. Contacts are not simulated, so every hit,
 * trigger and collision is sent by hand as OnTriggerEnter, OnTriggerExit or OnCollisionEnter with
 * the other object's collider. Several checks are ranges of distance or angle over a fixed run
 * time, so they fix speeds: changing a speed or a damage in the game scripts means changing these
 * ranges.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ArenaTests
{
    /// <summary>
    /// Gives null once the tank's tag has changed, as in J17, so a test that retags a tank must
    /// keep its own reference to it.
    /// </summary>
    static GameObject Tank(int player) => GameObject.FindWithTag("Player_" + player);

    /// <summary>
    /// Builds a breakable prop with a mesh collider, a visible whole child and an inactive parts
    /// child; breaking it is expected to hide the whole and show the parts. J10 tags it
    /// DestructibleObj for a rocket hit, and J16 leaves it Untagged and breaks it by collision.
    /// </summary>
    static DestructibleObj Prop(string tag)
    {
        GameObject prop = Game.Obj("box", tag);
        prop.AddComponent<MeshCollider>();
        DestructibleObj destructible = prop.AddComponent<DestructibleObj>();
        destructible.whole_obj = Game.Obj("whole", parent: prop);
        destructible.parts_PREFAB = Game.Obj("parts", parent: prop);
        destructible.parts_PREFAB.SetActive(false);
        return destructible;
    }

    [Fact]
    public void J08_TheAxesDriveTheTankAndAHitPushesItUntilThePushFades()
    {
        Game.Arena();
        GameObject tank = Tank(1);
        AudioSource engine = tank.GetComponent<TankPhisController>().move_sound;
        Vector3 start = tank.transform.position;

        // Full forward input for one second is expected to move the tank 9 to 10.1 units along z,
        // about 10 units per second, with the engine sound playing.
        Host.Axis("Vertical_1", 1);
        Host.Run(1f);
        Assert.InRange(tank.transform.position.z - start.z, 9f, 10.1f);
        Assert.True(engine.isPlaying);
        Host.Axis("Vertical_1", 0);
        Host.Axis("Horizontal_1", 1);
        Host.Run(1f);
        // eulerAngles wraps into 0 to 360, so a turn the wrong way would read near 270 and fail
        // this check of an 85 to 90.1 degree yaw.
        Assert.InRange(tank.transform.eulerAngles.y, 85f, 90.1f);
        Host.Axis("Horizontal_1", 0);
        Host.Frame();
        Assert.False(engine.isPlaying);

        Vector3 before = tank.transform.position;
        // The rocket is placed one unit on the -x side of the tank, and the hit below is expected
        // to push the tank toward +x.
        GameObject rocket = Object.Instantiate(tank.GetComponentInChildren<RocketsWeapon>().rocket, before - Vector3.right, Quaternion.identity);
        Host.Frame();
        rocket.SendMessage("OnTriggerEnter", tank.GetComponent<Collider>());
        Assert.Equal(70, tank.GetComponent<TankPlayer>().HP);
        Host.Run(0.5f);
        Assert.True(tank.transform.position.x - before.x > 2f);
        Host.Run(3f);
        // After three more seconds the push held in otherDirection must be below 0.1, so the push
        // fades and does not last.
        Assert.True(tank.GetComponent<TankPhisController>().otherDirection.magnitude < 0.1f);
    }

    [Fact]
    public void J09_TheTowerTurnsToTheRivalThenEachRocketsShootFiresFromEveryPoint()
    {
        Game.Arena(2, 3);
        GameObject tank = Tank(1);
        RocketsWeapon weapon = tank.GetComponentInChildren<RocketsWeapon>();
        Animator animator = weapon.GetComponent<Animator>();
        Host.Frame();
        // Fire_ON is still off after the first frame; it is expected on only after the tower has
        // had three seconds to turn.
        Assert.False(animator.GetBool("Fire_ON"));

        Host.Run(3f);
        Vector3 toRival = (Tank(2).transform.position - tank.transform.position).normalized;
        // A dot product above 0.99 means the tower's forward is within about 8.1 degrees of the
        // direction to the rival (acos 0.99).
        Assert.True(Vector3.Dot(tank.transform.Find("TowersPrefab").forward, toRival) > 0.99f);
        Assert.True(animator.GetBool("Fire_ON"));

        int ammo = tank.GetComponent<TankPlayer>().rocketsAmmo_count;
        weapon.gameObject.SendMessage("RocketsShoot");
        Rocket[] rockets = Object.FindObjectsOfType<Rocket>();
        Assert.Equal(3, rockets.Length);
        // One shot with tank choice 2 gives three rockets, yet the ammo count drops by one, so
        // ammo is counted per shot, not per rocket.
        Assert.Equal(ammo - 1, tank.GetComponent<TankPlayer>().rocketsAmmo_count);
        float distance = Vector3.Distance(rockets[0].transform.position, Tank(2).transform.position);
        Host.Run(0.5f);
        // Closing 9 to 10.1 units in half a second means a rocket speed of about 20 units per
        // second.
        Assert.InRange(distance - Vector3.Distance(rockets[0].transform.position, Tank(2).transform.position), 9f, 10.1f);
    }

    [Fact]
    public void J14_TheArenaPlaysRoundsUntilAThirdWinShowsTheTranslatedWinnerAndResetsTheCounts()
    {
        Game.New();
        // Language index 2 is expected to give the German winner text asserted below.
        PlayerPrefs.SetInt("Language", 2);
        Global.player_1_tank_ID = 2;
        Game.Load(1);
        VictoryCounter counter = null;
        // The loop is capped at 30000 frames (50 × 600), so a match that never ends fails instead
        // of hanging.
        for (int frame = 0; frame < 50 * 600 && !(counter && counter.winnerPrefab.activeSelf); frame++)
        {
            Arena.Frame();
            // The counter is looked up again every frame because a scene reload destroys the old
            // VictoryCounter, as the draw test shows.
            counter = GameObject.Find("VictoryCounter_Canvas").GetComponent<VictoryCounter>();
        }

        Assert.True(counter.winnerPrefab.activeSelf);
        // Joining both texts lets the check pass whichever side won; the asserted sentences hold
        // only if the other side's text is empty.
        string winner = counter.winner_red_text_AR[0].text + counter.winner_blue_text_AR[0].text;
        Assert.Contains(winner, new[] { "Spieler 1 hat gewonnen!", "Spieler 2 hat gewonnen!" });
        // The winner's text shows 3 while Global's counts are already back to zero, so the display
        // keeps the final score after the totals are reset.
        Assert.Equal("3", (winner.Contains("1") ? counter.player_1_red_text_AR : counter.player_2_blue_text_AR)[0].text);
        Assert.Equal(0, Global.player_1_victory_count + Global.player_2_victory_count);
        Host.Run(5.1f);
        Assert.False(GameObject.Find("VictoryCounter_Canvas").GetComponent<VictoryCounter>().winnerPrefab.activeSelf);
    }

    [Fact]
    public void J07_TheChosenTanksAppearAtSpawnPointsAndTheCameraFollowsTheirMidpointAndWidens()
    {
        Game.Arena(1, 0);
        GameObject one = Tank(1), two = Tank(2);
        Assert.Equal("Tank_1(Clone)", one.name);
        Assert.Equal("Tank_3(Clone)", two.name);
        // Assert.Contains goes through Vector3.Equals, which uses the tolerant ==, so a tiny float
        // error still matches a spawn point.
        Assert.Contains(one.transform.position, Game.One<TankEnabler>().player_1_points_AR.Select(p => p.position));
        Assert.Contains(two.transform.position, Game.One<TankEnabler>().player_2_points_AR.Select(p => p.position));

        Transform rig = Game.One<TwoPlayersCamera>().transform;
        one.transform.position = new Vector3(-20, 0, 4);
        two.transform.position = new Vector3(32, 0, 4);
        Host.Run(2f);
        // With tanks at x -20 and 32 the midpoint is (6, 0, 4), and the rig is expected 20 units
        // above it after two seconds.
        Assert.Equal(new Vector3(6, 20, 4), rig.position);
        // 52 units between the tanks should give a field of view of 80, checked to three decimals;
        // 10 units apart is expected to give 50 after a single frame.
        Assert.Equal(80f, rig.GetComponentInChildren<Camera>().fieldOfView, 3);
        two.transform.position = new Vector3(-10, 0, 4);
        Host.Frame();
        Assert.Equal(50f, rig.GetComponentInChildren<Camera>().fieldOfView);
    }

    [Fact]
    public void J10_ARocketHitsTanksBreaksPropsAndPushesBodiesTheElectroTriggerSetsItOffBlastWavesPush()
    {
        Game.Arena();
        DestructibleObj destructible = Prop("DestructibleObj");
        GameObject prop = destructible.gameObject, whole = destructible.whole_obj, parts = destructible.parts_PREFAB;
        // Both bodies stand five units ahead of the rocket. The hit is expected to push the plain
        // crate along +z and to leave the body tagged Ball still.
        Rigidbody body = Game.Obj("crate").AddComponent<Rigidbody>(), ball = Game.Obj("ball", "Ball").AddComponent<Rigidbody>();
        body.transform.position = ball.transform.position = new Vector3(0, 0, 5);
        body.gameObject.AddComponent<Collider>();
        ball.gameObject.AddComponent<Collider>();
        Rocket rocket = Object.Instantiate(Tank(1).GetComponentInChildren<RocketsWeapon>().rocket, Vector3.zero, Quaternion.identity).GetComponent<Rocket>();
        Host.Frame();

        rocket.gameObject.SendMessage("OnTriggerEnter", prop.GetComponent<Collider>());
        Assert.False(whole.activeSelf);
        Assert.True(parts.activeSelf);
        Assert.False(prop.GetComponent<Collider>().enabled);
        Assert.True(body.velocity.z > 0);
        Assert.Equal(Vector3.zero, ball.velocity);
        Assert.True(rocket.exlosion.activeSelf);
        Assert.False(rocket.move_ON);
        Host.Run(3.1f);
        // False here comes from Object's bool conversion, which treats a destroyed object as dead,
        // so the rocket must be gone within 3.1 seconds.
        Assert.False(rocket);

        Rocket second = Object.Instantiate(Tank(1).GetComponentInChildren<RocketsWeapon>().rocket, Tank(2).transform.position + Vector3.right, Quaternion.identity).GetComponent<Rocket>();
        GameObject electro = Game.Obj("electro_TRIG", parent: second.gameObject);
        // The electro trigger is a child of a rocket one unit beside tank 2; its hit costs the
        // tank 30 HP and deactivates the trigger.
        electro.AddComponent<Rocket_electro_TRIG>()._Rocket = second;
        Host.Frame();
        electro.SendMessage("OnTriggerEnter", Tank(2).GetComponent<Collider>());
        Assert.Equal(70, Tank(2).GetComponent<TankPlayer>().HP);
        Assert.False(electro.activeSelf);

        Vector3 bodyVelocity = body.velocity;
        BlastWave blast = Game.Obj("blast").AddComponent<BlastWave>();
        blast.waveRadius = 10;
        // A blast of radius 10 one unit behind the body must add +z velocity within one frame and
        // remove its own object within two seconds.
        blast.transform.position = body.transform.position - Vector3.forward;
        Host.Frame();
        Assert.True(body.velocity.z > bodyVelocity.z);
        Host.Run(2f);
        Assert.Null(GameObject.Find("blast"));

        Tank(1).SendMessage("BlastWave");
        Vector3 away = Tank(2).transform.position - Tank(1).transform.position;
        // Tank 2's otherDirection is expected to be 50 times the full vector from tank 1 to tank
        // 2, not normalised.
        Assert.Equal(away * 50, Tank(2).GetComponent<TankPhisController>().otherDirection);
    }

    [Fact]
    public void J11_HitsSlideTheHPBarSmokeAtThirtyAndAtZeroTheTankBreaksAndItsDeathIsReported()
    {
        Game.Arena();
        Host.Frame();
        TankPlayer one = Tank(1).GetComponent<TankPlayer>(), two = Tank(2).GetComponent<TankPlayer>();
        VictoryCounter counter = Game.One<VictoryCounter>();
        one.HIT(20);
        two.HIT(20);
        // 20 damage slides player 1's bar 40 units left and player 2's 40 units right, 2 units per
        // HP point.
        Assert.Equal(-40f, counter.HP_P1_red_image.rectTransform.localPosition.x);
        Assert.Equal(40f, counter.HP_P2_blue_image.rectTransform.localPosition.x);
        Assert.False(one.smoke_LOW_HP.activeSelf);
        one.HIT(50);
        Assert.True(one.smoke_LOW_HP.activeSelf);

        // The last 30 damage, 100 in all, is expected to freeze the body, turn off the collider,
        // hide the mesh, smoke and tower, spawn a TankParts clone, count one death and stop the
        // survivor's weapon animator.
        one.HIT(30);
        Assert.True(Tank(1).GetComponent<Rigidbody>().isKinematic);
        Assert.False(Tank(1).GetComponent<Collider>().enabled);
        Assert.False(one.frame_mesh.activeSelf || one.smoke_LOW_HP.activeSelf || one.towersPrefab.activeSelf);
        Assert.NotNull(GameObject.Find("TankParts(Clone)"));
        Assert.Equal(1, counter.deadPlayersCount);
        Assert.False(two.weapons_AR[0].GetComponent<Animator>().enabled);
        Host.Frame();
        // TankPlayer is expected to be gone on the next frame, not at once.
        Assert.Null(Tank(1).GetComponent<TankPlayer>());
    }

    [Fact]
    public void J12_ARivalCloseBySwitchesTheTankToItsSpinningBladeWhichHurtsAndPushesAndLeavingSwitchesBack()
    {
        Game.Arena();
        GameObject tower = Tank(1).transform.Find("TowersPrefab").gameObject, rival = Tank(2);
        GameObject blade = Game.Obj("blade", parent: tower);
        blade.AddComponent<Collider>().enabled = false;
        blade.AddComponent<AudioSource>();
        MeleeWeaponBlade_TRIG hurt = blade.AddComponent<MeleeWeaponBlade_TRIG>();
        hurt.hitSparks = blade.AddComponent<ParticleSystem>();
        GameObject near = Game.Obj("melee_ON_TRIG", parent: Tank(1));
        MeleeWeapon_ON_TRIG melee = near.AddComponent<MeleeWeapon_ON_TRIG>();
        melee.blade_col = blade.GetComponent<Collider>();
        melee.tower = tower.transform;
        melee.bladeAnimator = blade.AddComponent<Animator>();
        melee.blade_ON_Sound = near.AddComponent<AudioSource>();
        melee.blade_OFF_Sound = Game.Obj("blade_OFF").AddComponent<AudioSource>();
        // A turn rate of 90 over the half second run below gives the 45 degrees of yaw checked
        // after the rival enters.
        melee.rot_speed = 90;
        Host.Run(3f);

        near.SendMessage("OnTriggerEnter", rival.GetComponent<Collider>());
        // Entering the trigger is expected to switch to the blade: melee on, Blade_ON set, tower
        // tracking and Fire_ON off, blade collider and sound on.
        Assert.True(Tank(1).GetComponent<TankPlayer>().melee_attack_ON);
        Assert.True(melee.bladeAnimator.GetBool("Blade_ON"));
        Assert.False(tower.GetComponent<LookAtSmooth>().enabled);
        Assert.False(Tank(1).GetComponentInChildren<Animator>().GetBool("Fire_ON"));
        Assert.True(blade.GetComponent<Collider>().enabled && melee.blade_ON_Sound.isPlaying);
        float yaw = tower.transform.eulerAngles.y;
        Host.Run(0.5f);
        Assert.Equal((yaw + 45f) % 360f, tower.transform.eulerAngles.y, 1);

        blade.SendMessage("OnTriggerEnter", rival.GetComponent<Collider>());
        Assert.Equal(80, rival.GetComponent<TankPlayer>().HP);
        // A blade hit takes 20 HP, pushes the rival by five times the blade-to-rival offset and
        // emits 200 sparks.
        Assert.Equal((rival.transform.position - blade.transform.position) * 5, rival.GetComponent<TankPhisController>().otherDirection);
        Assert.Equal(200, hurt.hitSparks.particleCount);

        near.SendMessage("OnTriggerExit", rival.GetComponent<Collider>());
        Assert.False(Tank(1).GetComponent<TankPlayer>().melee_attack_ON);
        Assert.True(tower.GetComponent<LookAtSmooth>().enabled);
        Assert.False(blade.GetComponent<Collider>().enabled);
        Assert.True(melee.blade_OFF_Sound.isPlaying);
    }

    [Fact]
    public void J13_FallingOffTheArenaKillsTheTank()
    {
        Game.Arena();
        Host.Frame();
        Rigidbody body = Tank(2).GetComponent<Rigidbody>();
        body.velocity = new Vector3(0, -5, 0);
        Host.Axis("Vertical_2", 1);
        Host.Frame();
        // The -5 vertical speed survives a frame of forward drive, so driving is expected to keep
        // the y velocity and the tank sinks below 0.
        Assert.Equal(-5f, body.velocity.y);
        Assert.True(body.transform.position.y < 0);
        GameObject.Find("FallDeath_TRIG").SendMessage("OnTriggerEnter", Tank(2).GetComponent<Collider>());
        Assert.False(Tank(2).GetComponent<TankPhisController>().enabled);
        Assert.False(Tank(2).transform.Find("TowersPrefab").GetComponent<LookAtSmooth>().enabled);
        Assert.Equal(1, Game.One<VictoryCounter>().deadPlayersCount);
    }

    [Fact]
    public void VictoryCounter_TwoDeathsMakeADrawAndTheArenaReloads()
    {
        Game.Arena();
        Host.Frame();
        VictoryCounter counter = Game.One<VictoryCounter>();
        // Player 2 dies one second after player 1. Then 2.1 seconds later the old counter must be
        // gone, meaning the scene was reloaded, with no victory counted for either side.
        counter.PlayerDead(1);
        Host.Run(1f);
        counter.PlayerDead(2);
        Host.Run(2.1f);
        Assert.False(counter);
        Assert.Equal(0, Global.player_1_victory_count + Global.player_2_victory_count);
        Assert.Equal(0, Game.One<VictoryCounter>().deadPlayersCount);
    }

    [Fact]
    public void J15_AnAdShowsEveryTwoOrThreeRounds()
    {
        Game.Arena();
        Host.Frame();
        VictoryCounter counter = Game.One<VictoryCounter>();
        // Game.Output captures console text, where the stub ad service prints Advertisement shown;
        // one new round shows no ad, and the next two together show exactly one.
        Assert.DoesNotContain("Advertisement shown", Game.Output(counter.NewRound));
        string next = Game.Output(() => { counter.NewRound(); counter.NewRound(); });
        Assert.Single(next.Split('\n'), line => line == "Advertisement shown");
    }

    [Fact]
    public void J16_APropBreaksWhenATankDrivesIntoIt()
    {
        Game.Arena();
        DestructibleObj destructible = Prop("Untagged");
        GameObject prop = destructible.gameObject, whole = destructible.whole_obj, parts = destructible.parts_PREFAB;
        Host.Frame();
        // A collision with a collider on a plain object leaves the prop whole; only the tank's
        // collider breaks it.
        prop.SendMessage("OnCollisionEnter", new Collision(Game.Obj("wall").AddComponent<Collider>()));
        Assert.True(whole.activeSelf);
        prop.SendMessage("OnCollisionEnter", new Collision(Tank(1).GetComponent<Collider>()));
        Assert.False(whole.activeSelf);
        Assert.True(parts.activeSelf);
    }

    [Fact]
    public void J17_AnAmmoPickupAddsRocketsByDifficultyAndHides()
    {
        Game.Arena();
        Host.Frame();
        TankPlayer tank = Tank(1).GetComponent<TankPlayer>();
        // After this retag Tank(1) finds nothing, so the test keeps the TankPlayer reference.
        tank.tag = "Player";
        PlayerPrefs.SetInt("difficulty", 1);
        AudioSource sound = Game.Obj("taking_obj_sound").AddComponent<AudioSource>();
        GameObject pickup = Game.Obj("ammo");
        pickup.AddComponent<Collider>();
        Ammo_obj ammo = pickup.AddComponent<Ammo_obj>();
        ammo.ammo_mesh = Game.Obj("ammo_mesh", parent: pickup);
        Host.Frame();

        pickup.SendMessage("GetAmmo");
        // With difficulty 1 the pickup is expected to leave 34 rockets, play the sound and hide
        // both its collider and its mesh.
        Assert.Equal(34, tank.rocketsAmmo_count);
        Assert.True(sound.isPlaying);
        Assert.False(pickup.GetComponent<Collider>().enabled || ammo.ammo_mesh.activeSelf);
    }

    [Fact]
    public void RocketsWeapon_FiresOneRocketPerPointForOneAndTwoPoints()
    {
        foreach (int tank in new[] { 0, 1 })
        {
            Game.Arena(tank, 3);
            Host.Frame();
            Tank(1).GetComponentInChildren<RocketsWeapon>().gameObject.SendMessage("RocketsShoot");
            // Choice 0 gives one rocket per shot and choice 1 gives two, as choice 2 gives three
            // in J09. The count covers every live rocket, so each pass relies on its own
            // Game.Arena call.
            Assert.Equal(tank + 1, Object.FindObjectsOfType<Rocket>().Length);
        }
    }

    [Fact]
    public void GlobalLoad_SceneOneStartsAtFullHPAndOtherScenesLoadTheSavedHP()
    {
        Game.New();
        PlayerPrefs.SetInt("player_HP", 40);
        Game.Load(0);
        // After scene 0, Global.Load reads back the saved 40; loading scene 1 is expected to reset
        // _player_HP to 100.
        Global.Load();
        Assert.Equal(40, Global._player_HP);
        Game.Load(1);
        Assert.Equal(100, Global._player_HP);
    }
}
