/*
 * Result sequence step that holds an equipment slot and a cost-item slot, both hidden in Awake.
 * Activate and SetData do nothing, and Skip only runs the base skip.
 */
using UnityEngine;

public class UI_ResultItemInfo : UI_Sequence
{
	
#region Inspector_public 
	public UI_InvenItemSlot equipItemSlot;		//장비
	public UI_CostItemSlot costItemSlot;		//재료,비파,etc
#endregion
	
#region Private_Variable

#endregion
	
#region Unity_Standard_Function
	
	public void Awake()
	{
		equipItemSlot.gameObject.SetActive( false );
		costItemSlot.gameObject.SetActive( false );
	}
	
#endregion
	
	public override void Activate()
	{
	}
	
	public override void SetData( ValueInfo info  )
	{
	}
	
	public override void Skip()
	{
		base.Skip();
	}
	
#region Util_Function

#endregion
}
