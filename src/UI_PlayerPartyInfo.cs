/*
 * Party slot showing a character's icon, level and name, looked up by ID in the resource and
 * base-character tables. When the ID has no resource entry, all slot parts are hidden and only the
 * background sprite shows.
 */
using UnityEngine;
using RENNOTIA;

public class UI_PlayerPartyInfo : MonoBehaviour
{
    private UISprite spt_Frame;                             // BackGound

    public UISprite spt_ImageFrame;                         //아이콘
    public UISprite spt_Image;
    public UISprite spt_TextFrame;                          //레블
    public UILabel lbl_Text;
    public UILabel lbl_name;

    void Awake()
    {
        // The background is the sprite on this object; it must be fetched before ToggleSlot runs.
        spt_Frame = gameObject.GetComponent<UISprite>();
    }

    public void Initialize(int id, int level)               //정보를 세팅해준다
    {
        ITableDataResources tableRes = TableManager.instance.tableResources.GetData(id);
        TableDataBaseCharacter tableChar = TableManager.instance.tableBaseCharacter.GetData(id);

        if (tableRes == null)
        {
            ToggleSlot(false);
        }
        else
        {
            ToggleSlot(true);

            spt_Image.spriteName = tableRes.spriteName;
            lbl_Text.text = level.ToString();
            // The name is shown straight from name_kor, with no localization lookup.
            lbl_name.text = tableChar.name_kor;
        }
    }

    public void ToggleSlot(bool toggle)                     // 활성화 비 활성 설정
    {
        // The background is inverted relative to the other parts: visible only while the slot is
        // empty.
        spt_Frame.enabled = !toggle;
        spt_ImageFrame.gameObject.SetActive(toggle);
        spt_Image.gameObject.SetActive(toggle);
        spt_TextFrame.gameObject.SetActive(toggle);
        lbl_Text.gameObject.SetActive(toggle);
        lbl_name.gameObject.SetActive(toggle);
    }
}
