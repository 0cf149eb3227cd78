/*
 * Marks its GameObject as a TREASUREBOX gadget. Each Update sends InGadget with gadgetInfo to
 * objects in the enter list and OutGadget to those in the exit list, and clears each list in that
 * frame; no receiver is required for either message.
 */
using UnityEngine;

public class OpenBoxObject : GadgetObject
{
    public int m_HpValue;

    public override void Awake()
    {
        gadgetInfo.target = this.gameObject;
        gadgetInfo.type = E_GadgetType.TREASUREBOX;
    }

    public override void Update()
    {
        for (int i = 0; i < lsTriggerEnter.Count; i++)
        {
            lsTriggerEnter[i].SendMessage("InGadget", gadgetInfo, SendMessageOptions.DontRequireReceiver);

            // ÇöÀç´Â ³ªÇÑ¸íÀÎ ÄÉ·¯³»´Ï±î..
            // Ã³¸®ÇÑ ¸®½ºÆ®´Â ÈÄµô·¹ÀÌ ¾Æ¿ô ¾Æ¿ô ¶ó¸é¼­ ÇØ¤à
            lsTriggerEnter.Clear();
        }

        for (int i = 0; i < lsTriggerExit.Count; i++)
        {
            lsTriggerExit[i].SendMessage("OutGadget", SendMessageOptions.DontRequireReceiver);

            lsTriggerExit.Clear();
        }
    }

    void SetTargetName(string name)
    {
        TargetName = name;
    }
}
