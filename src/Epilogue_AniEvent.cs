/*
 * Receives animation events from one epilogue step. It plays sound effects, shows or hides
 * subtitle text from the quest conversation table on the controller's title object, and resets
 * both when the step is left. The EpilogueController is read from the parent transform cached in
 * Start, so this object must be a direct child of the controller's object.
 */
using UnityEngine;

public class Epilogue_AniEvent : MonoBehaviour
{
    /// <summary>
    /// Only the most recent sound name is kept, so ReSetData stops just that one.
    /// </summary>
    string isPlayingSoundName;
    private Transform Parentobject;

    public int GroupID;

    void Awake()
    {

    }

    void Start()
    {
        Parentobject = transform.parent;
    }

    //Ani Event - play sound

    public void AniEventPlaySound(string soundName)
    {
        isPlayingSoundName = soundName;

        if (SoundManager.instance)
            SoundManager.instance.PlaySFX(SoundManager.instance.Load(soundName, false), 0f);
    }

    public void AniEventPlayTitle(int num)
    {
        EpilogueController obEpilogue = Parentobject.GetComponent<EpilogueController>();

        if (obEpilogue == null)
        {
            return;
        }
        // If the table is missing, or CheckEmptyTableData returns false for GroupID, a close popup
        // is created and no title is shown.
        if (TableManager.instance.tableConversation_Quest == null || !TableManager.instance.tableConversation_Quest.CheckEmptyTableData(GroupID))
        {
            CommonMethod.CreateEventClosePopupConversation();
            return;
        }

        string AnimationText = string.Empty;

        // The text row is chosen by this object's GroupID and the event's num argument.
        AnimationText = TableManager.instance.tableConversation_Quest.GetData(GroupID, num).text;

        if (obEpilogue._title != null)
        {
            UILabel textLabel = obEpilogue._title.GetComponentInChildren<UILabel>();
            textLabel.text = AnimationText;
            obEpilogue._title.SetActive(true);
        }
    }
    public void AniEventStopTitle()
    {
        EpilogueController obEpilogue = Parentobject.GetComponent<EpilogueController>();

        if (obEpilogue._title != null)
        {
            UILabel textLabel = obEpilogue._title.GetComponentInChildren<UILabel>();
            textLabel.text = string.Empty;
            obEpilogue._title.SetActive(false);
        }
    }

    /// <summary>
    /// EpilogueController calls this when it leaves this step and when it ends on it.
    /// </summary>
    public void ReSetData()
    {
        if (SoundManager.instance)
            SoundManager.instance.StopSFX(isPlayingSoundName);

        isPlayingSoundName = null;

        EpilogueController obEpilogue = Parentobject.GetComponent<EpilogueController>();
        if(obEpilogue._title != null)
        {
            obEpilogue._title.SetActive(false);
        }
    }




}
