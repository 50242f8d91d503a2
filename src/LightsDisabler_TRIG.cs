/*
 * Switches lights when any collider enters this trigger. Every listed light in the enable array is
 * turned on, then every light in the disable array is turned off, and empty slots are skipped.
 */
using UnityEngine;

public class LightsDisabler_TRIG : MonoBehaviour
{
    public Light[] lights_for_enable_AR;
    public Light[] lights_for_disable_AR;

    void OnTriggerEnter()
    {
        for (int i = 0; i < lights_for_enable_AR.Length; i++)
        {
            if (lights_for_enable_AR[i])
            {
                lights_for_enable_AR[i].enabled = true;
            }
        }

        // Because this loop runs after the enable loop, a light listed in both arrays ends up off.
        for (int i = 0; i < lights_for_disable_AR.Length; i++)
        {
            if (lights_for_disable_AR[i])
            {
                lights_for_disable_AR[i].enabled = false;
            }
        }
    }
}
