/*
 * Wires a close button that, on click, posts two events: one closing the guild strength management
 * panel and one closing the guild manager.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Linq.Expressions;

public class UI_GuildStrengthCloseButton : MonoBehaviour
{
	private NGUIContainer ui_container;
	private void Awake()
	{
		ui_container = new NGUIContainer(transform);
		// Looks up the UIButton by this GameObject's own name, so the button is found through the
		// transform under that name.
		ui_container.GetNGUI<UIButton>(name).onClick.Add(new EventDelegate(() => {
			{
				EventManager.instance.CreateEventRegister((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel, (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.ClosePanelGuildStrengthManagement, EventManager.eEventDisseminate.None);
				EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, (int)UI_GuildManager.GuildEvent.Close, EventManager.eEventDisseminate.None);
			}
		}));
	}
}
