using UnityEngine;
using System.Collections;

public class WP_TRIG : MonoBehaviour
{
	[Tooltip("Если нужно указать конкретный, то просто ставим один, а текущий не указываем")]
	public Transform[] wp_AR; // В этом ар хранится список вп, куда можем отправлять
	public int wp_number; // такой номер у вп.
	
	int random_wp_ID; // А случайный, чтобы не стоял, а передвигался.
	float last_mob_speed;
	Mob_AI current_Mob_AI;

	
  	/// <summary>
  	/// Only a mob targeting this waypoint by name and not chasing the player is handled.
  	/// </summary>
  	void OnTriggerEnter(Collider other)
  	{	
		if(other.gameObject.tag == "mob" && !other.gameObject.GetComponent<Mob_AI>().sees_player)
		if(gameObject.name == other.gameObject.GetComponent<Mob_AI>().target.gameObject.name)
		{
			current_Mob_AI = other.gameObject.GetComponent<Mob_AI>();
			last_mob_speed = current_Mob_AI.agent.speed;

			random_wp_ID = Random.Range(0,wp_AR.Length);

			// Skips this waypoint's own index so the mob does not pick where it already is; the
			// bump past the end wraps to 0.
			if(random_wp_ID == wp_number)
			random_wp_ID = random_wp_ID + 1;

			if(random_wp_ID == wp_AR.Length)
			random_wp_ID = 0;


			// When a delay is set, the mob stands still and then continues, unless it spotted the
			// player meanwhile.
			if(current_Mob_AI.delay_on_WP_TRIG)
			{
				current_Mob_AI.agent.speed = 0f;
				StartCoroutine(Delay(current_Mob_AI,last_mob_speed,random_wp_ID));
			}else
			current_Mob_AI.target = wp_AR[random_wp_ID];
		}
	}


	/// <summary>
	/// Each mob's wait keeps its own mob, speed and waypoint, so a second mob arriving during the
	/// delay does not overwrite the first one's.
	/// </summary>
	IEnumerator Delay(Mob_AI current_Mob_AI, float last_mob_speed, int random_wp_ID)
	{
		yield return new WaitForSeconds(current_Mob_AI.delay_on_WP_TRIG_time);
		if(current_Mob_AI && !current_Mob_AI.sees_player)
		{
			current_Mob_AI.agent.speed = last_mob_speed;
			current_Mob_AI.target = wp_AR[random_wp_ID];
		}
	}
}
