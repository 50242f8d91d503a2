/*
 * When the player enters, the mob this trigger belongs to heads for its second waypoint, an
 * optional sound plays and a subtitle shows for four seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mob_wpPlayer_TRIG : MonoBehaviour
{
	public Text subtitles_text;
	public string current_text = "Follow me.";
	
  	void OnTriggerEnter(Collider col)
  	{
		if(col.gameObject.tag == "Player")
		{
			Mob_AI mob_AI_script = transform.root.gameObject.GetComponent<Mob_AI>();
			// wp_AR needs at least two entries.
			mob_AI_script.target = mob_AI_script.wp_AR[1];

			if(GetComponent<AudioSource>() && !GetComponent<AudioSource>().isPlaying)
			GetComponent<AudioSource>().Play();

			subtitles_text.text = current_text;
			Invoke("Text_OFF",4f);
		}
	}

	void Text_OFF()
	{
		subtitles_text.text = string.Empty;
	}

	void OnDestroy()
	{
		subtitles_text.text = string.Empty;
	}
}
