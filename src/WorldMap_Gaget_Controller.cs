/*
 * Per-gadget component that other scripts reach the gadget through. In Awake it caches the state
 * manager, the Animator and the WorldMap_Gadget on the same GameObject, plus the HashData lookup,
 * and resets the world type, state info, hold time, gimmick ID and map icon to NONE or 0. Release
 * passes straight to the gadget's Release.
 */
using UnityEngine;

public class WorldMap_Gaget_Controller : MonoBehaviour {
    public WorldMap_Gadget gadgetWorldObject;

    public e_GagetWorldType gagetWorldType;

    public e_StateWorldGadget_Object stateInfo;

    public Color normalColor;

    public float holdTime;
    public uint objectID;
    public uint gimmickID;
    public bool validHoldTime_Server;

    /// <summary>
    /// Starts true. The base GadgetReady sets it true, and GadgetComplete and GadgetCancel set it
    /// false.
    /// </summary>
    public bool used = true;

    public WorldMap_Gaget_StateManager stateMgr { get; private set; }

    public GadgetHashData hashData { get; set; }

    [HideInInspector]
    public E_GadgetType gagetType;

    [HideInInspector]
    public E_GimmickType gimmickType;

    public E_Gimmick_MapIcon eMapIcon;


    public Animator animator { get; protected set; }
	public SkinnedMeshRenderer skinnedRender { get; private set; }


    void Awake()
    {
        stateMgr = this.gameObject.GetComponent<WorldMap_Gaget_StateManager>();

        GameObject hashObj = GameObject.Find("HashData");
        if(hashObj != null)
        {
            hashData = hashObj.GetComponent<GadgetHashData>();
        }

        animator = this.gameObject.GetComponent<Animator>();

        gadgetWorldObject = this.gameObject.GetComponent<WorldMap_Gadget>();

        stateInfo = e_StateWorldGadget_Object.NONE;
        gagetWorldType = e_GagetWorldType.NONE;
        holdTime = 0;
        gimmickID = 0;
        eMapIcon = E_Gimmick_MapIcon.NONE;
    }

    public void Release()
    {
        gadgetWorldObject.Release();
    }
}
