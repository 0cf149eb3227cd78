/*
 * Holds one stage's table data together with its lock, clear and selection state, plus the icon
 * state derived from those flags. Initialize fills the table fields and resets the stage to
 * locked. AddNewStage, UpdateStageInfo and UpdateThemeInfo then change the flags and recompute
 * iconState. Because this is a struct it is copied on assignment, so each call changes only the
 * copy it is made on.
 */
using RENNOTIA;

public struct ThemeStageInfo
{
    public enum E_StageIconState
    {
        LOCK = 0,
        SELECTED = 1,
        CLEAR = 2,
        FORBIDDEN = 3,
        BONUS_NORMAL = 4,
        BONUS_FORBIDDEN = 5,
    }

    public int stageID;
    public int themeIndex;
    public int stageIndex;
    public int stageIconID;
    public int cost;
    public string themeName;
    public string themeStory;
    public string stageName;
    public E_StageEventType stageType;
    public int stageDifficult;
    public E_StageIconState iconState;
    public int clearGrade;
    public int clearTime;
    public int score;
    public bool isClear;
    public bool isSelectable;
    public bool isLock;

    public void Initialize(int _stageIndex)
    {
        // Looks the row up by the given stage index and copies its table fields. Progress fields
        // such as clearGrade, clearTime and score are not touched here.
        StageEventInfo info = TableManager.instance.stageEventBaseData.GetStageEventIndex(_stageIndex);

        stageID = info.stageID;
        themeIndex = info.themeIndex;
        stageIndex = info.stageIndex;
        stageIconID = info.stageIconID;
        cost = info.cost;
        stageType = info.stageType;
        stageDifficult = info.stage_difficult;
        themeName = info.themeTitle;
        themeStory = info.themeStory;
        stageName = info.stageName;

        iconState = E_StageIconState.LOCK;
        isClear = false;
        isSelectable = false;
        isLock = true;
    }

    public void AddNewStage()
    {
        isClear = false;
        isSelectable = true;
        isLock = false;

        // The flags were just set to not cleared and selectable, so a bonus stage always ends up
        // BONUS_NORMAL here and any other stage ends up SELECTED.
        if (stageType == E_StageEventType.BONUS)
        {
            iconState = isSelectable ? E_StageIconState.BONUS_NORMAL : E_StageIconState.BONUS_FORBIDDEN;
        }
        else
        {
            iconState = isClear ? E_StageIconState.CLEAR : (isSelectable ? E_StageIconState.SELECTED : E_StageIconState.LOCK);
        }
    }

    public void UpdateStageInfo(StageInfo stageInfo, int playStageId)
    {
        // A null record only sets the lock flag. The other fields and iconState keep whatever they
        // held before.
        if (stageInfo == null)
        {
            isLock = true;
            return;
        }

        // The grade only ever rises: a stored 3 with an incoming 2 stays 3. Time and score are
        // overwritten with the incoming values.
        if (clearGrade < stageInfo.ClearGrade)
            clearGrade = stageInfo.ClearGrade;

        clearTime = stageInfo.ClearTime;
        score = stageInfo.Score;
        isClear = stageInfo.IsClear;
        // Only the stage whose ID equals playStageId becomes selectable.
        isSelectable = stageID == playStageId;
        isLock = false;

        if (stageType == E_StageEventType.BONUS)
        {
            iconState = isSelectable ? E_StageIconState.BONUS_NORMAL : E_StageIconState.BONUS_FORBIDDEN;
        }
        else
        {
            // CLEAR takes precedence over selection: a stage that is cleared and selectable still
            // shows CLEAR.
            iconState = isClear ? E_StageIconState.CLEAR : (isSelectable ? E_StageIconState.SELECTED : E_StageIconState.LOCK);
        }
    }

    public void UpdateThemeInfo(bool _isClear, bool _isLock, bool _isSelected)
    {
        isClear = _isClear;
        isLock = _isLock;
        isSelectable = _isSelected;

        // Bonus stages keep their previous iconState here; only the flags change.
        if (stageType != E_StageEventType.BONUS)
        {
            iconState = isClear ? E_StageIconState.CLEAR : (isSelectable ? E_StageIconState.SELECTED : E_StageIconState.LOCK);
        }
    }
}
