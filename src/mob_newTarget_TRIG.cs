/*
 * Redirects a mob entering the trigger to customTarget, or else to its first waypoint, and clears
 * its chase flags. When nameCheck is on, only a mob whose collider name matches necessaryName is
 * redirected.
 */
using UnityEngine;
using UnityEngine.UI;

public class mob_newTarget_TRIG : MonoBehaviour
{
	public Transform customTarget;
	public bool nameCheck;
	public string necessaryName;

	GameObject current_mob;

  	void OnTriggerEnter(Collider col)
  	{	
		if(col.tag == "mob")
		{
			if(!nameCheck)
			{
				GameObject mob = col.gameObject;
				Mob_AI mobScript = mob.GetComponent<Mob_AI>();

				if(!customTarget)
				mobScript.target = col.gameObject.GetComponent<Mob_AI>().wp_AR[0];else
				mobScript.target = customTarget;

				// Agent speed is left as it was, so a chasing mob keeps its run speed on the new
				// route.
				mobScript.sees_player = false;
				mobScript.lookOnDist_ON = false;
			}else
			if(col.name == necessaryName)
			{
				GameObject mob = col.gameObject;
				Mob_AI mobScript = mob.GetComponent<Mob_AI>();

				if(!customTarget)
				mobScript.target = col.gameObject.GetComponent<Mob_AI>().wp_AR[0];else
				mobScript.target = customTarget;

				mobScript.sees_player = false;
				mobScript.lookOnDist_ON = false;
			}
		}
	}
}
