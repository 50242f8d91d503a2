using UnityEngine;

public class PP_key_check_and_disable_AR : MonoBehaviour
{
	//Для случаев когда есть ключи, что объект надо выключить, а после запуска сцены прихндится выключать вручную или скриптом.
	//Этот скрипт проверяет кей. Например если ГГ закончил определенную миссию, то появляется кей и при запуске сцеен где объект уже НЕ нужен - скрипт выключит его

	public string PP_key_name;
	public GameObject[] disabled_objects_AR;

	void Start()
	{
		// A missing key reads as 0, so objects stay active until the key is set to 1.
		if(PlayerPrefs.GetInt(PP_key_name) == 1)
		{
			foreach(GameObject go in disabled_objects_AR)
			{
				if(go)
				go.SetActive(false);
			}
		}
	}
}
