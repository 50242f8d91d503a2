using UnityEngine;
using System.Collections;

public class Pictures_change_5 : MonoBehaviour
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
	/// Cycles through frames 0 to 4; textures must hold five entries, and frames 3 and 4 are shown
	/// only when their entries are set.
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

		if(textures[3])
		{
			yield return new WaitForSeconds(change_time);
			rend.material.mainTexture = textures[3];
		}

		if(textures[4])
		{
			yield return new WaitForSeconds(change_time);
			rend.material.mainTexture = textures[4];
		}
		}
	}
}
