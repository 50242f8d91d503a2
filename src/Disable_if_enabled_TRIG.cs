/*
 * Turns off the objects listed in a linked Enable_TRIG, using that component's objs_ON as shared
 * state. The objects are switched off only while the flag is true. Clearing the flag re-arms the
 * Enable_TRIG, which fires only while it is false. The entering collider is filtered by tag, else
 * by name, else not at all.
 */
using UnityEngine;

// триггер ВЫКЛЮЧАЕТ объекты
public class Disable_if_enabled_TRIG : MonoBehaviour {
	public Enable_TRIG _Enable_TRIG; // триггер ВКЛЮЧАЕТ объекты

	public bool tag_check_ON = true;
	public string obj_tag = "Player";

	public bool name_check_ON = false;
	public string obj_name;

	void OnTriggerEnter(Collider col) {
		// с определением тэга
		if (tag_check_ON) {
			if (col.gameObject.tag == obj_tag && _Enable_TRIG.objs_ON) {
				_Enable_TRIG.objs_ON = false;
				foreach (GameObject enob in _Enable_TRIG.enableDisable_obj_AR) {
					enob.SetActive(false);
				}
			}
		}
		// с определением имени
		else if (name_check_ON) {
			if (col.gameObject.name == obj_name && _Enable_TRIG.objs_ON) {
				_Enable_TRIG.objs_ON = false;
				foreach (GameObject enob in _Enable_TRIG.enableDisable_obj_AR) {
					enob.SetActive(false);
				}
			}
		}
		// без определения тэга и имени
		else {
			if (_Enable_TRIG.objs_ON) {
				_Enable_TRIG.objs_ON = false;
				foreach (GameObject enob in _Enable_TRIG.enableDisable_obj_AR) {
					enob.SetActive(false);
				}
			}
		}
	}
}
