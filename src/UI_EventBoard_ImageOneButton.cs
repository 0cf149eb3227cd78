/*
 * Shows an event image panel with an optional button that opens the shop. initWidget caches the
 * texture and button, records the texture size, resets the two pixel vectors, sets the button
 * label and hides the panel. initUI then loads the event image and rescales the pixel vectors
 * between the original and converted resolutions; showing the panel is left to SetVisible.
 */
using UnityEngine;


public class UI_EventBoard_ImageOneButton : MonoBehaviour
{
    private UITexture spt_bg_texture;
    private UIButton btn_gotoShop;
    private UILabel btn_text;

    private Vector3 vec_sptSize;

    private Vector3 convertPixel_LT;
    private Vector3 convertPixel_RB;

    private int event_id;

    public void initWidget()
    {
        if (spt_bg_texture == null)
        {
            spt_bg_texture = this.transform.Find("Frame/spt_bg").GetComponent<UITexture>();
        }

        if (btn_gotoShop == null)
        {
            btn_gotoShop = this.transform.Find("Frame/btn_gotoShop").GetComponent<UIButton>();
        }

        if (btn_text == null)
        {
            btn_text = this.transform.Find("Frame/btn_gotoShop/lbl_text").GetComponent<UILabel>();
        }

        if (spt_bg_texture != null)
        {
            vec_sptSize.x = spt_bg_texture.width;
            vec_sptSize.y = spt_bg_texture.height;
            vec_sptSize.z = 0.0f;
        }

        // These are zeroed on every initWidget, so initUI always rescales from zero.
        convertPixel_LT = Vector3.zero;
        convertPixel_RB = Vector3.zero;

        btn_text.text = CommonMethod.GetLocalText("IDS_Shop_Move_Button_01");

        this.gameObject.SetActive(false);
    }

    public void initUI(int _eventID, string path, bool isUseBtn)
    {
        initWidget();
        btn_gotoShop.gameObject.SetActive(isUseBtn);

        event_id = _eventID;

        // Event ID 0 leaves the image and pixel vectors untouched.
        if (event_id != 0)
        {
            spt_bg_texture.mainTexture = RENNOTIA.AssetBundleManager.instance.Load(path) as Texture;

            float _screenWidth = GameOption.instance.resolution_Convert.x;
            float _screenHeight = GameOption.instance.resolution_Convert.y;

            // Ratio of original to converted resolution. For example, with an original 1920x1080
            // and a converted 1280x720, both rates are 1.5. From zeroed vectors, LT becomes (0,
            // 1080) and RB (1920, 0).
            float _rateWidth = GameOption.instance.origin_resolution.x / _screenWidth;
            float _rateHeight = GameOption.instance.origin_resolution.y / _screenHeight;

            convertPixel_LT.x *= _rateWidth;
            convertPixel_LT.y = (_screenHeight - convertPixel_LT.y) * _rateHeight;
            convertPixel_RB.x = (_screenWidth - convertPixel_RB.x) * _rateWidth;
            convertPixel_RB.y *= _rateHeight;
        }
    }
    public void SetVisible(bool _visible)
    {
        this.gameObject.SetActive(_visible);
    }
    public void OnClickGotoShop()
    {
        // Nothing happens when the support manager is absent. Otherwise its windows are closed
        // before the shop opens.
        if(SupportManager.instance!= null)
        {
            SupportManager.instance.AllClose();
            TableDataSystemVariable data = TableManager.instance.tableDataSystemVariable.GetData(5014);
            if (data != null)
            {
                // The shop category is overwritten only when system-variable entry 5014 exists;
                // otherwise the previous category is kept.
                CommonMethod.showshopcategory = data.value;
            }
            SupportManager.instance.OpenShop();
        }
    }
}
