/*
 * Drives a floating info tag for one opponent on the PVE map. InitEnemyInfo fills the nickname,
 * power, points and rank badge, and decides whether the start button, win stamp or own-character
 * arrow shows. Update keeps the tag pinned over a world object set by SetTargetPos. The press and
 * release handlers pass the stored nickname to UI_PVE to open battle preparation.
 */
using UnityEngine;

public class UI_PVE_EnemyInfo : MonoBehaviour 
{
    public UILabel                  lb_nick;
    public UILabel                  lb_power;
    public UILabel                  lb_rank_1st;
    public GameObject               rank_1st;
    public UILabel                  lb_rank_normal;
    public GameObject               rank_normal;
    public UILabel                  lb_rank_point;
    public UILabel                  lb_cost;
    public UIButton                 btn_start;

    public GameObject               myCharacer;
    public GameObject               obj_win;

    private int                     tier;
    private string                  nick;
    private int                     rank;
    private int                     cost;

    private Camera                  mainCam;
    private Camera                  uiCam;
    private GameObject              targetPos;

    void Awake()
    {
        // uiCam is set only if UI_PVE.instance exists when this component wakes; Update then
        // converts positions through both cameras.
        mainCam = Camera.main;
        if (UI_PVE.instance != null)
            uiCam = UI_PVE.instance.uiCam;

        if ( obj_win != null )
        {
            // The win-stamp sprite is assigned once here, whatever the later result.
            UISprite pSprite = obj_win.GetComponent<UISprite>();
            if ( pSprite != null )
            {
                CommonMethod.SetSprite( pSprite, "UI/prefab/Dungeon_picture/Icon_PvP_Win" );
            }
        }
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (targetPos != null)
        {
            // The target's world position is projected to screen pixels with the main camera, its
            // depth is dropped, and it is turned back into a world point with the UI camera. This
            // keeps the tag over the target as the main camera moves.
            Vector3 targetPoint = mainCam.WorldToScreenPoint(targetPos.transform.position);
            targetPoint.z = 0;

            transform.position = uiCam.ScreenToWorldPoint(targetPoint);
        }
	}

    #region Call Method
	// Init
    public void InitEnemyInfo(int _tier, string _nick, int _power, int _rank, long _point, bool _isWin, PVE_READY_STATE _state, bool isMyChar = false)
    {
        tier = _tier;
        nick = _nick;
        rank = _rank;

        // 이름 달기
        if (lb_nick != null)
            lb_nick.text = _nick;

        // 전투력 달기
        if (lb_power != null)
            lb_power.text = CommonMethod.GetCommaText(_power);

        // 랭킹 포인트 달기
        if (lb_rank_point != null)
            lb_rank_point.text = CommonMethod.GetCommaText(_point);

        // 랭킹전 상태일 경우에만 순위를 출력한다.
		if(_state == PVE_READY_STATE.PVE_RANKING)
        {
            // 1위
            if(rank == 1)
            {
                // Rank badges show only in PVE_RANKING state. Rank 1 uses the separate rank_1st
                // object with a literal 1; any other rank uses the normal badge, so rank 7 shows 7
                // followed by IDS_Guild_Main_RankUnit.
                if (rank_1st != null)
                    rank_1st.SetActive(true);

                if (rank_normal != null)
                    rank_normal.SetActive(false);

                if(lb_rank_1st != null)
                    lb_rank_1st.text = 1.ToString() + CommonMethod.GetLocalText("IDS_Guild_Main_RankUnit");
            }
            else
            {
                if (rank_1st != null)
                    rank_1st.SetActive(false);

                if (rank_normal != null)
                    rank_normal.SetActive(true);

                if(lb_rank_normal != null)
                    lb_rank_normal.text = rank.ToString() + CommonMethod.GetLocalText("IDS_Guild_Main_RankUnit");
            }
        }
        else
        {
            // Outside ranking state both badges are hidden, whatever the rank.
            if (rank_1st != null)
                rank_1st.SetActive(false);

            if (rank_normal != null)
                rank_normal.SetActive(false);
        }

        // 출전 버튼 활성화
        if (btn_start != null)
            btn_start.gameObject.SetActive(!isMyChar);
        
        // 나의 캐릭터 화살표 활성화
        if (myCharacer != null)
            myCharacer.SetActive(isMyChar);

        // 전승처리
        SetWin(_isWin, isMyChar);
    }
    // Ready
    public void SetTargetPos(GameObject target)
    {
        targetPos = target;
    }

    // 가격 설정
    private void SetCost()
    {
        TableDataRankTier cur_Data = TableManager.instance.tableDataRankTier.GetData(tier);
        if (cur_Data == null)
            return;

        cost = cur_Data.cost;
        if (lb_cost != null)
            lb_cost.text = cost.ToString();
    }

    // 종전 설정
    private void SetWin(bool _isWin, bool _isMyChar)
    {
        // SetWin runs after InitEnemyInfo has set btn_start and overrides it. The player's own
        // entry hides both the stamp and the button. Other entries show the stamp and hide the
        // button once won.
        if (obj_win != null) {
            if (_isMyChar) {
                obj_win.SetActive(false);
            } else {
                obj_win.SetActive (_isWin);
            }
        }

        if (btn_start != null) {
            if (_isMyChar) {
                btn_start.gameObject.SetActive (false);
            } else {
                btn_start.gameObject.SetActive (!_isWin);
            }
        }
    }
    #endregion

    #region Handler
	// Button Event Handler
	public void OnClick_EnemySelect()
    {
        if (UI_PVE.instance == null)
            return;

        UI_PVE.instance.OpenBattleReady(nick);
    }
    // 카메라 좌우 이동
    public void OnPress_EnemySelect()
    {
        LogMgr.LogWarning(LogEnum.Default, "OnPress_EnemySelect()");

        if (UI_PVE.instance == null)
            return;

        // A press calls UI_PVE.SetCameraMove(false) before the release triggers the selection.
        UI_PVE.instance.SetCameraMove(false);
    }
    public void OnRelease_EnemySelect()
    {
        LogMgr.LogWarning(LogEnum.Default, "OnRelease_EnemySelect()");

        // Release reuses the click path, so this entry's stored nickname reaches OpenBattleReady.
        OnClick_EnemySelect();
    }
    #endregion
}
