/*
 * Fills one character row on the PVE result screen with a portrait, level, leader icon and kill
 * count.
 */
using UnityEngine;
using MMO;

public class UI_PVE_ResultCharInfo : MonoBehaviour 
{
    public UISprite      icon_face;
    public UISprite      icon_leader;
    public UILabel       lb_kill;
    public UILabel       lb_lv;

    private int          lv;
    public int           killCount;	

    #region Call Method
    // Init
	public void InitInfo(int _charId, int _level, int kill_count_) {
        // The portrait sprite comes from the resources table by character id; a missing row keeps
        // the current sprite.
        ITableDataResources resCharData = TableManager.instance.tableResources.GetData(_charId);
        if (resCharData != null) {
            if (icon_face != null)
                icon_face.spriteName = resCharData.spriteName;
        }

        // 캐릭터 레벨
        if (lb_lv != null) {
            lb_lv.text = _level.ToString();
        }

        // 캐릭터 영웅표시
        if (_charId == NetworkData.UserInfo.instance.data.LeaderCharater) {
            if (icon_leader != null)
                icon_leader.gameObject.SetActive(true);
        } else {
            if (icon_leader != null)
                icon_leader.gameObject.SetActive(false);
        }

        // KillCount
        if ( PVE_Manager.instance != null )
        {
            // While a PVE_Manager instance exists, its kill dictionary is used instead of the
            // kill_count_ argument, and a character missing from it counts 0 kills. The argument
            // is used only when there is no manager.
            if ( PVE_Manager.instance.dicKillCount.ContainsKey( _charId ) )
            {
                killCount = PVE_Manager.instance.dicKillCount[_charId];
            }
            else
            {
                killCount = 0;
            }
        }
        else
        {
            killCount = kill_count_;
        }

        if ( lb_kill != null )
        {
            lb_kill.text = killCount.ToString() + "KILL";
        }
    }
    #endregion 
}
