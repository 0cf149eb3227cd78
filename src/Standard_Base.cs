/*
 * Keeps the client's persistent options in a single GameOption instance that survives scene loads.
 * GameObjectLocalize hides objects whose names do not match the configured nation and logo type.
 * Awake sets hard defaults, and Start replaces them with PlayerPrefs values, or with fixed values
 * on an Android emulator. Start then applies the graphics level and starts ApplyOption, which
 * fixes the screen resolution a few frames later and loads the Login scene. Each setter updates
 * its field and writes a PlayerPrefs key named after E_OptionKeyName; several also push the change
 * to the local world-map player controller when one exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;
using Newtonsoft.Json;

/// <summary>
/// Reads GameOption.instance in Awake, so that singleton must already exist when this object
/// awakens.
/// </summary>
public class GameObjectLocalize : MonoBehaviour
{
    void Awake()
    {
        string nationCode = GameOption.instance.GetConfigedNationCode().ToLower();
        string ciType = GameSetting.GetInstance().logoType.ToString().ToLower();
        // For example, nation code "kr" with logo type "A" gives "kr_a". An object named
        // "logo_kr_a" then stays active, and one named "logo_tw_a" is hidden.
        string name = nationCode + "_" + ciType;
        if (gameObject.name.Contains(name))
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}

public class GameOption : MonoBehaviour {
    /// <summary>
    /// Set by the first instance to run Awake; later instances return early and leave it unchanged.
    /// </summary>
    public static GameOption instance = null;

    public Vector2 resolution_low       = new Vector2(640, 360);
    public Vector2 resolution_middle    = new Vector2(800, 450);
    public Vector2 resolution_high      = new Vector2(1280, 720);
    /// <summary>
    /// Captured once from the screen size in ApplyOption when either component is zero. Its aspect
    /// ratio sizes the applied resolution.
    /// </summary>
    public Vector2 origin_resolution;

    /// <summary>
    /// Index 0 to 2 into the low, middle and high presets.
    /// </summary>
    public int resolution_num           = 1;
    public Vector2 resolution           = new Vector2(800, 450);
    /// <summary>
    /// Holds the last size passed to Screen.SetResolution, or the original screen size when no
    /// change was needed.
    /// </summary>
    public Vector2 resolution_Convert   = Vector2.zero;

    public int maxPlayer_step; // 0 : Low, 1 : High, 2 : Full
    /// <summary>
    /// Derived from maxPlayer_step by SetMaxEyesight; for example, step 2 gives 1000.
    /// </summary>
    public int maxEyesight;
    public bool vibration       = true;
    public bool invitation      = true;
    /// <summary>
    /// Volumes are stored unscaled. GetBGMVolume and GetSFXVolume multiply by 0.01, so 50 becomes
    /// 0.5.
    /// </summary>
    public float bgmVolume;
    public float sfxVolume;
    public bool autoTalisman;
    public int autoPotionUse    = 50;
    public int autobattle_range = 5;
    public int screenPercentage = 100;

    /// <summary>
    /// SetCameraFOV keeps this between minFOV and maxFOV; the value loaded in Start is not clamped.
    /// </summary>
    public float cameraFOV      = 35f;

    [HideInInspector]
    public float minFOV         = 18f; // 카메라 줌 최대 확대
    [HideInInspector]
    public float maxFOV         = 60f; // 카메라 줌 최대 축소
    [HideInInspector]
    public float baseFOV        = 35f; // 원래 FOV

    public int autoBattleType = 1; // 1 : 캐릭터 주위, 2 : 캐릭터 시선 방향
    public int BattleType = 1; // 1 : 기본공격, 2 : 무조건 스킬사용
    public int Grpahics_option = 0; // 0 : 낮음, 1 : 보통, 2 : 높음
    public int Shadow_option = 0; // 0 : 낮음, 1 : 보통, 2 : 높음
    /// <summary>
    /// Start replaces any stored value above 3 with EffectDrawType.ALL.
    /// </summary>
    public int effectDrawType = 3; // 0: 모두안보이기, 1 : 시전자만 보이기, 2 : 모두보이기
    public int visibleWing = 2; // 0 : 없음, 1 : 타인만, 2 : 모두 (현재는 타인만 보임)

    public bool isHDR = true;
    public bool isBattleCatch = true;
    public bool isAutoQuestScroll = true;
    /// <summary>
    /// Not serialized by Unity, so it starts as true and is then read from PlayerPrefs in Start.
    /// </summary>
    [NonSerialized]
    public bool isAutoQuestProcess = true;
    public bool isShowFPS = true;
    [NonSerialized]
    public bool isShowUltimateSkill = true; // 궁극기 스킬 버튼 표시

    public float camera_angle_x { get; set; }
    public float camera_angle_y { get; set; }
    public bool isActionCamera { get; set; }

    /// <summary>
    /// Stored language as an int, loaded in Start and changed by ChangeLanguage. GetLanguage,
    /// GetNationCode and GetNationCashCode read it.
    /// </summary>
    private int appliedLanguage;
    private bool IsIPhoneX = false;
    /// <summary>
    /// 퀘스트 몬스터 찾기
    /// </summary>
    public bool questMonsterFind = false;
    public bool isAutoParty = false;
    public bool isAutoBuffItem = false;
    public int findTargetType = 0;

    /// <summary>
    /// Only the first instance initialises. It keeps the screen awake, caps the frame rate at 30
    /// and uses DontDestroyOnLoad, so it outlives the Login load in ApplyOption.
    /// </summary>
    void Awake() {
        if (instance != null) {
            return;
        }
        
        instance = this;

        Screen.sleepTimeout = -1;
        Application.targetFrameRate = 30;

        camera_angle_x = 43f;
        camera_angle_y = 5f;
        isActionCamera = true;

        DontDestroyOnLoad( this );
        
        maxPlayer_step = 1;
        maxEyesight = 20;
        // Fallback volumes used when Start finds no stored BGM or EFFECTSOUND key.
        bgmVolume = 10;
        sfxVolume = 50;
    }
    
    void OnDestroy() {
    }
    
    /// <summary>
    /// Hardware defaults are set first so the PlayerPrefs reads below can override them. On an
    /// emulator, only the fixed values are used for resolution and quality.
    /// </summary>
    void Start() {
        if (IsEmulator()) {
            SetEmulator();
        }
        else {
            SetFirstresolution();
            SetFirstCore();
        }

        bgmVolume = GetPlayerPrefToFloat(E_OptionKeyName.BGM.ToString(), bgmVolume);
        sfxVolume = GetPlayerPrefToFloat(E_OptionKeyName.EFFECTSOUND.ToString(), sfxVolume);

        autoTalisman = GetPlayerPrefToBool(E_OptionKeyName.AUTO_TALISMAN.ToString(), autoTalisman);
        autoPotionUse = GetPlayerPrefToInt(E_OptionKeyName.HP_USE.ToString(), autoPotionUse);
        autobattle_range = GetPlayerPrefToInt(E_OptionKeyName.AUTOBATTLE_RANGE.ToString(), autobattle_range);
        cameraFOV = GetPlayerPrefToFloat(E_OptionKeyName.CAMERADIS.ToString(), cameraFOV);
        autoBattleType = GetPlayerPrefToInt(E_OptionKeyName.AUTOBATTLE_TYPE.ToString(), autoBattleType);
        effectDrawType = GetPlayerPrefToInt(E_OptionKeyName.EFFECT_OPTION.ToString(), effectDrawType);
        if (effectDrawType > 3)
        {
            SetEffectDrawType(EffectDrawType.ALL);
        }
        BattleType = GetPlayerPrefToInt(E_OptionKeyName.BATTLE_TYPE.ToString(), BattleType);
        invitation = GetPlayerPrefToBool(E_OptionKeyName.INVITATION.ToString(), invitation);
        vibration = GetPlayerPrefToBool(E_OptionKeyName.VIBRATION.ToString(), vibration);
        visibleWing = GetPlayerPrefToInt(E_OptionKeyName.VISIBLE_WING.ToString(), visibleWing);
        isBattleCatch = GetPlayerPrefToBool(E_OptionKeyName.BATTLE_CATCH.ToString(), isBattleCatch);
        isAutoQuestScroll = GetPlayerPrefToBool(E_OptionKeyName.AUTO_QUEST_SCROLL.ToString(), isAutoQuestScroll);
        isAutoQuestProcess = GetPlayerPrefToBool(E_OptionKeyName.AUTO_QUEST_PROCESS.ToString(), isAutoQuestProcess);
        isAutoBuffItem = GetPlayerPrefToBool(E_OptionKeyName.AUTO_BUFF_ITEM.ToString(), isAutoBuffItem);
        isAutoParty = GetPlayerPrefToBool(E_OptionKeyName.AUTO_PARTY.ToString(), isAutoParty);

        findTargetType = GetPlayerPrefToInt(E_OptionKeyName.FIND_TARGET_TYPE.ToString(), findTargetType);
        isShowUltimateSkill = GetPlayerPrefToBool(E_OptionKeyName.SHOW_ULTIMATE_SKILL.ToString(), isShowUltimateSkill);
        
        // Falls back to the GameSetting language when no language key is stored.
        appliedLanguage = GetPlayerPrefToInt(E_OptionKeyName.LANGUAGE.ToString(), (int)GameSetting.GetInstance().language);

        // Applies the loaded level without saving it. Passing savest false also leaves
        // Grpahics_option as it is.
        ChangeGrpahics( Grpahics_option, false );
        
        StartCoroutine(ApplyOption());
        
        // RegionCode is reset to 0 on every start.
        PlayerPrefs.SetInt( "RegionCode", 0 );
    }
    
    void Update() {
    }

    /// <summary>
    /// Waits three frames before reading the screen size, then resizes if needed and loads the
    /// Login scene.
    /// </summary>
    IEnumerator ApplyOption() {
        yield return null;
        yield return null;
        yield return null;
        
        if ( origin_resolution.x == 0.0f || origin_resolution.y == 0.0f )
        {
            origin_resolution = new Vector2( Screen.width, Screen.height );

            resolution_Convert = origin_resolution;
        }
        

        // Only the requested height is kept, and the width follows the original aspect ratio. For
        // example, an original 2000x1000 screen with a requested 800x450 gives ratio 2.0 and a new
        // size of 900x450.
        if ( Screen.height != resolution.y || Screen.width != resolution.x ) {

            float ratio = origin_resolution.x / origin_resolution.y;

            resolution_Convert.x = ( int )( resolution.y * ratio );
            resolution_Convert.y = ( int )( resolution.y );

            Screen.SetResolution( ( int )( resolution.y * ratio ), ( int )( resolution.y ), true );
        }

        LogMgr.Log(LogEnum.Default,
            "set origin resolution x : {0}, y : {1}", origin_resolution.x, origin_resolution.y );

        SceneManager.LoadScene("Login");

        screenPercentage = 100;
    }
    
    /// <summary>
    /// Unknown indices fall back to the low preset. This only stores the preset size and index;
    /// nothing here resizes the screen, and SetFirstresolution reads the stored values at the next
    /// Start.
    /// </summary>
    public void SetResolution( int _resolution_num ) {
        Vector2 resolution = this.resolution_low;
        switch (_resolution_num) {
            case 0 : resolution = this.resolution_low; break;
            case 1 : resolution = this.resolution_middle; break;
            case 2 : resolution = this.resolution_high; break;
        }

        resolution_num = _resolution_num;
        SetPlayerPrefToVector2(resolution, E_OptionKeyName.RESOLUTION.ToString());
        instance.SaveIntKey(E_OptionKeyName.RESOLUTION_NUM, resolution_num);
    }

    /// <summary>
    /// A negative argument leaves that volume unchanged; for example, SetVolume(-1, 80) keeps BGM
    /// and sets SFX to 80. Both volumes are saved either way, and SoundManager is updated when it
    /// exists.
    /// </summary>
    public void SetVolume( int _bgmvolume, int _sfxvolume )
    {
        if ( _bgmvolume > -1 ) {
            bgmVolume = _bgmvolume;
        }
            
        
        if ( _sfxvolume > -1 ) {
            sfxVolume = _sfxvolume;
        }
        
        if ( SoundManager.instance != null )
            SoundManager.instance.UpdateVolume( GetBGMVolume(), GetSFXVolume() );
        
        SaveFloatKey( E_OptionKeyName.BGM, bgmVolume );
        SaveFloatKey( E_OptionKeyName.EFFECTSOUND, sfxVolume );
    }

    public float GetBGMVolume()
    {
        return bgmVolume * 0.01f;
    }
    
    public float GetSFXVolume()
    {
        return sfxVolume * 0.01f;
    }

    public float GetCameraFOV()
    {
        return cameraFOV;
    }
    
    // 숫자 0 : 모바일 640 360, 1 : 포터블 800 450, 2 : 데스크 1280 720
    public void SetFirstresolution() {
        // Defaults to the high preset at index 2, then takes stored values. GetPlayerPrefToVector2
        // keeps the default only when both stored components are 0.
        resolution      = resolution_high;
        resolution_num  = 2;
        resolution      = GetPlayerPrefToVector2(E_OptionKeyName.RESOLUTION.ToString(), resolution);
        resolution_num  = GetPlayerPrefToInt(E_OptionKeyName.RESOLUTION_NUM.ToString(), resolution_num);
    }
    
    /// <summary>
    /// Defaults to player step 2, graphics 2 and shadow 1, then stored values override them.
    /// Eyesight is recomputed from the loaded player step before the graphics keys are read.
    /// </summary>
    public void SetFirstCore()
    {
        maxPlayer_step  = 2;
        Grpahics_option = 2;
        Shadow_option   = 1;
        
        maxPlayer_step  = GetPlayerPrefToInt(E_OptionKeyName.PLAYERCOUNT.ToString(), maxPlayer_step);
        SetMaxEyesight();
        Grpahics_option = GetPlayerPrefToInt(E_OptionKeyName.OPTION_GRPAHICS.ToString(), Grpahics_option);
        Shadow_option   = GetPlayerPrefToInt(E_OptionKeyName.SHADOW_OPTION.ToString(), Shadow_option);
        isHDR           = GetPlayerPrefToBool(E_OptionKeyName.HDR.ToString(), isHDR);
    }
    
    /// <summary>
    /// Fixed emulator values; no stored keys are read for these, and maxEyesight keeps its Awake
    /// value of 20.
    /// </summary>
    private void SetEmulator()
    {
        resolution  = resolution_high;
        resolution_num  = 2;
        maxPlayer_step = 2;
        Grpahics_option = 2;
        Shadow_option = 1;
    }

    /// <summary>
    /// Only Android can report an emulator, detected by a build fingerprint that contains
    /// "generic".
    /// </summary>
    public bool IsEmulator()
    {
        if (Application.platform != RuntimePlatform.Android)
            return false;
        AndroidJavaClass   clsBuild     = new AndroidJavaClass("android.os.Build");
        string             strBuildId   = clsBuild.GetStatic<string>("FINGERPRINT");

        return strBuildId.Contains("generic");
    }

    /// <summary>
    /// Steps that are not listed get the same 20 as High.
    /// </summary>
    public void SetMaxEyesight() {
        switch ( maxPlayer_step ) {
            case 0: // Low
                maxEyesight = 10;
                break;
            case 1: // High
                maxEyesight = 20;
                break;
            case 2: // Full
                maxEyesight = 1000;
                break;
            default:
                maxEyesight = 20;
                break;
        }
    }

    // 게임 초대 OFF/ON
    public void SetInvitation(bool st) {
        invitation = st;

        SaveBoolKey( E_OptionKeyName.INVITATION, invitation );
    }

    // 진동 OFF/ON
    public void Setvibration(bool st) {
        vibration = st;

        SaveBoolKey( E_OptionKeyName.VIBRATION, vibration );
    }
    
    /// <summary>
    /// Reapplies the current graphics level, because the quality index depends on Shadow_option.
    /// </summary>
    public void SetShadow(int num)
    {
        SaveIntKey( E_OptionKeyName.SHADOW_OPTION, num );

        Shadow_option   = num;

        ChangeGrpahics( Grpahics_option );
    }

    // 자동 HP 사용
    public void SetUse_HP(int num) {
        SaveIntKey( E_OptionKeyName.HP_USE, num );
        
        autoPotionUse   = num;
    }

    // 오토 배틀 사거리 설정
    public void SetAutoBattleRange(int num) {
        SaveIntKey( E_OptionKeyName.AUTOBATTLE_RANGE, num );
        
        autobattle_range    = num;
        
        // When a world map is loaded, pushes the new range to the local player's detect-area
        // trigger radius. Without a controller or detect area, only the saved value changes.
        if (WorldMap_FieldManager.instance != null)
        {
            WorldMap_PC_Controller controller = WorldMap_FieldManager.instance.GetLocalPlayerController();
            if (controller == null)
                return;
            
            WorldMap_UnitDetectArea detectArea = controller.GetComponentInChildren <WorldMap_UnitDetectArea> ();

            if (detectArea == null)
                return;
            
            detectArea.SetTriggerRadius(autobattle_range);
        }
    }
    
    /// <summary>
    /// Saves first, then switches the local player's auto-hunting mode if a world map and
    /// controller exist.
    /// </summary>
    public void SetAutoBattleType(int _battleType) {
        SaveIntKey( E_OptionKeyName.AUTOBATTLE_TYPE, _battleType );
        
        autoBattleType = _battleType;

        if (WorldMap_FieldManager.instance == null)
            return;
        
        WorldMap_PC_Controller controller = WorldMap_FieldManager.instance.GetLocalPlayerController();

        if (controller == null)
            return;
        
        controller.SetAutoHuntingMode(autoBattleType);
    }

    
    /// <summary>
    /// Follows the same pattern as SetAutoBattleType, but sets the field before saving.
    /// </summary>
    public void SetQuestMonsterFind(bool _mode)
    {
        questMonsterFind = _mode;
        
        SaveBoolKey(E_OptionKeyName.QUEST_MONSTER_FIND, questMonsterFind);
        
        if (WorldMap_FieldManager.instance == null)
            return;
        
        WorldMap_PC_Controller controller = WorldMap_FieldManager.instance.GetLocalPlayerController();

        if (controller == null)
            return;
        
        controller.SetQuestMonsterFind(questMonsterFind);
    }

    //  스킬 or 일반 공격 타입
    public void SetBattleType(int _battleType) {
        SaveIntKey( E_OptionKeyName.BATTLE_TYPE, _battleType );
        
        BattleType = _battleType;

        if (WorldMap_FieldManager.instance == null)
            return;
    }

    public void SetEffectDrawType(EffectDrawType effectDrawType)
    {
        this.effectDrawType = (int)effectDrawType;
        SaveIntKey( E_OptionKeyName.EFFECT_OPTION, this.effectDrawType );
    }

    /// <summary>
    /// Reads PlayerPrefs on each call and uses the field only when no key is stored.
    /// </summary>
    public int GetEffectDrawType()
    {
        return GetPlayerPrefToInt(E_OptionKeyName.EFFECT_OPTION, this.effectDrawType);
    }

    /// <summary>
    /// Clamps before saving; for example, 70 is stored as 60 and 10 as 18.
    /// </summary>
    public void SetCameraFOV(float _fov)
    {
        if (_fov < minFOV) {
            _fov = minFOV;
        }

        if (_fov > maxFOV)
        {
            _fov = maxFOV;
        }
        
        SaveFloatKey( E_OptionKeyName.CAMERADIS, _fov );
        
        cameraFOV = _fov;
    }
    
    /// <summary>
    /// Saves the step and recomputes maxEyesight; for example, 0 gives 10.
    /// </summary>
    public void SetMaxPlayer(int num) {
        SaveIntKey( E_OptionKeyName.PLAYERCOUNT, num );
        
        maxPlayer_step  = num;
        SetMaxEyesight();
    }

    /// <summary>
    /// Prefers CameraManager; without it, falls back to a Camera_Test on the main camera if one is
    /// present.
    /// </summary>
    public void SetHDR( bool st )
    {
        isHDR = st;

        SaveBoolKey( E_OptionKeyName.HDR, isHDR );
        
        if ( CameraManager.instance != null )
        {
            CameraManager.instance.SetHDR( st );
        }
        else if ( Camera.main != null )
        {
            Camera_Test ct = Camera.main.gameObject.GetComponent<Camera_Test>();

            if ( ct != null )
                ct.SetHDR(st);
        }
    }

    public void SaveIntKey(E_OptionKeyName _key, int _value) {
        PlayerPrefs.SetInt(_key.ToString(), _value);
    }
    
    public void SaveFloatKey(E_OptionKeyName _key, float _value) {
        PlayerPrefs.SetFloat(_key.ToString(), _value);
    }

    /// <summary>
    /// Bools are stored as 0 or 1, and GetPlayerPrefToBool reads any nonzero int as true.
    /// </summary>
    public void SaveBoolKey(E_OptionKeyName _key, bool _value) {
        PlayerPrefs.SetInt(_key.ToString(), (_value == false ? 0 : 1));
    }

    /// <summary>
    /// Shader LOD uses the level before the shadow shift: 300 above 0, otherwise 200. The quality
    /// index is the level when Shadow_option is 1 and the level plus 3 otherwise; for example,
    /// level 2 with shadow 0 gives 5. Indices of 6 or more are not applied.
    /// </summary>
    public void ChangeGrpahics( int num, bool savest = false ) {
        if ( savest ) {
            SaveIntKey( E_OptionKeyName.OPTION_GRPAHICS, num );
            
            Grpahics_option = num;
        }

        if ( num > 0 ) {
            Shader.globalMaximumLOD = 300;
        }
        else {
            Shader.globalMaximumLOD = 200;
        }

        if ( Shadow_option != 1 ) {
            num += 3;
        }

        if ( num < 6 ) {
            // Started by name, so the ChangeQualityLevel method must keep that exact name.
            StartCoroutine( "ChangeQualityLevel", num );
        }
    }
    
    public void SetAutoTalisman( bool value ) {
        autoTalisman = value;

        SaveBoolKey( E_OptionKeyName.AUTO_TALISMAN, value );
    }
    
    /// <summary>
    /// Unlike SetAutoTalisman, this also passes the value to the local world-map player.
    /// </summary>
    public void AutoTalismanSetting( bool value ) {
        autoTalisman = value;

        SaveBoolKey( E_OptionKeyName.AUTO_TALISMAN, value );
        
        if (WorldMap_FieldManager.instance == null)
            return;
        
        WorldMap_PC_Controller localPlayerController = WorldMap_FieldManager.instance.GetLocalPlayerController();

        if ( localPlayerController != null )
        {
            localPlayerController.AutoUseTalismanSetting( value );
        }
    }
    
    public void SetVisibleWing( int _visibleType ) {
        visibleWing = _visibleType;
        SaveIntKey( E_OptionKeyName.VISIBLE_WING, _visibleType );

        CommonMethod.UpdatePlayersWing();
    }
    
    public void SetBattleCatch(bool _value)
    {
        isBattleCatch = _value;
        SaveBoolKey(E_OptionKeyName.BATTLE_CATCH, _value);
    }

    public void SetAutoQuestScroll(bool _value)
    {
        isAutoQuestScroll = _value;
        SaveBoolKey(E_OptionKeyName.AUTO_QUEST_SCROLL, _value);
    }

    public void SetAutoQuestProcess(bool _value)
    {
        isAutoQuestProcess = _value;
        SaveBoolKey(E_OptionKeyName.AUTO_QUEST_PROCESS, _value);
    }

    public void SetAutoBuffItem(bool value)
    {
        isAutoBuffItem = value;
        SaveBoolKey(E_OptionKeyName.AUTO_BUFF_ITEM, value);
    }
    
    /// <summary>
    /// 우선사냥 몬스터 타입 정하기
    /// </summary>
    /// <param name="findTargetType"> 0 : 위험 몬스터(약함 -> 강함), 1 : 강한 몬스터(강함 -> 약함) </param>
    public void SetFindTargetType(int findTargetType)
    {
        this.findTargetType = findTargetType;
        SaveIntKey(E_OptionKeyName.FIND_TARGET_TYPE, findTargetType);
    }

    public void SetAutoParty(bool value)
    {
        isAutoParty = value;
        SaveBoolKey(E_OptionKeyName.AUTO_PARTY, value);
    }

    /// <summary>
    /// Only the key is saved; no field keeps this value.
    /// </summary>
    public void SetPush(bool _value)
    {
        SaveBoolKey(E_OptionKeyName.PUSH, _value);
    }
    
    /// <summary>
    /// Updates the local player's direct special-skill flag before storing the option.
    /// </summary>
    public void SetShowUltimateSkill(bool value)
    {
        if (null != WorldMap_FieldManager.instance)
        {
            WorldMap_PC_Controller controller = WorldMap_FieldManager.instance.GetLocalPlayerController();

            if (null != controller)
            {
                controller.isUseDirect_SpecialSkill = value;
            }
        }
        
        isShowUltimateSkill = value;
        SaveBoolKey(E_OptionKeyName.SHOW_ULTIMATE_SKILL, value);
    }
    
    #region PlayerPref 헬퍼 메서드
    /// <summary>
    /// Reads key_X and key_Y, and a missing key leaves that component at 0. The default is returned
    /// only when both are 0, so a stored X of 800 with no Y yields (800, 0).
    /// </summary>
    public static Vector2 GetPlayerPrefToVector2(string _key, Vector2 _default)
    {
        Vector2 result              = new Vector2();
        String X_Key                = string.Format("{0}{1}", _key, "_X");
        String Y_Key                = string.Format("{0}{1}", _key, "_Y");

        if (PlayerPrefs.HasKey(X_Key))
        {
            result.x = PlayerPrefs.GetFloat(X_Key);
        }

        if (PlayerPrefs.HasKey(Y_Key))
        {
            result.y = PlayerPrefs.GetFloat(Y_Key);
        }

        if (result == Vector2.zero)
        {
            return _default;
        }
        
        return result;
    }
    
    public static int GetPlayerPrefToInt(E_OptionKeyName _key, int _default)
    {
        return GetPlayerPrefToInt(_key.ToString(), _default);
    }
    public static int GetPlayerPrefToInt(string _key, int _default)
    {
        if (PlayerPrefs.HasKey( _key))
        {
            return PlayerPrefs.GetInt(_key);
        }

        return _default;
    }
    
    public static float GetPlayerPrefToFloat(E_OptionKeyName _key, float _default)
    {
        return GetPlayerPrefToFloat(_key.ToString(), _default);
    }
    public static float GetPlayerPrefToFloat(string _key, float _default)
    {
        if (PlayerPrefs.HasKey(_key))
        {
            return PlayerPrefs.GetFloat(_key);
        }

        return _default;
    }

    public static void SetPlayerPrefToVector2(Vector2 _vector2, string _key)
    {
        /*
         *  [ _vector2의 x,y 값을 플레이어 프리팹에 저장 ]
         *
         *  vector2로 프리팹을 따로 설정할 순 없기 때문에 _key에 "key_X", "key_Y" 형태로 되어 있어야 한다.
         */
        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        sb.Append(_key);
        sb.Append("_X");
        String X_Key = sb.ToString();

        // Clears the builder so the Y key does not carry the X suffix.
        sb.Remove(0, sb.Length);

        sb.Append(_key);
        sb.Append("_Y");
        String Y_Key = sb.ToString();

        PlayerPrefs.SetFloat(X_Key, _vector2.x);
        PlayerPrefs.SetFloat(Y_Key, _vector2.y);
    }
    
    public static bool GetPlayerPrefToBool(E_OptionKeyName _key, bool _default)
    {
        return GetPlayerPrefToBool(_key.ToString(), _default);
    }
    public static bool GetPlayerPrefToBool(string _key, bool _default)
    {
        if (PlayerPrefs.HasKey(_key.ToString()))
        {
            return (PlayerPrefs.GetInt(_key.ToString()) == 0 ? false : true);
        }

        return _default;
    }
    #endregion
    
    private void Battery()
    {
        AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jclass.GetStatic<AndroidJavaObject>("currentActivity");
    }

    /// <summary>
    /// Creates a BatteryState event through EventManager and sets its param to the received string
    /// after registration.
    /// </summary>
    public void BatteryState(String value)
    { //안드로이드 배터리 상태 수신
        EventManager.Event new_event = EventManager.instance.CreateEventRegister<EventManager.EventParam>( ( int )GameEventType.UnityInformation, ( int )GameEventAction_UnityInfomation.BatteryState,
            EventManager.eEventDisseminate.None );
        
        new_event.event_param.param = value;
    }
    
    /// <summary>
    /// Works like BatteryState but registers BatteryStateIOS with a float param.
    /// </summary>
    public void BatteryStateIso(float value)
    { //ios 배터리 상태 수신
        EventManager.Event new_event = EventManager.instance.CreateEventRegister<EventManager.EventParam>( ( int )GameEventType.UnityInformation, ( int )GameEventAction_UnityInfomation.BatteryStateIOS,
            EventManager.eEventDisseminate.None );
        
        new_event.event_param.param = value;
    }
    
    public void onRequestPermissionsResult( String value )
    {
        // 권환 요청 후 결과 수신
        EntryManager.instance.onRequestPermissionsResult(value);
    }

    // 외부 권한 체크 인포 시작
    public void PermissionCheckInfo()
    {
        // The cast throws unless entry_component is an EntryPermissionAOS.
        EntryPermissionAOS permission = (EntryPermissionAOS)EntryManager.instance.entry_component;
        
        permission.PermissionInfoView();
    }

    public void PaymentResult( String value )
    {
        LogMgr.Log(LogEnum.Default,
            "Payment Result : [" + value + "]");
    }

    /// <summary>
    /// Sets the flag when height divided by width is below 0.5. For example, 1125/2436 is about
    /// 0.46 and sets it, while 1080/1920 is 0.5625 and clears it.
    /// </summary>
    private void IPhoneXCheck()
    {
        float width = Screen.width;
        float height = Screen.height;
        
        float ratio = height / width;
        
        if (ratio < 0.5f)
        {
            IsIPhoneX = true;
        }
        else
        {
            IsIPhoneX = false;
        }
        
        LogMgr.Log(LogEnum.Default,
            "IPhoneX : " + IsIPhoneX);
    }

    public bool GetIsIPhoneX
    {
        get
        {
            return IsIPhoneX;
        }
    }

    /// <summary>
    /// Waits 0.1 seconds, sets the level and turns vSync off, since a nonzero vSyncCount makes
    /// Unity ignore the 30 fps targetFrameRate set in Awake.
    /// </summary>
    IEnumerator ChangeQualityLevel( int num ) {
        yield return new WaitForSeconds( 0.1f );
            
        QualitySettings.SetQualityLevel( num );

        if ( QualitySettings.vSyncCount != 0 ) {
            QualitySettings.vSyncCount = 0;
        }
    }
    
    /// <summary>
    /// Maps a 0 to 100 distance slider onto the minFOV to maxFOV range; for example, 50 gives 42 *
    /// 0.5 + 18 = 39. GetChangeCameraDis is the inverse and turns 39 back into 50.
    /// </summary>
    public float GetChangeCameraFOV( float _dis ) {
        float result = ( ( maxFOV - minFOV ) * ( _dis / 100 ) ) + minFOV;

        return result;
    }
    public float GetChangeCameraDis( float _fov ) {
        float result = ( ( ( _fov  - minFOV ) / ( maxFOV  - minFOV ) ) * 100 );

        return result;
    }

    /// <summary>
    /// 언어를 초기화해서 디바이스의 지역언어로 바꾼다.
    /// </summary>
    public void ResetLanguage()
    {
        // ChangeLanguage stores the key first, so deleting it afterwards makes the next Start fall
        // back to the GameSetting language.
        ChangeLanguage(GameSetting.GetInstance().language);
        
        string languageKeyName = E_OptionKeyName.LANGUAGE.ToString();
        if (PlayerPrefs.HasKey(languageKeyName))
        {
            PlayerPrefs.DeleteKey(languageKeyName);
        }
    }

    /// <summary>
    /// Stores the choice, then destroys the MMO UI, reloads localized tables, disconnects, flags
    /// logout and returns to Login before stopping chat and reloading managers.
    /// </summary>
    private void ChangeLanguage(e_Game_language language)
    {
        appliedLanguage = (int) language;
        
        PlayerPrefs.SetInt(E_OptionKeyName.LANGUAGE.ToString(), appliedLanguage);

        CreateDontDestroy.Destroy_MMOUI();
        TableManager.instance.LoadLocalizedTable(true);
        WorldMap_PacketManager.instance.Disconnect();
        
        SupportManager.instance.IsLogout = true;
        CommonMethod.LoadLevel("Login", true);
        
        UI_Chatting.instance.StopChat_UI();

        SupportManager.instance.ReloadManagers();
    }

    public void ChangeLanguage(string nationCode)
    {
        ChangeLanguage(GetLanguage(nationCode));
    }

    /// <summary>
    /// Unmatched codes, including upper-case ones such as "KR", return the currently applied
    /// language.
    /// </summary>
    public e_Game_language GetLanguage(string nationCode)
    {
        Dictionary<string, e_Game_language> nationLanguageMap = new Dictionary<string, e_Game_language>()
        {
            {"kr", e_Game_language.KOREA},
            {"tw", e_Game_language.TAIWAN},
            {"cn", e_Game_language.CHINA},
            {"vn", e_Game_language.VIETNAM},
            {"en", e_Game_language.ENGLISH},
        };
        e_Game_language language = (e_Game_language)appliedLanguage;

        if (nationLanguageMap.ContainsKey(nationCode))
        {
            language = nationLanguageMap[nationCode];
        }

        return language;
    }

    /// <summary>
    /// Languages not in the map fall back to "kr".
    /// </summary>
    public string GetNationCode(e_Game_language language)
    {
        Dictionary<e_Game_language, string> nationLanguageMap = new Dictionary<e_Game_language, string>()
        {
            {e_Game_language.KOREA, "kr"},
            {e_Game_language.TAIWAN, "tw"},
            {e_Game_language.CHINA, "cn"},
            {e_Game_language.VIETNAM, "vn"},
            {e_Game_language.ENGLISH, "en"},
        };
        string nationCode = "kr";

        if (nationLanguageMap.ContainsKey(language))
        {
            nationCode = nationLanguageMap[language];
        }

        return nationCode;
    }

    /// <summary>
    /// Uses the stored appliedLanguage, while GetConfigedNationCode below uses the GameSetting
    /// language.
    /// </summary>
    public string GetNationCode()
    {
        e_Game_language language = (e_Game_language) appliedLanguage;

        return GetNationCode(language);
    }

    /// <summary>
    /// 현재 선택된 언어
    /// </summary>
    /// <returns></returns>
    public string GetConfigedNationCode()
    {
        e_Game_language language = GameSetting.GetInstance().language;

        return GetNationCode(language);
    }

    /// <summary>
    /// Based on appliedLanguage; languages that are not listed get the same symbol as KOREA.
    /// </summary>
    public string GetNationCashCode()
    {
        Dictionary<e_Game_language, string> cashCodeMap = new Dictionary<e_Game_language, string>()
        {
            {e_Game_language.KOREA, "￦"},
            {e_Game_language.TAIWAN, "$"},
            {e_Game_language.CHINA, "¥"},
            {e_Game_language.VIETNAM, "VNĐ"},
            {e_Game_language.ENGLISH, "$"},
        };
        e_Game_language language = (e_Game_language) appliedLanguage;
        string cashCode = "￦";

        if (cashCodeMap.ContainsKey(language))
        {
            cashCode = cashCodeMap[language];
        }

        return cashCode;
    }
}
