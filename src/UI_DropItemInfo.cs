/*
 * Shows a drop item's image taken from the resource table by ID. When the ID has no table entry,
 * the frame and image are hidden instead.
 */
using UnityEngine;
using RENNOTIA;

public class UI_DropItemInfo : MonoBehaviour
{
    public UISprite spt_ItemFrame;     //아이템 프레임
    public UISprite spt_ItemImage;     //아이템 이미지

    public void Initialize(int id)      //아이템 슬롯 기본셋
    {
        ITableDataResources tableRes = TableManager.instance.tableResources.GetData(id);

        if(tableRes == null)
        {
            ToggleSlot(false);
        }
        else
        {
            ToggleSlot(true);
            spt_ItemImage.spriteName = tableRes.spriteName;
        }
    }

    public void ToggleSlot(bool toggle) //오브젝트 활성,비활성
    {
        spt_ItemFrame.gameObject.SetActive(toggle);
        spt_ItemImage.gameObject.SetActive(toggle);
    }
}
