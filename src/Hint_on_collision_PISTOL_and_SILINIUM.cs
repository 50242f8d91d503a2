/*
 * Shows a two-language hint on contact while the PlayerPrefs key named by PP_key_name is not 1.
 * Entering contact plays up_text_prefab's sound. Each step of contact cancels and reschedules
 * Up_text_OFF, so the texts clear textTime seconds after contact ends. Once the key is 1, contact
 * deactivates this object instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hint_on_collision_PISTOL_and_SILINIUM : MonoBehaviour
{
	public string PP_key_name;
	public GameObject up_text_prefab;
    public Text up_text_RU;
    public Text up_text_EN;

	[TextArea (3, 10)]
	public string text_RU;
	[TextArea (3, 10)]
	public string text_EN;

	public int textTime = 2;

    void OnCollisionEnter()
    {
		if (PlayerPrefs.GetInt(PP_key_name) != 1) {
			up_text_prefab.GetComponent<AudioSource>().Play();
		} else {
			gameObject.SetActive(false);
		}
    }
	
	void OnCollisionStay()
	{
		if (PlayerPrefs.GetInt(PP_key_name) != 1) {
			UpText_ON (text_RU, text_EN, textTime);
		}
    }

	public void UpText_ON(string up_RU, string up_EN, int text_time)
	{
		up_text_prefab.SetActive(true);
		up_text_RU.text = up_RU;
		up_text_EN.text = up_EN;
		CancelInvoke("Up_text_OFF");
		Invoke("Up_text_OFF", text_time);
	}
	
	void Up_text_OFF()
	{
        up_text_RU.text = string.Empty;
        up_text_EN.text = string.Empty;
		up_text_prefab.SetActive(false);
	}
}
