/*
 * Fills one status row of the skill-upgrade panel, either as a before/after pair for the next
 * level or as a single maxed value. Each InitStatusView_* entry reads the game tables for its
 * source (active skill, status skill, rune, or a passive's rune slot), picks a value and a status
 * id, and chooses the max view or the before/after view. SetBeforeStatus, SetAfterStatus and
 * SetMaxStatus format values the same way: the status row gives a notation and a type, "rate"
 * values are scaled by 0.01, and the number replaces "[n]". SetMaxView and SetUpgradeSkillMark
 * each show one of two paired objects.
 */
using UnityEngine;

public class UI_SkillUpgradeStatusView : MonoBehaviour
{
    public UILabel lb_statusName;
    public UILabel lb_beforeLv;
    public UILabel lb_afterLv;
    public UILabel lb_beforeNum;
    public UILabel lb_afterNum;

    public UILabel lb_maxLv;
    public UILabel lb_maxNum;

    public GameObject obj_info;
    public GameObject obj_lock;

    /// <summary>
    /// Paired objects: SetMaxView shows either obj_info_notMax or obj_info_max, and
    /// SetUpgradeSkillMark shows either obj_info_upgradeSkill or obj_info_afterSkill.
    /// </summary>
    public GameObject obj_info_notMax;
    public GameObject obj_info_max;
    public GameObject obj_info_afterSkill;
    public GameObject obj_info_upgradeSkill;

    /// <summary>
    /// 맥스 상태를 나타내기 위한 groupTitle
    /// </summary>
    public GameObject obj_groupTitle;

    /// <summary>
    /// 업그레이드형 액티브 스킬 스테이터스 세팅
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_id"></param>
    /// <param name="_lv"></param>
    public void InitStatusView_ActiveDamage(SkillUpgradeStatusViewType _type, int _id, int _lv, bool _isTitle = false)
    {
        // The title is set before any lookup, so it changes even when a missing row ends the
        // method early.
        if (obj_groupTitle)
            obj_groupTitle.SetActive(_isTitle);

        // Status id used for formatting, unless the skill's local_type is 2, which takes the id
        // from the level row instead.
        int statusId = 2001;
        // Next level to preview. For example, _lv 4 previews level 5.
        int afterLv = _lv + 1;

        TableDataSkillInfo skillInfo = TableManager.instance.tableDataSkillInfo.GetData(_id);

        if (skillInfo == null)
        {
            return;
        }

        TableDataSkillLevelUp<int> skillData = TableManager.instance.tableSkillLevelUp.GetData(_id, _lv);

        if (skillData == null)
        {
            return;
        }

        if (lb_statusName != null)
        {
            lb_statusName.text = CommonMethod.GetLocalText(skillInfo.skill_upgrade_desc);
        }

        float value = 0;
        // local_type picks the column: 1 reads status_value, 2 reads status_lifeTime, and any
        // other value reads adddmg_per.
        if (skillInfo.local_type == 1)
            value = skillData.status_value;
        else if (skillInfo.local_type == 2)
        {
            value = skillData.status_lifeTime;
            statusId = skillData.status_id;
        }
        else
            value = skillData.adddmg_per;

        // Max is forced when the caller passes Max. Otherwise the row's own data decides below.
        if (_type == SkillUpgradeStatusViewType.Max)
        {
            SetUpgradeSkillMark(false);
            SetMaxView(true);
            SetMaxStatus(_lv, value, statusId);
        }
        else
        {
            // Maxed only when at skill_maxLv with no upgradeID. A max-level skill that has an
            // upgradeID keeps the before/after layout.
            if (skillData.skill_maxLv == _lv && skillData.upgradeID == 0)
            {
                SetUpgradeSkillMark(false);
                SetMaxView(true);
                SetMaxStatus(_lv, value, statusId);
            }
            else
            {
                SetMaxView(false);
                SetBeforeStatus(_lv, value, statusId);

                TableDataSkillLevelUp<int> afterData = TableManager.instance.tableSkillLevelUp.GetData(_id, afterLv);
                // No next-level row at max level shows the upgrade mark in place of the after
                // value. Below max, the after side repeats the current level and value.
                if (afterData == null)
                {
                    if (skillData.skill_maxLv == _lv)
                    {
                        SetUpgradeSkillMark(true);
                    }
                    else
                    {
                        SetUpgradeSkillMark(false);
                        SetAfterStatus(_lv, value, statusId);
                    }
                }
                else
                {
                    SetUpgradeSkillMark(false);

                    // Same column choice as above, read from the next row. statusId stays as
                    // chosen from the current row.
                    float nextValue = 0;
                    if (skillInfo.local_type == 1)
                        nextValue = afterData.status_value;
                    else if (skillInfo.local_type == 2)
                        nextValue = afterData.status_lifeTime;
                    else
                        nextValue = afterData.adddmg_per;

                    SetAfterStatus(afterLv, nextValue, statusId);
                }
            }
        }
    }

    /// <summary>
    /// 스테이터스형 스킬 Status 세팅
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_id"></param>
    /// <param name="_lv"></param>
    public void InitStatusView_Status( SkillUpgradeStatusViewType _type, int _id, int _lv, bool _isTitle )
    {
        if( obj_groupTitle )
            obj_groupTitle.SetActive( _isTitle );

        int afterLv = _lv + 1;

        // Activated up front and hidden only when the status row is missing. The other early
        // returns leave it visible.
        this.gameObject.SetActive( true );

        TableDataSkillInfo skillInfo = TableManager.instance.tableDataSkillInfo.GetData( _id );

        if( skillInfo == null )
        {
            return;
        }

        TableDataSkillLevelUp<int> skillData = TableManager.instance.tableSkillLevelUp.GetData( _id, _lv );

        if( skillData == null )
        {
            return;
        }

        // Unlike the active method, the value and the status id both come from the level row.
        TableDataStatusID statusData = TableManager.instance.tableDataStatusID.GetData(skillData.status_id);

        if( statusData == null )
        {
            this.gameObject.SetActive( false );
            return;
        }

        if ( lb_statusName != null )
        {
            lb_statusName.text = CommonMethod.GetLocalText( skillInfo.skill_upgrade_desc );
        }

        if ( _type == SkillUpgradeStatusViewType.Max )
        {
            SetUpgradeSkillMark( false );
            SetMaxView( true );
            SetMaxStatus( _lv, skillData.status_value, skillData.status_id );
        }
        else
        {
            if( skillData.skill_maxLv == _lv && skillData.upgradeID == 0 )
            {
                SetUpgradeSkillMark( false );
                SetMaxView( true );
                SetMaxStatus( _lv, skillData.status_value, skillData.status_id );
            }
            else
            {
                SetMaxView( false );
                SetBeforeStatus( _lv, skillData.status_value, skillData.status_id );


                TableDataSkillLevelUp<int> afterData = TableManager.instance.tableSkillLevelUp.GetData( _id, afterLv );

                // Same rule as the active method: at max level with no next row the upgrade mark
                // shows, and otherwise the after side repeats the current values.
                if( afterData == null )
                {
                    if( skillData.skill_maxLv == _lv )
                    {
                        SetUpgradeSkillMark( true );
                    }
                    else
                    {
                        SetUpgradeSkillMark( false );
                        SetAfterStatus(_lv, skillData.status_value, skillData.status_id);
                    }
                }
                else
                {
                    SetUpgradeSkillMark( false );
                    // The after side uses the next row's own status id, so the two sides can
                    // format differently.
                    SetAfterStatus( afterLv, afterData.status_value, afterData.status_id );
                }
            }
        }
    }


    /// <summary>
    /// Rune 용 표시
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_id"></param>
    /// <param name="_lv"></param>
    public void InitStatusView_Rune( SkillUpgradeStatusViewType _type, int _id, int _lv, bool _isTitle = false )
    {
        if (obj_groupTitle)
            obj_groupTitle.SetActive(_isTitle);

        int afterLv = _lv + 1;

        // Runes read their value and status id from the rune table row for the id and level.
        TableDataBaseRune<int> runeData = TableManager.instance.tableDataBaseRune.GetData( _id, _lv );

        if( runeData == null )
        {
            return;
        }

        TableDataStatusID statusData = TableManager.instance.tableDataStatusID.GetData(runeData.statusID);

        if( statusData == null )
        {
            return;
        }

        if( lb_statusName != null )
        {
            lb_statusName.text = CommonMethod.GetLocalText("이름");
        }

        // The rune path never calls SetUpgradeSkillMark, so those marks keep whatever state an
        // earlier fill left.
        if( _type == SkillUpgradeStatusViewType.Max )
        {
            SetMaxView( true );
            SetMaxStatus( _lv, runeData.statusValue, runeData.statusID );
            
        }
        else
        {
            // A rune is maxed at max_lv with no upgrade check. For example, level 5 with max_lv 5
            // shows the max view.
            if( runeData.max_lv == _lv )
            {
                SetMaxView( true );
                SetMaxStatus( _lv, runeData.statusValue, runeData.statusID );
            }
            else
            {
                SetMaxView( false );
                SetBeforeStatus( _lv, runeData.statusValue, runeData.statusID );

                TableDataBaseRune<int> runeData_after = TableManager.instance.tableDataBaseRune.GetData( _id, afterLv );

                // With no next-level row, the after side repeats the current level and value.
                if( runeData_after == null )
                {
                    SetAfterStatus( _lv, runeData.statusValue, runeData.statusID );
                }
                else
                {
                    SetAfterStatus( afterLv, runeData_after.statusValue, runeData_after.statusID );
                }
            }
        }
    }


    /// <summary>
    /// Shows one rune of a passive skill's level row, chosen by _runeIndex. The index must lie
    /// within runeID of the current row and, when it exists, the next-level row.
    /// </summary>
    public void InitStatusView_Passive( SkillUpgradeStatusViewType _type, int _passiveId, int _lv, int _runeIndex, bool _isTitle = false )
    {
        if( obj_groupTitle )
            obj_groupTitle.SetActive( _isTitle );

        int afterLv = _lv + 1;

        TableDataSkillInfo skillInfo = TableManager.instance.tableDataSkillInfo.GetData( _passiveId );

        if( skillInfo == null )
        {
            return;
        }

        TableDataSkillLevelUp<int> skillData = TableManager.instance.tableSkillLevelUp.GetData( _passiveId, _lv );

        if( skillData == null )
        {
            return;
        }

        // The rune is always read at level 1. The skill's level changes which rune id the slot
        // holds, not the rune's level.
        TableDataBaseRune<int> runeData = TableManager.instance.tableDataBaseRune.GetData( skillData.runeID[_runeIndex], 1 );

        if( runeData == null )
        {
            return;
        }

        TableDataStatusID statusData = TableManager.instance.tableDataStatusID.GetData( runeData.statusID );

        if( statusData == null )
        {
            return;
        }

        if( lb_statusName != null )
        {
            lb_statusName.text = CommonMethod.GetLocalText( skillInfo.skill_upgrade_desc );
        }

        if( _type == SkillUpgradeStatusViewType.Max )
        {
            SetUpgradeSkillMark( false );
            SetMaxView( true );
            SetMaxStatus( _lv, runeData.statusValue, runeData.statusID );
        }
        else
        {
            // The maxed rule matches the active method, but the shown value comes from the rune,
            // not the level row.
            if( skillData.skill_maxLv == _lv && skillData.upgradeID == 0 )
            {
                SetUpgradeSkillMark( false );
                SetMaxView( true );
                SetMaxStatus( _lv, runeData.statusValue, runeData.statusID );
            }
            else
            {
                SetMaxView( false );
                SetBeforeStatus( _lv, runeData.statusValue, runeData.statusID );

                TableDataSkillLevelUp<int> afterData = TableManager.instance.tableSkillLevelUp.GetData( _passiveId, afterLv );

                // If the next-level row exists but its rune is missing, the after side stays on
                // the current level and value, and the upgrade mark is not touched.
                if( afterData != null )
                {
                    TableDataBaseRune<int> afterRune = TableManager.instance.tableDataBaseRune.GetData( afterData.runeID[_runeIndex], 1 );

                    if ( afterRune == null )
                    {
                        SetAfterStatus( _lv, runeData.statusValue, runeData.statusID );
                    }
                    else
                    {
                        SetUpgradeSkillMark( false );
                        SetAfterStatus( afterLv, afterRune.statusValue, afterRune.statusID );
                    }
                }
                else
                {
                    if( skillData.skill_maxLv == _lv )
                    {
                        SetUpgradeSkillMark( true );
                    }
                    else
                    {
                        SetUpgradeSkillMark( false );

                        // Looks up the same current rune again, so the after side shows afterLv
                        // with the current value. For example, level 3 shows "4" next to the
                        // level-3 rune's value.
                        TableDataBaseRune<int> afterRune = TableManager.instance.tableDataBaseRune.GetData( skillData.runeID[_runeIndex], 1 );
                        if( afterRune == null )
                        {
                            return;
                        }

                        SetAfterStatus( afterLv, afterRune.statusValue, afterRune.statusID );
                    }
                }
            }
        }
    }
    

    /// <summary>
    /// Replaces every "[n]" with the value's default string form. A notation without "[n]" comes
    /// back unchanged. For example, 2.5 in "+[n]%" gives "+2.5%".
    /// </summary>
    string GetStatusText( float _value, string _noti )
    {
        string str = _noti;

        str = str.Replace( "[n]", _value.ToString() );

        return str;
    }

    void SetBeforeStatus( int _lv, float _value, int _statusId )
    {
        // The level label is written before the status lookup, so a missing status row still
        // updates the level but leaves the number label as it was.
        if( lb_beforeLv != null)
        {
            lb_beforeLv.text = _lv.ToString();
        }

        TableDataStatusID statusData = TableManager.instance.tableDataStatusID.GetData(_statusId);

        if( statusData == null )
        {
            return;
        }

        string str = string.Empty;
        if ( statusData.type == "rate" )
        {
            // "rate" values are scaled by 0.01. For example, 250 becomes 2.5.
            double convertValue = ( float )( _value * 0.01 );
            str = GetStatusText( ( float )convertValue, CommonMethod.GetLocalText( statusData.ui_notation ) );
        }
        else
        {
            str = GetStatusText( _value, CommonMethod.GetLocalText( statusData.ui_notation ) );
        }

        if (lb_beforeNum != null)
        {
            lb_beforeNum.text = str;
        }
    }


    void SetAfterStatus( int _lv, float _value, int _statusId )
    {
        if( lb_afterLv != null)
        {
            lb_afterLv.text = _lv.ToString();
        }

        // Same formatting as SetBeforeStatus, writing the after labels.
        TableDataStatusID statusData = TableManager.instance.tableDataStatusID.GetData(_statusId);

        if( statusData == null )
        {
            return;
        }

        string str = string.Empty;
        if ( statusData.type == "rate" )
        {
            double convertValue = ( float )( _value * 0.01 );
            str = GetStatusText( ( float )convertValue, CommonMethod.GetLocalText( statusData.ui_notation ) );
        }
        else
        {
            str = GetStatusText( _value, CommonMethod.GetLocalText( statusData.ui_notation ) );
        }

        if (lb_afterNum != null)
        {
            lb_afterNum.text = str;
        }
    }

    void SetMaxStatus( int _lv, float _value, int _statusId )
    {
        // 레벨이 0이면 0표시해 준다.
        _value = _lv == 0 ? 0 : _value;

        if( lb_maxLv != null)
        {
            lb_maxLv.text = _lv.ToString();
        }

        // Same formatting as SetBeforeStatus, writing the max labels.
        TableDataStatusID statusData = TableManager.instance.tableDataStatusID.GetData(_statusId);

        if( statusData == null )
        {
            return;
        }

        string str = string.Empty;
        if ( statusData.type == "rate" )
        {
            double convertValue = ( float )( _value * 0.01 );
            str = GetStatusText( ( float )convertValue, CommonMethod.GetLocalText( statusData.ui_notation ) );
        }
        else
        {
            str = GetStatusText( _value, CommonMethod.GetLocalText( statusData.ui_notation ) );
        }

        if (lb_maxNum != null)
        {
            lb_maxNum.text = str;
        }
    }

    void SetMaxView( bool isActive )
    {
        if( obj_info_notMax != null )
        {
            // SetActive is only called when the current state differs. When present,
            // obj_info_notMax always ends opposite to isActive and obj_info_max equal to it.
            if ( obj_info_notMax.activeSelf == isActive )
                obj_info_notMax.SetActive(!isActive);
        }
        

        if( obj_info_max != null )
        {
            if (obj_info_max.activeSelf == !isActive )
                obj_info_max.SetActive( isActive );
        }
    }

    void SetUpgradeSkillMark( bool isActive )
    {
        // When both exist, the upgrade mark and the after-skill object always take opposite
        // states.
        if( obj_info_upgradeSkill  != null)
        {
            obj_info_upgradeSkill.SetActive(isActive);
        }

        if( obj_info_afterSkill != null)
        {
            obj_info_afterSkill.SetActive(!isActive);
        }
    }

    public void SetLock( bool islock )
    {
        // Swaps the whole info group for the lock object, independent of the max and upgrade
        // toggles.
        if( this.obj_info != null )
        {
            this.obj_info.SetActive( !islock );
        }

        if( this.obj_lock != null )
        {
            this.obj_lock.SetActive( islock );
        }        
    }
}
