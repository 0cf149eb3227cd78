namespace MMO
{
    /// <summary>
    /// Fixed array sizes of the item/character packets; the readers loop over these counts, so
    /// each must match the server.
    /// </summary>
    public static class Protocol_Item
    {
        // 장착 스킬 슬롯 수 (UserInfo SKILL_SLOT_COUNT)
        public const int MAX_USE_SKILL_SLOT = 3;

        // 장비 슬롯 수 (0:머리, 1:갑옷, 2,3: 기타; Init uses a literal 4)
        public const int WEARING_SLOT_TYPE_NUM = 4;

        // 코스튬 슬롯 수 (머리, 갑옷, 망토, 무기)
        public const int WEARING_COSTUME_SLOT_TYPE_NUM = 4;

        // 보유 가능 캐릭터 수 (Init uses a literal 4)
        public const int POSSESSION_MAX_CHARACTER_QTY = 4;

        // 칭호 조건 수 (TableDataBaseTitle has five condition groups)
        public const int MAX_TITLE_CONDITION = 5;

        // nCharacter 4 + nCharacterLevel 2 + nBattlePower 4 + jobStep 4 + skills 4 * MAX_USE_SKILL_SLOT
        public const int SINGLE_DUNGEON_GROW_CHAR_SUMMARY_INFO_SIZE = 4 + 2 + 4 + 4 + 4 * MAX_USE_SKILL_SLOT;
    }
}
