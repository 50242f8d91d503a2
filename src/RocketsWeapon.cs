/*
 * Spawns rockets from the tank's fire points and takes one unit of the root TankPlayer's rocket
 * ammo per volley.
 */
using UnityEngine;

public class RocketsWeapon : MonoBehaviour
{
    public GameObject rocket;
    private AudioSource fire_sound;
    public Transform[] fire_points_AR;
    [HideInInspector]
    public Animator _animator;
    RaycastHit hit;
    private float fireDist = 100;
    private LayerMask layerMask;
    private TankPlayer _TankPlayer;

    void Start ()
    {
        _TankPlayer = transform.root.gameObject.GetComponent<TankPlayer>();
        _animator = GetComponent<Animator>();
        fire_sound = GetComponent<AudioSource>();
    }

    public void RocketsShoot ()
    {
        Instantiate(rocket, fire_points_AR[0].position, fire_points_AR[0].rotation);
        // With 2 or 3 fire points, each point gets a rocket; any other length fires from point 0
        // only.
        if (fire_points_AR.Length == 2)
        {
            Instantiate(rocket, fire_points_AR[1].position, fire_points_AR[1].rotation);
        }
        else if (fire_points_AR.Length == 3)
        {
            Instantiate(rocket, fire_points_AR[1].position, fire_points_AR[1].rotation);
            Instantiate(rocket, fire_points_AR[2].position, fire_points_AR[2].rotation);
        }
        // A three-rocket volley still costs a single unit of ammo.
        _TankPlayer.rocketsAmmo_count--;
        fire_sound.Play();
    }
}
