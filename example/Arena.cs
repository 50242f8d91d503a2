// The host's part in the arena, which Unity's animation and physics would do: the Fire clip's
// RocketsShoot event while a weapon's Fire_ON is set, and a rocket's OnTriggerEnter when it meets
// another collider.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Arena
{
    public const float FireClipLength = 1f;
    const float RocketRadius = 0.15f;
    static readonly Dictionary<RocketsWeapon, float> nextShot = new Dictionary<RocketsWeapon, float>();
    static readonly Dictionary<Rocket, HashSet<Collider>> touching = new Dictionary<Rocket, HashSet<Collider>>();

    public static void Frame(float deltaTime = 0.02f)
    {
        Host.Frame(deltaTime);
        foreach (RocketsWeapon weapon in Object.FindObjectsOfType<RocketsWeapon>())
        {
            Animator animator = weapon.GetComponent<Animator>();
            if (!animator.enabled || !animator.GetBool("Fire_ON")) continue;
            if (nextShot.TryGetValue(weapon, out float due) && Time.time < due) continue;
            nextShot[weapon] = Time.time + FireClipLength;
            weapon.gameObject.SendMessage("RocketsShoot");
        }
        foreach (Rocket rocket in Object.FindObjectsOfType<Rocket>())
        {
            Collider own = rocket.GetComponent<Collider>();
            if (!own.enabled) continue;
            var now = new HashSet<Collider>(Physics.OverlapSphere(rocket.transform.position, RocketRadius)
                .Where(c => c != own && c.gameObject.layer != Scenes.RocketLayer));
            // Colliders that it starts inside (its own tank) are not entered.
            if (touching.TryGetValue(rocket, out HashSet<Collider> before))
                foreach (Collider c in now.Where(c => !before.Contains(c)))
                    if (own.enabled) rocket.gameObject.SendMessage("OnTriggerEnter", c);
            touching[rocket] = now;
        }
        foreach (Rocket gone in touching.Keys.Where(r => !r).ToArray()) touching.Remove(gone);
        foreach (RocketsWeapon gone in nextShot.Keys.Where(w => !w).ToArray()) nextShot.Remove(gone);
    }
}
