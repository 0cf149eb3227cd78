/*
 * Shows how a stat would change between two values. The difference, compare minus original, drives
 * a label showing its size and an arrow showing its direction. The overloads differ only in
 * formatting: a unit string goes through CommonMethod.ExchangeToString, and a status id goes
 * through GetItemOptionText. Each entry point links the child widgets itself, because Awake does
 * not run while the object is inactive and these methods may be called first.
 */
using UnityEngine;

public class UI_CompareValue : MonoBehaviour
{
	private UILabel lb_AddValue;

	private UISprite spt_Arrow;

	private bool isInit;

	private void Awake()
	{
		if (!this.isInit)
		{
			this.InitObjectLink();
		}
	}

	/// <summary>
	/// Example: 120 against 100 gives 20, shown in the gain color with Btn_Arrow_02. 80 against 100
	/// gives -20, shown as 20 in the loss color with Btn_Arrow_03.
	/// </summary>
	public void InitCompareValue(int compareValue, int orgValue, string _revision_unit)
	{
		if (!this.isInit)
		{
			this.InitObjectLink();
		}
		int addValue = compareValue - orgValue;
		this.SetAddValue(addValue, _revision_unit);
		this.SetArrow(addValue);
	}

	public void InitCompareValue(float compareValue, float orgValue, string _revision_unit)
	{
		if (!this.isInit)
		{
			this.InitObjectLink();
		}
		float addValue = compareValue - orgValue;
		this.SetAddValue(addValue, _revision_unit);
		// The cast truncates toward zero, so a difference of 0.5 shows a label but hides the
		// arrow.
		this.SetArrow((int)addValue);
	}

	public void InitCompareValue(int compareValue, int orgValue, int _status_id)
	{
		if (!this.isInit)
		{
			this.InitObjectLink();
		}
		int addValue = compareValue - orgValue;
		this.SetAddValue(addValue, _status_id);
		this.SetArrow(addValue);
	}

	public void InitCompareValue(float compareValue, float orgValue, int _status_id)
	{
		if (!this.isInit)
		{
			this.InitObjectLink();
		}
		float addValue = compareValue - orgValue;
		this.SetAddValue(addValue, _status_id);
		// This overload keeps the float and uses the float SetArrow, so small fractions still get
		// an arrow.
		this.SetArrow(addValue);
	}

	/// <summary>
	/// A missing LB_Value or Sprite_Arrow child leaves its field null, and the setters then do
	/// nothing for that widget. isInit is set either way, so the lookup runs once.
	/// </summary>
	private void InitObjectLink()
	{
		Transform child = null;
		child = base.transform.Find("LB_Value");
		if (child != null)
		{
			this.lb_AddValue = child.GetComponent<UILabel>();
			child = null;
		}
		child = base.transform.Find("Sprite_Arrow");
		if (child != null)
		{
			this.spt_Arrow = child.GetComponent<UISprite>();
			child = null;
		}
		this.isInit = true;
	}

	private void SetAddValue(int addValue, string _revision_unit)
	{
		if (this.lb_AddValue == null)
		{
			return;
		}
		// A zero difference hides the label rather than showing 0.
		if (addValue == 0)
		{
			this.lb_AddValue.gameObject.SetActive(false);
			return;
		}
		this.lb_AddValue.gameObject.SetActive(true);
		string empty = string.Empty;
		// Only the magnitude is formatted; the sign is carried by the label color and the arrow.
		if (addValue < 0)
		{
			empty = CommonMethod.ExchangeToString((float)(-1 * addValue), _revision_unit, 0.01f, 2, string.Empty, 0);
		}
		else
		{
			empty = CommonMethod.ExchangeToString((float)addValue, _revision_unit, 0.01f, 2, string.Empty, 0);
		}
		this.lb_AddValue.text = empty;
		if (addValue > 0)
		{
			this.lb_AddValue.color = new Color(0.37254903f, 0.92156863f, 0.3372549f);
		}
		else if (addValue < 0)
		{
			this.lb_AddValue.color = new Color(0.8745098f, 0.2784314f, 0.16470589f);
		}
	}

	private void SetAddValue(float addValue, string _revision_unit)
	{
		if (this.lb_AddValue == null)
		{
			return;
		}
		if (addValue == 0f)
		{
			this.lb_AddValue.gameObject.SetActive(false);
			return;
		}
		this.lb_AddValue.gameObject.SetActive(true);
		string empty = string.Empty;
		if (addValue < 0f)
		{
			empty = CommonMethod.ExchangeToString(-1f * addValue, _revision_unit, 0.01f, 2, string.Empty, 0);
		}
		else
		{
			empty = CommonMethod.ExchangeToString(addValue, _revision_unit, 0.01f, 2, string.Empty, 0);
		}
		this.lb_AddValue.text = empty;
		if (addValue > 0f)
		{
			this.lb_AddValue.color = new Color(0.37254903f, 0.92156863f, 0.3372549f);
		}
		else if (addValue < 0f)
		{
			this.lb_AddValue.color = new Color(0.8745098f, 0.2784314f, 0.16470589f);
		}
	}

	private void SetAddValue(int addValue, int _status_id)
	{
		if (this.lb_AddValue == null)
		{
			return;
		}
		if (addValue == 0)
		{
			this.lb_AddValue.gameObject.SetActive(false);
			return;
		}
		this.lb_AddValue.gameObject.SetActive(true);
		string empty = string.Empty;
		if (addValue < 0)
		{
			// The status id selects the option text used to word the magnitude.
			empty = GameItem.instance.GetItemOptionText(_status_id, -1 * addValue, false, false);
		}
		else
		{
			empty = GameItem.instance.GetItemOptionText(_status_id, addValue, false, false);
		}
		this.lb_AddValue.text = empty;
		if (addValue > 0)
		{
			this.lb_AddValue.color = new Color(0.37254903f, 0.92156863f, 0.3372549f);
		}
		else if (addValue < 0)
		{
			this.lb_AddValue.color = new Color(0.8745098f, 0.2784314f, 0.16470589f);
		}
	}

	private void SetAddValue(float addValue, int _status_id)
	{
		if (this.lb_AddValue == null)
		{
			return;
		}
		if (addValue == 0f)
		{
			this.lb_AddValue.gameObject.SetActive(false);
			return;
		}
		this.lb_AddValue.gameObject.SetActive(true);
		string empty = string.Empty;
		if (addValue < 0f)
		{
			empty = GameItem.instance.GetItemOptionText(_status_id, -1f * addValue, false, false);
		}
		else
		{
			empty = GameItem.instance.GetItemOptionText(_status_id, addValue, false, false);
		}
		this.lb_AddValue.text = empty;
		if (addValue > 0f)
		{
			this.lb_AddValue.color = new Color(0.37254903f, 0.92156863f, 0.3372549f);
		}
		else if (addValue < 0f)
		{
			this.lb_AddValue.color = new Color(0.8745098f, 0.2784314f, 0.16470589f);
		}
	}

	private void SetArrow(int addValue)
	{
		if (this.spt_Arrow == null)
		{
			return;
		}
		if (addValue == 0)
		{
			// Checks activeSelf before toggling, so the arrow is hidden even while a parent is
			// inactive.
			if (this.spt_Arrow.gameObject.activeSelf)
			{
				this.spt_Arrow.gameObject.SetActive(false);
			}
			return;
		}
		// activeInHierarchy is also false under an inactive parent; SetActive(true) then changes
		// only the arrow's own flag.
		if (!this.spt_Arrow.gameObject.activeInHierarchy)
		{
			this.spt_Arrow.gameObject.SetActive(true);
		}
		if (addValue > 0)
		{
			// Gains and losses use different sprites and flip axes; the float overload below sets
			// the same pairs.
			this.spt_Arrow.spriteName = "Btn_Arrow_02";
			this.spt_Arrow.flip = UIBasicSprite.Flip.Horizontally;
		}
		else if (addValue < 0)
		{
			this.spt_Arrow.spriteName = "Btn_Arrow_03";
			this.spt_Arrow.flip = UIBasicSprite.Flip.Vertically;
		}
	}

	private void SetArrow(float addValue)
	{
		if (this.spt_Arrow == null)
		{
			return;
		}
		if (addValue == 0f)
		{
			this.spt_Arrow.gameObject.SetActive(false);
			return;
		}
		this.spt_Arrow.gameObject.SetActive(true);
		if (addValue > 0f)
		{
			this.spt_Arrow.spriteName = "Btn_Arrow_02";
			this.spt_Arrow.flip = UIBasicSprite.Flip.Horizontally;
		}
		else if (addValue < 0f)
		{
			this.spt_Arrow.spriteName = "Btn_Arrow_03";
			this.spt_Arrow.flip = UIBasicSprite.Flip.Vertically;
		}
	}
}
