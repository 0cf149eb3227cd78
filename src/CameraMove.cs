/*
 * Keeps the child camera point Camera_Pos from passing through map colliders. Each frame it casts
 * a ray from this object toward the default offset and pulls the point to the hit, or back to the
 * default offset when nothing is hit. It then turns depth of field off when the point is closer
 * than 3 units along local z, and on otherwise. Awake must find Camera_Pos before Update runs.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
	// Character's Position
	// Load
	private GameObject obj_pos;
	private Transform obj_trans;
	
	/// <summary>
	/// Default local offset of Camera_Pos; its y and z set the ray's direction and length.
	/// </summary>
	private Vector3 originCamPos = new Vector3(0.0f, 0.11f, -4.62f);
    private Vector3 originCamRot = new Vector3(-5.76f, 0.0f, 0.0f);

	private bool isActivate = true;

	float cam_dist;
	Vector3 cam_dir;

	// Raycast Info
	Vector3 ray_target;
	RaycastHit hitinfo;


    void Awake()
    {
        this.transform.localPosition = new Vector3(0.0f, 0.75f, 0.0f);
        this.transform.localRotation = Quaternion.Euler(originCamRot);

        obj_pos = this.transform.Find("Camera_Pos").gameObject;
        obj_trans = obj_pos.transform;

        // Length and unit direction of the offset in the y-z plane. For example, (0.11,-4.62)
        // gives a length of about 4.621.
        cam_dist = Mathf.Sqrt(originCamPos.z * originCamPos.z + originCamPos.y * originCamPos.y);
        cam_dir = new Vector3(0f,originCamPos.y, originCamPos.z).normalized;
    }

    void Update()
	{
        if (isActivate == true)
        {
            // The offset is built from this object's up and forward, so the ray follows its
            // rotation. cam_dist caps the cast at the offset's length.
            ray_target = this.transform.up * originCamPos.y + this.transform.forward * originCamPos.z;
            Physics.Raycast(this.transform.position, ray_target, out hitinfo, cam_dist);
            
            // A zero hit point is treated as no hit.
            if (hitinfo.point != Vector3.zero)
            {
                // Only hits on the MMO_Map_Collider layer move the point.
                if (hitinfo.transform.gameObject.layer == LayerMask.NameToLayer("MMO_Map_Collider") && obj_trans != null && obj_trans.position != hitinfo.point)
                {
                    if (obj_trans.position.z > hitinfo.point.z - 0.1 ||
                        obj_trans.position.z < hitinfo.point.z + 0.1)
                    {
                        obj_trans.position = Vector3.Lerp(obj_trans.position, hitinfo.point, Time.deltaTime * 10f);
                    }
                    else
                        obj_trans.position = hitinfo.point;
                }
            }
            else
            {
                if (obj_trans.localPosition != originCamPos)
                {       
                    if (obj_trans.localPosition.z < originCamPos.z - 0.1 ||
                        obj_trans.localPosition.z > originCamPos.z + 0.1)
                    {
                        // Lerps toward cam_dir * cam_dist, which equals originCamPos when x is
                        // zero. It snaps to originCamPos once z is within 0.1 of it.
                        obj_trans.localPosition = Vector3.Lerp(obj_trans.localPosition, cam_dir * cam_dist, Time.deltaTime * 10f);
                    }
                    else
                        obj_trans.localPosition = originCamPos;
                }
            }

            bool bDof = MainCameraManager.instance.GetCurrentDepthOfField();
            // Depth of field is switched only when its current state differs. For example, a local
            // z of -2.5 is under 3 in size and turns it off.
            if (Mathf.Abs(obj_trans.localPosition.z) < 3f)
            {
                if(bDof)
                    MainCameraManager.instance.EnabledDepthOfField(false);
            }
            else
            {
                if (!bDof)
                    MainCameraManager.instance.EnabledDepthOfField(true);
            }
        }
	}
}
