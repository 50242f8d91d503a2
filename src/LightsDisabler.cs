using UnityEngine;

public class LightsDisabler : MonoBehaviour
{
	public Light[] lights_for_enable_AR; // свет для включения
	public Light[] lights_for_disable_AR; // свет для отключения

    /// <summary>
    /// With no Collider parameter, any collider entering fires this.
    /// </summary>
    void OnTriggerEnter()
	{
		foreach (Light l_for_en in lights_for_enable_AR) // свет для включения
		{
			if (l_for_en) {
				l_for_en.enabled = true;
			}
		}

		// Disabling runs last, so a light in both lists ends up off.
		foreach (Light l_for_dis in lights_for_disable_AR) // свет для отключения
		{
			if (l_for_dis) {
				l_for_dis.enabled = false;
			}
		}
	}
}
