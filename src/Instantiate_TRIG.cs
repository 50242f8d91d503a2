using UnityEngine;

// триггер СОЗДАЁТ объекты
public class Instantiate_TRIG : MonoBehaviour {
    /// <summary>
    /// Spawns a copy of every listed prefab at that prefab's own stored position and rotation, with
    /// no parent.
    /// </summary>
    public GameObject[] inst_obj_AR; // объекты для создания
    public bool disable_after; // отключить триггер после отработки

	public bool tag_check_ON = true;
	public string obj_tag = "Player";

	public bool name_check_ON = false;
	public string obj_name;

	void OnTriggerEnter(Collider col) {
		// с определением тэга
		if (tag_check_ON) {
			if (col.gameObject.tag == obj_tag) {
				foreach (GameObject obji in inst_obj_AR) {
					// Every entry is cloned on each matching entry unless disable_after turns the
					// trigger off.
					Instantiate(obji);
				}
				if (disable_after) {
					gameObject.SetActive(false);
				}
			}
		}
		// с определением имени
		else if (name_check_ON) {
			if (col.gameObject.name == obj_name) {
				foreach (GameObject obji in inst_obj_AR) {
					Instantiate(obji);
				}
				if (disable_after) {
					gameObject.SetActive(false);
				}
			}
		}
		// без определения тэга и имени
		else {
			foreach (GameObject obji in inst_obj_AR) {
				Instantiate(obji);
			}
			if (disable_after) {
				gameObject.SetActive(false);
			}
		}
	}
}
