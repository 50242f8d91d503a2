/*
 * Keeps one copy of this object across scene loads: later copies destroy themselves in Awake, and
 * the kept copy destroys itself after build index 0 or 6 loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DontDestroyOnLoad_OBJ : MonoBehaviour {
	[HideInInspector]
	public static Transform objTransform;
  public GameObject loadingPrefab;

	void Awake () {
		if (objTransform != null) {
			Destroy (gameObject);
			return;
		} else {
			DontDestroyOnLoad (this);
			objTransform = transform;
		}
	}

	void OnLevelWasLoaded (int level) {
		loadingPrefab.SetActive(false);

		if (level == 0 || level == 6) {
			Destroy (gameObject);
			return;
		}
	}
}
