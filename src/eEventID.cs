/// <summary>
/// Smithy event ids under the names the smithy panels send them with (main key
/// UI_SmithyManager.E_EVENT.DEFINE); each is the UI_SmithyManager.SmithyEvent the manager listens
/// for. They are passed without a cast, so they are int constants.
/// </summary>
public static class eEventID
{
	public const int UI_SmithyManager_PanelOptionMaterial = (int)UI_SmithyManager.SmithyEvent.ClickedUpDownButtonForListPanel;
	public const int UI_SmithyManager_UseSpeciality = (int)UI_SmithyManager.SmithyEvent.ClickedCheckBoxForToLookEnableItemList;
	public const int UI_SmithyManager_PanelItemList = (int)UI_SmithyManager.SmithyEvent.ClickedCloseItemProductionPanel;
	public const int UI_SmithyManager_PanelItemTypeList = (int)UI_SmithyManager.SmithyEvent.OnFinished;
	public const int UI_SmithyPanelProductionRequest = (int)UI_SmithyManager.SmithyEvent.ClickedProduceButton;
	public const int UI_SmithyManager_MaterialShortage = (int)UI_SmithyManager.SmithyEvent.ClickedGoToStage;
}
