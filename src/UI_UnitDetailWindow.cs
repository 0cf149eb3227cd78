/*
 * Detail window for a unit, referencing its information and character-management sub panels; its
 * close handler hides the window's own game object.
 */
using UnityEngine;

public class UI_UnitDetailWindow : MonoBehaviour {
    public UISprite spt_unitImage;
    public UILabel lbl_unitName;
    public UILabel lbl_battlePower;
    public UI_UnitDetailInfomation ui_detailImformation;
    public UI_CharacterManaged ui_characterManaged;

    public int unitID { get; set; }
    
    void Awake()
    {
    }
        
    public void Activate(int id)
    {
        
    }

    public void OnCliclCloseWindow()
    {
        this.gameObject.SetActive(false);
    }

    public void OnItemTestEXP()
    {
        
    }
}
