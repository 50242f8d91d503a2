using UnityEngine;

public class RandomEnable_TRIG : MonoBehaviour
{
	public GameObject[] enableDisable_obj_AR; // объекты для включения
	public bool disable_after_enter; // отключить триггер после входа
	public bool disable_after_work; // отключить триггер после отработки
	/// <summary>
	/// Random.Range with ints excludes the max. With min 0 and max 2 the roll is 0 or 1.
	/// </summary>
	public int maxRandomValue = 2; // при этом числе случайное значение уже выходит за пределы
	public int minRandomValue; // с этого числа начинается отсчёт
	int currentRandomValue;
	/// <summary>
	/// With the defaults, 1 of 2 rolls passes, so 50%. With min 0, max 4 and need 3, 1 of 4 rolls
	/// passes.
	/// </summary>
	public int needValueForEnable = 1; // нужное значение для включения объектов. Если выпало число меньше, то объекты не сработают

	public bool tag_check_ON = true;
	public string obj_tag = "Player";

	public bool name_check_ON = false;
	public string obj_name;

	void OnTriggerEnter(Collider col) {
		// с определением тэга
		if (tag_check_ON) {
			if (col.gameObject.tag == obj_tag) {
				// если случайное значение преобладает
				currentRandomValue = Random.Range (minRandomValue, maxRandomValue);
				if (currentRandomValue >= needValueForEnable) {
					foreach (GameObject enob in enableDisable_obj_AR) {
						enob.SetActive(true);
					}
					// disable_after_work turns the trigger off only after a successful roll.
					if (disable_after_work) {
						gameObject.SetActive(false);
					}
				}

				// disable_after_enter turns the trigger off after the first match, whatever the
				// roll.
				if (disable_after_enter) {
					gameObject.SetActive(false);
				}
			}
		}
		// с определением имени
		else if (name_check_ON) {
			if (col.gameObject.name == obj_name) {
				// если случайное значение преобладает
				currentRandomValue = Random.Range (minRandomValue, maxRandomValue);
				if (currentRandomValue >= needValueForEnable) {
					foreach (GameObject enob in enableDisable_obj_AR) {
						enob.SetActive(true);
					}
					if (disable_after_work) {
						gameObject.SetActive(false);
					}
				}

				if (disable_after_enter) {
					gameObject.SetActive(false);
				}
			}
		}
		// без определения тэга и имени
		else {
			// если случайное значение преобладает
			currentRandomValue = Random.Range (minRandomValue, maxRandomValue);
			if (currentRandomValue >= needValueForEnable) {
				foreach (GameObject enob in enableDisable_obj_AR) {
					enob.SetActive(true);
				}
				if (disable_after_work) {
					gameObject.SetActive(false);
				}
			}

			if (disable_after_enter) {
				gameObject.SetActive(false);
			}
		}
	}
}
