/*
 * On Awake, marks its own GameObject as a HITOBJECT gadget target; its per-frame Update does
 * nothing.
 */
using UnityEngine;

public class HitObject : GadgetObject
{
    public int m_MaxHitCount;

    public override void Awake()
    {
        gadgetInfo.target = this.gameObject;
        gadgetInfo.type = E_GadgetType.HITOBJECT;
    }

    public override void Update()
    {

    }

    void SetTargetName(string name)
    {
        TargetName = name;
    }
}
