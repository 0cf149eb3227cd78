/*
 * A skill that slides its collider forward along local Z each frame. It sends a Hit message with
 * skill id 0 to any collider tagged targetTag.
 */
using UnityEngine;

public class YachaSkillA : SkillObject
{
    public Transform particle;

    protected override void Awake()
    {
        base.Awake();
    }

    public override void Activate(UnitData data)
    {
        // base.Activate is not called. Only unitData is set, and the collider goes back to the
        // skill's origin.
        unitData = data;
        sphereCol.transform.localPosition = Vector3.zero;
    }

    protected override void Update()
    {
        Move();
    }

    protected override void Move()
    {
        Vector3 moveAmount = new Vector3(0, 0, 1);
        moveAmount *= (Time.deltaTime * moveSpeed);

        // 방향에 상관없이 Y축으로는 높이변화하지 않음.
        moveAmount.y = 0;

        sphereCol.transform.localPosition = sphereCol.transform.localPosition + moveAmount;

    }

    public override void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag(targetTag))
        {
            Hit_Data hitData = new Hit_Data(unitData, gameObject, 0);
            // DontRequireReceiver skips objects with no Hit method. No BodyCollider redirection
            // happens here.
            col.SendMessage("Hit", hitData, SendMessageOptions.DontRequireReceiver);

        }
    }
}
