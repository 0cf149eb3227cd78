/*
 * Renders one stage cell of a sealed-memory theme and plays its result effects. SetInfo copies a
 * stage record into the widgets and keeps it in info. The three begin handlers compare info by
 * reference with SealedMemoryData.stage_reward, stage_clear or stage_open, so only the cell
 * holding that exact record plays the effect. When the effect finishes, its callback publishes the
 * matching end event. A click on an unlocked cell publishes its record as the event parameter.
 */
using UnityEngine;

public class UI_SealedMemoryStage : MonoBehaviour
{
    /// <summary>
    /// Three star sprites, filled by Initialize from Stars/SpriteStar1..3/Sprite.
    /// </summary>
    private UISprite[] sprite_stars;
    private UILabel label_main_title;
    private UILabel label_sub_title;
    private UILabel label_cost;
    private UISprite sprite_reward_complete;
    private UISprite sprite_reward_incomplete;
    private UILabel label_reward_incomplete_count;
    /// <summary>
    /// Three retry-reward icons under the complete reward sprite.
    /// </summary>
    private UISprite[] sprite_retry_icon;
    private UISprite sprite_loacked;


    /// <summary>
    /// The record last passed to SetInfo. It is null until then, so CreateEventOnClicked throws if
    /// it runs first.
    /// </summary>
    private SealedMemoryData.SealedMemoryStage info;

    void Awake()
    {
        // Lookups run in Awake rather than Start. SetInfo reads sprite_stars.Length and
        // sprite_retry_icon without null checks, and the stage list calls SetInfo right after
        // AddChild creates the item.
        Initialize();
        RegisterEvent();
    }
    void Start()
    {

    }
    public void Initialize()
    {
        // Both arrays are fixed at three entries, matching the three paths looked up below.
        sprite_stars = new UISprite[3];
        for (int i = 0; i < 3; ++i)
        {
            sprite_stars[i] = transform.Find("Stars/SpriteStar" + (i + 1) + "/Sprite").GetComponent<UISprite>();
        }
        label_main_title = transform.Find("LabelStageMainTitle").GetComponent<UILabel>();
        label_sub_title = transform.Find("LabelStageSubTitle").GetComponent<UILabel>();
        label_cost = transform.Find("Wealth/Label").GetComponent<UILabel>();
        sprite_reward_complete = transform.Find("Reward/SpriteComplete").GetComponent<UISprite>();
        sprite_reward_incomplete = transform.Find("Reward/SpriteIncomplete").GetComponent<UISprite>();
        label_reward_incomplete_count = transform.Find("Reward/SpriteIncomplete/LabelRewardCount").GetComponent<UILabel>();
        sprite_loacked = transform.Find("SpriteLocked").GetComponent<UISprite>();
        sprite_retry_icon = new UISprite[3];
        for (int i = 0; i < 3; i++)
        {
            sprite_retry_icon[i] = transform.Find("Reward/SpriteComplete/SpriteRetryIcon" + (i + 1)).GetComponent<UISprite>();
        }

    }
    void RegisterEvent()
    {
        EventManager.EventObject object_event = EventManager.instance.CreateEventObject
            (EventManager.EventType.SealedMemory, (int)EventManager.EventType_SealedMemory.EVENT_MEMORY_STAGE_REWARD_BEGIN, gameObject);
        object_event.SetEventFunc(UI_SealedMemoryManager.instance.GetHashCode(), 0, EventStageRewardBegin, true);
        object_event = EventManager.instance.CreateEventObject
            (EventManager.EventType.SealedMemory, (int)EventManager.EventType_SealedMemory.EVENT_MEMORY_STAGE_RESULT_CLEAR_BEGIN, gameObject);
        object_event.SetEventFunc(UI_SealedMemoryManager.instance.GetHashCode(), 0, EventStageClearBegin, true);
        object_event = EventManager.instance.CreateEventObject
            (EventManager.EventType.SealedMemory, (int)EventManager.EventType_SealedMemory.EVENT_MEMORY_STAGE_RESULT_OPEN_BEGIN, gameObject);
        object_event.SetEventFunc(UI_SealedMemoryManager.instance.GetHashCode(), 0, EventStageOpenBegin, true);
    }
    /// <summary>
    /// 추억 봉인 정보를 입력 받아서 UI용으로 data처리 한다.
    /// </summary>
    /// <param name="info_"></param>
    public void SetInfo(SealedMemoryData.SealedMemoryStage info_)
    {
        info = info_;
        for (int i = 0; i < sprite_stars.Length; ++i)
        {
            if (sprite_stars[i])
            {
                // A star shows when its index is below clear_grade. Grade 2 shows stars 0 and 1
                // and hides star 2; grade 0 shows none; grades above 3 show all three.
                sprite_stars[i].gameObject.SetActive(i < info_.clear_grade);
            }
        }
        if (label_main_title)
        {
            label_main_title.text = CommonMethod.GetLocalText(info_.table.stage_title);
        }
        if (label_sub_title)
        {
            label_sub_title.text = CommonMethod.GetLocalText(info_.table.stage_mid_title);
        }
        if (label_cost)
        {
            label_cost.text = info_.table.cost.ToString();
        }
        // The reward block runs only when both reward sprites exist; a clear_grade of 0 or less
        // counts as not yet cleared.
        if (sprite_reward_incomplete && sprite_reward_complete)
        {
            // The first-clear icon is set only for uncleared stages, and its count label shows x
            // followed by the formatted first_reward_value.
            if (info_.clear_grade <= 0)
                CommonMethod.SetStatusSkillRewardIcon(sprite_reward_incomplete.gameObject, info_.table.first_reward_type, info_.table.first_reward_value);
            sprite_reward_incomplete.gameObject.SetActive(info_.clear_grade <= 0);
            sprite_reward_complete.gameObject.SetActive(info_.clear_grade > 0);
            if (info_.clear_grade <= 0)
            {
                if (label_reward_incomplete_count != null)
                {
                    label_reward_incomplete_count.text = "x" + CommonMethod.GetCommaText(info_.table.first_reward_value);
                }
            }
            else
            {
                // Each retry icon follows the same rule. A null or empty name leaves that icon as
                // it was, the string 0 hides it, and any other value is used as a sprite name and
                // shown.
                if (!string.IsNullOrEmpty(info_.table.retry_reward_icon_01))
                {
                    if (!info_.table.retry_reward_icon_01.Equals("0"))
                    {
                        sprite_retry_icon[0].gameObject.SetActive(true);
                        CommonMethod.SetSprite(sprite_retry_icon[0], info_.table.retry_reward_icon_01);
                    }
                    else
                    {
                        sprite_retry_icon[0].gameObject.SetActive(false);
                    }
                }
                if (!string.IsNullOrEmpty(info_.table.retry_reward_icon_02))
                {
                    if (!info_.table.retry_reward_icon_02.Equals("0"))
                    {
                        sprite_retry_icon[1].gameObject.SetActive(true);
                        CommonMethod.SetSprite(sprite_retry_icon[1], info_.table.retry_reward_icon_02);
                    }
                    else
                    {
                        sprite_retry_icon[1].gameObject.SetActive(false);
                    }
                }

                if (!string.IsNullOrEmpty(info_.table.retry_reward_icon_03))
                {
                    if (!info_.table.retry_reward_icon_03.Equals("0"))
                    {
                        sprite_retry_icon[2].gameObject.SetActive(true);
                        CommonMethod.SetSprite(sprite_retry_icon[2], info_.table.retry_reward_icon_03);
                    }
                    else
                    {
                        sprite_retry_icon[2].gameObject.SetActive(false);
                    }
                }
            }
        }
        if (sprite_loacked)
        {
            // The locked overlay is the inverse of enable; CreateEventOnClicked uses the same flag
            // to ignore clicks on locked stages.
            sprite_loacked.gameObject.SetActive(!info_.enable);
        }
    }

    void EffectResultStageReward()
    {
        CreateEventEffectStageRewardEnd();
    }
    void EffectResultStageClear()
    {
        CreateEventEffectStageClearEnd();
    }
    void EffectResultStageOpen()
    {
        CreateEventEffectStageOpenEnd();
    }

    void EventStageRewardBegin(EventManager.EventParam param_)
    {
        // Both the effect manager and a reference match are required. If the manager is absent, no
        // effect plays and this cell publishes no end event.
        if ((UI_EffectManager<SealedMemoryEffect>.instance != null) && (SealedMemoryData.stage_reward == info))
        {
            // EffectResultStageReward is the completion callback, and it publishes the reward end
            // event.
            UI_EffectManager<SealedMemoryEffect>.instance.PlayEffect(transform, SealedMemoryEffect.StageReward, EffectResultStageReward);
        }
    }
    void EventStageClearBegin(EventManager.EventParam param_)
    {
        if ((UI_EffectManager<SealedMemoryEffect>.instance != null) && (SealedMemoryData.stage_clear == info))
        {
            UI_EffectManager<SealedMemoryEffect>.instance.PlayEffect(transform, SealedMemoryEffect.StageClear, EffectResultStageClear);
        }
    }
    void EventStageOpenBegin(EventManager.EventParam param_)
    {
        if ((UI_EffectManager<SealedMemoryEffect>.instance != null) && (SealedMemoryData.stage_open == info))
        {
            UI_EffectManager<SealedMemoryEffect>.instance.PlayEffect(transform, SealedMemoryEffect.StageOpen, EffectResultStageOpen);
        }
    }

    public void CreateEventOnClicked()
    {
        if (!info.enable)
            return;

        EventManager.Event event_ = EventManager.instance.CreateEvent
            (EventManager.EventType.SealedMemory, (int)EventManager.EventType_SealedMemory.EVENT_MEMORY_ON_CLICKED_THEME_STAGE, EventManager.eEventDisseminate.None);
        event_.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
        // The whole stage record goes out as the parameter, so listeners receive the same object
        // this cell displays.
        event_.event_param.param = info;
        EventManager.instance.RegisterEvent(event_);
    }

    //// Effect 재생 완료 호출
    void CreateEventEffectStageRewardEnd()
    {
        // End events carry an empty parameter object, so nothing in them identifies which cell
        // finished.
        EventManager.Event event_ = EventManager.instance.CreateEvent
            (EventManager.EventType.SealedMemory, (int)EventManager.EventType_SealedMemory.EVENT_MEMORY_STAGE_RESULT_REWARD_END, EventManager.eEventDisseminate.None);
        event_.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
        EventManager.instance.RegisterEvent(event_);
    }
    void CreateEventEffectStageClearEnd()
    {
        EventManager.Event event_ = EventManager.instance.CreateEvent
            (EventManager.EventType.SealedMemory, (int)EventManager.EventType_SealedMemory.EVENT_MEMORY_STAGE_RESULT_CLEAR_END, EventManager.eEventDisseminate.None);
        event_.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
        EventManager.instance.RegisterEvent(event_);
    }
    void CreateEventEffectStageOpenEnd()
    {
        EventManager.Event event_ = EventManager.instance.CreateEvent
            (EventManager.EventType.SealedMemory, (int)EventManager.EventType_SealedMemory.EVENT_MEMORY_STAGE_RESULT_OPEN_END, EventManager.eEventDisseminate.None);
        event_.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
        EventManager.instance.RegisterEvent(event_);
    }
}
