/*
 * Lets four keys switch the font of every Text in texts_AR at runtime.
 */
using UnityEngine;
using UnityEngine.UI;

public class Test_ChangeFont : MonoBehaviour {

    public KeyCode[] keyCode_AR;
    public Font[] font_AR;
    public Text[] texts_AR;


	void Start ()
	{

    }
	
	void Update ()
	{
        // Key i applies font i, so keyCode_AR and font_AR need at least four entries. If several
        // keys go down in one frame, the last one checked wins.
        if (Input.GetKeyDown(keyCode_AR[0]))
        {
            foreach (Text txt_0 in texts_AR)
            {
                txt_0.font = font_AR[0];
            }
        }
        if (Input.GetKeyDown(keyCode_AR[1]))
        {
            foreach (Text txt_1 in texts_AR)
            {
                txt_1.font = font_AR[1];
            }
        }
        if (Input.GetKeyDown(keyCode_AR[2]))
        {
            foreach (Text txt_2 in texts_AR)
            {
                txt_2.font = font_AR[2];
            }
        }
        if (Input.GetKeyDown(keyCode_AR[3]))
        {
            foreach (Text txt_3 in texts_AR)
            {
                txt_3.font = font_AR[3];
            }
        }
    }
}
