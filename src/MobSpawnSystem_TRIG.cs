/*
 * One spawn zone. It tracks whether the player is inside its trigger and, when asked to spawn
 * while the player is away, places a random number of random mob prefabs at its spawn points. It
 * records that number in the owning system's slot for trig_number.
 */
using UnityEngine;

public class MobSpawnSystem_TRIG : MonoBehaviour
{
	public MobSpawnSystem _MobSpawnSystem;
	public int trig_number;
	public bool player_on_trig;
	public Transform[] spawn_points_AR;
	
	[HideInInspector]
	public int random_mobs_quantity;

	
	void Start ()
	{
	}

	
	void OnTriggerEnter (Collider col)
	{
		if(col.gameObject.tag == "Player")
		{
			player_on_trig = true;
			print("Игрок вошел в тригер " + trig_number);
		}
	}

	void OnTriggerExit (Collider col)
	{
		if(col.gameObject.tag == "Player")
		{
			player_on_trig = false;
		}
	}


	public void SPAWN()
	{
		if(!player_on_trig)
		{
			// The maximum is exclusive, so MIN 4 and MAX 8 give 4 to 7 mobs.
			random_mobs_quantity = Random.Range(_MobSpawnSystem.random_mobs_MIN,_MobSpawnSystem.random_mobs_MAX);

			if(trig_number == 0)
			_MobSpawnSystem.points_mobs_quantity_AR[0] = random_mobs_quantity;else
			if(trig_number == 1)
			_MobSpawnSystem.points_mobs_quantity_AR[1] = random_mobs_quantity;else
			if(trig_number == 2)
			_MobSpawnSystem.points_mobs_quantity_AR[2] = random_mobs_quantity;else
			if(trig_number == 3)
			_MobSpawnSystem.points_mobs_quantity_AR[3] = random_mobs_quantity;

			for(int i = 0; i < random_mobs_quantity; i++)
			Instantiate(_MobSpawnSystem.mobs_AR[Random.Range(0,_MobSpawnSystem.mobs_AR.Length)],spawn_points_AR[Random.Range(0,spawn_points_AR.Length)].position,spawn_points_AR[Random.Range(0,spawn_points_AR.Length)].rotation);
		}
	}
}
