using UnityEngine;

// триггер ВКЛЮЧАЕТ объекты
public class Enable_TRIG : MonoBehaviour {
    /// <summary>
    /// Turns on the listed objects once. objs_ON blocks repeats until Disable_if_enabled_TRIG
    /// clears it.
    /// </summary>
    public GameObject[] enableDisable_obj_AR; // объекты для включения
    /// <summary>
    /// Starts false. In the shown code, only this class sets it and only Disable_if_enabled_TRIG
    /// clears it.
    /// </summary>
    [HideInInspector]
    public bool objs_ON; // находятся ли объекты в данный момент во включённом состоянии?
    public bool disable_after; // отключить триггер после отработки

	public bool tag_check_ON = true;
	public string obj_tag = "Player";

	public bool name_check_ON = false;
	public string obj_name;

	void OnTriggerEnter(Collider col) {
		// с определением тэга
		if (tag_check_ON) {
			// The tag check wins over the name check. With both off, every collider matches.
			if (col.gameObject.tag == obj_tag && !objs_ON) {
				objs_ON = true;
				foreach (GameObject enob in enableDisable_obj_AR) {
					// Unassigned or destroyed entries are skipped.
					if (enob) {
						enob.SetActive(true);
					}
				}
				// Deactivating its own object ends all later triggering, even after objs_ON is
				// cleared.
				if (disable_after) {
					gameObject.SetActive(false);
				}
			}
		}
		// с определением имени
		else if (name_check_ON) {
			if (col.gameObject.name == obj_name && !objs_ON) {
				objs_ON = true;
				foreach (GameObject enob in enableDisable_obj_AR) {
					if (enob) {
						enob.SetActive(true);
					}
				}
				if (disable_after) {
					gameObject.SetActive(false);
				}
			}
		}
		// без определения тэга и имени
		else {
			if (!objs_ON) {
				objs_ON = true;
				foreach (GameObject enob in enableDisable_obj_AR) {
					if (enob) {
						enob.SetActive(true);
					}
				}
				if (disable_after) {
					gameObject.SetActive(false);
				}
			}
		}
	}
}
