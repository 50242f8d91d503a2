using UnityEngine;

/// <summary>
/// Damage trigger on the blade itself. It is enabled only while the melee mode is on.
/// </summary>
public class MeleeWeaponBlade_TRIG : MonoBehaviour {
    public int damage = 20;
    public int _force = 5;
    private AudioSource hitSound;
    public ParticleSystem hitSparks;
    public int hitSparksCount = 200;

    void Start ()
    {
        hitSound = GetComponent<AudioSource>();
    }
    
    void OnTriggerEnter(Collider _collider)
    {
        if ((_collider.gameObject.tag == "Player_1" || _collider.gameObject.tag == "Player_2") && _collider.gameObject.name != transform.root.gameObject.name) //если кто-то зашел в триггер и этот кто-то не родитель
		{
            if (_collider.gameObject.GetComponent<TankPlayer>())
            {
                // The push is away from the blade and scales with distance. For example, 3 units
                // apart with force 5 gives 15.
                Vector3 vector = _collider.gameObject.transform.position - this.transform.position;
                _collider.gameObject.GetComponent<TankPhisController>().otherDirection = vector * _force;
                _collider.gameObject.GetComponent<TankPlayer>().HIT(damage);
            }
            // Sound and sparks play for any matching tank collider, even one without a
            // TankPlayer.
            hitSound.Play();
            hitSparks.Emit(hitSparksCount);
		}
        // Checked separately from the tank test, so a blade contact can also break scenery.
        if (_collider.gameObject.tag == "DestructibleObj")
        {
            _collider.gameObject.GetComponent<DestructibleObj>().Crash();
        }
    }
}
