/*
 * Shows a popup of how a value changed from before to after. OpenPopup activates the frame and
 * hands both values to a UI_CompareValue. It moves this object to the right of the target label,
 * then starts a coroutine that waits one frame and replays the frame's TweenAlpha from the start.
 */
using UnityEngine;
using System.Collections;

public class UI_ViewPower : MonoBehaviour {

    public UILabel target;

    private GameObject obj_frame;
    private UI_CompareValue compareValue;

    private bool isInit;

    /// <summary>
    /// 이미지 프레임을 잡고 있는 젤 부모 NGUI 오브젝트
    /// </summary>
    private const string TA_FRAME   = "SpriteFrame";
    
    /// <summary>
    /// 객체를 찾아주고있는 객체
    /// </summary>
	NGUIContainer ui_container;

    private void Awake()
    {
        if (!isInit)
            InitObjectLink();
    }

    public void OpenPopup(float _before, float _after)
    {
        if (obj_frame != null)
        {
            obj_frame.SetActive(true);
            InitData(_before, _after);
        }
    }

    public void ClosePopup()
    {
        if (obj_frame != null)
        {
            obj_frame.SetActive(false);
        }
    }
    
    private void InitData(float _before, float _after)
    {
        if (!isInit)
            InitObjectLink();

        if(compareValue != null)
        {
            // The values are passed in the order after, then before.
            compareValue.InitCompareValue(_after, _before, "value");

            if(target != null)
                SetValuePosition(target.transform.localPosition, target.width, 12f);
        }
        
        StartCoroutine(CoView());
    }

    // 수치 증감값 보여주는 객체 위치 잡기 
    private void SetValuePosition(Vector3 orgPos, float orgSize, float interval)
    {
        // For example, a target at x = 100 with width 80 and interval 12 places this object at x =
        // 192.
        float newPosX = orgPos.x + orgSize + interval;

        gameObject.transform.localPosition = new Vector3(newPosX, orgPos.y, orgPos.z);
    }

    IEnumerator CoView()
    {
        // Waits one frame after the frame is activated before restarting the fade.
        yield return null;

		ui_container.GetNGUI<TweenAlpha> (TA_FRAME).ResetToBeginning ();
		ui_container.GetNGUI<TweenAlpha> (TA_FRAME).PlayForward ();
    }

    private void InitObjectLink()
    {
        Transform tr_Find = null;

		// The container looks up NGUI components below this transform by path, as CoView does with
		// TA_FRAME.
		ui_container = new NGUIContainer (transform);
        tr_Find = transform.Find(TA_FRAME);
        if(tr_Find != null)
        {
            obj_frame = tr_Find.gameObject;
            tr_Find = null;
        }

        tr_Find = transform.Find("SpriteFrame/AddValue_Main");
        if (tr_Find != null)
        {
            compareValue = tr_Find.GetComponent<UI_CompareValue>();
            tr_Find = null;
        }

        isInit = true;
    }
}
