using UnityEngine;

/// <summary>
/// Combo counter overlay. It is shown only once the count reaches SHOW_COMBO_COUNT, and the count
/// is reset after RESET_COMBO_TIME seconds without a hit.
/// </summary>
public class UI_Combo : MonoBehaviour
{
    public static UI_Combo instance;
    [HideInInspector]
    public int comboCount;

    // Const
    const int NONE = 0;
    const int START = 1;
    const int UPDATE = 2;
    const int END = 3;

    int currentMaxCombo;            // 현재 상황에서의 최대 콤보 수
    const int SHOW_COMBO_COUNT = 3; // 화면에 표시하기 시작하는 콤보 수
    const float RESET_COMBO_TIME = 3f;      // 계산된 콤보를 리셋시킬 시간 (콤보 연결 시간.)
    float comboConnectTime;         // 콤보 연결이 끊어지기 시작한 시간.

    // objects
    UILabel lbl_comboCount;
    UILabel lbl_comboCount_Sub;
    UILabel lbl_comboAddDamage;

    Animator comboInOutAnimator;
    Animator comboUpdateAnimator;

    // Combo Info Table
    int[] comboAddDamage;       // 콤보에 표시해 줄 추가 데미지 1 ~ nnn%


    void Awake()
    {
        instance = this;
        comboCount = 0;
        comboConnectTime = 0;

        Transform tr_comboCount = transform.Find("UIDamage_Combo/lbl_Damage");
        if (tr_comboCount != null)
            lbl_comboCount = tr_comboCount.GetComponent<UILabel>();

        Transform tr_comboCount_sub = transform.Find("UIDamage_Combo/lbl_Damage/lbl_Damage_Blinking");
        if (tr_comboCount_sub != null)
            lbl_comboCount_Sub = tr_comboCount_sub.GetComponent<UILabel>();

        Transform tr_comboAddDamage = transform.Find("UIDamage_Combo/lbl_Buff");
        if (tr_comboAddDamage != null)
            lbl_comboAddDamage = tr_comboAddDamage.GetComponent<UILabel>();

        // get animator
        Transform tr_inOutAnimator = transform.Find("UIDamage_Combo");
        if(tr_inOutAnimator != null)
            comboInOutAnimator = tr_inOutAnimator.GetComponent<Animator>();

        Transform tr_updateAnimator = transform.Find("UIDamage_Combo/lbl_Damage");
        if (tr_updateAnimator != null)
            comboUpdateAnimator = tr_updateAnimator.GetComponent<Animator>();

        // > 마지막 숫자 이상이 되면 최고 데미지로 적용시킨다.
        comboAddDamage = new int[] { 30, 50, 100, 300, 500 };
    }

    void OnEnable()
    {
        if (comboCount <= 0)
            return;

        // The object may have been disabled while the combo timed out, because Update does not run
        // then. This check catches up on reset when it reappears.
        if (Time.time - comboConnectTime >= RESET_COMBO_TIME)
        {
            ResetCombo();
            // Playing from normalized time 1 jumps to the end pose without showing the animation
            // again.
            comboInOutAnimator.Play("FX_UIDamage_Combo_Out", 0, 1);
        }
        else
        {
            if (comboCount < SHOW_COMBO_COUNT)
                return;
            UpdateComboUI(START);
            comboInOutAnimator.Play("FX_UIDamage_Combo_In", 0, 1);
            comboUpdateAnimator.Play("FX_lbl_Damage", 0, 1);
        }
    }

    void Update()
    {
        // 콤보 끊겼는지 체크 --> 콤보 끊기는 연출 여기서 처리합니다.
        if (comboCount == 0)
            return;
        // 3 초 이상 입력이 없으면 콤보 리셋
        if (Time.time - comboConnectTime >= RESET_COMBO_TIME)
        {
            ResetCombo();
        }

        // 복제UI 색상 넣기 종료되면 끌거임
        if (lbl_comboCount_Sub.enabled)
        {
            if (comboUpdateAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
                lbl_comboCount_Sub.enabled = false;
        }
    }

    /// <summary>
    /// 콤보 1 추가
    /// </summary>
    void AddCombo()
    {
        comboCount++;
        // currentMaxCombo must be set through SetCurrentMaxCombo before any hits. If it stays at
        // its default 0, every hit clamps the count to 0.
        if (comboCount >= currentMaxCombo)
        {
            comboCount = currentMaxCombo;       // 콤보는 꽉 차도 입력을 받긴 받는데 숫자가 더이상 상승하지는 않는다.
        }

        comboConnectTime = 0;
        // Exactly the threshold count plays the in animation. Higher counts play the update pulse
        // instead.
        if (comboCount >= SHOW_COMBO_COUNT)
        {
            // in 모션 시작
            int state = (comboCount == SHOW_COMBO_COUNT)? START : UPDATE;
            UpdateComboUI(state);
        }
        // The timestamp is taken after the UI update. Update measures the combo break from this
        // time.
        comboConnectTime = Time.time;
    }

    /// <summary>
    /// 콤보 추가
    /// </summary>
    void AddCombo(int _addComboCount)
    {
        comboCount += _addComboCount;
        if (comboCount >= currentMaxCombo)
        {
            comboCount = currentMaxCombo;       // 콤보는 꽉 차도 입력을 받긴 받는데 숫자가 더이상 상승하지는 않는다.
        }

        comboConnectTime = 0;
        if (comboCount >= SHOW_COMBO_COUNT)
        {
            // in 모션 시작
            int state = (comboCount == SHOW_COMBO_COUNT) ? START : UPDATE;
            UpdateComboUI(state);
        }
        comboConnectTime = Time.time;
    }

    public void AddCombo(uint _objectID, int _addComboCount)
    {
        // 같은 로컬 플레이어는 무시
        if (WorldMap_FieldManager.instance.CheckLocalPlayer(_objectID) == false)
            return;

        AddCombo(_addComboCount);
    }

    public void AddCombo(uint _objectID)
    {
        // 같은 로컬 플레이어는 무시
        if (WorldMap_FieldManager.instance.CheckLocalPlayer(_objectID) == false)
            return;

        AddCombo();
    }

    public void ResetCombo()
    {
        UpdateComboUI(END);
        // The out animation is triggered before the count is zeroed, so the label still shows the
        // last combo while it fades.
        comboCount = 0;
        comboConnectTime = 0;
    }

    public void SetCurrentMaxCombo(int _combo)
    {
        currentMaxCombo = _combo;
    }

    void UpdateComboUI(int _state)     // 상황 보내주면,
    {
        // 콤보 참조된 data
        if (lbl_comboAddDamage != null)
            lbl_comboAddDamage.text = CommonMethod.GetLocalText("IDS_Combo_Adventeage", GetComboAddDamage().ToString());

        // UI Label 갱신
        if (lbl_comboCount != null)
            lbl_comboCount.text = comboCount.ToString();
        if (lbl_comboCount_Sub != null)
            lbl_comboCount_Sub.text = comboCount.ToString();

        // 연결되는 감춤/드러냄 연출
        if (_state == START || _state == END)
        {
            string play_anim = _state == START ? "FX_UIDamage_Combo_In" : "FX_UIDamage_Combo_Out";
            if (this.gameObject.activeInHierarchy)
                comboInOutAnimator.Play(play_anim);
        }
        // Sub진행 연출 
        else
        {
            // lbl_comboCount_Sub is enabled for the pulse, and Update disables it again once the
            // animation passes normalized time 1.
            lbl_comboCount_Sub.enabled = true;
            if (this.gameObject.activeInHierarchy)
                comboUpdateAnimator.Play("FX_lbl_Damage");
        }
    }
    #region [ - >---- 콤보 수에 따른 대미지 증가 %  연산 ----< - ]
    /// <summary>
    /// Maps the combo count to a bonus tier using the thresholds in comboAddDamage. For example,
    /// 30–49 gives 1, 100–299 gives 3, 500 or more gives 5, and below 30 gives 0.
    /// </summary>
    int GetComboAddDamage()
    {
        if (comboCount >= comboAddDamage[0] && comboCount < comboAddDamage[1])
            return 1;
        else if (comboCount >= comboAddDamage[1] && comboCount < comboAddDamage[2])
            return 2;
        else if (comboCount >= comboAddDamage[2] && comboCount < comboAddDamage[3])
            return 3;
        else if (comboCount >= comboAddDamage[3] && comboCount < comboAddDamage[4])
            return 4;
        else if (comboCount >= comboAddDamage[4])
            return 5;
        else
            return 0;
    }
    #endregion
}
