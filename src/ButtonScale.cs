/*
 * Scales a UI element on pointer events: it grows on hover, shrinks on press, and returns to the
 * scale saved in Start on exit or release.
 */
using UnityEngine;

public class ButtonScale : MonoBehaviour
{
    Vector3 startScale;
    public float enterScale = 1.2f;
    public float clickScale = 0.8f;

    void Start()
    {
        startScale = transform.localScale;
    }

    // events
    public void OnEnter()
    {
        // The scale is absolute, not a multiple of startScale, so 1.2 means 1.2 on every axis
        // whatever the element's original scale.
        transform.localScale = new Vector3(enterScale, enterScale, enterScale);
    }
    public void OnExit()
    {
        transform.localScale = startScale;
    }
    public void OnClickDown()
    {
        transform.localScale = new Vector3(clickScale, clickScale, clickScale);
    }
    public void OnClickUp()
    {
        transform.localScale = startScale;
    }
}
