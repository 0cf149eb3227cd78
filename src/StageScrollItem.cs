/*
 * Drives one theme entry in an NGUI scroll list for stage selection. Awake resolves the labels and
 * the paired background and flag sprites by child path, and Start finds the enclosing scroll view
 * and its StageScroll. SetScrollItem fills the texts and picks a background state from the theme's
 * clear and selectable flags, and a click on a selectable or cleared entry is forwarded to
 * StageScroll. Tween methods slide the whole entry, its main part or its sub part, and ShowEffect
 * plays an open or clear effect with sound, timed by a particle system's duration.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StageScrollItem : MonoBehaviour
{
    private UIScrollView ScrollView;
    private StageScroll _ScrollTest;

    public ThemeStageInfo newinfo { get; private set; }

    public GameObject ScrollMainItem;

    private TweenPosition ChildTweenPosition;

    private UILabel Name;

    private UILabel Desc;

    private UILabel Index;

    private UISprite OpenBG;

    private UISprite openHeadLine;

    private UISprite CloseBG;

    private UISprite ClearBG;

    private UISprite OpenFlag;

    private UISprite CloseFlag;

    private UISprite ClearFlag;

    private Animator animator;

    public enum eTweenDir
    {
        TD_FORWARD = 0,
        TD_REVERSE,
    }

    public enum eTweenTarget
    {
        TT_SCROLLITEM = 0,
        TT_SCROLLMAINITEM,
        TT_SCROLLSUBITEM,
    }

    /// <summary>
    /// Item 먼저 이동시 이동 거리
    /// </summary>
    public float subScrollItemHeight;

    /// <summary>
    /// These child paths must exist under this object, since a missing one makes Transform.Find
    /// return null and the chained calls throw.
    /// </summary>
    void Awake()
    {
        ScrollMainItem = transform.Find("ScrollMainItem").gameObject;
        ChildTweenPosition = GetComponentInChildren<TweenPosition>();
        Name = transform.Find("ScrollMainItem").transform.Find("ScrollMainItemLabel").GetComponent<UILabel>();
        Desc = transform.Find("ScrollMainItem").transform.Find("ScrollSubItem").transform.Find("ScrollSubItemLabel").GetComponent<UILabel>();
        Index = transform.Find("ScrollMainItem").transform.Find("SpriteNumber").transform.Find("Label").GetComponent<UILabel>();

        OpenBG = UI_Utility<UISprite>.GetUIComponent(transform, "ScrollMainItem/SpritePlaying");
        CloseBG = UI_Utility<UISprite>.GetUIComponent(transform, "ScrollMainItem/SpriteForbidden");
        ClearBG = UI_Utility<UISprite>.GetUIComponent(transform, "ScrollMainItem/SpriteComplete");

        OpenFlag = UI_Utility<UISprite>.GetUIComponent(transform, "ScrollMainItem/SpriteFlagPlaying");
        CloseFlag = UI_Utility<UISprite>.GetUIComponent(transform, "ScrollMainItem/SpriteFlagForbidden");
        ClearFlag = UI_Utility<UISprite>.GetUIComponent(transform, "ScrollMainItem/SpriteFlagComplete");

        // Distance in local units that ForwardItem1 and ReverseItem1 move the main part.
        subScrollItemHeight = 95.0f;

        animator = transform.GetComponentInChildren<Animator>();
    }

    void Start()
    {
        // The scroll view must be an ancestor that carries a StageScroll, which is fetched next
        // for click forwarding.
        if (null == ScrollView)
        {
            ScrollView = NGUITools.FindInParents<UIScrollView>(transform);
        }

        _ScrollTest = ScrollView.GetComponent<StageScroll>();
    }

    void Update()
    {
    }

    /// <summary>
    /// Requires SetScrollItem to have run first, since newinfo is read here.
    /// </summary>
    public void OnClick()
    {
        if (newinfo.isSelectable || newinfo.isClear)
        {
            _ScrollTest.ScrollItemClicked(newinfo.themeIndex, newinfo.themeIndex);
        }
    }

    public void ChangeNameColor(bool bSelected)
    {
        // Selected gives light grey (216/255, about 0.85 per channel); unselected gives a pale
        // blue of about 0.86, 0.96 and 1.0.
        Name.color = bSelected == true ? new Color(216.0f / 255.0f, 216.0f / 255.0f, 216.0f / 255.0f, 1.0f) : new Color(219.0f / 255.0f, 246.0f / 255.0f, 1.0f, 1.0f);
    }

    public void SetScrollItem(ThemeStageInfo _info)
    {
        newinfo = _info;

        //번호 표시
        Index.text = _info.themeIndex.ToString();

        //Story Name
        Name.text = _info.themeName;

        //Story Desc
        Desc.text = _info.themeStory;

        // Cleared wins over selectability: a cleared theme shows state 2 even when not selectable;
        // otherwise a locked theme shows 1 and an open one shows 0.
        int stateType = 0;
        if(_info.isClear == true)
        {
            stateType = 2;
        }
        else if(_info.isSelectable == false)
        {
            stateType = 1;
        }
        else
        {
            stateType = 0;
        }
        SetBG(stateType);
    }
    /// <summary>
    /// States 0 to 2 show exactly one pair of open, locked or cleared sprites; 3 and 4 show two
    /// pairs at once and are used while an effect plays. Any other value changes nothing.
    /// </summary>
    public void SetBG(int state)
    {
        switch(state)
        {
            case 0:
                BGActive(OpenBG, OpenFlag, true);
                BGActive(CloseBG, CloseFlag, false);
                BGActive(ClearBG, ClearFlag, false);
                break;
            case 1:
                BGActive(OpenBG, OpenFlag, false); 
                BGActive(CloseBG, CloseFlag, true);
                BGActive(ClearBG, ClearFlag, false);
                break;
            case 2:
                BGActive(OpenBG, OpenFlag, false);
                BGActive(CloseBG, CloseFlag, false);
                BGActive(ClearBG, ClearFlag, true);
                break;
            case 3:
                BGActive(OpenBG, OpenFlag, true);
                BGActive(CloseBG, CloseFlag, false);
                BGActive(ClearBG, ClearFlag, true);
                break;
            case 4:
                BGActive(OpenBG, OpenFlag, true);
                BGActive(CloseBG, CloseFlag, true);
                BGActive(ClearBG, ClearFlag, false);
                break;
        }
    
    }

    /// <summary>
    /// Alpha is reset to full, so a sprite faded elsewhere shows at full strength when enabled.
    /// </summary>
    void BGActive(UISprite bg, UISprite flag, bool active)
    {
        bg.enabled = active;
        flag.enabled = active;

        bg.alpha = 1f;
        flag.alpha = 1f;
    }

    void SpriteActive(UISprite sprite, bool active)
    {   
        if (null == sprite)
        {
            return;
        }

        sprite.enabled = active;
    }

    /// <summary>
    /// The first two targets tween this whole entry by delta on y and ignore dir; only the sub-item
    /// target uses dir, playing the child tween forward or in reverse.
    /// </summary>
    public void PlayTween(eTweenTarget target, eTweenDir dir, float duration, float delta)
    {
        switch (target)
        {
            case eTweenTarget.TT_SCROLLITEM:
                Transform thisTransform = transform;
                Vector3 moveSubItemPosition = new Vector3(thisTransform.localPosition.x, thisTransform.localPosition.y + delta, thisTransform.localPosition.z);
                TweenPosition.Begin(thisTransform.gameObject, duration, moveSubItemPosition);
                break;
            case eTweenTarget.TT_SCROLLMAINITEM:
                thisTransform = transform;
                moveSubItemPosition = new Vector3(thisTransform.localPosition.x, thisTransform.localPosition.y + delta, thisTransform.localPosition.z);
                TweenPosition.Begin(thisTransform.gameObject, duration, moveSubItemPosition);
                break;
            case eTweenTarget.TT_SCROLLSUBITEM:
                ChildTweenPosition.duration = duration;
                if (dir == eTweenDir.TD_FORWARD)
                {
                    ChildTweenPosition.PlayForward();
                }
                else
                {
                    ChildTweenPosition.PlayReverse();
                }
                break;
        }
    }

    public void MoveItem(float delta)
    {
        // Moves at once, without tweening. Example: at y 40, MoveItem(-95) sets y to -55.
        Vector3 delta3 = new Vector3(transform.localPosition.x, transform.localPosition.y + delta, transform.localPosition.z);
        transform.localPosition = delta3;
    }

    public void ReverseItem1()
    {
        // The target is computed from the current position at call time, so a call made mid-tween
        // offsets from where the part is then, not from where it started.
        TweenPosition.Begin(ScrollMainItem, 0.3f, new Vector3(ScrollMainItem.transform.localPosition.x, ScrollMainItem.transform.localPosition.y + subScrollItemHeight, ScrollMainItem.transform.localPosition.z));
    }

    public void ForwardItem1()
    {
        TweenPosition.Begin(ScrollMainItem, 0.3f, new Vector3(ScrollMainItem.transform.localPosition.x, ScrollMainItem.transform.localPosition.y - subScrollItemHeight, ScrollMainItem.transform.localPosition.z));
    }
    
    public void ReverseItem2()
    {
        // The reverse plays in 0.1 s, faster than the 0.5 s forward in ForwardItem2.
        ChildTweenPosition.duration = 0.1f;
        ChildTweenPosition.PlayReverse();
    }

    public void ForwardItem2()
    {
        ChildTweenPosition.duration = 0.5f;
        ChildTweenPosition.PlayForward();
    }

    public void ShowEffect(E_UIStageSelectEffect type)
    {
        // Started by method name, so it can be stopped with StopCoroutine using the same name.
        StartCoroutine("_ShowEffect", type); 
    }

    public IEnumerator _ShowEffect(E_UIStageSelectEffect type)
    {
        // A theme clear shows the open and cleared sprites together (state 3); any other effect
        // type shows open and locked together (state 4).
        SetBG(type == E_UIStageSelectEffect.THEMECLEAR ? 3 : 4);
        var effect = UI_StageEffectList.instance.GetEffect(type);
        var effectParent = transform.Find("ScrollMainItem");
        // The effect is reparented under the main part and reset to its origin with no rotation
        // and unit scale.
        effect.parent = effectParent;
        effect.localPosition = Vector3.zero;
        effect.localRotation = Quaternion.identity;
        effect.localScale = Vector3.one;

        effectParent.gameObject.SetActive(true);

        // Rebind resets the animator, so the direction animation starts from its first frame.
        animator.Rebind();
        float waitTime = GlobalUtil.GetParticleSystemDuration(effect.gameObject);
        animator.SetInteger("DirectionState", type == E_UIStageSelectEffect.THEMECLEAR ? 2 : 1);
        // The wait is split around the sound: with a 2 s particle duration the sound plays at 1 s
        // and the effect is hidden at 2 s.
        yield return new WaitForSeconds(waitTime * 0.5f);
        SoundManager.instance.PlaySFX(SoundManager.instance.Load(type == E_UIStageSelectEffect.THEMECLEAR ? SoundDefine.FX.EPISODECLEAR : SoundDefine.FX.EPISODEOPEN, false), 0f);
        yield return new WaitForSeconds(waitTime * 0.5f);

        // Puts the sub-item tween back to the 0.1 s duration used by ReverseItem2.
        ChildTweenPosition.duration = 0.1f;
        effect.gameObject.SetActive(false);
    }
}
