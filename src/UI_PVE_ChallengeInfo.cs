using UnityEngine;

public class UI_PVE_ChallengeInfo : MonoBehaviour
{
	public UILabel lb_tierName;

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// An unknown tier id returns and keeps the previous tier label.
	/// </summary>
	public void InitChallengeInfo(int _tierId)
	{
		TableDataRankTier tierData = TableManager.instance.tableDataRankTier.GetData (_tierId);
		if (tierData == null)
			return;

		if (lb_tierName != null)
			lb_tierName.text = CommonMethod.GetLocalText (tierData.name_kor);
	}
}
