/*
 * Ammo pickup: GetAmmo plays a shared pickup sound, adds rockets to the tank tagged Player, and
 * hides the pickup by turning off its collider and mesh. The amount is set once in Start from the
 * saved difficulty.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ammo_obj : MonoBehaviour {
    public int weapon_ID = 1; //1-ракетница
    private int number_of_ammo;
    public int number_of_ammo_dif_0 = 5;
    public int number_of_ammo_dif_1 = 4;
    public int number_of_ammo_dif_2 = 3;
    public GameObject ammo_mesh;
    private AudioSource takeSound;
    private TankPlayer _TankPlayer;
    private Collider ammo_prefab_collider;

	void Start ()
	{
        _TankPlayer = GameObject.FindWithTag("Player").GetComponent<TankPlayer>();
        takeSound = GameObject.Find("taking_obj_sound").GetComponent<AudioSource>();
        ammo_prefab_collider = GetComponent<Collider>();
        // PlayerPrefs.GetInt returns 0 for a missing key, so an unset difficulty uses the level-0
        // amount. A value outside 0 to 2 leaves number_of_ammo at 0.
        if (PlayerPrefs.GetInt("difficulty") == 0)
        {
            number_of_ammo = number_of_ammo_dif_0;
        }
        if (PlayerPrefs.GetInt("difficulty") == 1)
        {
            number_of_ammo = number_of_ammo_dif_1;
        }
        if (PlayerPrefs.GetInt("difficulty") == 2)
        {
            number_of_ammo = number_of_ammo_dif_2;
        }
    }
 
    public void GetAmmo ()
    {
        takeSound.Play();
        // Only weapon_ID 1 adds ammo; any other ID still plays the sound and hides the pickup.
        if (weapon_ID == 1)
        {
            _TankPlayer.rocketsAmmo_count += number_of_ammo;
        }
        ammo_prefab_collider.enabled = false;
        ammo_mesh.SetActive(false);
    }
}
