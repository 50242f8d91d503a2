/*
 * Handles a click that leads to the next level. It plays the optional open sound and snaps the
 * optional knob to knobRotAngle on one local axis. It then shows the loading image, saves Global
 * with timeScale reset to 1, and loads the build index next_level_ID.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NextLevel_click : MonoBehaviour
{
    public int next_level_ID;
    AudioSource openSound;
    public GameObject doorKnob;
    Quaternion startRot;
    public GameObject nextLevelLoadingImage_PREF;
    public float next_level_load_delay = 1f;
    public float knobRotAngle = 45f;
    /// <summary>
    /// Selects the knob's axis: 0 means X, 1 means Y and 2 means Z; any other value leaves the knob
    /// unturned.
    /// </summary>
    public int knobXYZ_012 = 2;

    void Start()
    {
        openSound = GetComponent<AudioSource>();
        if (doorKnob)
        {
            startRot = doorKnob.transform.localRotation;
        }
    }

    public void NextLevel_CLICK()
    {
        if (openSound)
        {
            openSound.Play();
        }
        if (doorKnob)
        {
            // Sets an absolute local rotation with the other two axes at 0. With the defaults, the
            // knob gets Euler(0, 0, 45) regardless of how it was rotated before.
            if (knobXYZ_012 == 0)
            {
                doorKnob.transform.localRotation = Quaternion.Euler(knobRotAngle, 0, 0);
            }
            if (knobXYZ_012 == 1)
            {
                doorKnob.transform.localRotation = Quaternion.Euler(0, knobRotAngle, 0);
            }
            if (knobXYZ_012 == 2)
            {
                doorKnob.transform.localRotation = Quaternion.Euler(0, 0, knobRotAngle);
            }
        }
        nextLevelLoadingImage_PREF.SetActive(true);
        NextLevelLoad();
    }

    void NextLevelLoad()
    {
        Global.Save();

        // timeScale carries over into the next scene, so it is set back to 1 in case the game was
        // paused.
        Time.timeScale = 1f;
        SceneManager.LoadScene(next_level_ID);
    }
}
