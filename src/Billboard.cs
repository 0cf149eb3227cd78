/*
 * Turns this object each frame to face a camera chosen in Start. Its starting local rotation is
 * kept as an offset, and the turn can be limited to one Euler axis or use all three. Awake records
 * that rotation, Start chooses the camera, and Update rebuilds the rotation only when the look
 * direction has changed.
 */
using UnityEngine;

public class Billboard : MonoBehaviour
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
    /// Local rotation captured in Awake. It is multiplied into each look rotation and supplies the
    /// unturned angles in the single-axis cases.
    /// </summary>
    private Quaternion standard_quaternion = Quaternion.identity;

    /// <summary>
    /// Last look rotation applied. When the next one equals it, Update skips the rebuild.
    /// </summary>
    private Quaternion prev_look = new Quaternion();

    void Awake()
    {
        standard_quaternion = transform.localRotation;
    }

    void Start()
    {
        // Free-camera mode takes the main camera manager's camera. Otherwise a camera manager
        // instance wins, and Camera.main is used only when no manager instance exists. A manager
        // without a Camera component therefore leaves target_camera null, and Update does nothing.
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

        // The direction runs from the camera to this object, built from the local positions of
        // both transforms.
        Quaternion look = Quaternion.LookRotation(transform.localPosition - target_camera.transform.localPosition);

        if(prev_look == look)
            return;

        prev_look = look;

        Quaternion q = prev_look * standard_quaternion;

        Vector3 adjusted_direction = new Vector3();

        switch(axis)
        {
            case eAxis.X:
                // For a single axis, only that Euler angle comes from the combined rotation and
                // the other two stay at the standard rotation's angles. For example, axis Y with
                // standard angles (10,0,0) and a combined y of 90 gives (10,90,0).
                adjusted_direction = new Vector3(q.eulerAngles.x, standard_quaternion.eulerAngles.y, standard_quaternion.eulerAngles.z);
                break;

            case eAxis.Y:
                adjusted_direction = new Vector3(standard_quaternion.eulerAngles.x, q.eulerAngles.y, standard_quaternion.eulerAngles.z);
                break;

            case eAxis.Z:
                adjusted_direction = new Vector3(standard_quaternion.eulerAngles.x, standard_quaternion.eulerAngles.y, q.eulerAngles.z);
                break;

            case eAxis.XYZ:
                adjusted_direction = q.eulerAngles;
                break;
        }


        // The Euler angles are turned back into a quaternion and written to the world rotation.
        transform.rotation = Quaternion.Euler(adjusted_direction);
    }
}
