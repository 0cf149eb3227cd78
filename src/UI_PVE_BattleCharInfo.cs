/*
 * Shows one fighter's face, name, level and HP bar in a battle panel, along with dead, loading and
 * host markers. Each InitCharInfo overload looks up the character and resource tables by unit id
 * and stops early if either row is missing. Otherwise it resets the slot to full HP with the alive
 * colours. UpdateCharInfo refreshes the same fields without touching HP. SetHp turns the HP ratio
 * into the slider value and switches between alive and dead styling. The static instance points at
 * the most recently awakened slot and is cleared when any slot is destroyed.
 */
using UnityEngine;

public class UI_PVE_BattleCharInfo : MonoBehaviour
{
	public static UI_PVE_BattleCharInfo instance;

	public UISprite icon_face;
	public UISlider slider_hpBar;
	public UILabel lb_name;
	public UILabel lb_lv;
	public GameObject icon_die;
	public GameObject obj_loading;
	public GameObject icon_host;

	/// <summary>
	/// UI_PVE_BattleScore matches HP updates against this id. It is set before the table lookups,
	/// so it changes even when initialisation returns early.
	/// </summary>
	public int unitId;

	/// <summary>
	/// SetHp reads this flag so alive colours are restored only when a unit comes back from death.
	/// </summary>
	private bool isDie = false;

	// Use this for initialization
	void Awake ()
	{
		instance = this;
	}
	
	void OnDestroy()
	{
		instance = null;
	}

	public void InitCharInfo(int _id, int _lv)
	{
		unitId = _id;

		TableDataBaseCharacter charData = TableManager.instance.tableBaseCharacter.GetData (_id);
		// A missing table row leaves the previous icon, text and HP bar as they were.
		if (charData == null)
			return;
		ITableDataResources resData = TableManager.instance.tableResources.GetData (_id);
		if (resData == null)
			return;
		SetIcon (resData.spriteName);
		SetName (CommonMethod.GetLocalText (charData.name_kor));
		SetLevel (_lv);

		// A green name (147, 255, 111 on a 0-255 scale) and an untinted face mark a living unit;
		// SetHp reapplies these on revival.
		if (lb_name != null)
			lb_name.color = new Color (147.0f / 255.0f, 1f, 111.0f / 255.0f);
		if (icon_face != null)
			icon_face.color = new Color (1f, 1f, 1f, 1f);

		isDie = false;
		// An equal HP and max give a ratio of 1, which fills the bar and clears the death marker.
		SetHp (1f, 1f);
		SetLoading (false);
		SetHost (false);
	}

	public void InitCharInfo(int _id, int _lv, string _name, bool _isHost)
	{
		unitId = _id;

		TableDataBaseCharacter charData = TableManager.instance.tableBaseCharacter.GetData (_id);
		if (charData == null)
			return;
		ITableDataResources resData = TableManager.instance.tableResources.GetData (_id);
		if (resData == null)
			return;
		SetIcon (resData.spriteName);
		SetName (_name);
		SetLevel (_lv);

		if (lb_name != null)
			lb_name.color = new Color (147.0f / 255.0f, 1f, 111.0f / 255.0f);
		if (icon_face != null)
			icon_face.color = new Color (1f, 1f, 1f, 1f);

		isDie = false;
		SetHp (1f, 1f);
		// This overload leaves the loading marker in its current state.
		SetHost (_isHost);
	}

	public void InitCharInfo(PartyMemberInfo _info)
	{
		unitId = _info.charType;

		TableDataBaseCharacter charData = TableManager.instance.tableBaseCharacter.GetData (unitId);
		if (charData == null)
			return;
		ITableDataResources resData = TableManager.instance.tableResources.GetData (unitId);
		if (resData == null)
			return;
		SetIcon (resData.spriteName);
		SetName (_info.nickName);
		SetLevel (_info.level);



		if (lb_name != null)
			lb_name.color = new Color (147.0f / 255.0f, 1f, 111.0f / 255.0f);
		if (icon_face != null)
			icon_face.color = new Color (1f, 1f, 1f, 1f);

		isDie = false;
		SetHp (1f, 1f);
        // An offline member shows the loading marker.
        SetLoading (_info.offline);
		SetHost (_info.host);
	}

	/// <summary>
	/// HP, death state and colours are left untouched, so this can refresh party data in the middle
	/// of a battle.
	/// </summary>
	public void UpdateCharInfo(PartyMemberInfo _info)
	{
		unitId = _info.charType;

		TableDataBaseCharacter charData = TableManager.instance.tableBaseCharacter.GetData (unitId);
		if (charData == null)
			return;
		ITableDataResources resData = TableManager.instance.tableResources.GetData (unitId);
		if (resData == null)
			return;
		SetIcon (resData.spriteName);
		SetName (_info.nickName);
		SetLevel (_info.level);
        SetLoading (_info.offline);
		SetHost (_info.host);
	}

	public void SetHp(float _hp, float _maxHp)
	{
		// For example, 30 of 120 gives 0.25. A max of zero with zero HP gives NaN, which fails the
		// <= 0 test and takes the alive branch.
		float per = _hp / _maxHp;

		if (slider_hpBar != null)
			slider_hpBar.value = per;

		if (per <= 0f) {
			if (lb_name != null)
				lb_name.color = new Color (149f / 255f, 149f / 255f, 149f / 255f);
			if (icon_face != null)
				icon_face.color = new Color (0.4f, 0.4f, 0.4f, 1f);

			SetDie (true);
		} else {
			// Colours are only reset when leaving the dead state, so an alive unit keeps whatever
			// colours it already has.
			if (isDie) {
				if (lb_name != null)
					lb_name.color = new Color (147.0f / 255.0f, 1f, 111.0f / 255.0f);
				if (icon_face != null)
					icon_face.color = new Color (1f, 1f, 1f, 1f);
			}
			SetDie (false);
		}
	}

	/// <summary>
	/// Calling this directly toggles the death marker without changing any colours.
	/// </summary>
	public void SetDie(bool _isDie)
	{
		isDie = _isDie;
		if (icon_die != null)
			icon_die.SetActive (_isDie);
	}

	public void SetLoading(bool _isLoading)
	{
		if (obj_loading != null)
			obj_loading.SetActive (_isLoading);
	}

	public void SetHost(bool _isHost)
	{
		if (icon_host != null)
			icon_host.SetActive (_isHost);
	}

	private void SetIcon(string _spriteName)
	{
        if (icon_face != null)
            icon_face.spriteName = _spriteName;
	}

	private void SetName(string _name)
	{
		if (lb_name != null)
			lb_name.text = _name;
	}

	private void SetLevel(int _lv)
	{
		if (lb_lv != null)
			lb_lv.text = _lv.ToString ();
	}
}
