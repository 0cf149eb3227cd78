/*
 * Result-screen sequence step that fills four character result slots and, when it ends, can show a
 * tier-change panel. SetData records the result tier id and the character status list, and the
 * three-argument overload also keeps per-character kill lists, which Activate needs.
 * SequenceUpdate adds frame time until it reaches completedWait, then calls Deacitvate. Deacitvate
 * compares PVE_Data.pve_startTierId with the result tier and opens UI_PVE_ChangeRank only when
 * they differ.
 */
using UnityEngine;
using System.Collections.Generic;

using RENNOTIA;

public class UI_Sequence_PVE_CharInfo : UI_Sequence {

	public UI_PVE_ChangeRank	changeRankObj;

	public List<UI_PVE_ResultCharInfo> listCharInfo = new List<UI_PVE_ResultCharInfo>();
	List<CharacterStatus> listStat = new List<CharacterStatus>();

	public override void SetSequenceTime (float waitTime, float orderTime)
	{
		completedWait = waitTime;
	}

	int resultTierId;
	Dictionary<int, List<int>> dicKillCount = null;

	public override void SetData (long id, List<CharacterStatus> status)
	{
		base.SetData (id, status);
		resultTierId = (int)id;

		listStat = status;
	}

	public override void SetData (long id, List<CharacterStatus> status, Dictionary<int,List<int>> dicKillCount_)
	{
		SetData(id,status);
		dicKillCount = dicKillCount_;
	}

	public override void Activate ()
	{
		base.Activate ();

		// Slots 0 to 3 always get these four fixed character ids, whatever the status list holds.
		SetCharInfo(0, 10101001);
		SetCharInfo(1, 10102001);
		SetCharInfo(2, 10103001);
		SetCharInfo(3, 10104001);
	}

	public override void Deacitvate ()
	{
		base.Deacitvate ();

		SetChangeRank(PVE_Data.pve_startTierId,resultTierId);
	}

	public override void Skip ()
	{
		base.Skip ();
	}

	public override void SequenceUpdate ()
	{
		currentTime += Time.deltaTime;
		if (currentTime >= completedWait)
		{
			Deacitvate ();
			return;
		}
	}

	void SetCharInfo(int _slot_index, int _char_type)
	{
		// The level comes first from the battle status list, then from SingleDungeonData under a
		// key made of the nickname followed by the character id. It stays 0 if neither source has
		// the character or if listStat is null.
		int lv = 0;
		if (listStat != null) {
			CharacterStatus s = listStat.Find (x => x.ID == _char_type);
			if (s != null) {
				lv = s.Level;
			} else {
				//전투를 돌리지 않고 넘어오는 경우도 있기 때문에 exception 대비
				string charKey = NetworkData.UserInfo.instance.data.NickName + _char_type;
				StatusData data = SingleDungeonData.instance.GetTeamCharacterStatusData (charKey);
				if(data != null)
				{
					lv = data.unitLevel;
				}
			}
		}

		// The kill count is the length of that character's list, or 0 when the dictionary has no
		// entry for it.
		listCharInfo [_slot_index]
			.InitInfo (_char_type,
				lv,
				dicKillCount.ContainsKey(_char_type) ? dicKillCount [_char_type].Count : 0	);
	}

	void SetChangeRank(int _beforeId,int _curId)
	{
		if (_beforeId == _curId) {
			return;
		}
		// The panel is loaded and parented under UIManager only when first needed, then reused
		// through changeRankObj.
		if (changeRankObj == null) {
			GameObject prefab = AssetBundleManager.instance.Load(
				"Prefabs/OutGame/PVE/Panel_PVE_ChangeRank", false, false) as GameObject;

			if(prefab == null)
			{
				return;
			}

			// 부모셋팅
			prefab.transform.parent = UIManager.instance.gameObject.transform;

			changeRankObj = prefab.GetComponent<UI_PVE_ChangeRank>();
		}

		if (changeRankObj == null) {
			return;
		}

		changeRankObj.InitChangeRank (_beforeId, _curId);
	}
}
