/*
 * Pooled floating damage label. SetDamage picks the text by pool type: immune or invincible on
 * zero, localized damage-over-time labels, gradient-coloured weakness numbers with a race icon, a
 * race prefix, or an optional localize title. It records the type in _temptype. AutoRelease waits
 * for the label's Animation to stop, then returns the object to PoolManager, sending weakness
 * types to the matching race pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MMO;

public class UI_Damage : MonoBehaviour {
    UILabel lbl_damage;
    UISprite spt_icon;

    const int TOP = 0;
    const int BOTTOM = 1;

    public E_PoolObjectType _temptype;
    public string localize;
    
    /// <summary>
    /// One row per weakness race in HUMAN, DRAGON, DEMON, TAOIST order, read by offset from the
    /// first enum member. Column TOP and BOTTOM hold the same colour, so the gradient is flat.
    /// </summary>
    Color[,] WEAKNESS_DAMAGE_COLOR = new Color[,] {
        {new Color(1.0f, 0.6313726f, 0.2784314f), new Color(1.0f, 0.6313726f, 0.2784314f)},
        {new Color(1.0f, 0.8627451f, 0.4549020f), new Color(1.0f, 0.8627451f, 0.4549020f)},
        {new Color(0.6745098f, 0.2235294f, 0.654902f), new Color(0.6745098f, 0.2235294f, 0.654902f)},
        {new Color(0.6705882f, 0.8627451f, 0.3960784f), new Color(0.6705882f, 0.8627451f, 0.3960784f)},

    };

    void Awake()
    {
        // Takes the first label and sprite found in this object or its children.
        lbl_damage = GetComponentInChildren<UILabel>();
        spt_icon = GetComponentInChildren<UISprite>();
    }

    public void SetDamage( string damage )
    {
        lbl_damage.text = damage;
    }

    /// <summary>
    /// A disabled call hides the icon and ignores damtype. An enabled call with a non-weakness type
    /// leaves the icon as it was.
    /// </summary>
    public void SetWeankeesIcon(bool enabled, E_PoolObjectType damtype)
    {
        if (spt_icon == null)
            return;

        if (!enabled)
        {
            spt_icon.gameObject.SetActive(false);
            return;
        }

        TableDataAttribute data = null;
        switch(damtype)
        {
            case E_PoolObjectType.UI_WEAKNESS_HUMAN:
            case E_PoolObjectType.UI_WEAKNESS_HUMAN_MONSTER:
                data = TableManager.instance.tableDataAttribute.GetData((int)CharacterAttributeIndex.HUMAN_ATTACK);
                break;
            case E_PoolObjectType.UI_WEAKNESS_DRAGON:
            case E_PoolObjectType.UI_WEAKNESS_DRAGON_MONSTER:
                data = TableManager.instance.tableDataAttribute.GetData((int)CharacterAttributeIndex.DRAGON_ATTACK);
                break;
            case E_PoolObjectType.UI_WEAKNESS_DEMON:
            case E_PoolObjectType.UI_WEAKNESS_DEMON_MONSTER:
                data = TableManager.instance.tableDataAttribute.GetData((int)CharacterAttributeIndex.DEMON_ATTACK);
                break;
            case E_PoolObjectType.UI_WEAKNESS_TAOIST:
            case E_PoolObjectType.UI_WEAKNESS_TAOIST_MONSTER:
                data = TableManager.instance.tableDataAttribute.GetData((int)CharacterAttributeIndex.TAOIST_ATTACK);
                break;
        }
        
        if(data != null)
        {
            spt_icon.gameObject.SetActive(true);
            CommonMethod.SetSprite(spt_icon, data.icon);
        }
    }

    /// <summary>
    /// Uses the weakness font text for the race, or falls back to "+ 123" for other types.
    /// </summary>
    private string GetWeankeesString(E_PoolObjectType damtype, int _damage)
    {
        string localize = string.Empty;
        switch(damtype)
        {
            case E_PoolObjectType.UI_WEAKNESS_HUMAN:
            case E_PoolObjectType.UI_WEAKNESS_HUMAN_MONSTER:
                localize = "IDS_Status_HUMAN_ATTACK_Font";
                break;
            case E_PoolObjectType.UI_WEAKNESS_DRAGON:
            case E_PoolObjectType.UI_WEAKNESS_DRAGON_MONSTER:
                localize = "IDS_Status_DRAGON_ATTACK_Font";
                break;
            case E_PoolObjectType.UI_WEAKNESS_DEMON:
            case E_PoolObjectType.UI_WEAKNESS_DEMON_MONSTER:
                localize = "IDS_Status_DEMON_ATTACK_Font";
                break;
            case E_PoolObjectType.UI_WEAKNESS_TAOIST:
            case E_PoolObjectType.UI_WEAKNESS_TAOIST_MONSTER:
                localize = "IDS_Status_TAOIST_ATTACK_Font";
                break;
        }

        if( string.IsNullOrEmpty(localize))
            return string.Format("+ {0}", _damage);
        else
            return CommonMethod.GetLocalText(localize, _damage.ToString());
    }

    public void SetDamage(int damage, E_PoolObjectType damtype, bool _immune = false, bool _isUser = false)
    {
        // Zero damage returns early with the immune or invincible text and leaves the icon and
        // colour untouched.
        if( _immune && damage == 0 )
        {
            SetDamage(CommonMethod.GetLocalText("IDS_Battle_Immune"));
            _temptype = damtype;
            return;
        }
        else if ( !_immune && damage == 0 ) 
        {
            SetDamage(CommonMethod.GetLocalText("IDS_Font_Invincible"));
            _temptype = damtype;
            return;
        }


        // The previous use's icon is hidden first, because pooled labels are reused.
        SetWeankeesIcon(false, E_PoolObjectType.UI_WEAKNESS_HUMAN);
        switch (damtype)
        {
            case E_PoolObjectType.UI_BLEEDINGDAMAGE:
            case E_PoolObjectType.UI_BLEEDINGDAMAGE_MONSTER:
                SetDamage(CommonMethod.GetLocalText("IDS_Status_Bleeding_Font", damage.ToString()));
                break;
            case E_PoolObjectType.UI_POSIONDAMAGE:
            case E_PoolObjectType.UI_POSIONDAMAGE_MONSTER:
                SetDamage(CommonMethod.GetLocalText("IDS_Status_Poison_Font", damage.ToString()));
                break;
            case E_PoolObjectType.UI_ELECTRICDAMAGE:
            case E_PoolObjectType.UI_ELECTRICDAMAGE_MONSTER:
                SetDamage(CommonMethod.GetLocalText("IDS_Status_Electric_Font", damage.ToString()));
                break;
            case E_PoolObjectType.UI_FREEZDAMAGE:
            case E_PoolObjectType.UI_FREEZDAMAGE_MONSTER:
                SetDamage(CommonMethod.GetLocalText("IDS_Status_Freeze_Font", damage.ToString()));
                break;
            case E_PoolObjectType.UI_WEAKNESS_HUMAN:
            case E_PoolObjectType.UI_WEAKNESS_DRAGON:
            case E_PoolObjectType.UI_WEAKNESS_DEMON:
            case E_PoolObjectType.UI_WEAKNESS_TAOIST:
                // Player-side weakness hits are coloured by race, shown as a bare number and given
                // the race attack icon.
                SetColor(damtype);
                SetDamage(damage.ToString());
                SetWeankeesIcon(true, damtype);
                break;
            case E_PoolObjectType.UI_WEAKNESS_HUMAN_MONSTER:
            case E_PoolObjectType.UI_WEAKNESS_DRAGON_MONSTER:
            case E_PoolObjectType.UI_WEAKNESS_DEMON_MONSTER:
            case E_PoolObjectType.UI_WEAKNESS_TAOIST_MONSTER:
                SetColor_Monster(damtype);
                SetDamage(damage.ToString());
                SetWeankeesIcon(true, damtype);
                break;
            // Race hits print the race label, a space, then the number.
            case E_PoolObjectType.UI_RACE:
            case E_PoolObjectType.UI_RACE_MONSTER:
                SetDamage(CommonMethod.GetLocalText("IDS_Indun_Kind0001")+ " " + damage.ToString());
                break;
            default:
                // All other types go through GetTypeText and the optional localize title.
                SetDamage(GetTypeText(damage));
                break;
        }

        // Recorded so AutoRelease can pick the right pool.
        _temptype = damtype;
    }

    public void SetDamageType( E_PoolObjectType _type )
    {
        _temptype = _type;
    }

    private void SetColor( E_PoolObjectType _type )
    {
        // Gives 0 to 3 only when the four weakness types are declared one after another in table
        // row order; UI_WEAKNESS_DEMON then gives 2.
        int idx = (int)_type - (int)E_PoolObjectType.UI_WEAKNESS_HUMAN;
        
        lbl_damage.gradientTop = WEAKNESS_DAMAGE_COLOR[idx,TOP];
        lbl_damage.gradientBottom = WEAKNESS_DAMAGE_COLOR[idx, BOTTOM];
    }

    private void SetColor_Monster(E_PoolObjectType _type)
    {
        // Same offset rule for the monster-side weakness types.
        int idx = (int)_type - (int)E_PoolObjectType.UI_WEAKNESS_HUMAN_MONSTER;

        lbl_damage.gradientTop = WEAKNESS_DAMAGE_COLOR[idx, TOP];
        lbl_damage.gradientBottom = WEAKNESS_DAMAGE_COLOR[idx, BOTTOM];
    }

    /// <summary>
    /// Critical styling: user hits use size 40 in red; otherwise size 50 in white.
    /// </summary>
    private void SetColorCri( bool _isUser)
    {
        if( _isUser)
        {            
            lbl_damage.fontSize = 40;
            lbl_damage.gradientTop = Color.red;
            lbl_damage.gradientBottom = Color.red;
        }
        else
        {
            // monster attack
            lbl_damage.fontSize = 50;
            lbl_damage.gradientTop = Color.white;
            lbl_damage.gradientBottom = Color.white;
        }
    }

    public void AutoRelease()
    {
        // Unity cannot start a coroutine on an inactive object, so an inactive label is not
        // released here.
        if (gameObject.activeInHierarchy)
        {
            // Started by name, so it can be stopped by the same string.
            StartCoroutine("_AutoRelease");
        }
    }

    IEnumerator _AutoRelease()
    {
        Animation ani = lbl_damage.transform.GetComponent<Animation>();
        // With no Animation on the label, the coroutine ends without returning the object to the
        // pool.
        if (ani == null)
            yield break;
        // Polls once per frame until the damage animation ends.
        while (ani.isPlaying)
        {
            yield return null;
        }
        // Weakness labels go back to the race pools, player or monster side; other types go back
        // to their own pool.
        switch (_temptype)
        {
            case E_PoolObjectType.UI_WEAKNESS_HUMAN:
            case E_PoolObjectType.UI_WEAKNESS_DRAGON:
            case E_PoolObjectType.UI_WEAKNESS_DEMON:
            case E_PoolObjectType.UI_WEAKNESS_TAOIST:
                _temptype = E_PoolObjectType.UI_RACE;
                break;
            case E_PoolObjectType.UI_WEAKNESS_HUMAN_MONSTER:
            case E_PoolObjectType.UI_WEAKNESS_DRAGON_MONSTER:
            case E_PoolObjectType.UI_WEAKNESS_DEMON_MONSTER:
            case E_PoolObjectType.UI_WEAKNESS_TAOIST_MONSTER:
                _temptype = E_PoolObjectType.UI_RACE_MONSTER;
                break;
        }
		PoolManager.instance.Release(_temptype, this.gameObject);

        yield return null;
    }

    private string GetTypeText(int _damage)
    {
        // No title set: just the number. Otherwise "title 123".
        if( string.IsNullOrEmpty(localize))
            return _damage.ToString();

        var title = CommonMethod.GetLocalText(localize);
        return string.Format("{0} {1}", title, _damage.ToString());
    }
}
