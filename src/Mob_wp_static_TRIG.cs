/*
 * Stops a patrolling mob that reaches this waypoint, then switches off this trigger and the linked
 * player trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mob_wp_static_TRIG : MonoBehaviour
{
	public GameObject mob_wpPlayer_TRIG;
	Mob_AI current_Mob_AI;
	
  	void OnTriggerEnter(Collider other)
  	{
		if(other.gameObject.tag == "mob" && !other.gameObject.GetComponent<Mob_AI>().sees_player)
		if(this.gameObject.name == other.gameObject.GetComponent<Mob_AI>().target.gameObject.name)
		{
			current_Mob_AI = other.gameObject.GetComponent<Mob_AI>();
			current_Mob_AI.agent.speed = 0f;
			mob_wpPlayer_TRIG.SetActive(false);
			this.gameObject.SetActive(false);
		}
	}
}
