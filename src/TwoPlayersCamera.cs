/*
 * Keeps the camera rig over the midpoint of both tanks with smoothed movement, and widens the
 * child camera's field of view as the tanks move apart.
 */
using UnityEngine;

public class TwoPlayersCamera : MonoBehaviour
{
    public Transform[] targets_AR;
    private Camera cam;

    private float zoomSpeed;
    private Vector3 moveVelocity;
    private Vector3 desiredPosition;
    public float dampTime = 0.1f;
    public float fovFactor = 0.65f;
    public float minFOV = 50f;
    public float maxFOV = 110f;

    private void Awake()
    {
        cam = GetComponentInChildren<Camera>();
    }
    void Start()
    {
        // Any targets assigned in the Inspector are replaced by the two tagged tanks.
        targets_AR = new Transform[] { GameObject.FindWithTag("Player_1").transform, GameObject.FindWithTag("Player_2").transform };
    }

    void FixedUpdate()
    {
        Move();
        Zoom();
    }


    void Move()
    {
        FindAveragePosition();
        transform.position = Vector3.SmoothDamp(transform.position, desiredPosition, ref moveVelocity, dampTime);
    }

    void FindAveragePosition()
    {
        Vector3 averagePos = new Vector3();
        int numTargets = 0;
        for (int i = 0; i < targets_AR.Length; i++)
        {
            // Inactive targets are skipped; if none are active, the average stays at the origin.
            if (!targets_AR[i].gameObject.activeSelf)
                continue;
            averagePos += targets_AR[i].position;
            numTargets++;
        }

        if (numTargets > 0)
        {
            averagePos /= numTargets;
        }

        // The rig keeps its height, so only X and Z follow the tanks.
        averagePos.y = transform.position.y;
        desiredPosition = averagePos;
    }

    void Zoom()
    {
        // With the default fovFactor of 0.65, tanks 52 units apart give 80 degrees. Tanks 13 units
        // apart give 20, which is raised to minFOV, 50.
        cam.fieldOfView = Vector3.Distance(targets_AR[0].position, targets_AR[1].position) / fovFactor;
        if (cam.fieldOfView < minFOV)
        {
            cam.fieldOfView = minFOV;
        }
        else if (cam.fieldOfView > maxFOV)
        {
            cam.fieldOfView = maxFOV;
        }
    }
}
