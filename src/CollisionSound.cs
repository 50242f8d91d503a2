/*
 * Plays a landing sound when this rigidbody hits something not tagged Player after it has moved
 * while out of contact. Update arms readyToFall only while isCollision is false, and
 * OnCollisionEnter plays once and disarms it. OnCollisionExit clears isCollision so that the next
 * fall can re-arm it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CollisionSound : MonoBehaviour
{
	AudioSource audioSource;
	Rigidbody rb;

	bool readyToFall;
	bool isCollision;

	// Use this for initialization
	IEnumerator Start()
	{
		audioSource = GetComponent<AudioSource>();
		audioSource.playOnAwake = false;
		rb = GetComponent<Rigidbody>();
        audioSource.mute = true; // что бы не было лишних звуков в момент начала сцены
        yield return new WaitForSeconds(2);
        audioSource.mute = false;
    }

	void Update()
	{
		if (!isCollision) {
			if (rb.velocity.magnitude > 0) {
				readyToFall = true;
			}
		} 
	}

	void OnCollisionExit(Collision collisionInfo)
	{
		isCollision = false;
		audioSource.loop = false;
	}

	void OnCollisionEnter(Collision collisionInfo)
	{
		if (collisionInfo.transform.tag != "Player") {
			if (readyToFall) {
				readyToFall = false;
				audioSource.Play();
			}

			isCollision = true;
		}
	}
}
