using System;
using UnityEngine;

#if ENABLE_LOGS
using Debug = UnityEngine.Debug;
using CU = CheckUnsafe;
#else
#endif
using LitJson;
using RENNOTIA;

#region "Class SupportManager"
public partial class SupportManager : MonoBehaviour
{
    #region "Private Func"
    private void CreateWorldMapPopup()
    {
        if (worldMapPopupObject == null)
        {
            Transform tmpTransform = null;

            worldMapPopupObject = new WorldMapPopupObj();


            worldMapPopupObject.PopupBody = Instantiate(AssetBundleManager.instance.Load("Prefabs/OutGame/OutGameEtc/UI_WorldMap", true, false)) as GameObject;
            if (worldMapPopupObject.PopupBody == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup Object Load Error");
                return;
            }

            Vector3 InitPos = new Vector3(worldMapPopupObject.PopupBody.transform.localPosition.x, worldMapPopupObject.PopupBody.transform.localPosition.y, worldMapPopupObject.PopupBody.transform.localPosition.z);

            worldMapPopupObject.PopupBody.transform.parent = transform;
            worldMapPopupObject.PopupBody.transform.localPosition = InitPos;


            tmpTransform = null;
            tmpTransform = worldMapPopupObject.PopupBody.transform.Find("Camera/Top/Btn_Back");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/Top/Btn_Back is null");
                return;
            }

            UIButton BackBtn = tmpTransform.GetComponent<UIButton>();
            if (BackBtn == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/Top/Btn_Back - UIButton Component is null");
                return;
            }

            EventDelegate CloseWorldMapEvent = new EventDelegate(CloseWorldMap);
            BackBtn.onClick.Add(CloseWorldMapEvent);

            tmpTransform = null;
            tmpTransform = worldMapPopupObject.PopupBody.transform.Find("Camera/Top/Info/Ticket/LabelValue");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/Top/Info/Ticket/LabelValue is null");
                return;
            }

            worldMapPopupObject.TicketCount = tmpTransform.GetComponent<UILabel>();
            if (worldMapPopupObject.TicketCount == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/Top/Info/Ticket/LabelValue - UIlabel Component is null");
                return;
            }


            tmpTransform = null;
            tmpTransform = worldMapPopupObject.PopupBody.transform.Find("Camera/Top/Info/WorldName/txt_MapName");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/Top/Info/WorldName/txt_MapName is null");
                return;
            }


            worldMapPopupObject.RegionNameButtons[1] = tmpTransform.GetComponent<UILabel>();
            if (worldMapPopupObject.RegionNameButtons[1] == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/Top/Info/WorldName/txt_MapName - UIlabel Component is null");
                return;
            }

            BackBtn = null;
            BackBtn = worldMapPopupObject.RegionNameButtons[1].transform.parent.transform.gameObject.GetComponent<UIButton>();
            if (BackBtn == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/Top/Info/WorldName - UIButton Component is null");
                return;
            }

            EventDelegate WorldButtonEvent = new EventDelegate(WorldButton);
            BackBtn.onClick.Add(WorldButtonEvent);


            tmpTransform = null;
            tmpTransform = worldMapPopupObject.PopupBody.transform.Find("Camera/Top/Info/SubWorldName/txt_MapName");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/Top/Info/SubWorldName/txt_MapName is null");
                return;
            }


            worldMapPopupObject.RegionNameButtons[2] = tmpTransform.GetComponent<UILabel>();
            if (worldMapPopupObject.RegionNameButtons[2] == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/Top/Info/SubWorldName/txt_MapName - UIlabel Component is null");
                return;
            }


            BackBtn = null;
            BackBtn = worldMapPopupObject.RegionNameButtons[2].transform.parent.transform.gameObject.GetComponent<UIButton>();
            if (BackBtn == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/Top/Info/SubWorldName - UIButton Component is null");
                return;
            }

            EventDelegate SubWorldButtonEvent = new EventDelegate(SubWorldButton);
            BackBtn.onClick.Add(SubWorldButtonEvent);


            tmpTransform = null;
            tmpTransform = worldMapPopupObject.PopupBody.transform.Find("Camera/Top/Info/ZoneName/txt_MapName");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/Top/Info/ZoneName/txt_MapName is null");
                return;
            }


            worldMapPopupObject.RegionNameButtons[3] = tmpTransform.GetComponent<UILabel>();
            if (worldMapPopupObject.RegionNameButtons[3] == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/Top/Info/ZoneName/txt_MapName - UIlabel Component is null");
                return;
            }

            BackBtn = null;
            BackBtn = worldMapPopupObject.RegionNameButtons[3].transform.parent.transform.gameObject.GetComponent<UIButton>();
            if (BackBtn == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/Top/Info/ZoneName - UIButton Component is null");
                return;
            }

            EventDelegate RegionButtonEvent = new EventDelegate(RegionButton);
            BackBtn.onClick.Add(RegionButtonEvent);


            tmpTransform = null;
            tmpTransform = worldMapPopupObject.PopupBody.transform.Find("Camera/MainWorld/Texture");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/MainWorld/Texture is null");
                return;
            }

            worldMapPopupObject.WorldMapBG = tmpTransform.GetComponent<UITexture>();
            if (worldMapPopupObject.WorldMapBG == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/MainWorld/Texture - UITexture Component is null");
                return;
            }


            tmpTransform = null;
            tmpTransform = worldMapPopupObject.PopupBody.transform.Find("Camera/MainWorld/ScrollPivot");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/MainWorld/ScrollPivot is null");
                return;
            }

            worldMapPopupObject.MainWorldScrollObj = tmpTransform.GetComponent<UIScrollView>();
            if (worldMapPopupObject.MainWorldScrollObj == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/MainWorld/ScrollPivot - UIScrollView Component is null");
                return;
            }

            worldMapPopupObject.MainWorldPanel = tmpTransform.GetComponent<UIPanel>();
            if (worldMapPopupObject.MainWorldPanel == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/MainWorld/ScrollPivot - UIPanel Component is null");
                return;
            }

            tmpTransform = null;
            tmpTransform = worldMapPopupObject.MainWorldScrollObj.transform.Find("MainTexture");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/MainWorld/ScrollPivot/MainTexture is null");
                return;
            }

            worldMapPopupObject.MainWorld = tmpTransform.GetComponent<UITexture>();
            if (worldMapPopupObject.MainWorld == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/MainWorld/ScrollPivot/MainTexture - UITexture Component is null");
                return;
            }



            tmpTransform = null;
            tmpTransform = worldMapPopupObject.PopupBody.transform.Find("Camera/MainWorld/BlackBG");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/MainWorld/BlackBG is null");
                return;
            }

            worldMapPopupObject.BlackBG = tmpTransform.gameObject;


            tmpTransform = null;
            tmpTransform = worldMapPopupObject.PopupBody.transform.Find("Camera/Main/ZoneInfo");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/ZoneInfo is null");
                return;
            }

            worldMapPopupObject.ZoneInfo = tmpTransform.gameObject;


            tmpTransform = null;
            tmpTransform = worldMapPopupObject.ZoneInfo.transform.Find("Frame/ScrollViewPoint");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/ZoneInfo/Frame/ScrollViewPoint is null");
                return;
            }

            worldMapPopupObject.ScrollObj = tmpTransform.GetComponent<UIScrollView>();
            if (worldMapPopupObject.ScrollObj == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/ZoneInfo/Frame/ScrollViewPoint - UIScrollView Component is null");
                return;
            }


            tmpTransform = null;
            tmpTransform = worldMapPopupObject.ScrollObj.transform.Find("Grid");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/ZoneInfo/Frame/ScrollViewPoint/Grid is null");
                return;
            }

            worldMapPopupObject.scrollGrid = tmpTransform.GetComponent<UIGrid>();
            if (worldMapPopupObject.scrollGrid == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/ZoneInfo/Frame/ScrollViewPoint/Grid - UIGrid Component is null");
                return;
            }


            tmpTransform = null;
            tmpTransform = worldMapPopupObject.ZoneInfo.transform.Find("btn_NPC");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/ZoneInfo/btn_NPC is null");
                return;
            }

            worldMapPopupObject.NpcTypeButtons[(int)OutGameEnum.MapInfoFilter.NPC] = tmpTransform.GetComponent<UIButton>();
            if (worldMapPopupObject.NpcTypeButtons[(int)OutGameEnum.MapInfoFilter.NPC] == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/ZoneInfo/btn_NPC - UIButton Component is null");
                return;
            }

            EventDelegate NpcButtonClickEvent = new EventDelegate(NpcButtonClick);

            worldMapPopupObject.NpcTypeButtons[(int)OutGameEnum.MapInfoFilter.NPC].onClick.Add(NpcButtonClickEvent);


            tmpTransform = worldMapPopupObject.NpcTypeButtons[(int)OutGameEnum.MapInfoFilter.NPC].transform.Find("img_Quest");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/ZoneInfo/btn_NPC/img_Quest is null");
                return;
            }

            ButtonQuestIcon[(int)OutGameEnum.MapInfoFilter.NPC] = tmpTransform.gameObject;
            ButtonQuestIcon[(int)OutGameEnum.MapInfoFilter.NPC].SetActive(false);


            tmpTransform = worldMapPopupObject.NpcTypeButtons[(int)OutGameEnum.MapInfoFilter.NPC].transform.Find("Label");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/ZoneInfo/btn_NPC/Label is null");
                return;
            }

            worldMapPopupObject.NpcTypeButtonsLabel[(int)OutGameEnum.MapInfoFilter.NPC] = tmpTransform.GetComponent<UILabel>();
            if (worldMapPopupObject.NpcTypeButtonsLabel[(int)OutGameEnum.MapInfoFilter.NPC] == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/ZoneInfo/btn_NPC/Label - UILabel Component is null");
                return;
            }

            tmpTransform = null;
            tmpTransform = worldMapPopupObject.NpcTypeButtons[(int)OutGameEnum.MapInfoFilter.NPC].transform.Find("Sprite");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/ZoneInfo/btn_NPC/Sprite is null");
                return;
            }

            worldMapPopupObject.NpcTypeButtonsEff[(int)OutGameEnum.MapInfoFilter.NPC] = tmpTransform.gameObject;


            tmpTransform = null;
            tmpTransform = worldMapPopupObject.ZoneInfo.transform.Find("btn_Monster");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/ZoneInfo/btn_Monster is null");
                return;
            }

            worldMapPopupObject.NpcTypeButtons[(int)OutGameEnum.MapInfoFilter.Monster] = tmpTransform.GetComponent<UIButton>();
            if (worldMapPopupObject.NpcTypeButtons[(int)OutGameEnum.MapInfoFilter.Monster] == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/ZoneInfo/btn_Monster - UIButton Component is null");
                return;
            }

            EventDelegate MonsterButtonClickEvent = new EventDelegate(MonsterButtonClick);

            worldMapPopupObject.NpcTypeButtons[(int)OutGameEnum.MapInfoFilter.Monster].onClick.Add(MonsterButtonClickEvent);


            tmpTransform = worldMapPopupObject.NpcTypeButtons[(int)OutGameEnum.MapInfoFilter.Monster].transform.Find("img_Quest");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/ZoneInfo/btn_Monster/img_Quest is null");
                return;
            }

            ButtonQuestIcon[(int)OutGameEnum.MapInfoFilter.Monster] = tmpTransform.gameObject;
            ButtonQuestIcon[(int)OutGameEnum.MapInfoFilter.Monster].SetActive(false);


            tmpTransform = worldMapPopupObject.NpcTypeButtons[(int)OutGameEnum.MapInfoFilter.Monster].transform.Find("Label");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/ZoneInfo/btn_Monster/Label is null");
                return;
            }

            worldMapPopupObject.NpcTypeButtonsLabel[(int)OutGameEnum.MapInfoFilter.Monster] = tmpTransform.GetComponent<UILabel>();
            if (worldMapPopupObject.NpcTypeButtonsLabel[(int)OutGameEnum.MapInfoFilter.Monster] == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/ZoneInfo/btn_Monster/Label - UILabel Component is null");
                return;
            }

            tmpTransform = null;
            tmpTransform = worldMapPopupObject.NpcTypeButtons[(int)OutGameEnum.MapInfoFilter.Monster].transform.Find("Sprite");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/ZoneInfo/btn_Monster/Sprite is null");
                return;
            }

            worldMapPopupObject.NpcTypeButtonsEff[(int)OutGameEnum.MapInfoFilter.Monster] = tmpTransform.gameObject;


            tmpTransform = null;
            tmpTransform = worldMapPopupObject.ZoneInfo.transform.Find("btn_Other");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/ZoneInfo/btn_Other is null");
                return;
            }

            worldMapPopupObject.NpcTypeButtons[(int)OutGameEnum.MapInfoFilter.Other] = tmpTransform.GetComponent<UIButton>();
            if (worldMapPopupObject.NpcTypeButtons[(int)OutGameEnum.MapInfoFilter.Other] == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/ZoneInfo/btn_Other - UIButton Component is null");
                return;
            }

            EventDelegate OtherButtonClickEvent = new EventDelegate(OtherButtonClick);

            worldMapPopupObject.NpcTypeButtons[(int)OutGameEnum.MapInfoFilter.Other].onClick.Add(OtherButtonClickEvent);


            tmpTransform = worldMapPopupObject.NpcTypeButtons[(int)OutGameEnum.MapInfoFilter.Other].transform.Find("img_Quest");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/ZoneInfo/btn_Other/img_Quest is null");
                return;
            }

            ButtonQuestIcon[(int)OutGameEnum.MapInfoFilter.Other] = tmpTransform.gameObject;
            ButtonQuestIcon[(int)OutGameEnum.MapInfoFilter.Other].SetActive(false);


            tmpTransform = worldMapPopupObject.NpcTypeButtons[(int)OutGameEnum.MapInfoFilter.Other].transform.Find("Label");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/ZoneInfo/btn_Other/Label is null");
                return;
            }

            worldMapPopupObject.NpcTypeButtonsLabel[(int)OutGameEnum.MapInfoFilter.Other] = tmpTransform.GetComponent<UILabel>();
            if (worldMapPopupObject.NpcTypeButtonsLabel[(int)OutGameEnum.MapInfoFilter.Other] == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/ZoneInfo/btn_Other/Label - UILabel Component is null");
                return;
            }

            tmpTransform = null;
            tmpTransform = worldMapPopupObject.NpcTypeButtons[(int)OutGameEnum.MapInfoFilter.Other].transform.Find("Sprite");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/ZoneInfo/btn_Other/Sprite is null");
                return;
            }

            worldMapPopupObject.NpcTypeButtonsEff[(int)OutGameEnum.MapInfoFilter.Other] = tmpTransform.gameObject;


            tmpTransform = null;
            tmpTransform = worldMapPopupObject.PopupBody.transform.Find("Camera/Main/ZoneMap");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/ZoneMap is null");
                return;
            }

            worldMapPopupObject.ZoneMap = tmpTransform.gameObject;

            tmpTransform = worldMapPopupObject.ZoneMap.transform.Find("SubMap");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/ZoneMap/SubMap is null");
                return;
            }
            worldMapPopupObject.MiniMap = tmpTransform.GetComponent<UISprite>();
            if (worldMapPopupObject.MiniMap == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/ZoneMap/SubMap - UISprite Component is null");
                return;
            }

            tmpTransform = null;
            tmpTransform = worldMapPopupObject.PopupBody.transform.Find("Camera/Popup");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/Popup is null");
                return;
            }

            worldMapPopupObject.Popup = tmpTransform.gameObject;


            tmpTransform = null;
            tmpTransform = worldMapPopupObject.Popup.transform.Find("Body/btn_Close");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/Popup/btn_Close is null");
                return;
            }

            BackBtn = null;
            BackBtn = tmpTransform.GetComponent<UIButton>();
            if (BackBtn == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/Popup/btn_Close - UIButton Component is null");
                return;
            }

            EventDelegate SubPopupCloseEvent = new EventDelegate(SubPopupClose);
            BackBtn.onClick.Add(SubPopupCloseEvent);


            tmpTransform = null;
            tmpTransform = worldMapPopupObject.Popup.transform.Find("Body/btn_Move");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/Popup/btn_Move is null");
                return;
            }

            BackBtn = null;
            BackBtn = tmpTransform.GetComponent<UIButton>();
            if (BackBtn == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/Popup/btn_Move - UIButton Component is null");
                return;
            }

            EventDelegate BaseMoveEvent = new EventDelegate(BaseMove);
            BackBtn.onClick.Add(BaseMoveEvent);


            tmpTransform = null;
            tmpTransform = worldMapPopupObject.Popup.transform.Find("Body/btn_Warp");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/Popup/btn_Warp is null");
                return;
            }


            BackBtn = null;
            BackBtn = tmpTransform.GetComponent<UIButton>();
            if (BackBtn == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/Popup/btn_Warp - UIButton Component is null");
                return;
            }

            EventDelegate WarpMoveEvent = new EventDelegate(WarpMove);
            BackBtn.onClick.Add(WarpMoveEvent);


            tmpTransform = null;
            tmpTransform = BackBtn.transform.Find("txt_WarpCost");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/Popup/btn_Warp/txt_WarpCost is null");
                return;
            }

            worldMapPopupObject.WarpCost = tmpTransform.GetComponent<UILabel>();
            if (worldMapPopupObject.WarpCost == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/Popup/btn_Warp/txt_WarpCost - UIButton UILabel is null");
                return;
            }


            tmpTransform = null;
            tmpTransform = worldMapPopupObject.Popup.transform.Find("Body/txt_FrameName");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/Popup/Body/txt_FrameName is null");
                return;
            }

            UILabel _PopupLabel = tmpTransform.GetComponent<UILabel>();
            if (_PopupLabel == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/Popup/Body/txt_FrameName - UILabel is null");
                return;
            }

            _PopupLabel.text = CommonMethod.GetLocalText("IDS_System_Chat_Notice_001");


            tmpTransform = null;
            tmpTransform = worldMapPopupObject.Popup.transform.Find("Body/txt_Desc");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/Popup/Body/txt_Desc is null");
                return;
            }

            _PopupLabel = tmpTransform.GetComponent<UILabel>();
            if (_PopupLabel == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/Popup/Body/txt_Desc - UILabel is null");
                return;
            }

            _PopupLabel.text = CommonMethod.GetLocalText("IDS_MAP_Select_locate");


            tmpTransform = null;
            tmpTransform = worldMapPopupObject.Popup.transform.Find("Body/btn_Move/txt_MoveButton");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/Popup/Body/btn_Move/txt_MoveButton is null");
                return;
            }

            _PopupLabel = tmpTransform.GetComponent<UILabel>();
            if (_PopupLabel == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/Popup/Body/btn_Move/txt_MoveButton - UILabel is null");
                return;
            }

            _PopupLabel.text = CommonMethod.GetLocalText("IDS_MAP_Select_teleport");


            tmpTransform = null;
            tmpTransform = worldMapPopupObject.Popup.transform.Find("Body/btn_Warp/txt_WarpButton");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/Popup/Body/btn_Warp/txt_WarpButton is null");
                return;
            }

            _PopupLabel = tmpTransform.GetComponent<UILabel>();
            if (_PopupLabel == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/Popup/Body/btn_Warp/txt_WarpButton - UILabel is null");
                return;
            }

            _PopupLabel.text = CommonMethod.GetLocalText("IDS_MAP_Select_instantteleport");


            tmpTransform = null;
            tmpTransform = worldMapPopupObject.PopupBody.transform.Find("Camera/Main/ZoneInfo/btn_NPC/Label");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/Main/ZoneInfo/btn_NPC/Label is null");
                return;
            }

            _PopupLabel = tmpTransform.GetComponent<UILabel>();
            if (_PopupLabel == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/Main/ZoneInfo/btn_NPC/Label - UILabel is null");
                return;
            }

            _PopupLabel.text = CommonMethod.GetLocalText("IDS_MAP_NPC_NAME");


            tmpTransform = null;
            tmpTransform = worldMapPopupObject.PopupBody.transform.Find("Camera/Main/ZoneInfo/btn_Monster/Label");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/Main/ZoneInfo/btn_Monster/Label is null");
                return;
            }

            _PopupLabel = tmpTransform.GetComponent<UILabel>();
            if (_PopupLabel == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/Main/ZoneInfo/btn_Monster/Label - UILabel is null");
                return;
            }

            _PopupLabel.text = CommonMethod.GetLocalText("IDS_MAP_Monster_NAME");


            tmpTransform = null;
            tmpTransform = worldMapPopupObject.PopupBody.transform.Find("Camera/Main/ZoneInfo/btn_Other/Label");
            if (tmpTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/Main/ZoneInfo/btn_Other/Label is null");
                return;
            }

            _PopupLabel = tmpTransform.GetComponent<UILabel>();
            if (_PopupLabel == null)
            {
                LogMgr.LogError(LogEnum.Default, "SupportManager - OpenWorldMap- CreateWorldMapPopup - Camera/Main/ZoneInfo/btn_Other/Label - UILabel is null");
                return;
            }

            _PopupLabel.text = CommonMethod.GetLocalText("IDS_QuestCategory_Tab_Gathering");


            worldMapPopupObject.Popup.SetActive(false);


            for (int i = 0; i < 4; i++)
            {
                tmpTransform = null;
                string _userName = string.Format("PlayerIcon/Player_0{0}", i + 1);
                tmpTransform = worldMapPopupObject.MiniMap.transform.Find(_userName);

                lstUserIcon.Add(tmpTransform.gameObject);

                tmpTransform.gameObject.SetActive(false);
            }
        }

        else
        {
            worldMapPopupObject.Popup.SetActive(false);
            worldMapPopupObject.PopupBody.SetActive(true);
        }
    }
    #endregion
}
#endregion
