/*
 * Handles hits from a mob's particle attack. Each particle collision with a Player-tagged object
 * deals the root Mob_AI's max damage and pushes the tank away from the mob.
 */
using UnityEngine;

public class Belch_attack : MonoBehaviour
{
    TankPhisController _TankPhisController;
    Mob_AI _Mob_AI;

    void Start()
    {
        _TankPhisController = GameObject.FindWithTag("Player").GetComponent<TankPhisController>();
        _Mob_AI = transform.root.GetComponent<Mob_AI>();
    }

    void OnParticleCollision(GameObject other)
    {
        if (other.tag == "Player")
        {
            GameObject.Find("death_player_TRIG").GetComponent<DeathPlayer_TRIG>().TakingDamage(_Mob_AI.mob_attack_maxDamage);

            // The vector runs from the mob's root to the tank and is not normalized, so a tank
            // twice as far away gets twice the push before attack_force scales it.
            Vector3 force = _TankPhisController.transform.position - transform.root.transform.position;
            _TankPhisController.otherDirection = force * _Mob_AI.attack_force;
        }
    }
}
