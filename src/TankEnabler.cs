/*
 * Spawns both players' chosen tank prefabs in Awake, each at a random spawn point.
 */
using UnityEngine;

public class TankEnabler : MonoBehaviour
{

    public GameObject[] tanks_AR;
    public Transform[] player_1_points_AR;
    public Transform[] player_2_points_AR;


    void Awake()
    {
        // A player 2 tank ID of 0 is replaced with 3.
        if (Global.player_2_tank_ID == 0)
        {
            Global.player_2_tank_ID = 3;
        }
        // Random.Range(0, 3) picks index 0, 1 or 2, so each points array needs at least three
        // entries.
        Instantiate(tanks_AR[Global.player_1_tank_ID], player_1_points_AR[Random.Range(0, 3)].position, Quaternion.identity);
        Instantiate(tanks_AR[Global.player_2_tank_ID], player_2_points_AR[Random.Range(0, 3)].position, Quaternion.identity);
    }

}
