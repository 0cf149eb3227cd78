/*
 * Shows a shield gauge and a cur/max label under Group_Shield. Awake hides it until
 * ShowShieldGauge(true) is called. InitRechargeShield and SetShieldHP both go through SetGaugeBar,
 * which sets the gauge's fill ratio and the label text.
 */
using UnityEngine;

public class UI_Dungeon_RechargeShield : MonoBehaviour
{
    GameObject obj_shieldUI;
    UI_ProgressBar ui_gauge;
    UILabel ui_value;
    bool isInit = false;

    void Awake()
    {
        if (!isInit)
            InitObjectLink();

        ShowShieldGauge(false);
    }

    public void InitRechargeShield(float _curHp, float _maxHp)
    {
        if (!isInit)
            InitObjectLink();

        SetShieldHP(_curHp, _maxHp);
    }

    public void SetShieldHP(float _curHp, float _maxHp)
    {
        SetGaugeBar(_curHp, _maxHp);
    }

    public void ShowShieldGauge(bool _isShow)
    {
        if (obj_shieldUI != null)
            obj_shieldUI.SetActive(_isShow);
    }

    void InitObjectLink()
    {
        obj_shieldUI = transform.Find("Group_Shield").gameObject;
        ui_gauge = transform.Find("Group_Shield/ui_gauge").GetComponent<UI_ProgressBar>();
        ui_value = transform.Find("Group_Shield/lb_shield_value").GetComponent<UILabel>();
        isInit = true;
    }

    void SetGaugeBar(float _curValue, float _maxValue)
    {
        float result = 0.0f;

        // A zero max is shown as 0/1, so the gauge empties instead of receiving the result of
        // dividing by zero.
        if (_maxValue == 0)
        {
            _curValue = 0;
            _maxValue = 1;
        }

        result = (_curValue / _maxValue);

        if (ui_gauge != null)
            ui_gauge.value = result;
        if (ui_value != null)
        {
            string cur = _curValue.ToString();
            string max = _maxValue.ToString();

            // 100 이상이면 시스템에서 알아서 값을 가져간다.
            if (_maxValue > 100)
            {
                cur = ((int)_curValue).ToString();
                max = ((int)_maxValue).ToString();
            }

            ui_value.text = cur + "/" + max;
        }
    }
}
