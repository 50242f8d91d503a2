/*
 * Passes any trigger contact to the linked Rocket's Explosion, then deactivates itself so this
 * happens once.
 */
using UnityEngine;

public class Rocket_electro_TRIG : MonoBehaviour {

    public Rocket _Rocket;

    void OnTriggerEnter(Collider _collider)
    {
        _Rocket.Explosion(_collider.gameObject);
        gameObject.SetActive(false);
    }
}
