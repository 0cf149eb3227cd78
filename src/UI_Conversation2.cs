/*
 * Plays a scripted dialogue over the in-game view, with up to three 3D character models (left,
 * center and right slots) plus speaker name plates and a content label. An open event from the
 * EventManager loads one group of conversation rows into a queue. Each row is dequeued in turn,
 * and the frame-driven state delegate then times its slide transition, its auto-advance or the
 * closing slide. Character prefabs are cached by path and instantiated per slot, and the slot of
 * the current speaker is tinted brighter than the others. Closing, by event or by the popup
 * callback, runs the finish callback, restores hidden scene objects and destroys the slot
 * instances.
 */
#define ENABLE_LOGS2

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_Conversation2 : MonoBehaviour
{
    /// <summary>
    /// One instantiated slot character: the clone and its skinned mesh renderers, kept so the tint
    /// can be changed per line without searching again.
    /// </summary>
    public class ConversationCharData
    {
        public GameObject obj;
        public SkinnedMeshRenderer[] meshs;
    }

    private UISprite sprite_left_character;
    private UISprite sprite_right_character;
    private UISprite sprite_center_character;

    private UISprite sprite_left_name;
    private UISprite sprite_right_name;

    private UILabel label_content;
    private UILabel label_left_name;
    private UILabel label_right_name;

    private UIButton button_skip;
    private UIButton button_next;

    private UILabel LabelTime;

    /// <summary>
    /// Pivot objects for the left, center and right slots; index 0, 1 and 2 matches the slot index
    /// used by DescriptCharacterSetting and tutorialCharObj.
    /// </summary>
    private GameObject[] obj_character = new GameObject[3];
    private Vector3 left_char_pos;
    private Vector3 right_char_pos;


    private Vector3 left_name_pos;
    private Vector3 right_name_pos;

    private UITexture[] texture_content = new UITexture[2];
    private Vector3[] content_pos = new Vector3[2];
    private Vector3 content_label_pos;

    /// <summary>
    /// Rows still to be shown for the open group, filled by SetConversation and drained one row per
    /// SetConversationData call.
    /// </summary>
    private System.Collections.Generic.Queue<TableDataConversation<int>> que_conversaton = new System.Collections.Generic.Queue<TableDataConversation<int>>();

    /// <summary>
    /// Timer constants in seconds, counted down with unscaled time: the change transition starts at
    /// time_change (5), slides out until time_adjust (4.8), slides back in until time_effect_end
    /// (4.6), then holds until 0; time_end (0.2) is the length of the closing slide.
    /// </summary>
    private float time_next_conversation = 5;
    private float time_adjust = 4.8f;
    private float time_effect_end = 4.6f;
    private float time_change = 5;
    private float time_end = 0.2f;
    private TableDataConversation<int> curr_data = null;

    /// <summary>
    /// The current per-frame state (normal wait, change transition or end slide); null leaves the
    /// component idle.
    /// </summary>
    private VoidVoidDelegate DelUpdate = null;
    private VoidVoidDelegate finish_conversation = null;

    /// <summary>
    /// Countdowns for the normal wait and the change transition; SetNext zeroes both so the next
    /// frame advances.
    /// </summary>
    private float time_remained_next_converation = 0;
    private float time_remained_change = 0;

    /// <summary>
    /// One-shot flags for the change transition, so that AdjustData and EffectEnd run at most once
    /// per transition.
    /// </summary>
    private bool adjust = false;
    private bool effect_end = false;
    private float time_remained_end = 0;

    /// <summary>
    /// Sprite names of the three slots as of the last completed transition; they are reset to null
    /// on open so the first row always counts as a change.
    /// </summary>
    private string curr_left_conversation = null;
    private string curr_right_conversation = null;
    private string curr_center_conversation = null;

    /// <summary>
    /// Tagged scene objects hidden while the dialogue is open, kept so both close paths can
    /// reactivate them.
    /// </summary>
    private List<GameObject> lst_hideObject = new List<GameObject>();

    /// <summary>
    /// Live clone per slot, which is null when the slot has never been filled or was cleared by
    /// CharacterObjInit.
    /// </summary>
    private ConversationCharData[] tutorialCharObj = new ConversationCharData[3];
    /// <summary>
    /// Loaded prefabs keyed by asset path; it is not cleared on close, so later conversations reuse
    /// loads, and failed loads are not stored so they are tried again.
    /// </summary>
    private Dictionary<string, ConversationCharData> CharPool = new Dictionary<string, ConversationCharData>();

    /// <summary>
    /// True only until the first transition after an open, so that transition starts already slid
    /// out and runs just the slide-in half.
    /// </summary>
    private bool init = false;
    private DialogType eDialogType;
    private int characterID = 0;
    private bool IsOpen = false;
    /// <summary>
    /// Arms the skip button once per open so that a repeated skip press cannot restart the end
    /// slide.
    /// </summary>
    private bool SkipButtonCheck = false;

    /// <summary>
    /// Child lookups must run in Awake so they are ready before the open event can arrive after
    /// Start registers it.
    /// </summary>
    private void Awake()
    {
        Initialize();
    }

    private void Start()
    {
        RegisterEventObject();
    }

    /// <summary>
    /// Unity calls this each frame; all timing lives in whichever state DelUpdate holds.
    /// </summary>
    private void Update()
    {
        if (DelUpdate != null)
        {
            DelUpdate();
        }
    }

    /// <summary>
    /// Caches the child widgets by hierarchy path and records their rest positions; any missing
    /// child path throws here.
    /// </summary>
    private void Initialize()
    {
        obj_character[0] = transform.Find("CharacterCamera/LeftPoint/Pivot").gameObject;
        obj_character[1] = transform.Find("CharacterCamera/Point/Pivot").gameObject;
        obj_character[2] = transform.Find("CharacterCamera/RightPoint/Pivot").gameObject;

        sprite_left_name = transform.Find("LeftSpeaker").GetComponent<UISprite>();
        label_left_name = transform.Find("LeftSpeaker/Label").GetComponent<UILabel>();

        sprite_right_name = transform.Find("RightSpeaker").GetComponent<UISprite>();
        label_right_name = transform.Find("RightSpeaker/Label").GetComponent<UILabel>();

        texture_content[0] = transform.Find("Title/TextureBG0").GetComponent<UITexture>();
        texture_content[1] = transform.Find("Title/TextureBG1").GetComponent<UITexture>();
        label_content = transform.Find("Title/LabelContent").GetComponent<UILabel>();

        button_skip = transform.Find("Skip").GetComponent<UIButton>();
        button_next = transform.Find("SpriteNext").GetComponent<UIButton>();
        LabelTime = transform.Find("Time").GetComponent<UILabel>();

        UILabel skipLabel = button_skip.transform.Find("Label").GetComponent<UILabel>();
        if (skipLabel != null)
        {
            skipLabel.text = CommonMethod.GetLocalText("IDS_TALK_SKIP");
        }

        // Rest positions keep x and y but force z to 0; SetPosition and SetEndPosition lerp away
        // from these and back.
        left_char_pos = new Vector3(obj_character[0].transform.localPosition.x, obj_character[0].transform.localPosition.y, 0);
        right_char_pos = new Vector3(obj_character[2].transform.localPosition.x, obj_character[2].transform.localPosition.y, 0);

        left_name_pos = new Vector3(sprite_left_name.transform.localPosition.x, sprite_left_name.transform.localPosition.y, 0);
        right_name_pos = new Vector3(sprite_right_name.transform.localPosition.x, sprite_right_name.transform.localPosition.y, 0);

        content_pos[0] = new Vector3(texture_content[0].transform.localPosition.x, texture_content[0].transform.localPosition.y, 0);
        content_pos[1] = new Vector3(texture_content[1].transform.localPosition.x, texture_content[1].transform.localPosition.y, 0);
        content_label_pos = new Vector3(label_content.transform.localPosition.x, label_content.transform.localPosition.y, 0);
    }
    
    /// <summary>
    /// Creates two in-game event objects: the conversation event opens the dialogue and the close
    /// event tears it down.
    /// </summary>
    void RegisterEventObject()
    {
        EventManager.EventObject event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventEventObject.INGAME, (int)EventManager.eEventEventObject.INGAME_CONVERSATION, gameObject);
        event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)EventManager.eEventFunction.EVENT_COMMON, EventOpenConversation, true);
        event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventEventObject.INGAME, (int)EventManager.eEventEventObject.INGAME_CONVERSATION_CLOSE, gameObject);
        event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)EventManager.eEventFunction.EVENT_COMMON, EventCloseConversation, true);
    }

    /// <summary>
    /// Refills the queue with the group's rows from the table matching eDialogType, so eDialogType
    /// must be set before the call; other dialog types leave the queue untouched.
    /// </summary>
    public void SetConversation(int groupIndex)
    {
        switch (this.eDialogType)
        {
            case DialogType.DIALOG_MMO:
                {
                    // When the table check returns false, this raises the close event and returns
                    // without touching the queue.
                    if (TableManager.instance.tableConversation.CheckEmptyTableData(groupIndex) == false)
                    {
                        CommonMethod.CreateEventClosePopupConversation();
                        return;
                    }

                    int data_count = TableManager.instance.tableConversation.GetCount(groupIndex);

                    que_conversaton.Clear();

                    // Enqueues rows from START_INDEX through data_count inclusive, in index order,
                    // which sets the playback order.
                    for (int idx = (int)Conversation_Extra.START_INDEX; idx <= data_count; ++idx)
                    {
                        que_conversaton.Enqueue(TableManager.instance.tableConversation.GetData(groupIndex, idx));
                    }

                    SetConversationData();
                    break;
                }
            case DialogType.DIALOG_QUEST_SCENE:
                {
                    if (TableManager.instance.tableConversation_Quest.CheckEmptyTableData(groupIndex) == false)
                    {
                        CommonMethod.CreateEventClosePopupConversation();
                        return;
                    }

                    int data_count = TableManager.instance.tableConversation_Quest.GetCount(groupIndex);

                    que_conversaton.Clear();

                    for (int idx = (int)Conversation_Extra.START_INDEX; idx <= data_count; ++idx)
                    {
                        que_conversaton.Enqueue(TableManager.instance.tableConversation_Quest.GetData(groupIndex, idx));
                    }

                    SetConversationData();
                    break;
                }
        }
    }

    /// <summary>
    /// For MMO dialogs, overwrites the first sprite name of the row with a fixed path chosen by
    /// characterID; any other ID or dialog type leaves the row unchanged.
    /// </summary>
    void ChangeSprite_LocalUser(TableDataConversation<int> _data)
    {
        if (_data == null)
            return;

        if (this.eDialogType == DialogType.DIALOG_MMO)
        {
            switch (characterID)
            {
                case 10101001:
                    _data.spriteName_1 = "UI/prefab/Conversation_1/cha_1";
                    break;
                case 10102001:
                    _data.spriteName_1 = "UI/prefab/Conversation_1/cha_2";
                    break;
                case 10103001:
                    _data.spriteName_1 = "UI/prefab/Conversation_2/cha_3";
                    break;
                case 10104001:
                    _data.spriteName_1 = "UI/prefab/Conversation_2/cha_4";
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Advances to the next row: stops the current state, dequeues, applies the row to the widgets,
    /// and picks the transition state; an empty queue starts the closing slide instead.
    /// </summary>
    private void SetConversationData()
    {
        LogMgr.LogWarning(LogEnum.Default, "SetConversationData!!!");
        // Clearing the state first stops the old state's timer from firing again before the new
        // state is set.
        DelUpdate = null;

        if (que_conversaton.Count <= 0)
        {
            SetEndUpdate(); // 대화 끝! 
            return;
        }

        curr_data = que_conversaton.Dequeue();

        AdjustData();

        // Any slot whose stored name differs from the new row's sends the row through the timed
        // change transition; only when all three match does it use the plain timed wait.
        if (curr_left_conversation != string.Format("{0}(Clone)", curr_data.spriteAni_name_1) ||
            curr_right_conversation != string.Format("{0}(Clone)", curr_data.spriteAni_name_3) ||
            curr_center_conversation != string.Format("{0}(Clone)", curr_data.spriteAni_name_2))
        {
            SetChageUpdate();
        }
        else
        {
            SetNormalUpdate();
        }
    }

    /// <summary>
    /// Makes slot dir show the prefab at Path, placed at pivot under that slot's pivot object; a
    /// Path of "0" means no character and leaves the slot's current instance as it is.
    /// </summary>
    private void DescriptCharacterSetting(int dir, string Path, Vector2 pivot)
    {
        if (Path.Equals("0"))
            return;

        ConversationCharData _chardata = null;

        // Prefabs are loaded once per path; a null load leaves _chardata null, which below removes
        // the slot's old instance without creating a new one.
        if (CharPool.ContainsKey(Path))
        {
            _chardata = CharPool[Path];
        }
        else
        {
            ConversationCharData _char = new ConversationCharData();
            _char.obj = RENNOTIA.AssetBundleManager.instance.Load(Path, false, false) as GameObject;

            if (_char.obj != null)
            {
                _chardata = _char;
                CharPool.Add(Path, _char);
            }
        }
        bool makeNewData = false;

        if (tutorialCharObj[dir] != null)
        {
            // An existing slot whose clone is gone is left as it is and only logged, with no new
            // instance made.
            if (tutorialCharObj[dir].obj == null)
            {
                LogMgr.Log(LogEnum.Default, "ConversationChar Prefab is null");
                return;
            }


            // Replaces the slot's instance only when the requested prefab is missing or its clone
            // name differs, so the same speaker keeps one instance between lines.
            if (_chardata == null || tutorialCharObj[dir].obj.name.Equals(string.Format("{0}(Clone)", _chardata.obj.name)) == false)
            {
                Destroy(tutorialCharObj[dir].obj);
                tutorialCharObj[dir] = null;
                makeNewData = true;
            }
        }
        else
        {
            makeNewData = true;
        }

        // New clones are parented to the slot pivot at unit scale and start at the half-grey tint,
        // so AdjustData can then dim or light them.
        if (makeNewData && _chardata != null && _chardata.obj != null)
        {
            GameObject cloneObj = GameObject.Instantiate(_chardata.obj);
            if (cloneObj != null)
            {
                tutorialCharObj[dir] = new ConversationCharData();
                tutorialCharObj[dir].obj = cloneObj;
                tutorialCharObj[dir].obj.transform.parent = obj_character[dir].transform;
                tutorialCharObj[dir].obj.transform.localScale = new Vector3(1, 1, 1);
                tutorialCharObj[dir].obj.transform.localPosition = new Vector3(pivot.x, pivot.y, 0);

                // The renderers are cached here so every tint change afterwards touches only this
                // list.
                tutorialCharObj[dir].meshs = tutorialCharObj[dir].obj.transform.GetComponentsInChildren<SkinnedMeshRenderer>();

                for (int i = 0; i < tutorialCharObj[dir].meshs.Length; i++)
                {
                    tutorialCharObj[dir].meshs[i].materials[0].SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f));

                }

            }


        }
    }

    /// <summary>
    /// Applies curr_data to the widgets: places the slot characters, splits the text into name and
    /// body, sets which slots and name plates are visible, and lights only the speaker.
    /// </summary>
    private void AdjustData()
    {
        string[] strArray = null;
        // Text is written as name, underscore, body; for example "Guard_Stop^ wait" gives the name
        // "Guard" and the body "Stop, wait", while text with no underscore is all body.
        strArray = curr_data.text.Split('_');

        DescriptCharacterSetting(0, curr_data.spriteAni_name_1, new Vector2(curr_data.sprite1_x,curr_data.sprite1_y));
        DescriptCharacterSetting(1, curr_data.spriteAni_name_2, new Vector2(curr_data.sprite2_x, curr_data.sprite2_y));
        DescriptCharacterSetting(2, curr_data.spriteAni_name_3, new Vector2(curr_data.sprite3_x, curr_data.sprite3_y));

        // Only the first two pieces are used; index 1 or 3 writes the left name plate, index 2 the
        // right, and any other index writes no name.
        if (strArray.Length >= 2)
        {
            if (curr_data.index == 1 || curr_data.index == 3)
            {
                label_left_name.text = strArray[0];
            }
            else if (curr_data.index == 2)
            {
                label_right_name.text = strArray[0];
            }
            label_content.text = strArray[1].Replace('^', ',');
        }
        else
        {
            label_content.text = strArray[0].Replace('^', ',');
        }

        // A slot is visible only when it has a character and the row has a speaker; index 0 hides
        // all three.
        obj_character[0].gameObject.SetActive(curr_data.spriteAni_name_1 != "0" && curr_data.index != 0);
        obj_character[1].gameObject.SetActive(curr_data.spriteAni_name_2 != "0" && curr_data.index != 0);
        obj_character[2].gameObject.SetActive(curr_data.spriteAni_name_3 != "0" && curr_data.index != 0);
        sprite_left_name.gameObject.SetActive(curr_data.index == 1 || curr_data.index == 3);
        sprite_right_name.gameObject.SetActive(curr_data.index == 2);

        // All present slots are first dimmed to 0.25 grey so that only the speaker is restored to
        // 0.5 below.
        if (tutorialCharObj[0] != null && tutorialCharObj[0].meshs != null)
        {
            for (int i = 0; i < tutorialCharObj[0].meshs.Length; i++)
            {
                tutorialCharObj[0].meshs[i].materials[0].SetColor("_TintColor", new Color(0.25f, 0.25f, 0.25f));
            }
        }

        if (tutorialCharObj[1] != null && tutorialCharObj[1].meshs != null)
        {
            for (int i = 0; i < tutorialCharObj[1].meshs.Length; i++)
            {
                tutorialCharObj[1].meshs[i].materials[0].SetColor("_TintColor", new Color(0.25f, 0.25f, 0.25f));
            }
        }

        if (tutorialCharObj[2] != null && tutorialCharObj[2].meshs != null)
        {
            for (int i = 0; i < tutorialCharObj[2].meshs.Length; i++)
            {
                tutorialCharObj[2].meshs[i].materials[0].SetColor("_TintColor", new Color(0.25f, 0.25f, 0.25f));
            }
        }

        // Index n lights slot n-1, so 1 is left, 2 is center and 3 is right; index 0 lights none.
        if (curr_data.index > 0)
        {
            int idx = curr_data.index - 1;
            if (tutorialCharObj[idx] != null && tutorialCharObj[idx].meshs != null)
            {
                for (int i = 0; i < tutorialCharObj[idx].meshs.Length; i++)
                {
                    tutorialCharObj[idx].meshs[i].materials[0].SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f));
                }
            }
        }
    }

    /// <summary>
    /// Called once at the end of the slide-in, turning the skip and next buttons back on after
    /// SetChageUpdate turned them off.
    /// </summary>
    private void EffectEnd()
    {
        button_skip.isEnabled = true;
        button_next.isEnabled = true;
    }

    /// <summary>
    /// Moves widgets by t_ from their rest positions (t_=0) to 0.5 units away (t_=1): the left slot
    /// and name move left and the right slot and name move right, but only for slots whose
    /// character differs from the stored one; both content textures and the content label always
    /// move down.
    /// </summary>
    private void SetPosition(float t_)
    {
        float pos_x = 0.5f;


        LogMgr.Log(LogEnum.Default, "t_ : {0}", t_);

        if (curr_left_conversation != curr_data.spriteAni_name_1)
        {
            obj_character[0].transform.localPosition = Vector3.Lerp(left_char_pos, new Vector3(left_char_pos.x - pos_x, left_char_pos.y, left_char_pos.z), t_);
            sprite_left_name.transform.localPosition = Vector3.Lerp(left_name_pos, new Vector3(left_name_pos.x - pos_x, left_name_pos.y, left_name_pos.z), t_);
        }
        if (curr_right_conversation != curr_data.spriteAni_name_3)
        {
            obj_character[2].transform.localPosition = Vector3.Lerp(right_char_pos, new Vector3(right_char_pos.x + pos_x, right_char_pos.y, right_char_pos.z), t_);
            sprite_right_name.transform.localPosition = Vector3.Lerp(right_name_pos, new Vector3(right_name_pos.x + pos_x, right_name_pos.y, right_name_pos.z), t_);
        }
        if (curr_center_conversation != curr_data.spriteAni_name_2)
        {
            sprite_left_name.transform.localPosition = Vector3.Lerp(left_name_pos, new Vector3(left_name_pos.x - pos_x, left_name_pos.y, left_name_pos.z), t_);
        }

        for (int i = 0; i < 2; ++i)
        {
            texture_content[i].transform.localPosition = Vector3.Lerp(content_pos[i], new Vector3(content_pos[i].x, content_pos[i].y - pos_x, content_pos[i].z), t_);
        }

        label_content.transform.localPosition = Vector3.Lerp(content_label_pos, new Vector3(content_label_pos.x, content_label_pos.y - pos_x, content_label_pos.z), t_);
    }

    /// <summary>
    /// Same offsets as SetPosition but applied to every slot and name plate whatever the stored
    /// names, used for the closing slide.
    /// </summary>
    private void SetEndPosition(float t_)
    {
        float pos_x = 0.5f;

        sprite_left_name.transform.localPosition = Vector3.Lerp(left_name_pos, new Vector3(left_name_pos.x - pos_x, left_name_pos.y, left_name_pos.z), t_);
        obj_character[0].transform.localPosition = Vector3.Lerp(left_char_pos, new Vector3(left_char_pos.x - pos_x, left_char_pos.y, left_char_pos.z), t_);

        sprite_right_name.transform.localPosition = Vector3.Lerp(right_name_pos, new Vector3(right_name_pos.x + pos_x, right_name_pos.y, right_name_pos.z), t_);
        obj_character[2].transform.localPosition = Vector3.Lerp(right_char_pos, new Vector3(right_char_pos.x + pos_x, right_char_pos.y, right_char_pos.z), t_);

        for (int i = 0; i < 2; ++i)
        {
            texture_content[i].transform.localPosition = Vector3.Lerp(content_pos[i], new Vector3(content_pos[i].x, content_pos[i].y - pos_x, content_pos[i].z), t_);
        }

        label_content.transform.localPosition = Vector3.Lerp(content_label_pos, new Vector3(content_label_pos.x, content_label_pos.y - pos_x, content_label_pos.z), t_);
    }

    /// <summary>
    /// Auto-advances after time_next_conversation seconds of unscaled time, or on the next frame
    /// after SetNext.
    /// </summary>
    private void UpdateNormal()
    {
        time_remained_next_converation -= Time.unscaledDeltaTime;

        if (time_remained_next_converation <= 0)
        {
            SetConversationData();
        }
    }
    /// <summary>
    /// Runs the change transition. For example, at 4.9 s left t_=(5-4.9)/0.2=0.5 while sliding out;
    /// at 4.7 s left t_=(0.2-0.1)/0.2=0.5 while sliding back in.
    /// </summary>
    private void UpdateChange()
    {
        time_remained_change -= Time.unscaledDeltaTime;
        LabelTime.text = string.Format("{0:F0}", time_remained_change);

        // Only when the countdown finishes does it record the new slot names, so SetPosition keeps
        // treating the slots as changed for the whole transition.
        if (time_remained_change <= 0)
        {
            curr_left_conversation = curr_data.spriteAni_name_1;
            curr_right_conversation = curr_data.spriteAni_name_3;
            curr_center_conversation = curr_data.spriteAni_name_2;
            
            SetConversationData();

            return;
        }

        float t_ = 0;

        // Above 4.6 s the widgets are animating; from 4.6 s down to 0 they rest and the line is
        // readable.
        if (time_remained_change > time_effect_end)//5 ~4.6
        {
            if (time_remained_change > time_adjust)//5 ~ 4.8
            {
                t_ = (time_change - time_remained_change) / (time_change - time_adjust);
            }
            else if (time_remained_change > time_effect_end)
            {
                // AdjustData is run again at the midpoint, while the widgets are offset, and the
                // flag keeps it to a single run per transition.
                if (adjust == false)
                {

                    AdjustData();
                    adjust = true;
                }

                t_ = ((time_adjust - time_effect_end) - (time_adjust - time_remained_change)) / (time_adjust - time_effect_end);
            }

            SetPosition(t_);
        }
        else
        {
            // This snaps to the rest position once, because the last animated frame may stop short
            // of t_=0, and then turns the buttons back on.
            if (effect_end == false)
            {
                SetPosition(0f);

                EffectEnd();

                effect_end = true;
            }
        }
    }
    /// <summary>
    /// Slides everything out over time_end; for example, with 0.1 s left it calls
    /// SetEndPosition(1-0.1/0.2)=0.5, and once below zero it raises the close event.
    /// </summary>
    private void UpdateEnd()
    {
        time_remained_end -= Time.unscaledDeltaTime;

        if (time_remained_end < 0)
        {
            CommonMethod.CreateEventClosePopupConversation();
            return;
        }

        SetEndPosition(1f - time_remained_end / time_end);
    }

    /// <summary>
    /// Arms the plain wait with the full delay; it is used when no slot character changes.
    /// </summary>
    void SetNormalUpdate()
    {
        time_remained_next_converation = time_next_conversation;

        DelUpdate = UpdateNormal;
    }
    /// <summary>
    /// Starts a change transition with both one-shot flags cleared and the buttons off until
    /// EffectEnd runs.
    /// </summary>
    void SetChageUpdate()
    {
        adjust = false;
        effect_end = false;

        button_skip.isEnabled = false;
        button_next.isEnabled = false;

        if (init)                               //이 다이얼로그로 처음 들어옴.
        {
            init = false;

            // The first row after an open starts fully slid out and at time_adjust, so it skips
            // the slide-out and AdjustData runs at the first frame.
            SetPosition(1f);
            time_remained_change = time_adjust;
        }
        else
        {
            time_remained_change = time_change;
        }

        DelUpdate = UpdateChange;
    }
    /// <summary>
    /// The close happens through the event that UpdateEnd raises, not directly here.
    /// </summary>
    void SetEndUpdate()
    {
        time_remained_end = time_end;
        DelUpdate = UpdateEnd;
    }

    /// <summary>
    /// Zeroing both countdowns makes whichever state is running finish on its next frame.
    /// </summary>
    public void SetNext()
    {
        time_remained_next_converation = 0;
        time_remained_change = 0;
    }

    /// <summary>
    /// Works at most once per open; SkipButtonCheck is set true again only by
    /// EventOpenConversation.
    /// </summary>
    public void CreateEventClickedSkipButton()
    {
        if (!SkipButtonCheck)
            return;

        SkipButtonCheck = false;
        SetEndUpdate();
    }

    /// <summary>
    /// Destroys each slot clone, clears the renderer references and empties the slots, so the next
    /// conversation builds its characters again while CharPool keeps the loaded prefabs.
    /// </summary>
    private void CharacterObjInit()
    {
        for (int i = 0; i < 3; ++i)
        {
            if (this.tutorialCharObj[i] != null)
            {
                if (this.tutorialCharObj[i].obj != null)
                {
                    Destroy(this.tutorialCharObj[i].obj);
                }
                for (int j = 0; j < this.tutorialCharObj[i].meshs.Length; ++j)
                {
                    this.tutorialCharObj[i].meshs[j] = null;
                }
            }

            this.tutorialCharObj[i] = null;
        }
    }

    /// <summary>
    /// Opens a conversation from a UI_Common conversation parameter; other parameter types are
    /// ignored.
    /// </summary>
    void EventOpenConversation(EventManager.EventParam event_param_)
    {
        UI_Common.EventParamConversation _data = event_param_ as UI_Common.EventParamConversation;

        if (_data == null)
        {
            return;
        }

        // Resetting the stored slot names to null makes the first row count as changed, and
        // together with init it starts the slide-in.
        finish_conversation = _data.conversation_finish;
        init = true;
        curr_left_conversation = null;
        curr_right_conversation = null;
        curr_center_conversation = null;

        sprite_left_name.gameObject.SetActive(false);
        sprite_right_name.gameObject.SetActive(false);

        // These must be set before SetConversation, which reads eDialogType to pick the table.
        this.eDialogType = _data.eDialogType;
        this.characterID = _data.characterID;

        this.SetConversation(_data.group_id);
        this.gameObject.SetActive(true);

        // Sends the in-game alpha event with true and 0.1 on open; both close paths send false and
        // 0.5.
        EventManager.Event _event_alpha = EventManager.instance.CreateEventRegister<UI_InGame.EventParamUIIngamePlayAlpha>((int)EventManager.eEventRegister.UI_INGAME, (int)EventManager.eEventEventObject.INGAME_PLAY_ALPHA, EventManager.eEventDisseminate.None);
        UI_InGame.EventParamUIIngamePlayAlpha _setting = _event_alpha.event_param as UI_InGame.EventParamUIIngamePlayAlpha;
        _setting.SetInfo(true, 0.1f);

        // Only active objects with the tag are found, so only those get reactivated on close.
        lst_hideObject.Clear();
        GameObject[] FindObjArray = GameObject.FindGameObjectsWithTag("CutsceneHideObject");
        for (int i = 0; i < FindObjArray.Length; ++i)
        {
            FindObjArray[i].gameObject.SetActive(false);
            lst_hideObject.Add(FindObjArray[i].gameObject);
        }

        IsOpen = true;
        SkipButtonCheck = true;
        // Registers CloseEvent as the popup's close callback.
        SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.TALK, new EventDelegate(CloseEvent), null);
    }

    /// <summary>
    /// Close path driven by the close event: it runs the finish callback at most once, stops all
    /// state and restores the scene.
    /// </summary>
    void EventCloseConversation(EventManager.EventParam event_param_)
    {
        if (finish_conversation != null) 
        {
            finish_conversation.Invoke();
            finish_conversation = null;
        }

        curr_data = null;
        que_conversaton.Clear();
        DelUpdate = null;

        this.gameObject.SetActive(false);

        EventManager.Event _event_alpha = EventManager.instance.CreateEventRegister<UI_InGame.EventParamUIIngamePlayAlpha>((int)EventManager.eEventRegister.UI_INGAME, (int)EventManager.eEventEventObject.INGAME_PLAY_ALPHA, EventManager.eEventDisseminate.None);
        UI_InGame.EventParamUIIngamePlayAlpha _setting = _event_alpha.event_param as UI_InGame.EventParamUIIngamePlayAlpha;
        _setting.SetInfo(false, 0.5f);

        for (int i = 0; i < lst_hideObject.Count; ++i)
        {
            if (lst_hideObject[i].gameObject != null)
            {
                lst_hideObject[i].gameObject.SetActive(true);
            }
        }

        // CloseUI is called only while the popup is still marked open, which stops a second close
        // after CloseEvent has already cleared IsOpen.
        if (IsOpen)
        {
            SupportManager.instance.CloseUI(1);
            IsOpen = false;
            SkipButtonCheck = false;
        }

        this.CharacterObjInit();
    }

    /// <summary>
    /// Popup close callback; it repeats the event close path except that it does not call CloseUI.
    /// </summary>
    void CloseEvent()
    {
        // Clearing IsOpen first stops a later close event from calling CloseUI again.
        IsOpen = false;
        if (finish_conversation != null)
        {
            finish_conversation.Invoke();
            finish_conversation = null;
        }

        curr_data = null;
        que_conversaton.Clear();
        DelUpdate = null;

        this.gameObject.SetActive(false);

        EventManager.Event _event_alpha = EventManager.instance.CreateEventRegister<UI_InGame.EventParamUIIngamePlayAlpha>((int)EventManager.eEventRegister.UI_INGAME, (int)EventManager.eEventEventObject.INGAME_PLAY_ALPHA, EventManager.eEventDisseminate.None);
        UI_InGame.EventParamUIIngamePlayAlpha _setting = _event_alpha.event_param as UI_InGame.EventParamUIIngamePlayAlpha;
        _setting.SetInfo(false, 0.5f);

        for (int i = 0; i < lst_hideObject.Count; ++i)
        {
            if (lst_hideObject[i].gameObject != null)
            {
                lst_hideObject[i].gameObject.SetActive(true);
            }
        }

        this.CharacterObjInit();
    }

}
