/*
 * Projectile that flies forward until its trigger touches anything, then explodes. A tank hit
 * directly takes damage and knockback, a DestructibleObj is crashed, and every rigidbody within
 * waveRadius except one tagged Ball gets an explosion force. Explosion is public so
 * Rocket_electro_TRIG can set it off too.
 */
using UnityEngine;

public class Rocket : MonoBehaviour
{
    public int move_speed = 5;
    public int destroyTime = 5;
    public GameObject mesh;
    public GameObject fireParticles;
    public GameObject exlosion;
    public int damage = 30;
    public int blastWaveForce = 10;
    public bool move_ON = true;
    private Collider col;
    private AudioSource bullet_sound;
    public float explosionForce = 500;
    public float waveRadius = 20;

	void Start ()
	{
        col = GetComponent<Collider>();
        if (GetComponent<AudioSource>())
        {
            bullet_sound = GetComponent<AudioSource>();
        }
        // A rocket that hits nothing is removed after destroyTime seconds.
        Destroy(gameObject, destroyTime);
    }
	
	void Update ()
	{
        if (move_ON)
        {
            transform.Translate(Vector3.forward * Time.deltaTime * move_speed);
        }
    }
	
    void OnTriggerEnter (Collider _collider)
    {
        // Any trigger contact explodes the rocket, whatever its tag.
        Explosion(_collider.gameObject);
    }

    public void Explosion (GameObject obj)
    {
        if (obj.tag == "Player_1" || obj.tag == "Player_2")
        {
            if (obj.GetComponent<TankPlayer>())
            {
                Vector3 vector = obj.transform.position - this.transform.position;
                // Knockback is the offset from rocket to tank times blastWaveForce, so a hit from
                // farther away pushes harder.
                obj.GetComponent<TankPhisController>().otherDirection = vector * blastWaveForce;
                obj.GetComponent<TankPlayer>().HIT(damage);
            }
        }
        else if (obj.tag == "DestructibleObj")
        {
            obj.GetComponent<DestructibleObj>().Crash();
        }
        Collider[] colliders = Physics.OverlapSphere(transform.position, waveRadius);
        foreach (Collider nearbyObject in colliders)
        {
            Rigidbody rb = nearbyObject.GetComponent<Rigidbody>();
            
            if (rb && nearbyObject.tag != "Ball") //Можно исключить направленное действие на мяч, чтобы он не выкатывался с поля
            {
                // An upwardsModifier of 0 adds no extra lift to the push.
                rb.AddExplosionForce(explosionForce, transform.position, waveRadius, 0);
            }
        }
        // The collider is disabled and movement stopped so this rocket's trigger cannot fire
        // again.
        col.enabled = false;
        move_ON = false;
        exlosion.SetActive(true);
        if (mesh)
        {
            mesh.SetActive(false);
        }
        fireParticles.SetActive(false);
        if (GetComponent<AudioSource>())
        {
            bullet_sound.Stop();
        }
        // The object is removed 3 seconds later, keeping the activated explosion object alive
        // until then.
        Destroy(gameObject, 3);
    }
}
