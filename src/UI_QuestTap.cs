/*
 * Highlights one quest tab button and dims the rest. SetQuestTab maps the tab enum to an index and
 * walks arrBtnQuestTab, giving the matching button the on sprite and its light, and every other
 * button the off sprite with no light.
 */
using UnityEngine;

public class UI_QuestTap : MonoBehaviour
{
    public UIButton[] arrBtnQuestTab;
    /// <summary>
    /// Indexed with the same i as arrBtnQuestTab, so it must be at least as long.
    /// </summary>
    public GameObject[] arrTapLight;


	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void SetQuestTab(QUEST_TAB _eTap)
	{
		int idxTap = 0;
		// An unknown tab returns before any button is touched.
		switch (_eTap)
		{
			case QUEST_TAB.MAIN:
				idxTap = 0;
				break;
			case QUEST_TAB.SUB:
				idxTap = 1;
				break;
			case QUEST_TAB.NOT_ACCEPTED:
				idxTap = 2;
				break;
			case QUEST_TAB.SCROLL:
				idxTap = 3;
				break;
			default:
				return;
		}

		for(int i = 0; i < arrBtnQuestTab.Length; i++)
		{
			Transform trBg = arrBtnQuestTab[i].transform.Find("spt_bg");
			// Buttons without an spt_bg child or its UISprite are skipped, light included.
			if (trBg == null)
				continue;

			UISprite spt_bg = trBg.GetComponent<UISprite>();
			if (spt_bg == null)
				continue;

			UIButton uiButton = arrBtnQuestTab[i].GetComponent<UIButton>();
			if (idxTap == i)
			{
				// All three state sprites are set so that hover and press keep the selected look.
				uiButton.normalSprite = "bg_tab_01_on";
				uiButton.hoverSprite = "bg_tab_01_on";
				uiButton.pressedSprite = "bg_tab_01_on";
				spt_bg.spriteName = "bg_tab_01_on";
				arrTapLight[i].SetActive(true);
			}
			else
			{
				uiButton.normalSprite = "bg_tab_01_off";
				uiButton.hoverSprite = "bg_tab_01_off";
				uiButton.pressedSprite = "bg_tab_01_off";
				spt_bg.spriteName = "bg_tab_01_off";
				arrTapLight[i].SetActive(false);
			}
		}
	}
}
