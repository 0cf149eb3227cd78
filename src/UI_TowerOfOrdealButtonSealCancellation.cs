/*
 * Gets the UIButton named after this GameObject from the container and makes each click post the
 * tower-of-ordeal Cmd_OpenUI_OrdealMenu event.
 */
using UnityEngine;

public class UI_TowerOfOrdealButtonSealCancellation : MonoBehaviour
{
	// 컨테이너
	NGUIContainer ui_conatainer;
    void Awake()
    {		
		// 컨테이너 생성
		ui_conatainer = new NGUIContainer(transform);
		ui_conatainer.GetNGUI<UIButton>(name).onClick.Add(new EventDelegate(()=> 
		{
			EventManager.instance.CreateEventRegister(
					(int)EventManager.eCommand.E_CMD_TOWEROFORDEAL, 
					(int)UI_TowerOfOrdealManager.enCmd.Cmd_OpenUI_OrdealMenu, 
					EventManager.eEventDisseminate.None);
		}));
    }
}
