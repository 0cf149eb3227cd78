/*
 * Tracks seal stones on the world map HUD and the countdown that follows them. KillSealStone
 * lights one of four stone icons and counts how many are lit. When all four are lit, or when
 * SetTimer is called, the count becomes four and UIConversion swaps the stone panel for a
 * countdown panel. Update runs TimeCount each frame to advance the countdown. When time runs out,
 * TimeCount resets the icons and timer and returns false, so Update hides both panels.
 */
using UnityEngine;
using MMO;

public class UI_WorldMap_SealStone : MonoBehaviour
{
    public static UI_WorldMap_SealStone instance;

    public GameObject obj_stone;
    public GameObject obj_time;

    /// <summary>
    /// Four icons named spt_icon_0 to spt_icon_3 under obj_stone. KillSealStone uses stoneIndex to
    /// index this array directly.
    /// </summary>
    private UISprite[] sprite_SealeStone;
    private UIProgressBar progressBar_Time;
    private UILabel label_time;
    private TweenAlpha tween_stone;
    private TweenAlpha tween_time;

    /// <summary>
    /// Countdown length in seconds. displayTime is limitTime minus playTime, the seconds elapsed so
    /// far.
    /// </summary>
    private float limitTime;
    private float playTime;
    public float displayTime;

    /// <summary>
    /// Number of lit icons; a value of four means the countdown is running.
    /// </summary>
    private int killStoneCount;

    void Awake ()
    {
        instance = this;        

        // Initialize
        sprite_SealeStone = new UISprite[4];                // SealStone UISprite Init
        for(int i = 0; i < 4L; i++)
        {
            string name = "spt_icon_" + i;
            // Find must return a child here, because GetComponent is called on it before the null
            // check.
            UISprite stone = obj_stone.transform.Find(name).GetComponent<UISprite>();

            if(stone != null)
            {
                sprite_SealeStone[i] = stone;
                sprite_SealeStone[i].gameObject.SetActive(false);
            }
        }

        progressBar_Time = obj_time.transform.GetComponent<UIProgressBar>();     // Time UIGauge Init
        progressBar_Time.value = 1.0f;

        tween_stone = obj_stone.GetComponent<TweenAlpha>();
        tween_stone.enabled = false;

        tween_time = obj_time.GetComponent<TweenAlpha>();
        tween_time.enabled = false;

        label_time = obj_time.transform.Find("txt_time").GetComponent<UILabel>();

        killStoneCount = 0;
        limitTime = 0.0f;
    }

    public void Activate()
    {
    }

    public void Deactivate()
    {
    }
    
    void Start ()
    {
    }
	
	public void Update ()
    {
        if (UI_Party_mmo.instance != null)
        {
            // While the countdown runs, the stone and time panels are left as UIConversion set
            // them.
            if(TimeCount() == true)
                return;

            if (killStoneCount > 0)
            {
                if (obj_stone.gameObject.activeSelf == false)
                    obj_stone.gameObject.SetActive(true);
            }
            else
            {
                obj_stone.gameObject.SetActive(false);
                obj_time.gameObject.SetActive(false);
            }
        }
    }

    public bool TimeCount()
    {
        if(killStoneCount == 4L)
        {
            // Unscaled delta time multiplied by timeScale, so a timeScale of 0 freezes the
            // countdown.
            playTime += Time.unscaledDeltaTime * Time.timeScale;        

            displayTime = limitTime - playTime;
            // Fraction of time remaining, for the bar: 90 of 300 seconds gives 0.3.
            progressBar_Time.value = displayTime / limitTime;

            if (label_time)
            {
                // Whole minutes and seconds: 125.7 gives 2 and 5, shown as "02:05".
                int minute = (int)displayTime / 60;
                int second = (int)displayTime % 60;

                label_time.text = (minute < 10 ? ("0" + minute) : minute.ToString()) +
                                    ":" +
                                     (second < 10 ? ("0" + second) : second.ToString());                
            }

            // On expiry, the tooltip appears only in the field scene. The reset drops the count to
            // 0, so the rest of this Update hides both panels.
            if (displayTime < 0.0f)          // 제한시간 종료
            {
                if (GlobalUtil.GetApplicationLoaded_SceneType() == E_SceneType.FIELD)
                    CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Indun_ToolTip_Start0001"));
                
                displayTime = 0.0f;
                ResetKillSealStone();
                SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.INDUN_SEAL_CLOSE));

                return false;
            }

            return true;    // 재생 시간 갱신
        }
        else
        {
            if(obj_time.activeSelf == true)
                obj_time.gameObject.SetActive(false);
        }

        return false;
    }

    public void SetTimer(float _millisRemain, int _openTime)
    {
        // The remaining time arrives in milliseconds. For example, 90000 with an _openTime of 5
        // means 90 s left of a 300 s limit, so playTime starts at 210.
        float sec = _millisRemain / 1000.0f;     // 서버는 _miilisRemain 밀리 세컨드로 보낸다.

        // Setting the count directly starts the countdown without any icons being lit.
        killStoneCount = 4;     // Clean Up(Time) Version.
        obj_time.gameObject.SetActive(true);
        limitTime = _openTime * 60.0f;
        UIConversion(limitTime);
        playTime = limitTime - sec;
    }

    public void ResetKillSealStone()
    {
        killStoneCount = 0;

        for (int i = 0; i < 4L; i++)
        {
            sprite_SealeStone[i].gameObject.SetActive(false);

            limitTime = 0.0f;
            playTime = 0.0f;
            displayTime = 0.0f;
        }
    }

    public void KillSealStone(int dungeonID, int stoneIndex)
    {
        // Once all four icons are lit, further kills are ignored until ResetKillSealStone runs.
        if(killStoneCount >= 4L)
        {
            return;
        }

        sprite_SealeStone[stoneIndex].gameObject.SetActive(true);        

        // Recounting the lit icons, instead of incrementing, means a repeated stoneIndex is not
        // counted twice.
        int count = 0;
        for (int i = 0; i < 4L; i++)
        {
            if (sprite_SealeStone[i].gameObject.activeSelf == true)
                count++;
        }
        killStoneCount = count;
        
        if (killStoneCount == 4L)
        {
            int regionID = GlobalUtil.GetApplicationLoaded_Region();

            if(regionID == -1)
            {
                LogMgr.LogWarning(LogEnum.Default, "[Error] 현재 지역의 Region번호가 없습니다.");
                return;
            }

            TableDataWorld_BossRaidOpenCondition tableData = TableManager.instance.tableDataWorldRaidOpenCondition.GetData(regionID);

            // If the region has no table row, limitTime keeps its previous value.
            if(tableData != null)
                limitTime = tableData.openTime * 60.0f;

            UIConversion(limitTime);
        }
    }

    public void ReceivedSealStone()
    {
    }

    public void UIConversion(float _time)
    {
        // The countdown shows only when the time is positive and at least one stone is lit;
        // otherwise the tweens stop and both panels are hidden.
        if(_time > 0.0f && killStoneCount > 0)
        {
            if(tween_stone != null)
            {
                tween_stone.enabled = true;
                tween_stone.ResetToBeginning();
                tween_stone.PlayForward();
            }
            if(tween_time != null)
            {
                tween_time.enabled = true; 
                tween_time.ResetToBeginning();
                tween_time.PlayForward();
            }

            obj_stone.gameObject.SetActive(false);
            obj_time.gameObject.SetActive(true);
        }
        else
        {
            if(tween_stone != null)
            {
                tween_stone.enabled = false;
            }
            if(tween_time != null)
            {
                tween_time.enabled = false;
            }

            obj_stone.gameObject.SetActive(false);
            obj_time.gameObject.SetActive(false);
        }

    }
}
