/// <summary>
/// Smithy event ids under the names the smithy panels send them with (main key
/// UI_SmithyManager.E_EVENT.DEFINE); each is the number of the UI_SmithyManager.SmithyEvent the
/// manager listens for (named in the comments; written as numbers so this compiles without
/// UI_SmithyManager). They are passed without a cast, so they are int constants.
/// </summary>
public static class eEventID
{
	public const int UI_SmithyManager_PanelOptionMaterial = 4;    // ClickedUpDownButtonForListPanel
	public const int UI_SmithyManager_UseSpeciality = 6;          // ClickedCheckBoxForToLookEnableItemList
	public const int UI_SmithyManager_PanelItemList = 8;          // ClickedCloseItemProductionPanel
	public const int UI_SmithyManager_PanelItemTypeList = 14;     // OnFinished
	public const int UI_SmithyPanelProductionRequest = 18;        // ClickedProduceButton
	public const int UI_SmithyManager_MaterialShortage = 22;      // ClickedGoToStage
}
