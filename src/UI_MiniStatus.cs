/*
 * Shows a compact summary of the player's power, attack, defence and experience. UI_MiniStatSlot
 * fills one row's icon, name and value and skips any widget left unassigned. UI_MiniStatus reads
 * the totals from NetworkData.UserInfo in Start and passes each value, rounded and formatted, to
 * its slot.
 */
using UnityEngine;

public class UI_MiniStatSlot : MonoBehaviour
{
	public UISprite img_icon;
	public UILabel lb_statName;
	public UILabel lb_statValue;

	public void InitMiniStatSlot(int _iconIndex, string _statName, string _statValue)
	{
		SetIcon (_iconIndex);

		SetStatName (_statName);

		SetStatValue (_statValue);
	}

	private void SetIcon(int _index)
	{
		if (img_icon == null) {
			return;
		}

		// Index 1 gives the sprite name icon_stat_01.
		img_icon.spriteName = "icon_stat_0" + _index.ToString();
	}

	private void SetStatName(string _name)
	{
		if (lb_statName == null) {
			return;
		}

		lb_statName.text = _name;
	}

	private void SetStatValue(string _value)
	{
		if (lb_statValue == null) {
			return;
		}

		lb_statValue.text = _value;
	}
}

public class UI_MiniStatus : MonoBehaviour
{
	public UI_MiniStatSlot slot_totalPower;
	public UI_MiniStatSlot slot_minDmg;
	public UI_MiniStatSlot slot_depense;
	public UIProgressBar bar_exp;
	public UILabel lb_exp;

	// Use this for initialization
	void Start () {
		InitMiniStat (NetworkData.UserInfo.instance.data.LeaderCharater);
	}

	public void InitMiniStat(int _charId)
	{
		float total_power = NetworkData.UserInfo.instance.GetTotalPower (true);
		SetTotalPower (total_power);

		float min_dmg = NetworkData.UserInfo.instance.playerStatusDatas.GetMinDamage ();
		SetMinDamage (min_dmg);

		float defenceValue = NetworkData.UserInfo.instance.playerStatusDatas.GetDefencePoint ();
		SetDefencePoint (defenceValue);

        float currentExpValue = NetworkData.UserInfo.instance.Character.Exp;
        float nextExpValue = NetworkData.UserInfo.instance.Character.NextLevelExp;
        SetExpGauge ((int)currentExpValue, (int)nextExpValue);
	}

	public void SetTotalPower(float _value)
	{
		if (slot_totalPower == null) {
			return;
		}

		// Rounded to a whole number with thousands separators, so 12345.6 shows as 12,346.
		// Math.Round rounds halves to even, so 2.5 becomes 2.
		slot_totalPower.InitMiniStatSlot (1, CommonMethod.GetLocalText("IDS_Status_Power"), System.Math.Round(_value).ToString("#,##0"));
	}

	private void SetMinDamage(float _value)
	{
		if (slot_minDmg == null) {
			return;
		}

		slot_minDmg.InitMiniStatSlot (2, CommonMethod.GetLocalText("IDS_Status_AtkPower"), System.Math.Round(_value).ToString());
	}

	private void SetDefencePoint(float _value)
	{
		if (slot_depense == null) {
			return;
		}

		slot_depense.InitMiniStatSlot (3, CommonMethod.GetLocalText("IDS_Status_DefPower"), System.Math.Round(_value).ToString());
	}

	/// <summary>
	/// Takes a fraction from 0 to 1; 0.4567 fills the bar to 0.4567 and the label reads 45.7%.
	/// </summary>
	private void SetExpGauge(float _value)
	{
		if (bar_exp == null) {
			return;
		}

		bar_exp.value = _value;

		if (lb_exp == null) {
			return;
		}

        float tempValue = _value * 100f;
        lb_exp.text = System.Math.Round(tempValue, 1).ToString() + "%";
	}

    private void SetExpGauge(int _value, int _max_value)
    {
        if (bar_exp == null)
        {
            return;
        }

        // A zero maximum would divide by zero, so only the label is set to "0" and the bar keeps
        // its value.
        if (_max_value == 0)
        {
            if (lb_exp == null)
            {
                return;
            }
            lb_exp.text = "0";
            return;
        }

        // Example: 250 of 1000 gives a bar value of 0.25 and the label 250/1000.
        bar_exp.value = ((float)_value / _max_value);

        if (lb_exp == null)
        {
            return;
        }

        lb_exp.text = _value.ToString() + "/" + _max_value.ToString();
    }
}
