/*
 * Places a web view over a frame of the event board: initUI turns two corner anchors into margins
 * from the screen edges, and SetVisible opens or closes the web view with those margins and the
 * stored URL.
 */
using UnityEngine;
using RENNOTIA;
using MMO;

public class UI_EventBoard_URL : MonoBehaviour {

    private UISprite spt_bg;
    private Transform tran_anchor_LT;
    private Transform tran_anchor_RB;
    private string str_url;
    private int event_id = 0;
    private Vector3 vec_sptSize = new Vector3();

    private Vector3 convertPixel_LT = Vector3.zero;
    private Vector3 convertPixel_RB = Vector3.zero;

    /// <summary>
    /// Caches the frame widgets once, clears the computed margins and hides the object; initUI
    /// calls it before each setup.
    /// </summary>
    public void initWidget()
    {
        if (spt_bg == null)
            spt_bg = transform.Find("Frame/spt_bg").GetComponent<UISprite>();
        if (tran_anchor_LT == null)
            tran_anchor_LT = transform.Find("Frame/tran_anchor_LT").GetComponent<Transform>();
        if (tran_anchor_RB == null)
            tran_anchor_RB = transform.Find("Frame/tran_anchor_RB").GetComponent<Transform>();
        if (spt_bg != null)
        {
            vec_sptSize.x = spt_bg.width;
            vec_sptSize.y = spt_bg.height;
            vec_sptSize.z = 0;
        }
        convertPixel_LT = Vector3.zero;
        convertPixel_RB = Vector3.zero;

        gameObject.SetActive(false);
    }

    public void initUI(int _eventID, string _url, Transform _tran_anchor_LT = null, Transform _tran_anchor_RB = null)
    {
        initWidget();

        event_id = _eventID;
        str_url = _url;

        // Margins are computed only for a non-zero event id and a non-empty URL, the same test
        // SetVisible makes before opening the view.
        if (event_id != 0 && str_url.Length > 0)
        {
            // The frame's own anchors are used only when neither corner is passed; otherwise the
            // passed pair is used.
            if (_tran_anchor_LT == null &&
                _tran_anchor_RB == null)
            {
                convertPixel_LT = UICamera.mainCamera.WorldToScreenPoint(tran_anchor_LT.position);
                convertPixel_RB = UICamera.mainCamera.WorldToScreenPoint(tran_anchor_RB.position);
            }
            else
            {
                convertPixel_LT = UICamera.mainCamera.WorldToScreenPoint(_tran_anchor_LT.position);
                convertPixel_RB = UICamera.mainCamera.WorldToScreenPoint(_tran_anchor_RB.position);
            }

            float _resolutionX = GameOption.instance.resolution_Convert.x;
            float _resolutionY = GameOption.instance.resolution_Convert.y;

            // The rates scale pixels from the converted resolution back to the origin resolution,
            // e.g. 1920 / 1280 = 1.5.
            float _resolutionX_rate = GameOption.instance.origin_resolution.x / _resolutionX;
            float _resolutionY_rate = GameOption.instance.origin_resolution.y / _resolutionY;

            // Screen points count y from the bottom, so the results are margins: left and top from
            // LT, right and bottom from RB. With a 1280x720 screen, rate 1.5, LT at (100, 620) and
            // RB at (1180, 100), every margin comes out as 150.
            convertPixel_LT.x *= _resolutionX_rate;
            convertPixel_LT.y = (_resolutionY - convertPixel_LT.y) * _resolutionY_rate;

            convertPixel_RB.x = (_resolutionX - convertPixel_RB.x) * _resolutionX_rate;
            convertPixel_RB.y *= _resolutionY_rate;

            // These log lines show the frame's own anchor positions even when other anchors were
            // passed in.
            LogMgr.LogWarning(LogEnum.Default, "**************************************************************************************");
            LogMgr.LogWarning(LogEnum.Default, "[URL] anchor_LT X = {0} / Y = {1}", tran_anchor_LT.position.x, tran_anchor_LT.position.y);
            LogMgr.LogWarning(LogEnum.Default, "[URL] anchor_RB X = {0} / Y = {1}", tran_anchor_RB.position.x, tran_anchor_RB.position.y);
            LogMgr.LogWarning(LogEnum.Default, "[URL] _resolutionX = {0} / _resolutionY = {1}", (int)_resolutionX, (int)_resolutionY);
            LogMgr.LogWarning(LogEnum.Default, "[URL] _resolutionX_rate = {0} / _resolutionY_rate = {1}", _resolutionX_rate, _resolutionY_rate);
            LogMgr.LogWarning(LogEnum.Default, "[URL] convertPixel_LT X = {0} / Y = {1}", (int)convertPixel_LT.x, (int)convertPixel_LT.y);
            LogMgr.LogWarning(LogEnum.Default, "[URL] convertPixel_RB X = {0} / Y = {1}", (int)convertPixel_RB.x, (int)convertPixel_RB.y);
            LogMgr.LogWarning(LogEnum.Default, "**************************************************************************************");
        }
    }

    /// <summary>
    /// Hiding always sends the close event; showing opens the web view only when initUI stored an
    /// id and URL, and in both cases the object's active state follows _visible.
    /// </summary>
    public void SetVisible(bool _visible)
    {
        if (_visible == false)
        {
            CommonMethod.CreateEventCloseWebView();
        }
        else
        {
            //이벤트 생성
            if (event_id != 0 &&
                str_url.Length > 0)
            {
                CommonMethod.CreateEventOpenWebView((int)convertPixel_LT.x, (int)convertPixel_LT.y, (int)convertPixel_RB.x, (int)convertPixel_RB.y, str_url);
            }
        }

        //오픈상태 변경
        gameObject.SetActive(_visible);
    }
}
