using UnityEngine;

public class DestructibleObj : MonoBehaviour
{
	MeshCollider meshCollider;
	public GameObject whole_obj; // целый объект
	public GameObject parts_PREFAB; // наш префаб с частями
	
	void Start()
	{
		meshCollider = GetComponent<MeshCollider>();
	}

	void OnCollisionEnter(Collision collision)
	{
		// Only the two tank tags break the prop. Crash is public so other code can break it too.
		if (collision.gameObject.tag == "Player_1" || collision.gameObject.tag == "Player_2") {
			Crash();
		}
	}
	
	public void Crash()
	{
        // With its collider off, the whole prop stops receiving collisions.
        meshCollider.enabled = false; // Inactive.
        whole_obj.SetActive(false); // целый объект
        parts_PREFAB.SetActive(true); // наш префаб с частями
    }
}
