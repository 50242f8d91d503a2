/*
 * Deactivates every object in disable_obj_AR when a collider enters this trigger, and can also
 * deactivate the trigger itself. The entering object is filtered by tag if tag_check_ON is set,
 * otherwise by name if name_check_ON is set, otherwise not at all; the tag check wins when both
 * flags are set.
 */
using UnityEngine;

// триггер ВЫКЛЮЧАЕТ объекты
public class Disable_TRIG : MonoBehaviour {
    public GameObject[] disable_obj_AR; // объекты для отключения
    public bool disable_trig_after; // отключить триггер после отработки

	public bool tag_check_ON = true;
	public string obj_tag = "Player";

	public bool name_check_ON = false;
	public string obj_name;

	void OnTriggerEnter(Collider col) {
		// с определением тэга
		if (tag_check_ON) {
			if (col.gameObject.tag == obj_tag) {
				foreach (GameObject enob in disable_obj_AR) {
					// Empty or destroyed entries in the array are skipped.
					if (enob) {
						enob.SetActive(false);
					}
				}
				if (disable_trig_after) {
					gameObject.SetActive(false);
				}
			}
		}
		// с определением имени
		else if (name_check_ON) {
			if (col.gameObject.name == obj_name) {
				foreach (GameObject enob in disable_obj_AR) {
					if (enob) {
						enob.SetActive(false);
					}
				}
				if (disable_trig_after) {
					gameObject.SetActive(false);
				}
			}
		}
		// без определения тэга и имени
		else {
			foreach (GameObject enob in disable_obj_AR) {
				if (enob) {
					enob.SetActive(false);
				}
			}
			if (disable_trig_after) {
				gameObject.SetActive(false);
			}
		}
	}
}
