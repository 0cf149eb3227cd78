/*
 * Shows a result value as formatted text in one label. SetData formats the value into numberText,
 * Activate and Skip write it to the label, and SequenceUpdate ends the sequence through Deacitvate
 * once completedWait has passed; the order time is not used.
 */
using UnityEngine;

public class UI_SequenceNumberText : UI_Sequence{
    public UILabel lbl_number;
    private string numberText;

    public override void SetSequenceTime(float waitTime, float orderTime)
    {
        completedWait = waitTime;
    }

    public override void SetData(long data, bool isClear)
    {
        base.SetData(data, isClear);

        // The value is narrowed to int before formatting.
        SetLabelText((int)data);
    }

    public override void SetData(string data, bool isClear)
    {
        base.SetData(data, isClear);
        SetLabelText(data);
    }

    public override void Activate()
    {
        base.Activate();

        if(lbl_number != null)
        {
            lbl_number.text = numberText;
        }
        
    }

    public override void Deacitvate()
    {
        base.Deacitvate();
    }

    public override void Skip()
    {
        base.Skip();
        if (this.lbl_number != null)
        {
            this.lbl_number.text = numberText.ToString();
        }
    }

    public override void SequenceUpdate()
    {
        currentTime += Time.deltaTime;
        if(currentTime >= completedWait)
        {
            this.Deacitvate();
            return;
        }
    }

    /// <summary>
    /// Clear time is split into minutes and seconds, e.g. 125 gives 2 and 5 with the localized unit
    /// word after each number; added points and streak score get a leading plus for zero and up,
    /// e.g. 1200 becomes a plus followed by the comma text.
    /// </summary>
    public void SetLabelText(int value_)
    {
        if (sequenceType == E_Result_Sequence.CLEARTIME)
        {
            int sec = value_ % 60;
            int min = value_ / 60;
            numberText = min + CommonMethod.GetLocalText("IDS_Status_Min") + sec + CommonMethod.GetLocalText("IDS_Status_Sec");
        }
        else if (sequenceType == E_Result_Sequence.ADDPOINT)
        {
            if (value_ >= 0)
            {
                numberText = "+" + CommonMethod.GetCommaText(value_);
            }
            else
            {
                numberText = CommonMethod.GetCommaText(value_);
            }
        }
        else if (sequenceType == E_Result_Sequence.WINNIG_STREAK)
        {
            if (value_ >= 0)
            {
                numberText = "+" + CommonMethod.GetCommaText(value_);
            }
            else
            {
                numberText = CommonMethod.GetCommaText(value_);
            }
        }
        else
        {
            numberText = CommonMethod.GetCommaText(value_);
        }
    }

    /// <summary>
    /// Stores the text as given, with no formatting.
    /// </summary>
    public void SetLabelText(string value_)
    {
        numberText = value_;
    }
}
