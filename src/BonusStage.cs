/*
 * Shows one of three child objects, Forbidden, Locked or Normal, as a bonus stage icon. Awake
 * finds the children by name, so it must run before any SetState call. Each SetState overload
 * activates one child for its three handled states and hides the other two.
 */
using UnityEngine;

public class BonusStage : MonoBehaviour
{
    public enum BonusIconState
    {
        BIS_NORMAL,
        BIS_LOCKED,
        BIS_FORBIDDEN

    }

    /// <summary>
    /// Holds an icon state; nothing in this class reads it.
    /// </summary>
    public struct stBonusStageInfo
    {
        public BonusIconState State;
    }

    private GameObject Forbidden;
    private GameObject Locked;
    private GameObject Normal;
    // Use this for initialization.
    void Awake()
    {
        // transform.Find searches direct children by name. A missing child makes Find return null,
        // and the .gameObject access throws here.
        Forbidden = transform.Find("Forbidden").gameObject;
        Locked = transform.Find("Locked").gameObject;
        Normal = transform.Find("Normal").gameObject;
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetState(BonusIconState State)
    {
        // Any value outside the three cases leaves the current visibility unchanged.
        switch (State)
        {
            case BonusIconState.BIS_NORMAL:
                Forbidden.SetActive(false);
                Locked.SetActive(false);
                Normal.SetActive(true);
                break;
            case BonusIconState.BIS_LOCKED:
                Forbidden.SetActive(false);
                Locked.SetActive(true);
                Normal.SetActive(false);
                break;
            case BonusIconState.BIS_FORBIDDEN:
                Forbidden.SetActive(true);
                Locked.SetActive(false);
                Normal.SetActive(false);
                break;
        }
    }
    /// <summary>
    /// Maps theme stage icon states onto the same children: BONUS_NORMAL to Normal, LOCK to Locked,
    /// BONUS_FORBIDDEN to Forbidden. Any other state changes nothing.
    /// </summary>
    public void SetState(ThemeStageInfo.E_StageIconState State)
    {
        switch (State)
        {
            case ThemeStageInfo.E_StageIconState.BONUS_NORMAL:
                Forbidden.SetActive(false);
                Locked.SetActive(false);
                Normal.SetActive(true);
                break;
            case ThemeStageInfo.E_StageIconState.LOCK:
                Forbidden.SetActive(false);
                Locked.SetActive(true);
                Normal.SetActive(false);
                break;
            case ThemeStageInfo.E_StageIconState.BONUS_FORBIDDEN:
                Forbidden.SetActive(true);
                Locked.SetActive(false);
                Normal.SetActive(false);
                break;
        }
    }
}
