/*
 * Melee trigger zone on a tank. When an enemy tank enters, it raises the blade, sets the root
 * TankPlayer's melee_attack_ON, stops rocket fire and enables the blade collider; when that tank
 * leaves, all of this is reversed. While melee_attack_ON is set, Update spins the tower around Y.
 */
using UnityEngine;

public class MeleeWeapon_ON_TRIG : MonoBehaviour {
    private TankPlayer _TankPlayer;
    public Collider blade_col;
    public Transform tower;
    public Animator bladeAnimator;
    public AudioSource blade_ON_Sound;
    public AudioSource blade_OFF_Sound;
    private LookAtSmooth _LookAtSmooth;
    public int rot_speed = 5;

    void Start ()
	{
        _TankPlayer = transform.root.gameObject.GetComponent<TankPlayer>();
        _LookAtSmooth = tower.GetComponent<LookAtSmooth>();
    }
	
	void Update ()
	{
        if (_TankPlayer.melee_attack_ON)
        {
            // rot_speed is in degrees per second because it is multiplied by Time.deltaTime.
            tower.Rotate(0, Time.deltaTime * rot_speed, 0);
        }
	}

    void OnTriggerEnter (Collider _collider)
    {
        // Only colliders tagged Player_1 or Player_2 whose object name differs from this tank's root name count,
        // so the tank's own colliders are ignored.
        if ((_collider.gameObject.tag == "Player_1" || _collider.gameObject.tag == "Player_2") && _collider.gameObject.name != transform.root.gameObject.name)
        {
            bladeAnimator.SetTrigger("Blade_ON");
            _TankPlayer.melee_attack_ON = true;
            // The tower's LookAtSmooth stays off during the attack and is re-enabled in
            // OnTriggerExit.
            _LookAtSmooth.enabled = false;
            // Shoot_OFF clears the rocket Fire_ON animator flag when weaponType is 0.
            _TankPlayer.Shoot_OFF();
            blade_col.enabled = true;
            blade_ON_Sound.Play();
        }
    }
    void OnTriggerExit(Collider _collider)
    {
        // Same filter as OnTriggerEnter, so only an enemy tank leaving ends the attack.
        if ((_collider.gameObject.tag == "Player_1" || _collider.gameObject.tag == "Player_2") && _collider.gameObject.name != transform.root.gameObject.name)
        {
            bladeAnimator.SetTrigger("Blade_OFF");
            _TankPlayer.melee_attack_ON = false;
            _LookAtSmooth.enabled = true;
            blade_col.enabled = false;
            blade_OFF_Sound.Play();
        }
    }
}
