using UnityEngine;

/// <summary>
/// The listed objects stay active only while a matching collider is inside. Entering enables them
/// and leaving disables them.
/// </summary>
public class EnableDisableSwitch_TRIG : MonoBehaviour
{
	public GameObject[] enableDisable_obj_AR; // объекты для включения и отключения

	public bool tag_check_ON = true;
	public string obj_tag = "Player";

	public bool name_check_ON = false;
	public string obj_name;

	void OnTriggerEnter(Collider col) {
		// с определением тэга
		if (tag_check_ON) {
			// The tag check wins over the name check. With both off, every collider matches.
			if (col.gameObject.tag == obj_tag) {
				foreach (GameObject enob in enableDisable_obj_AR) {
					enob.SetActive(true);
				}
			}
		}
		// с определением имени
		else if (name_check_ON) {
			if (col.gameObject.name == obj_name) {
				foreach (GameObject enob in enableDisable_obj_AR) {
					enob.SetActive(true);
				}
			}
		}
		// без определения тэга и имени
		else {
			foreach (GameObject enob in enableDisable_obj_AR) {
				enob.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Any matching collider that leaves disables the objects, even if another matching collider is
	/// still inside.
	/// </summary>
	void OnTriggerExit(Collider col) {
		// с определением тэга
		if (tag_check_ON) {
			if (col.gameObject.tag == obj_tag) {
				foreach (GameObject enob in enableDisable_obj_AR) {
					enob.SetActive(false);
				}
			}
		}
		// с определением имени
		else if (name_check_ON) {
			if (col.gameObject.name == obj_name) {
				foreach (GameObject enob in enableDisable_obj_AR) {
					enob.SetActive(false);
				}
			}
		}
		// без определения тэга и имени
		else {
			foreach (GameObject enob in enableDisable_obj_AR) {
				enob.SetActive(false);
			}
		}
	}
}
