/*
 * Melee trigger on a mob's child object. It tracks a clear line from visionPoint to the player and
 * starts the attack animation when the player enters while the mob's Mob_AI flags allow it. It
 * retries every two seconds while the player stays, and restores walking or running when the
 * player leaves. While player_cam_move_to_mob is set, Update also glides the player camera to
 * hand_capture_cam_point and parents it there.
 */
using UnityEngine;
using System.Collections;

public class MobAttack_TRIG : MonoBehaviour
{
	public Transform mob_head_trans;
	public GameObject visionPoint;
	public Transform hand_capture_cam_point;
	public LayerMask layerMask;
	[HideInInspector]
	public bool ray_hit_target;
	[HideInInspector]
	public bool player_cam_move_to_mob;

	RaycastHit hit;
	GameObject playerCamera;
	Transform target;
	Animator mob_animator;
	Mob_AI _Mob_AI;
	Scene _Scene;

	public float timeReturnAfterAttack = 2f;
	public float cam_move_speed = 2f;
	public float cam_rot_speed = 7f;


	IEnumerator Start()
	{
		// The collider stays off for the first second, so no trigger event fires before the
		// references below are found.
		GetComponent<Collider>().enabled = false;
		// This is inverted once here, so the layers ticked in the Inspector become the ones the
		// Linecast ignores.
		layerMask = ~layerMask;
		_Mob_AI = transform.root.gameObject.GetComponent<Mob_AI>();

		if(GameObject.Find("GENERAL_SCRIPTS").GetComponent<Scene>())
		_Scene = GameObject.Find("GENERAL_SCRIPTS").GetComponent<Scene>();

		mob_animator = transform.root.gameObject.GetComponent<Animator>();
		target = GameObject.FindWithTag("Player").transform;
		playerCamera = target.transform.Find("PlayerCamera").gameObject;
		StartCoroutine(ATTACK_COR());

		yield return new WaitForSeconds(1f);

		GetComponent<Collider>().enabled = true;
	}


	void Update()
	{
		// Any hit on the remaining layers means the view is blocked, so ray_hit_target is true
		// only when the line to the player is clear.
		if(Physics.Linecast(visionPoint.transform.position,target.position,out hit,layerMask))
		{
			ray_hit_target = false;
		}else
		ray_hit_target = true;


		if(player_cam_move_to_mob)
		{
			if(_Mob_AI.camera_lookAt_head_onCapture)
			playerCamera.transform.rotation = Quaternion.Slerp(playerCamera.transform.rotation,Quaternion.LookRotation(mob_head_trans.transform.position - playerCamera.transform.position),cam_rot_speed * Time.deltaTime);


			// Each axis moves on its own by up to cam_move_speed*deltaTime, so a diagonal approach
			// covers ground faster than cam_move_speed.
			float cam_Pos_x = Mathf.MoveTowards(playerCamera.transform.position.x,hand_capture_cam_point.transform.position.x,cam_move_speed * Time.deltaTime);

			float cam_Pos_y = Mathf.MoveTowards(playerCamera.transform.position.y,hand_capture_cam_point.transform.position.y,cam_move_speed * Time.deltaTime);

			float cam_Pos_z = Mathf.MoveTowards(playerCamera.transform.position.z,hand_capture_cam_point.transform.position.z,cam_move_speed * Time.deltaTime);

			playerCamera.transform.position = new Vector3(cam_Pos_x,cam_Pos_y,cam_Pos_z);

			// Vector3 equality is approximate, so this fires once the camera is within a tiny
			// distance; from then on the camera follows the capture point.
			if(playerCamera.transform.position == hand_capture_cam_point.transform.position)
			{
				playerCamera.transform.parent = null;
				playerCamera.transform.parent = hand_capture_cam_point;
			}
		}
	}

	IEnumerator ATTACK_COR()
	{
		while(true)
		{
			yield return new WaitForSeconds(2f);

			if(_Mob_AI.onAttackTrig && _Mob_AI.HP > 0 && _Mob_AI.can_attack_now && ray_hit_target)
			ATTACK();
		}
	}


	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag == "Player" && _Mob_AI.can_attack && _Mob_AI.sees_player)
		{
			_Mob_AI.onAttackTrig = true;

			if(_Mob_AI.HP > 0 && _Mob_AI.can_attack_now && ray_hit_target)
			{
				if(_Mob_AI.distance_attack_obj)
				_Mob_AI.agent.speed = 0f;

				ATTACK();
			}
		}
	}


	public void ATTACK()
	{
		_Mob_AI.lookOnDist_ON = true;
		mob_animator.SetBool("mob_attack",true);
	}


	void OnTriggerExit(Collider col)
	{
		if(col.gameObject.tag == "Player")
		{
			_Mob_AI.onAttackTrig = false;
			mob_animator.SetBool("mob_attack",false);

			if(_Mob_AI.HP > 0 && _Mob_AI.canMove)
			{
				if(_Mob_AI.canRun)
				{
					mob_animator.SetTrigger("mob_run");
					_Mob_AI.agent.speed = _Mob_AI.runSpeed;
				}else
				{
					mob_animator.SetTrigger("mob_walk");	
					_Mob_AI.agent.speed = _Mob_AI.walkSpeed;
				}
			}
		}
	}
}
