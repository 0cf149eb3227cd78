using UnityEngine;

/// <summary>
/// 석상에 봉인의 동전을 붙이신거 축하드립니다.
/// </summary>
/// <remarks>
/// 석상이나 힐포인트에 와서 Y버튼으로 Activate 합니다.
/// 특정 이벤트에 작동하게 하고 싶다면 IsSeal bool값으로 예외 처리를 해야합니다.
/// </remarks>
public class PC_State_Activate_Seal_Ston : PC_AbstractState
{
	public override void Start(){
	}
	
	void Update () {
	}
	
	public override void ActivateState()
	{
		base.ActivateState();
		// The interacting object is passed along so the receiver knows who activated it;
		// DontRequireReceiver means a target without an Activate handler is ignored rather than
		// raising an error.
		stateMgr.gadgetObject.target.SendMessage("Activate", gameObject, SendMessageOptions.DontRequireReceiver);
	}
	
	public override void DeactivateState()
	{
		base.DeactivateState();
		// This is the mirror of the Activate message sent on entry, and it goes to the same gadget
		// target.
		stateMgr.gadgetObject.target.SendMessage("Deactivate", SendMessageOptions.DontRequireReceiver);
	}

	public override void UpdateCustom()
	{
		base.UpdateCustom();
	}
}
