/*
 * Coordinates waves of mobs. After a start pause it asks every spawn trigger to spawn, then sums
 * the counts the triggers write into points_mobs_quantity_AR into all_mobs_quantity. Kills
 * reported through AddToMobCounter decide when the next wave comes, and the same coroutine later
 * raises the stored difficulty twice.
 */
using UnityEngine;
using System.Collections;

public class MobSpawnSystem : MonoBehaviour
{
	public bool spawn_ON;
	public bool start_spawn_delay_ON;
	
	[HideInInspector]
	public int allKilledMobsInScene;
	[HideInInspector]
	public int all_mobs_quantity; // Узнаем, сколько всего мобов заспавнено.
	[HideInInspector]
	public int[] points_mobs_quantity_AR;
	
	[HeaderAttribute("SETTINGS")]
	[Space(10)]
	
	public int random_mobs_MIN = 4;
	public int random_mobs_MAX = 8;
	public MobSpawnSystem_TRIG[] _MobSpawnSystem_TRIG_AR;
	public GameObject[] mobs_AR;
	
	int mobsCounter;
	Mob_AI[] all_mobs_in_scene_AR;


	IEnumerator Start()
	{
		print("Сложность = " + PlayerPrefs.GetInt("difficulty"));
		yield return new WaitForSeconds(3);  // нужно чтобы выстроились спавнеры.

		all_mobs_quantity = 0;
		// There are four slots, indexed by each trigger's trig_number from 0 to 3.
		points_mobs_quantity_AR = new int[4];
		
		if(spawn_ON)
		{
			if(!start_spawn_delay_ON)
			{
				foreach(MobSpawnSystem_TRIG current_SpawnPoint in _MobSpawnSystem_TRIG_AR)
				current_SpawnPoint.SPAWN();

				Invoke("MobCounter_ON",3);
			}else
			{
				// Integer Random.Range excludes the maximum, so the delay is 10 to 14 seconds.
				yield return new WaitForSeconds(Random.Range(10,15));

				foreach(MobSpawnSystem_TRIG current_SpawnPoint in _MobSpawnSystem_TRIG_AR)
				current_SpawnPoint.SPAWN();

				Invoke("MobCounter_ON",3);
			}
		}	
		// This is timed from when spawning started: 600 s later difficulty becomes 1, and 900 s
		// after that it becomes 2.
		yield return new WaitForSeconds(600f);
		PlayerPrefs.SetInt("difficulty",1);
		print("СЛОЖНОСТЬ ИЗМЕНЕНА НА СРЕДНЮЮ !Сложность = " + PlayerPrefs.GetInt("difficulty"));
		yield return new WaitForSeconds(900f);
		PlayerPrefs.SetInt("difficulty",2);
		print("СЛОЖНОСТЬ ИЗМЕНЕНА НА ВЫСОКУЮ !Сложность = " + PlayerPrefs.GetInt("difficulty"));
	}


	public void AddToMobCounter()
	{
		mobsCounter ++;

		allKilledMobsInScene ++;

		// The check fires three kills before the wave is gone: with 20 spawned, the 17th kill
		// triggers the scene scan.
		if(mobsCounter >= all_mobs_quantity - 3)
		{
			all_mobs_in_scene_AR = FindObjectsOfType<Mob_AI>();
			print("Количество мобов в сцене = " + all_mobs_in_scene_AR.Length);

			if(all_mobs_in_scene_AR.Length < 10)
			{
				if(spawn_ON)
				{
					SPAWN();
					print("Спавним новых мобов ! ");
				}
			}else
			{
				// With 10 or more mobs alive the wave is skipped and the threshold is rebuilt from
				// the live count: finding 12 gives 9, so the next scan comes after 6 more kills.
				all_mobs_quantity = all_mobs_in_scene_AR.Length - 3; // На крайний случай !!!
				points_mobs_quantity_AR = new int[4];
				mobsCounter = 0;
				print("Пропускаем спавн мобов ! ");
			}
		}
	}


	void SPAWN()
	{
		points_mobs_quantity_AR = new int[4];
		mobsCounter = 0;

		foreach(MobSpawnSystem_TRIG current_SpawnPoint in _MobSpawnSystem_TRIG_AR)
		current_SpawnPoint.SPAWN();
		
		// Only one pending sum is kept, and it is taken 2 s after the triggers have filled their
		// slots.
		CancelInvoke("MobCounter_ON");
		Invoke("MobCounter_ON",2); // Минимальное время даем, чтобы уже успели коллайдеры появиться.
	}


	void MobCounter_ON()
	{
		all_mobs_quantity = 0; // сбрасываем перед новым заполнением мобов.
		
		foreach(int my_int in points_mobs_quantity_AR)
		all_mobs_quantity = all_mobs_quantity + my_int;

		print("Заспавнено мобов " + all_mobs_quantity);
	}


	void OnEnable()
	{
		allKilledMobsInScene = 0;
	}
}
