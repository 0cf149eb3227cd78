/*
 * Receives animation events for one prologue step, like the epilogue version. It reads the
 * narration table and title from the PrologueManager on its parent transform, which is cached in
 * Start. It also offers StopSound, which stops the current sound but leaves the title alone.
 */
using UnityEngine;

public class Prologue_AniEvent : MonoBehaviour
{
    string isPlayingSoundName;
    private Transform Parentobject;

    public int GroupID;

    /// <summary>
    /// Sounds are played only while this is true.
    /// </summary>
    bool isSoundOk = true;

    void Awake()
    {

    }

    void Start()
    {
        Parentobject = transform.parent;
        isSoundOk = true;
    }

    //Ani Event - play sound

    public void AniEventPlaySound(string soundName)
    {
        // When the gate is closed, the call returns without recording a sound name.
        if (!isSoundOk) return;

        isPlayingSoundName = soundName;

        if (SoundManager.instance)
            SoundManager.instance.PlaySFX(SoundManager.instance.Load(soundName, true), 0f);
    }

    public void AniEventPlayTitle(int num)
    {
        PrologueManager obPrologue = Parentobject.GetComponent<PrologueManager>();

        if (obPrologue == null)
        {
            return;
        }
        // If the table is missing, or CheckEmptyTableData returns false for GroupID, a close popup
        // is shown instead of a subtitle.
        if (obPrologue.tableConversation == null || !obPrologue.tableConversation.CheckEmptyTableData(GroupID))
        {
            CommonMethod.CreateEventClosePopupConversation();
            return;
        }

        string AnimationText = string.Empty;

        AnimationText = obPrologue.tableConversation.GetData(GroupID, num).text;

        // The title is used without a null check, so PrologueManager._title must be assigned.
        UILabel textLabel = obPrologue._title.GetComponentInChildren<UILabel>();
        textLabel.text = AnimationText;
        obPrologue._title.SetActive(true);
    }

    public void AniEventStopTitle()
    {
        PrologueManager obPrologue = Parentobject.GetComponent<PrologueManager>();

        UILabel textLabel = obPrologue._title.GetComponentInChildren<UILabel>();
        textLabel.text = string.Empty;
        obPrologue._title.SetActive(false);
    }

    /// <summary>
    /// PrologueManager.SetPlay calls this when leaving a step, and NextPlay calls it on the final
    /// step.
    /// </summary>
    public void ReSetData()
    {
        if (SoundManager.instance)
            SoundManager.instance.StopSFX(isPlayingSoundName);

        isPlayingSoundName = null;

        PrologueManager obPrologue = Parentobject.GetComponent<PrologueManager>();
        obPrologue._title.SetActive(false);
    }

    /// <summary>
    /// Unlike ReSetData, this leaves the title visible.
    /// </summary>
    public void StopSound()
    {
        if (SoundManager.instance)
            SoundManager.instance.StopSFX(isPlayingSoundName);

        isPlayingSoundName = null;
    }
}
