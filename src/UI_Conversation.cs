/*
 * Plays a table-driven dialogue: an open event loads every row of a conversation group, and each
 * row is typed out one character at a time beside the speaking character's portrait and name
 * plate. Update either runs the typing delegate or, once a line is complete, advances after a
 * fixed wait or on a click, and a click during typing shows the whole line at once. When the rows
 * run out, the close routine runs, which calls the callback supplied with the open event once and
 * hides the panel. Rows may be monologue, name_text dialogue, or 0_0 rows that only bring
 * characters on stage.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class UI_Conversation : MonoBehaviour
{
    public static UI_Conversation instance = null;

    /// <summary>
    /// ???ͶѾ? ???Ͷ?????Ÿ?ӵּ? ?ʿ??ϴ?.
    /// </summary>
    int textWidth = 0;
    /// <summary>
    /// Minimum unscaled seconds between typed characters; ShowText adds one only after more than
    /// this has passed.
    /// </summary>
    public float waitShowTextTime;          // ???? ?ѱ???? ??ô ???ð?
    float curShowTextTime = 0;

    /// <summary>
    /// Seconds a fully shown line stays before Update advances on its own, measured from
    /// curEndTime.
    /// </summary>
    float waitEndTime = 2.0f;               // ?ϰ?????(ä?ñ??? ?ʿ?)
    float curEndTime = 0;

    /// <summary>
    /// Portrait sprites indexed by table position minus one; positions in the row data are 1-based.
    /// </summary>
    UISprite[]  spriteArray = null;         // 11?????? ĳ?ͽ?????Ʈ(Resource.cs???? Ȯ??)
    UISprite[]  spt_nameBG  = null;
    UILabel     lbl_desc    = null;         // ????
    /// <summary>
    /// Index 0 is the right-hand name label and 1 the left-hand one, matching spt_nameBG.
    /// </summary>
    UILabel[]   lbl_name    = null;         // ?̸?

    /// <summary>
    /// The speaking character is drawn white at full size; the others are grey and shrunk to 85%.
    /// </summary>
    readonly Vector3 activateScale      = new Vector3(1, 1, 1);
    readonly Vector3 deactivateScale    = new Vector3(.85f, .85f, .85f);


    private List<TableDataConversation<int>> lst_conversationData = new List<TableDataConversation<int>>();
    private System.Text.StringBuilder sb = new System.Text.StringBuilder();

    private delegate void UpdateConversation();
    /// <summary>
    /// Non-null while a line is being typed; Update calls it every frame and ShowText clears it
    /// when the line is complete.
    /// </summary>
    UpdateConversation conversation = null;

    string desc;                            // ????

    /// <summary>
    /// curConversationIndex is the next list entry to show; once it reaches maxConversationIndex,
    /// the next advance closes the conversation.
    /// </summary>
    int maxConversationIndex = 0;
    int curConversationIndex = 0;

    VoidVoidDelegate finish_conversation;

	void Awake ()
    {
        instance = this;

        // ĳ?ʹ??̼?̮
        Transform ctrInstance = transform.Find("Characters");
        UISprite[] childSprite = ctrInstance.GetComponentsInChildren<UISprite>();
        spriteArray = new UISprite[childSprite.Length];

        string _spt_character = "spt_Character_{0}";
        // The array length comes from the UISprite count under Characters, but each slot is filled
        // by name, so slot i holds spt_Character_(i + 1).
        for (int i = 0; i < childSprite.Length; i++)
        {
            spriteArray[i] = ctrInstance.Find(string.Format(_spt_character, i + 1)).GetComponent<UISprite>();
            spriteArray[i].gameObject.SetActive(false);
        }

        // Text
        Transform txtInstance = transform.Find("Text");
        lbl_desc = txtInstance.Find("lbl_Main_Text").GetComponent<UILabel>();
        lbl_name = new UILabel[2];
        lbl_name[0] = txtInstance.Find("lbl_NameR_Text").GetComponent<UILabel>();
        lbl_name[1] = txtInstance.Find("lbl_NameL_Text").GetComponent<UILabel>();

        // Main Frame
        Transform frmInstance = transform.Find("spt_Main_Frame");
        spt_nameBG = new UISprite[2];
        spt_nameBG[0] = frmInstance.Find("spt_Name_Frame_Right").GetComponent<UISprite>();
        spt_nameBG[1] = frmInstance.Find("spt_Name_Frame_Left").GetComponent<UISprite>();


        curConversationIndex = 0;
    }

    // Use this for initialization
    void Start()
    {
        CommonMethod.CreateEventClosePopupConversation();

        RegisterEventObject();
    }

    // Update is called once per frame
    void Update()
    {
        // A click while typing finishes the line at once; a click while idle advances immediately
        // instead of waiting out waitEndTime.
        if (Input.GetMouseButtonDown(0))
        {
            if (conversation == null)
            {
                // next_conversation
                if (curConversationIndex >= maxConversationIndex)
                    CommonMethod.CreateEventClosePopupConversation();
                else
                    SetConversationData(lst_conversationData[curConversationIndex]);
            }
            else
            {
                // stop current conversation
                conversation = null;
                // Stamping curEndTime starts the auto-advance wait from the moment the full text
                // appears.
                curEndTime = Time.unscaledTime;
                textWidth = 0;
                lbl_desc.text = desc;
                lbl_desc.AssumeNaturalSize();
            }
            // Returning skips the timed logic this frame, so one click cannot advance twice.
            return;
        }



        if (conversation == null)
        {
            // Example: with waitEndTime 2 and a line finished at unscaled time 10.0, the next row
            // is shown on the first frame at or after 12.0.
            if (waitEndTime <= Time.unscaledTime - curEndTime)
            {
                // next_conversation
                if (curConversationIndex >= maxConversationIndex)
                    CommonMethod.CreateEventClosePopupConversation();
                else
                    SetConversationData(lst_conversationData[curConversationIndex]);
            }
        }
        else
        {
            conversation();
        }
    }



    /// <summary>
    /// ?ʱ?ȭ
    /// </summary>
    private void Initialize()
    {

    }

    /// <summary>
    /// event.
    /// </summary>
    void RegisterEventObject()
    {
        EventManager.EventObject event_object = EventManager.instance.CreateEventObject((int)MapEvent.eEventGroup.UI, (int)EventNumber.UI.OpenConversation, this.gameObject);
        event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, new EventManager.EventFunc(EventOpenConversation), true);

        event_object = EventManager.instance.CreateEventObject((int)MapEvent.eEventGroup.UI, (int)EventNumber.UI.CloseConversation, this.gameObject);
        event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, new EventManager.EventFunc(EventCloseConversation), true);
    }

    void EventOpenConversation(EventManager.EventParam event_param_)
    {

        // Any param that is not an EventParamConversation is ignored, leaving the callback and the
        // current state untouched.
        UI_Common.EventParamConversation param = event_param_ as UI_Common.EventParamConversation;
        if (null == param)
            return;

        finish_conversation = param.conversation_finish;

        SetConversation(param.group_id);
        gameObject.SetActive(true);
    }

    void EventCloseConversation(EventManager.EventParam event_param_)
    {
        // Cleared after the call so a repeated close event does not run the callback twice.
        if (null != finish_conversation)
        {
            finish_conversation();
            finish_conversation = null;
        }

        this.gameObject.SetActive(false);
    }

    public void SetConversation(int groupIndex)
    {
        // Continues only when CheckEmptyTableData returns true for the group; otherwise the panel
        // is left as it was.
        if (TableManager.instance.tableConversation.CheckEmptyTableData(groupIndex) == false)
            return;

        gameObject.SetActive(true);


        curConversationIndex = 0;
        maxConversationIndex = TableManager.instance.tableConversation.GetCount(groupIndex);

        lst_conversationData.Clear();

        // Rows are read with 1-based indexes 1 to count, so a group of 3 fills list slots 0, 1 and
        // 2.
        int index = 1;
        while(index <= maxConversationIndex)
        {
            lst_conversationData.Add(TableManager.instance.tableConversation.GetData(groupIndex, index));
            ++index;
        }

        SetConversationData(lst_conversationData[curConversationIndex]);
    }

    /// <summary>
    /// ???? ??ư?? ???????? ???̾?α׸? ?ݰ???
    /// </summary>
    public void ButtonSkip()
    {
        CommonMethod.CreateEventClosePopupConversation();
    }

    private void SetConversationData(TableDataConversation<int> data)
    {
        // Empties the typing buffer so ShowText starts the new line from its first character.
        sb.Remove(0, sb.Length);
        //---------------------------------------------------------
        // spritePosition == 0 is monologue
        // Name : Base, Position : 0, Text : ??????????
        // Base, 0, ??????????
        //---------------------------------------------------------

        if(data.spritePosition == 0)
        {
            // monologue init
            for (int i = 0; i < spriteArray.Length; i++)
                spriteArray[i].gameObject.SetActive(false);

            for (int i = 0; i < lbl_name.Length; i++)
            {
                lbl_name[i].gameObject.SetActive(false);
                spt_nameBG[i].gameObject.SetActive(false);
            }


            // loop : text show upper loop. text move by character. 
            desc = data.text;
            // Monologue text is typed as it is, with no name split and no newline replacement.
            conversation = ShowText;

            ++curConversationIndex;
            return;
        }


        // 0_0??????(?????? ????)
        if (data.text == "0_0") 
        {
            // ?ٷ? ???? ????Ÿ????
            for (int i = curConversationIndex; i < maxConversationIndex; ++i)
            {
                // 0_0?? ???? ?ȴٴ? ???? ???ϹǷ? 
                // ?ش??Ʈ?????0_0?? 아닌 ?ε????? ???? ĳ???͸? ?????Ų??.
                if (lst_conversationData[i].text != "0_0")
                    break;

                // A run of consecutive 0_0 rows only brings characters on stage, greyed and
                // shrunk, consuming each row; the first row after the run is the one shown below.
                EnterCharacter(lst_conversationData[i].spritePosition, lst_conversationData[i].spriteName_1, false);

                ++curConversationIndex;
            }

        }

        // ???? ???Ϳ? ???? ????.
        string[] name_desc = null;

        // Reads the entry at curConversationIndex rather than data, so after a 0_0 run it takes
        // the first row past the run. The part before the first underscore is the name and the
        // part after it the text, where a literal backslash-n pair becomes a line break; anything
        // after a second underscore is dropped.
        name_desc = lst_conversationData[curConversationIndex].text.Split('_');

        EnterCharacter(lst_conversationData[curConversationIndex].spritePosition, lst_conversationData[curConversationIndex].spriteName_1);
        SetTextName(lst_conversationData[curConversationIndex].spritePosition, name_desc[0]);
        desc = name_desc[1].Replace("\\n", "\n");
        
        conversation = ShowText;

        ++curConversationIndex;

        // Starting the per-character timer here makes the first character also wait
        // waitShowTextTime.
        curShowTextTime = Time.unscaledTime;
    }

    /// <summary>
    /// ĳ????_?????? Ȱ?????ϰ? ??????Ʈ?? ?ٲ???
    /// </summary>
    private void EnterCharacter(int _spritePosition, string _spriteName, bool isActive = true)
    {
        // Every portrait is reset to grey, shrunk, with depth equal to its index, so only the one
        // set below stands out.
        for (int i = 0; i < spriteArray.Length; i++)
        {
            spriteArray[i].depth = i;
            spriteArray[i].transform.localScale = deactivateScale;
            spriteArray[i].color = Color.gray;
        }


        // Position 3, for example, uses spriteArray[2].
        int index = _spritePosition - 1;
        spriteArray[index].gameObject.SetActive(true);
        spriteArray[index].spriteName = _spriteName;
        spriteArray[index].color = isActive ? Color.white : Color.gray;
        spriteArray[index].transform.localScale = isActive ? activateScale : deactivateScale;
        spriteArray[index].depth = 10;
    }

    /// <summary>
    /// ĳ???? ?̸????ϴ???
    /// </summary>
    /// <param name="_spritePosition">ĳ???????ʹ?ȣ</param>
    /// <param name="characterName">?̸???</param>
    private void SetTextName(int _spritePosition, string characterName)
    {
        // 1~3?̸? 0(???ʱ?ǳ???ٷ?), 4~6?̸? 1(??????ǳ??)
        bool isRight =_spritePosition > 3;
        // Example: position 5 is over 3, so index 0 lights the right-hand plate; position 2 uses
        // index 1, the left-hand one.
        int index = isRight ? 0 : 1;



        // ???ʱ?ǳ?????ʿ?????Ե? ???????? ??ü?? ???ֱ?
        // spt_nameBG, lbl_name

        // ???? Clear
        for (int i = 0; i < lbl_name.Length; i++)
        {
            lbl_name[i].gameObject.SetActive(false);
            spt_nameBG[i].gameObject.SetActive(false);
        }

        lbl_name[index].gameObject.SetActive(true);
        spt_nameBG[index].gameObject.SetActive(true);
        lbl_name[index].text = characterName;
    }

    /// <summary>
    /// ???? ???
    /// </summary>
    private void ShowText()
    {
        // Adds nothing until more than waitShowTextTime has passed since the last character; with
        // a delay of 0, one character is added per frame.
        if (waitShowTextTime >= Time.unscaledTime - curShowTextTime)
            return;

        // textWidth indexes the next character of desc, and the buffer holds everything typed so
        // far.
        sb.Append(desc[textWidth]);
        ++textWidth;
        
        lbl_desc.text = sb.ToString();

        // After the last character, typing stops and curEndTime starts the auto-advance wait
        // checked in Update.
        if (textWidth >= desc.Length)
        {
            conversation = null;
            curEndTime = Time.unscaledTime;
            textWidth = 0;
        }

        curShowTextTime = Time.unscaledTime;
    }
    
}
