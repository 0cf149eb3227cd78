/*
 * Flies a projectile in a straight line and delivers hit data to the first collider whose tag
 * matches targetTag. Activate enables the object, stores the hit data and direction, and schedules
 * Deactivate after aliveTime. Update moves it each frame, and a matching hit sends Hit, plays a
 * sound and deactivates it early. On the world map the component is disabled, and every method
 * returns early.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class Projectile : MonoBehaviour
{
    public E_TagDefine targetTag;
    public float aliveTime;
    public float moveSpeed;
    public float targetAngle;

    private Transform myTransform;

    protected Hit_Data hitData;

    private Vector3 forward;

    private void Awake()
    {
        if (GlobalUtil.GetCheckWorldmap())
        {
            enabled = false;
        }
    }

    private void Start()
    {
        myTransform = transform;
    }

    private void OnEnable()
    {
    }

    private void Update()
    {
        if (GlobalUtil.GetCheckWorldmap())
            return;

        // Moves along the dir given to Activate without normalizing it, so its length scales
        // speed. For example, a length of 2 with moveSpeed 5 covers 10 units per second.
        myTransform.Translate(forward * moveSpeed * Time.deltaTime, Space.World);
    }

    private void OnTriggerEnter(Collider col)
    {
        if (GlobalUtil.GetCheckWorldmap())
            return;

        // The tag is compared case-insensitively against the enum member's name.
        if (targetTag.ToString().ToLower() != col.tag.ToLower())
        {
            return;
        }

        // hit response.
        col.SendMessage("Hit", hitData, SendMessageOptions.DontRequireReceiver);


        SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup("Hit"));
        Deactivate();

        // Cancels the pending timed Deactivate so it cannot hide the object after a later
        // Activate.
        if (IsInvoking("Deactivate"))
        {
            CancelInvoke("Deactivate");
        }
    }

    public virtual void Activate(Hit_Data data, Vector3 dir)
    {
        if (GlobalUtil.GetCheckWorldmap())
            return;

        gameObject.SetActive(true);

        hitData = data;
        forward = dir;

        Invoke("Deactivate", aliveTime);
    }

    public virtual void Deactivate()
    {
        if (GlobalUtil.GetCheckWorldmap())
            return;
        gameObject.SetActive(false);
    }
}
