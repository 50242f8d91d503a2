using UnityEngine;

/// <summary>
/// Drives the tank's Rigidbody from its player's axes: Horizontal_N turns, Vertical_N moves along
/// the forward axis. otherDirection is the push of a hit; it is added to the motion and fades out.
/// </summary>
public class TankPhisController : MonoBehaviour
{
    public Rigidbody playerRigidbody;
    public AudioSource move_sound;
    public float move_speed = 10f;
    public float rotation_speed = 90f;
    public float otherDirection_fade = 2f; // как быстро затухает толчок
    [HideInInspector]
    public Vector3 otherDirection;
    private TankPlayer _TankPlayer;

    void Start()
    {
        _TankPlayer = GetComponent<TankPlayer>();
    }

    void FixedUpdate()
    {
        float turn = Input.GetAxis("Horizontal_" + _TankPlayer.player_ID);
        float move = Input.GetAxis("Vertical_" + _TankPlayer.player_ID);
        transform.Rotate(0, turn * rotation_speed * Time.deltaTime, 0);
        // вертикальную скорость (падение) оставляем телу
        playerRigidbody.velocity = transform.forward * move * move_speed + otherDirection + Vector3.up * playerRigidbody.velocity.y;
        otherDirection = Vector3.Lerp(otherDirection, Vector3.zero, otherDirection_fade * Time.deltaTime);

        // звук двигателя, пока танк едет
        if (move != 0 || turn != 0)
        {
            if (!move_sound.isPlaying)
            {
                move_sound.Play();
            }
        }
        else if (move_sound.isPlaying)
        {
            move_sound.Stop();
        }
    }
}
