/// <summary>
/// Fixed numbers of the field player (WorldMap_PC_State and the player controllers): unit ids,
/// animator parameter values and state names, normal attack ids, angles and times.
/// </summary>
public static class GlobalDefine
{
    public static class GameDefine
    {
        // 캐릭터 유닛 ID (E_CHARACTER)
        public static class Unit
        {
            public const int WARRIOR_ID = (int)E_CHARACTER.LONG_SWARD;
            public const int MACHO = (int)E_CHARACTER.Macho;
            public const int BOW_ID = (int)E_CHARACTER.BOW;
            public const int SORCERER_ID = (int)E_CHARACTER.SORCERER;
            public const int MAGICIAN_ID = (int)E_CHARACTER.SORCERER;
        }

        // 넉백 종류 (Hit_Data.isKnock): 소서러 분신은 2
        public static class KNOCK_STATE
        {
            public const int DECOY = 2;
        }

        // 스킬 등급 하나의 표시 레벨 수 (skill_grade * 5)
        public const int DISPLAY_SKILL_LV_MAX = 5;
    }

    // 일반 공격 콤보 번호
    public static class ActionID
    {
        public const int PC_NORMAL_ATTACK_01 = 1;
        public const int PC_NORMAL_ATTACK_02 = 2;
        public const int PC_NORMAL_ATTACK_03 = 3;
    }

    // B타입 일반 공격의 공격 범위 각도
    public static class Angle
    {
        public const float NormalAttack_01 = 180f;
        public const float NormalAttack_02 = 180f;
        public const float NormalAttack_03 = 120f;
    }

    public static class Time
    {
        public const float BUTTON_CLICK = 0.2f;                  // 이보다 짧게 누르면 탭
        public const float SORCERER_DECOY_ATTACK_TIME = 1.2f;    // 소서러 분신 공격 판정 시간
        public const float NormalAttackCancel = 0.9f;            // 다음 콤보로 넘어가는 normalizedTime
        public const float BTypeNormalAttackCancel = 1.0f;
    }

    /// <summary>
    /// Values of the animator parameters MainState (E_PC_State), KnockDownState (0 none, 1 start,
    /// 2 loop, 3 end) and VictoryState, and the names of the combo attack states.
    /// </summary>
    public static class AnimatorState
    {
        public const int ANI_IDLE = (int)E_PC_State.IDLE;
        public const int ANI_MOVE = (int)E_PC_State.MOVE;
        public const int ANI_ATK = (int)E_PC_State.ATTACK;
        public const int ANI_HIT = (int)E_PC_State.HIT;
        public const int ANI_DIE = (int)E_PC_State.DIE;
        public const int ANI_ROLLING = (int)E_PC_State.ROLL;
        public const int ACTIVE_CHARGE_ATTACK = (int)E_PC_State.CHARGE_ATTACK;
        public const int ANI_BACKHOLD = (int)E_PC_State.BACKHOLD;
        public const int BT_TYPE_ATTACK = (int)E_PC_State.BTYPEATTACK;
        public const int ANI_BOXOPEN = (int)E_PC_State.BOX_OPEN;
        public const int ACTIVE_GADGET = (int)E_PC_State.ACTIVATE_GADGET;
        public const int ACTIVE_DEMONFORM_START = (int)E_PC_State.DEMONFORM_START;
        public const int ACTIVE_DEMONFORM_END = (int)E_PC_State.DEMONFORM_END;
        public const int ACTIVE_VICTORY = (int)E_PC_State.VICTORY;
        public const int KNOCKDOWN = (int)E_PC_State.KNOCKDOWN;
        public const int KNOCKOUT = (int)E_PC_State.KNOCKOUT;
        public const int KNOCKFLOATAIR = (int)E_PC_State.KNOCKFLOATAIR;
        public const int ANI_STUN = (int)E_PC_State.STUN;
        public const int ANI_FREEZ = (int)E_PC_State.FREEZE;
        public const int VEHICLE_IDLE = (int)E_PC_State.VEHICLE_IDLE;
        public const int VEHICLE_MOVE = (int)E_PC_State.VEHICLE_MOVE;

        public const int KNOCK_NONE = 0;
        public const int KNOCKOUT_START = 1;
        public const int KNOCKOUT_END = 3;
        public const int KNOCKFLOATAIR_START = 1;
        public const int KNOCKFLOATAIR_END = 3;
        public const int KNOCKDOWN_START = 1;
        public const int KNOCKDOWN_END = 3;

        public const int VICTORY_IDLE = 1;

        public const string ATK_01 = "Attack1";
        public const string ATK_02 = "Attack2";
        public const string ATK_03 = "Attack3";
        public const string ATK_04 = "Attack4";
        public const string ATK_05 = "Attack5";
        public const string BATK_01 = "Attack1";
        public const string BATK_02 = "Attack2";
        public const string BATK_03 = "Attack3";
        public const string BATK_04 = "Attack4";
        public const string BATK_05 = "Attack5";
    }
}
