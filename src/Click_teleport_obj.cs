/*
 * Teleports the player when this object is clicked from close range. Update keeps player_close
 * current from the distance between PlayerCamera and this object. The mouse callbacks use that
 * flag to show or hide aimCanDrag_2, and a click copies teleport_point's position and rotation
 * onto player and plays the sound.
 */
using UnityEngine;

public class Click_teleport_obj : MonoBehaviour
{
	public float handDist = 1.2f; // расстояние до объекта
	GameObject PlayerCamera;
	public GameObject player;
	AudioSource sound;
	public GameObject aimCanDrag_2; // прицел в режиме "Можно перетянуть"

	bool cursor_on_obj = false;
	bool player_close = false;
	public Transform teleport_point;

	void Start ()
	{
		PlayerCamera = GameObject.Find("PlayerCamera");
		sound = GetComponent<AudioSource>();
	}
	
	void Update ()
	{
		// Distance is measured from the camera, not from player; with handDist 1.2, a camera 1.0
		// away counts as close.
		if (Vector3.Distance(PlayerCamera.transform.position, transform.position) < handDist) {
			player_close = true;
		} else {
			player_close = false;
		}
	}

	void OnMouseDown()
	{
		if (player_close) {
			player.transform.position = teleport_point.position;
			player.transform.rotation = teleport_point.rotation;
			sound.Play();
		}
	}

	void Simbol_OFF() // выключает объект
	{
		gameObject.SetActive(false);
	}


	// ПРИ НАВЕДЕНИИ НА ОБЪЕКТ
	void OnMouseEnter()
	{
		if (player_close) {
			cursor_on_obj = true;
			aimCanDrag_2.SetActive(true);
		}
	}

	void OnMouseOver()
	{
		if (player_close && !cursor_on_obj) {
			cursor_on_obj = true;
			aimCanDrag_2.SetActive(true);
		}
	}

	void OnMouseUp()
	{
		if (player_close && cursor_on_obj) {
			aimCanDrag_2.SetActive(true);
		}
	}

	void OnMouseExit()
	{
		cursor_on_obj = false;
		aimCanDrag_2.SetActive(false);
	}

	void OnMouseUpAsButton()
	{
		aimCanDrag_2.SetActive(false);
	}
}
