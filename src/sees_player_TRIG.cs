/*
 * Any mob entering this trigger starts chasing the player at once.
 */
using UnityEngine;

public class sees_player_TRIG : MonoBehaviour
{
  	void OnTriggerEnter(Collider col)
  	{	
		if(col.gameObject.tag == "mob")
		col.gameObject.GetComponent<Mob_AI>().SEES_PLAYER();
	}
}
