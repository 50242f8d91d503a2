/*
 * Shows a two-language hint while something touches this object, unless the PlayerPrefs key named
 * by PP_key_name equals 1. In that case, contact deactivates this object, first setting
 * start_tips_was_showed if last_trig_for_PP_key is set. Each contact step restarts the Invoke
 * timer, so the texts clear textTime seconds after contact ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hint_on_collision : MonoBehaviour
{
	public string PP_key_name;
	public GameObject up_text_prefab;
    public Text up_text_RU;
    public Text up_text_EN;
	public string text_RU;
    public string text_EN;

	public bool last_trig_for_PP_key;

	public int textTime = 2;

    void OnCollisionEnter()
    {
		if (PlayerPrefs.GetInt(PP_key_name) != 1) {
			up_text_prefab.GetComponent<AudioSource>().Play();
		} else {
			if (last_trig_for_PP_key) {
				PlayerPrefs.SetInt("start_tips_was_showed", 1);
			}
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
