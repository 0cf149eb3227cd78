/*
 * Per-scene UI controller, reachable through a static instance. It hides the exit button in
 * dungeons, collects objects tagged for hiding during cutscenes and makes sure a DamageUI parent
 * exists. GameStart starts play in a different way for each stage type. The class also sums pause
 * durations, formats the stage clock and keeps per-type queues of damage UI objects. In the damage
 * pool, SetUiDamege enqueues an object and FetchUiDamege dequeues and shows one. ReleseUiDamege
 * only hides the object, so it goes back into a queue only through SetUiDamege.
 */
using RENNOTIA;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public static UIManager instance;

    public UILabel label_stage_name;
    public UILabel label_stage_time;

    public UI_StartMessage ui_start;

    /// <summary>
    /// Holds the moment of the last PauseStartTime; PauseEndTime measures from it.
    /// </summary>
    private DateTime pauseDate;
    /// <summary>
    /// Running total of all pause intervals. In this class it only grows, through PauseEndTime.
    /// </summary>
    public TimeSpan pauseTime { get; private set; }

    public BaseEquipItem exchangeItem;

    public bool exitDungon = false;

    private TweenAlpha tween_alpha;
    private GameObject obj_exit;

    // 현재 골드/최초 입장 시(Start 상태) 골드
    public long beforeHaveGold { get; set; }
    // UI 데미지 담는 함수
    public Transform parent_damage;

    /// <summary>
    /// Every object ever found with the CutsceneHideObject tag, so that objects which have since
    /// been hidden can be shown again.
    /// </summary>
    private List<GameObject> lst_hideObject = new List<GameObject>();
    public List<CharacterStatus> listCharOriginStat = new List<CharacterStatus>();

    /// <summary>
    /// One queue of idle damage UI objects per pool type, created on first SetUiDamege for that
    /// type.
    /// </summary>
    Dictionary<E_PoolObjectType, Queue<GameObject>> dic_damageobject = new Dictionary<E_PoolObjectType, Queue<GameObject>>();

    void Awake()
    {
        // The last UIManager to run Awake becomes the shared instance.
        instance = this;

        if (ui_start != null) ui_start.gameObject.SetActive(false);

        tween_alpha = GetComponent<TweenAlpha>();

        // A plain name in transform.Find searches direct children only, so the button must sit
        // directly under this object.
        Transform trs_exit = transform.Find("ExitButton");

        if (trs_exit != null)
            obj_exit = trs_exit.gameObject;
    }

    void Start()
    {
        // FindGameObjectsWithTag returns only active objects, so anything inactive at Start is
        // picked up later by EnablePlayUI, if it is active then.
        GameObject[] objs = GameObject.FindGameObjectsWithTag("CutsceneHideObject");

        for (int i = 0; i < objs.Length; i++)
            lst_hideObject.Add(objs[i]);

        if (null != WorldMap_FieldManager.instance && WorldMap_FieldManager.instance.IsDungeon && obj_exit != null)
            obj_exit.gameObject.SetActive(false);

        parent_damage = transform.Find("DamageUI");

        if (parent_damage == null)
        {
            // Creates the damage parent when the prefab has none, so parent_damage is set after
            // Start either way.
            parent_damage = new GameObject().transform;
            parent_damage.name = "DamageUI";
            parent_damage.parent = this.transform;
            parent_damage.localScale = Vector3.one;
        }
    }

    public void PlayAlpha(bool forward_, float time_)
    {
        if (tween_alpha)
        {
            tween_alpha.duration = time_;

            if (forward_)
            {
                // Rewinding first makes a forward fade always start from the tween's beginning;
                // the reverse fade plays from wherever the tween currently is.
                tween_alpha.ResetToBeginning();               
                tween_alpha.PlayForward();
            }
            else tween_alpha.PlayReverse();
        }
    }

    public void GameStart()
    {
        // PVE activates characters at once with no start banner. GUILD shows the banner before
        // activating guild-war characters, unpauses monsters and fades out over 0.5 s. Any other
        // type shows the banner only when not on the world map.
        if (Main.stageType == E_StageEventType.PVE)
        {
            CharacterManager.instance.ActiveCharacter_PVE();
        }
        else if (Main.stageType == E_StageEventType.GUILD)
        {
            ui_start.Activate(CharacterManager.instance.ActiveCharacter_GuildWar);

            CommonMethod.MonsterPause(false);
            if (null != instance) instance.PlayAlpha(false, 0.5f);

            // The same 0.5 s reverse fade is also raised as a UI event for the in-game UI. The
            // parameter is filled after the register is created.
            UI_InGame.EventParamUIIngamePlayAlpha param = EventManager.instance.CreateEventRegister<UI_InGame.EventParamUIIngamePlayAlpha>((short)EventManager.eEventCategory.UI, (short)EventManager.eUIFuncID.InGamePlayAlpha, EventManager.eEventDisseminate.None).event_param as UI_InGame.EventParamUIIngamePlayAlpha;
            param.SetInfo(false, 0.5f);
        }
        else if(GlobalUtil.GetCheckWorldmap() == false)
        {
            ui_start.Activate(CharacterManager.instance.ActiveCharacter);
        }
    }

    public void GameMessage(E_UIResultMessage messageType)
    {
    }

    public void AddGoldBonus(int gold)
    {
        
    }

    public void AddEXPBonus(int exp)
    {
        
    }

    public void PauseStartTime()
    {
        pauseDate = DateTime.Now;
    }

    public void PauseEndTime()
    {
        // Example: a pause starting at 12:00:00 and ending at 12:00:05 adds 5 seconds to
        // pauseTime.
        pauseTime += (DateTime.Now - pauseDate);
    }

    public void EnablePlayUI(bool isShow)
    {
        // The scene is scanned again because objects that were inactive earlier may be active now.
        // Objects this method hid earlier are not returned by the scan, but they stay in the list
        // and are still toggled.
        GameObject[] objs = GameObject.FindGameObjectsWithTag("CutsceneHideObject");

        for (int i = 0; i < objs.Length; i++){
            // The lookup keeps an object from being added twice.
            if (lst_hideObject.Find(x => x == objs[i]) == null) lst_hideObject.Add(objs[i]);
        }

        for (int i = 0; i < lst_hideObject.Count; i++){
            lst_hideObject[i].SetActive(isShow);
        }
    }

    public void ReleasePlayUI(GameObject obj_)
    {
        // A removed object is no longer toggled, unless a later scan finds it active and tagged
        // and adds it again.
        lst_hideObject.Remove(obj_);
    }

    public void CompleteEquipItem()
    {
    }

    public void SetStageName(string stage_name_)
    {
        if (label_stage_name)
            label_stage_name.text = stage_name_;
    }

    public void SetStageTime(int time_)
    {
        if (label_stage_time)
        {
            // Example: 125 seconds gives min 2 and sec 5, shown as "02:05". Minutes are not
            // capped, so 6000 seconds shows "100:00".
            int min = (int)time_ / 60;
            int sec = (int)time_ % 60;
            label_stage_time.text = (min < 10 ? "0" + min.ToString() : min.ToString()) + ":" + (sec < 10 ? "0" + sec.ToString() : sec.ToString());
        }
    }

    public void SetUiDamege(E_PoolObjectType objectType, GameObject obj)
    {
        if (!dic_damageobject.ContainsKey(objectType))
        {
            dic_damageobject.Add(objectType, new Queue<GameObject>());
        }
        dic_damageobject[objectType].Enqueue(obj);
    }

    public GameObject FetchUiDamege(E_PoolObjectType objectType, Vector3 pos, Quaternion rot)
    {
        if (!dic_damageobject.ContainsKey(objectType))
        {
            // The caller gets null both when the type has never been pooled and when its queue is
            // empty.
            return null;
        }
        Queue<GameObject> objectPool = dic_damageobject[objectType];
        if (objectPool.Count <= 0)
        {
            return null;
        }

        GameObject obj = objectPool.Dequeue();

        // World-space position and rotation are set before the object is activated.
        obj.transform.position = pos;
        obj.transform.rotation = rot;
        obj.SetActive(true);

        return obj;
    }

    public void ReleseUiDamege(E_PoolObjectType objectType, GameObject obj)
    {
        // Hides the object only; it stays out of the pool until SetUiDamege enqueues it again.
        if (obj == null) return;
        obj.SetActive(false);
    }
}
