using UnityEngine;

/// <summary>
/// On the tank's TowersPrefab: turns the tower smoothly about its vertical axis toward the rival
/// tank (Player_2 for a Player_1 root, and the reverse).
/// </summary>
public class LookAtSmooth : MonoBehaviour
{
    public float rot_speed = 3f;
    private Transform target;

    void Start()
    {
        if (transform.root.gameObject.tag == "Player_1")
        {
            target = GameObject.FindWithTag("Player_2").transform;
        }
        else
        {
            target = GameObject.FindWithTag("Player_1").transform;
        }
    }

    void Update()
    {
        Vector3 direction = target.position - transform.position;
        direction.y = 0;
        if (direction != Vector3.zero)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), rot_speed * Time.deltaTime);
        }
    }
}
