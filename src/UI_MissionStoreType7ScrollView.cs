/*
 * Fills a scroll view with mission-package rows when the store broadcasts its content-init event,
 * and does so only for packages of type 7. The handler builds one entry per id from missionMinId
 * through missionMaxId by looking each id up in the store packet result. It then passes that list
 * to the view and resets it.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class UI_MissionStoreType7ScrollView : UI_ScrollView<UI_MissionStoreType7ScrollViewItem, RES_ShopMissionPackageEntity>
{
	public override void Start()
	{
		scroll_view_name = "Scroll View";
		scroll_item_prefab_name = "Prefabs/OutGame/Store/StoreUI/UI_MissionStoreType7ScrollViewItem";
		not_unload = true;

		base.Start();

		// 미션패키지의 리스트를 생성한다.
		var ev = EventManager.instance.CreateEventObject((int)EventManager.eInGame.STORE, (int)inGameStore.InitStoreContent, gameObject);
		ev.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), 2, delegate(EventManager.EventParam param_)
		{
			var info_ = param_.param as RES_ShopMissionPackageEntity;
			if (info_ == null)
			{
				LogMgr.LogWarning(LogEnum.Default, "UI_StoreMissionType.cs Awake() InitStore param is null ");
				return;
			}

			if(info_.packageType != 7)
				return;

			var lst = new List<RES_ShopMissionPackageEntity>();
			// Both bounds are inclusive, so min 10 and max 12 give three lookups; Find yields null
			// for an id with no entity, and that null is added as is.
			for( int i = info_.missionMinId; i <= info_.missionMaxId; ++i)
			{
				lst.Add(StoreData._packet_result.missionPackageEntities.Find(x => x.missionPackageId == i));
			}

			SetListInfo(lst);

			Reset();
		}, true);
	}
}
