/*
 * Extends the NGUI progress bar with setters that turn a current/total pair into a 0–1 fill value
 * and write matching text to a child label. Awake builds a container over this transform and looks
 * up the label and the foreground sprite by name, so each setter can fetch them later. A zero
 * total gives an empty bar, and the foreground sprite is hidden while the current amount is zero
 * or less.
 */
using UnityEngine;

public class UI_ProgressBar : UIProgressBar
{
    NGUIContainer ui_container;

    const string LB_VALUE = "LabelValue";
    const string SPT_FOREGROUND = "SpriteForeground";
	
    void Awake()
    {
        // The setters depend on this container, so they must not run before Awake.
        ui_container = new NGUIContainer(transform);

        ui_container.GetNGUI<UILabel>(LB_VALUE);
        ui_container.GetNGUI<UISprite>(SPT_FOREGROUND);
    }
	
    public void SetValue(int src_, int dest_)
    {
        if (dest_ == 0)
        {
	        value = 0;
        }
        else
        {
	        // For example, 3 of 4 gives 0.75, and the label reads 3/4.
	        value = ((float)src_) / ((float)dest_);
        }

        ui_container.GetNGUI<UISprite>(SPT_FOREGROUND).gameObject.SetActive(src_ > 0);
        // The label is hidden when the total is zero or negative.
        ui_container.GetNGUI<UILabel>(LB_VALUE).gameObject.SetActive(dest_ > 0);

        ui_container.GetNGUI<UILabel>(LB_VALUE).text = src_.ToString() +"/"+ dest_.ToString();
    }

    public void SetValueDownloadProgress1(long src_, long dest_, bool isLocalDownload)
    {
        if (dest_ == 0L)
        {
            value = 0;
        }
        else
        {
            value = ((float)src_) / ((float)dest_);
        }

        ui_container.GetNGUI<UISprite>(SPT_FOREGROUND).gameObject.SetActive(src_ > 0);

        string data_downName = EntryManager.GetLocalize("IDS_System_Download_Button");
        if (isLocalDownload)
            data_downName = EntryManager.GetLocalize("IDS_System_InstallGame");
        // Two decimals are shown, so 1 of 3 appends " 33.33%" after the download or install
        // caption.
        ui_container.GetNGUI<UILabel>(LB_VALUE).text = data_downName + string.Format(" {0:F2}", value * 100f) + "%";
    }

    public void SetValueDownloadProgress2(long src_, long dest_, int value1, int value2)
    {
        if (dest_ == 0L)
        {
            value = 0;
        }
        else
        {
            value = ((float)src_) / ((float)dest_);
        }

        ui_container.GetNGUI<UISprite>(SPT_FOREGROUND).gameObject.SetActive(src_ > 0);
        // Only the two counts appear in the text, while the byte ratio alone drives the fill.
        ui_container.GetNGUI<UILabel>(LB_VALUE).text = "(" + value1.ToString() + "/" + value2.ToString() + ")";
    }

    public void SetValueToPercent(long src_, long dest_)
    {
        if (dest_ == 0L)
        {
            value = 0;
        }
        else
        {
            value = ((float)src_) / ((float)dest_);
        }

        ui_container.GetNGUI<UISprite>(SPT_FOREGROUND).gameObject.SetActive(src_ > 0);
        // No format is applied, so 1 of 3 shows the float's default digits, 33.33333%.
        ui_container.GetNGUI<UILabel>(LB_VALUE).text = (value * 100f).ToString() + "%";
    }
}
