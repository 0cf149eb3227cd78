/*
 * Turns this object each frame to face a camera chosen in Start, using world positions and no
 * stored starting rotation. A single-axis mode therefore zeroes the other two angles. Update
 * rebuilds the rotation only when the look direction has changed.
 */
using UnityEngine;

public class Billboard1 : MonoBehaviour
{
    public enum eAxis
    {
        X,
        Y,
        Z,
        XYZ
    }


    public Transform target_camera = null;
    public eAxis axis = eAxis.XYZ;

    /// <summary>
    /// Last look rotation applied; Update returns early when the new one equals it.
    /// </summary>
    private Quaternion prev_look = new Quaternion();



    // Use this for initialization
    void Start()
    {
        // Cameras are tried in order: the free camera, then the camera manager, then Camera.main
        // only if no manager instance exists. A manager without a Camera leaves target_camera
        // null.
        if(GlobalUtil.GetUseFreeCamera())
        {
            target_camera = MainCameraManager.instance.GetMainCamera().transform;
        }
        else if(CameraManager.instance != null)
        {
            if(CameraManager.instance.GetComponent<Camera>() != null)
                target_camera = CameraManager.instance.GetComponent<Camera>().transform;
        }
        else if(Camera.main)
            target_camera = Camera.main.transform;
    }

    // Update is called once per frame
    void Update()
    {
        if(target_camera == null)
            return;

        // Both the object and the camera use their world positions here.
        Quaternion look = Quaternion.LookRotation(transform.position - target_camera.transform.position);

        if(prev_look == look)
            return;

        prev_look = look;

        Quaternion q = prev_look;

        Vector3 adjusted_direction = new Vector3();

        switch(axis)
        {
            case eAxis.X:
                // Only the chosen Euler angle is kept and the rest are zero. For example, axis Y
                // with look angles (30,90,0) gives (0,90,0), an upright turn around Y.
                adjusted_direction = new Vector3(q.eulerAngles.x, 0.0f, 0.0f);
                break;

            case eAxis.Y:
                adjusted_direction = new Vector3(0.0f, q.eulerAngles.y, 0.0f);
                break;

            case eAxis.Z:
                adjusted_direction = new Vector3(0.0f, 0.0f, q.eulerAngles.z);
                break;

            case eAxis.XYZ:
                adjusted_direction = q.eulerAngles;
                break;
        }


        transform.rotation = Quaternion.Euler(adjusted_direction);
    }
}
