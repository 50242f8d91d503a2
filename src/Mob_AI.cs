/*
 * Holds a mob's core state and steers its NavMeshAgent toward target every frame, where target is
 * the player or one of its waypoints. Trigger scripts change target, speed and flags such as
 * sees_player from outside. SEES_PLAYER and PLAYER_IS_LOST switch between chasing and patrolling,
 * and SEES_PLAYER spreads to the listed nearby mobs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;
using UnityEngine.UI;

public class Mob_AI : MonoBehaviour
{
	public int HP = 100;

	[HeaderAttribute("НАСТРОЙКИ ДВИЖЕНИЯ")]
	[Space(10)]

	public bool random_wp_onStart = true; // Если нет цели !SEES - идем на случайную из списка или нет ?
	public bool delay_on_WP_TRIG; // Если включено - мобы стоят в ВП заданное время
	public float delay_on_WP_TRIG_time = 5f;
	public bool canRun; // Может ли бегать или ходить, в не зависимости от наличия сладов
	[Tooltip("Не ходит, а только бегает.")]
	public bool running; // Нужно для использования во время игры.
	public float startAgentSpeed;
	public float walkSpeed = 0.6f;
	public float runSpeed = 7.5f;
	public float lookDist = 2.5f;
	
	[HeaderAttribute("НАСТРОЙКИ ДЕЙСТВИЙ")]
	[Space(10)]

	public bool sees_player; // Видит ли ГГ.
	public bool shot_attraction; // Притягивается ли к точке где стреляет ГГ.
	[HideInInspector]
	public float shot_attraction_dist = 50f; // Дистанция притягивания.
	public bool lookOnDist_ON; // Повернуться ли в сторону цели, если она ближе определенной дистанции.
	public bool can_attack; // Может ли атаковать тригером.
	public bool can_capture; // Может ли хватать.
	public bool camera_lookAt_head_onCapture;
	public bool eyes_look_OFF_on_attack;
	[Tooltip("Будут ли ближайшие мобы, замечать ГГ, если увидит текущий.")]
	public bool otherMobs_alsoSee;
	public LayerMask visionTrig_LayerMask;
	public int mob_attack_minDamage = 20;
	public int mob_attack_maxDamage = 40;
	public float attack_force = 1f;
	public float playerDeathAfterCapture_Time = 5f;
	public float afterTargetLossTime = 5f; // Через сколько, что будет утеряна цель - моб перестает видеть ГГ

	[HeaderAttribute("ОБЪЕКТЫ")]
	[Space(10)]

	public Transform[] wp_AR;
	public GameObject ragdoll;
	public GameObject explosion_parts;
	public GameObject visionPoint;
	public GameObject distance_attack_obj;
	[Tooltip("Мобы, увидящие ГГ, если увидит текущий.")]
	public GameObject[] nearMobs_AR;
	public AudioSource[] hit_sounds_AR;
	public AudioClip[] dist_attack_sounds_AR;
	[HideInInspector]
	public Transform target;
	[HideInInspector]
	public GameObject player;
	[HideInInspector]
	public bool can_attack_now;
	[HideInInspector]
	public bool onAttackTrig;
	[HideInInspector]
	public bool canMove;
	[HideInInspector]
	public NavMeshAgent agent;
	[HideInInspector]
	public bool canBeAttacked = true;

	int start_HP;
	int hit_sound_number;
	Transform move_target;
	GameObject playerCamera;
	MobSpawnSystem _MobSpawnSystem;


	IEnumerator Start()
	{
		if(GameObject.Find("MobSpawnSystem"))
		_MobSpawnSystem = GameObject.Find("MobSpawnSystem").GetComponent<MobSpawnSystem>();

		start_HP = HP;
		canBeAttacked = true;
		camera_lookAt_head_onCapture = true;
		agent = GetComponent<NavMeshAgent>();

		// A player assigned in the Inspector is kept; otherwise the object tagged Player is used.
		if(!player)
		player = GameObject.FindWithTag("Player");
		
		agent.speed = startAgentSpeed;
		can_attack_now = true;
		canMove = true;
		
		// A startAgentSpeed of 0 keeps the agent still and clears lookOnDist_ON; otherwise running
		// picks runSpeed over walkSpeed.
		if(agent.speed != 0)
		{
			if(running)
			agent.speed = runSpeed;else
			agent.speed = walkSpeed;
		}else
		lookOnDist_ON = false;
		
		target = player.transform;

		// wp_AR must hold at least one element; an empty first slot sends the mob straight at the
		// player.
		if(sees_player || !wp_AR[0])
		{
			target = player.transform;
			if(canRun)agent.speed = runSpeed;
		}else
		if(random_wp_onStart)
		{
			target = wp_AR[Random.Range(0,wp_AR.Length)];
		}else
		target = wp_AR[0];

		yield return new WaitForSeconds(2f);
	}


	void Update()
	{
		// The destination is refreshed every frame, so a moving target is followed without any
		// further calls.
		if(HP > 0 && agent.enabled == true)
		agent.SetDestination(target.position);


		if(lookOnDist_ON && sees_player)
		{
			// Within lookDist the mob faces the player; only yaw is kept, so it never tilts up or
			// down.
			if(Vector3.Distance(transform.position,player.transform.position) <= lookDist)
			{
				transform.LookAt(player.transform);
				transform.eulerAngles = new Vector3(0f,transform.eulerAngles.y,0f);
			}else
			return;
		}
	}


	public void SEES_PLAYER()
	{
		target = player.transform;
		sees_player = true;
		lookOnDist_ON = true;

		if(canMove)
		{
			if(canRun)agent.speed = runSpeed;else
			agent.speed = walkSpeed;
		}

		// Mobs that already see the player are skipped, which stops the spread from looping
		// between mobs that list each other; each listed object needs a Mob_AI.
		if(otherMobs_alsoSee)
		foreach(GameObject other_mob in nearMobs_AR)
		{
			if(other_mob && other_mob.activeSelf && !other_mob.GetComponent<Mob_AI>().sees_player)
			other_mob.GetComponent<Mob_AI>().SEES_PLAYER();
		}
	}


	public void PLAYER_IS_LOST()
	{
		// The mob returns to patrol at walkSpeed toward a random waypoint, whatever canMove is.
		target = wp_AR[Random.Range(0,wp_AR.Length)].transform;
		sees_player = false;
		lookOnDist_ON = false;
		agent.speed = walkSpeed;
	}


	public void Distance_attack()
	{
		// Bursts 20 particles and plays one randomly chosen clip on distance_attack_obj's own
		// AudioSource.
		distance_attack_obj.GetComponent<ParticleSystem>().Emit(20);
		int i = Random.Range(0,dist_attack_sounds_AR.Length);
		distance_attack_obj.GetComponent<AudioSource>().clip = dist_attack_sounds_AR[i];
		distance_attack_obj.GetComponent<AudioSource>().Play();
	}
}
