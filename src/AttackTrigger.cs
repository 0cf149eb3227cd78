/*
 * Turns the attached box collider into a switchable hit zone: Activate stores the attacker's
 * UnitData and turns the collider on or off, and any collider tagged Player that enters gets a
 * Raid_PC_Hit message carrying that data.
 */
using UnityEngine;

public class AttackTrigger : MonoBehaviour
{
    private UnitData unitData;
    private BoxCollider box;

    void Awake()
    {
        box = GetComponent<BoxCollider>();
        box.isTrigger = true;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag != "Player") return;
        Hit_Data hd = new Hit_Data(unitData, null, 0, false);
        hd.obj = col.gameObject;
        col.SendMessage("Raid_PC_Hit", hd, SendMessageOptions.DontRequireReceiver);
    }

    public void Init()
    {
        box.enabled = false;
    }

    public void Activate(UnitData _unitData, bool isActivate)
    {
        unitData = _unitData;
        box.enabled = isActivate;
    }
}
