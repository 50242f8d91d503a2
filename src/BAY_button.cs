/*
 * Blinks bay_button: it is shown 3 seconds after this component is enabled and then every 6
 * seconds, and each time it hides again 4 seconds later.
 */
using UnityEngine;

public class BAY_button : MonoBehaviour
{
    public GameObject bay_button;

    void OnEnable()
    {
        InvokeRepeating("BAY_ON", 3, 6);
    }

    void BAY_ON()
    {
        bay_button.SetActive(true);
        Invoke("BAY_OFF", 4);
    }

    void BAY_OFF()
    {
        bay_button.SetActive(false);
    }
}
