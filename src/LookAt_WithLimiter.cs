/*
 * Turns this object toward target every frame, either as a yaw-only snap or as a step-limited
 * local rotation whose quaternion components are clamped.
 */
using UnityEngine;

public class LookAt_WithLimiter : MonoBehaviour {

    public Transform target;
    public bool X_freeze;
    public float x_MIN = 0.4f;
    public float x_MAX = 0.4f;
    public float y_MIN = 0.4f;
    public float y_MAX = 0.4f;
    public float speed = 2;

    void Start () {
	
	}
	
	void Update () {
        if (X_freeze)
        {
            transform.LookAt(target);
            transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
        }
        else
        {
            // speed is the largest step in degrees per frame, since it is not scaled by
            // Time.deltaTime. The target is converted into the parent's space when a parent
            // exists.
            Quaternion current_rot = Quaternion.RotateTowards(transform.localRotation, Quaternion.LookRotation((transform.parent ? transform.parent.InverseTransformPoint(target.position) : target.position) - transform.localPosition), speed);
            // The x and y components are clamped to their ranges, z is zeroed and w is kept as
            // computed.
            transform.localRotation = new Quaternion(Mathf.Clamp(current_rot.x, x_MIN, x_MAX), Mathf.Clamp(current_rot.y, y_MIN, y_MAX), 0, current_rot.w);
        }
    }
}
