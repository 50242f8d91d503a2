/*
 * Animates a material by swapping its main texture through eight frames in a loop, one every
 * change_time seconds.
 */
using UnityEngine;
using System.Collections;

public class Pictures_change : MonoBehaviour
{
	Renderer rend;
	public Texture[] textures;

	public float change_time = 0.1f;

	void Start()
	{
		rend = GetComponent<Renderer>();
		StartCoroutine(COR());
	}

	
	/// <summary>
	/// Needs at least eight textures; the wait comes before each frame, so with the default 0.1 s a
	/// full cycle takes 0.8 s.
	/// </summary>
	IEnumerator COR()
	{
		while(true)
		{
		yield return new WaitForSeconds(change_time);
		rend.material.mainTexture = textures[0];

		yield return new WaitForSeconds(change_time);
		rend.material.mainTexture = textures[1];

		yield return new WaitForSeconds(change_time);
		rend.material.mainTexture = textures[2];

		yield return new WaitForSeconds(change_time);
		rend.material.mainTexture = textures[3];

		yield return new WaitForSeconds(change_time);
		rend.material.mainTexture = textures[4];

		yield return new WaitForSeconds(change_time);
		rend.material.mainTexture = textures[5];

		yield return new WaitForSeconds(change_time);
		rend.material.mainTexture = textures[6];

		yield return new WaitForSeconds(change_time);
		rend.material.mainTexture = textures[7];
		}
	}
}
