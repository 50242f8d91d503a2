using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ArenaTests
{
    static GameObject Tank(int player) => GameObject.FindWithTag("Player_" + player);

    [Fact]
    public void J08_TheAxesDriveTheTankAndAHitPushesItUntilThePushFades()
    {
        Game.Arena();
        GameObject tank = Tank(1);
        AudioSource engine = tank.GetComponent<TankPhisController>().move_sound;
        Vector3 start = tank.transform.position;

        Host.Axis("Vertical_1", 1);
        Host.Run(1f);
        Assert.InRange(tank.transform.position.z - start.z, 9f, 10.1f);
        Assert.True(engine.isPlaying);
        Host.Axis("Vertical_1", 0);
        Host.Axis("Horizontal_1", 1);
        Host.Run(1f);
        Assert.InRange(tank.transform.eulerAngles.y, 85f, 90.1f);
        Host.Axis("Horizontal_1", 0);
        Host.Frame();
        Assert.False(engine.isPlaying);

        Vector3 before = tank.transform.position;
        GameObject rocket = Object.Instantiate(tank.GetComponentInChildren<RocketsWeapon>().rocket, before - Vector3.right, Quaternion.identity);
        Host.Frame();
        rocket.SendMessage("OnTriggerEnter", tank.GetComponent<Collider>());
        Assert.Equal(70, tank.GetComponent<TankPlayer>().HP);
        Host.Run(0.5f);
        Assert.True(tank.transform.position.x - before.x > 2f);
        Host.Run(3f);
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
        Assert.False(animator.GetBool("Fire_ON"));

        Host.Run(3f);
        Vector3 toRival = (Tank(2).transform.position - tank.transform.position).normalized;
        Assert.True(Vector3.Dot(tank.transform.Find("TowersPrefab").forward, toRival) > 0.99f);
        Assert.True(animator.GetBool("Fire_ON"));

        int ammo = tank.GetComponent<TankPlayer>().rocketsAmmo_count;
        weapon.gameObject.SendMessage("RocketsShoot");
        Rocket[] rockets = Object.FindObjectsOfType<Rocket>();
        Assert.Equal(3, rockets.Length);
        Assert.Equal(ammo - 1, tank.GetComponent<TankPlayer>().rocketsAmmo_count);
        float distance = Vector3.Distance(rockets[0].transform.position, Tank(2).transform.position);
        Host.Run(0.5f);
        Assert.InRange(distance - Vector3.Distance(rockets[0].transform.position, Tank(2).transform.position), 9f, 10.1f);
    }

    [Fact]
    public void J14_TheArenaPlaysRoundsUntilAThirdWinShowsTheTranslatedWinnerAndResetsTheCounts()
    {
        Game.New();
        PlayerPrefs.SetInt("Language", 2);
        Global.player_1_tank_ID = 2;
        Game.Load(1);
        VictoryCounter counter = null;
        for (int frame = 0; frame < 50 * 600 && !(counter && counter.winnerPrefab.activeSelf); frame++)
        {
            Arena.Frame();
            counter = GameObject.Find("VictoryCounter_Canvas").GetComponent<VictoryCounter>();
        }

        Assert.True(counter.winnerPrefab.activeSelf);
        string winner = counter.winner_red_text_AR[0].text + counter.winner_blue_text_AR[0].text;
        Assert.Contains(winner, new[] { "Spieler 1 hat gewonnen!", "Spieler 2 hat gewonnen!" });
        Assert.Equal("3", (winner.Contains("1") ? counter.player_1_red_text_AR : counter.player_2_blue_text_AR)[0].text);
        Assert.Equal(0, Global.player_1_victory_count + Global.player_2_victory_count);
        Host.Run(5.1f);
        Assert.False(GameObject.Find("VictoryCounter_Canvas").GetComponent<VictoryCounter>().winnerPrefab.activeSelf);
    }
}
