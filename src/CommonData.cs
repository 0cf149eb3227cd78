using UnityEngine;

/// <summary>
/// Fixed display values shared by the screens (name label colours and state icons, monster grade
/// colours and icons, condition tint colours, job skill icons) and a few fixed game numbers.
/// An instance in a scene carries the tower of ordeal test switch.
/// The icon paths handed to CommonMethod.SetSprite are "UI/prefab/atlas/sprite"; the state and
/// grade icons are sprite names of the atlas the label already uses.
/// </summary>
public class CommonData : MonoBehaviour
{
    public static CommonData instance;

    public bool tower_of_ordeal_test = false;      // 시련의 탑 층 목록 테스트 표시

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    // 닉네임 라벨 최대 폭
    public const int nickname_size = 150;

    // 봉인된 기억: 테마 하나의 스테이지 수, 스테이지 하나의 최대 클리어 등급
    public const int sealedmemory_stage_count_in_theme = 3;
    public const int Sealedmemory_stage_clear_grade_count = 3;
    public const string sprite_name_sealedmemory_icon = "UI/prefab/ATL_Common/icon_sealedmemory_energy";

    // 시련의 탑 첫 층 ID (층 ID = 첫 층 ID의 100 단위 + 층 번호)
    public const int StageResultTrialOffset = 1001;

    // 상태이상 색: 0 둔화(SLOW), 1 중독(POISON), 2 출혈(BLEEDING), 3 빙결(FREEZE), 4 감전(ELECTRIC)
    public static readonly Color[] ConditionColor = new Color[]
    {
        new Color(0.45f, 0.6f, 1f),
        new Color(0.4f, 1f, 0.35f),
        new Color(1f, 0.3f, 0.3f),
        new Color(0.55f, 0.95f, 1f),
        new Color(1f, 0.95f, 0.35f),
    };

    // 필드 캐릭터 이름 색과 상태 아이콘
    public static readonly Color color_player_state_normal = new Color(1f, 1f, 1f);
    public static readonly Color color_player_state_party = new Color(0.4f, 1f, 0.4f);
    public static readonly Color color_player_state_pvp = new Color(1f, 0.6f, 0.2f);
    public static readonly Color color_player_state_murderer = new Color(1f, 0.25f, 0.25f);
    public const string sprite_name_player_state_normal = "icon_state_normal";
    public const string sprite_name_player_state_party = "icon_state_party";
    public const string sprite_name_player_state_pvp = "icon_state_pvp";
    public const string sprite_name_player_state_murderer = "icon_state_murderer";

    // PK 모드 색
    public static readonly Color color_pk_state_normal = new Color(1f, 1f, 1f);
    public static readonly Color color_pk_state_party = new Color(0.4f, 1f, 0.4f);
    public static readonly Color color_pk_state_guild = new Color(0.4f, 0.75f, 1f);
    public static readonly Color color_pk_state_murderer = new Color(1f, 0.25f, 0.25f);

    // 몬스터 등급 (1 일반 ~ 5 보스) 색과 아이콘
    public static readonly Color color_monster_grade_01 = new Color(1f, 1f, 1f);
    public static readonly Color color_monster_grade_02 = new Color(0.4f, 1f, 0.4f);
    public static readonly Color color_monster_grade_03 = new Color(0.4f, 0.75f, 1f);
    public static readonly Color color_monster_grade_04 = new Color(0.8f, 0.45f, 1f);
    public static readonly Color color_monster_grade_05 = new Color(1f, 0.6f, 0.2f);
    public const string sprite_name_monster_grade_01 = "icon_monster_grade_01";
    public const string sprite_name_monster_grade_02 = "icon_monster_grade_02";
    public const string sprite_name_monster_grade_03 = "icon_monster_grade_03";
    public const string sprite_name_monster_grade_04 = "icon_monster_grade_04";
    public const string sprite_name_monster_grade_05 = "icon_monster_grade_05";

    // 직업별 일반 공격 / 특수 스킬 아이콘
    public const string WARRIOR_ATTACK_ICON_PATH = "UI/prefab/Skill_Active/Warrior_Attack";
    public const string WARRIOR_SPECIAL_ICON_PATH = "UI/prefab/Skill_Active/Warrior_Special";
    public const string BOW_ATTACK_ICON_PATH = "UI/prefab/Skill_Active/Bow_Attack";
    public const string ARCHER_SPECIAL_ICON_PATH = "UI/prefab/Skill_Active/Archer_Special";
    public const string MACHO_ATTACK_ICON_PATH = "UI/prefab/Skill_Active/Macho_Attack";
    public const string MACHO_SPECIAL_ICON_PATH = "UI/prefab/Skill_Active/Macho_Special";
    public const string SORCERER_ATTACK_ICON_PATH = "UI/prefab/Skill_Active/Sorcerer_Attack";
    public const string SORCERER_SPECIAL_ICON_PATH = "UI/prefab/Skill_Active/Sorcerer_Special";
}
