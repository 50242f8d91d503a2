using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class LevelTests
{
    static GameObject Obj(string name, string tag = "Untagged", GameObject parent = null) => Game.Obj(name, tag, parent);

    // A first-person level: the player, a mob that belches at it, and the death trigger.
    static void MobLevel()
    {
        GameObject player = Obj("Player", "Player");
        player.transform.position = new Vector3(0, 0, 4);
        player.AddComponent<TankPhisController>().enabled = false;
        GameObject mob = Obj("Mob", "mob");
        mob.AddComponent<NavMeshAgent>();
        Mob_AI ai = mob.AddComponent<Mob_AI>();
        ai.wp_AR = new Transform[1];
        ai.attack_force = 2;
        Obj("belch", parent: mob).AddComponent<Belch_attack>();
        Obj("death_player_TRIG").AddComponent<DeathPlayer_TRIG>();
    }

    [Fact]
    public void J33_ABelchHurtsAndPushesThePlayerAndAtZeroHPTheDeathIsCountedAndTheLevelReloads()
    {
        Game.New();
        Host.Scene(2, MobLevel);
        Game.Load(2);
        Host.Frame();
        Global._player_HP = 60;
        GameObject belch = GameObject.Find("belch"), player = GameObject.FindWithTag("Player");

        belch.SendMessage("OnParticleCollision", player);
        Assert.Equal(20, Global._player_HP);
        Assert.Equal(new Vector3(0, 0, 8), player.GetComponent<TankPhisController>().otherDirection);
        Assert.Equal(0, PlayerPrefs.GetInt("numberOfDead"));

        belch.SendMessage("OnParticleCollision", player);
        Assert.Equal(1, PlayerPrefs.GetInt("numberOfDead"));
        Host.Frame();
        Assert.False(belch);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(GameObject.Find("belch"));
    }
}
