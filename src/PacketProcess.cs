/*
 * Maps each client request type to a reply: every static method takes one REQ_ object and returns
 * a CmdResult wrapping the matching RES_ object. Most handlers build the reply with default field
 * values and do not read the request. A few fill in fixed numbers, copy one field from the
 * request, or read the character list from NetworkData.UserInfo.instance, which is the only
 * outside state these methods read directly. The class holds no fields, so handlers do not depend
 * on each other and need no call order.
 */
using System.Collections.Generic;
using NetworkData;

/// <summary>
/// Static and without fields, so nothing carries over between calls and each call builds fresh
/// reply objects that the caller owns.
/// </summary>
public static class PacketProcess
{
    /// <summary>
    /// Builds a new RES_LINK_USER_ACCOUNT without reading the link request, so the caller sees only
    /// that type's default field values.
    /// </summary>
    public static CmdResult RequestLinkUserAccount(REQ_LINK_USER_ACCOUNT data)
    {
        RES_LINK_USER_ACCOUNT dummy = new RES_LINK_USER_ACCOUNT();

        return new CmdResult(dummy);
    }

    //=====================================
    // 출석부 처리
    //=====================================
    public static CmdResult RequestAttendRollInfo(REQ_ATTEND_ROLL_INFO data)
    {
        // The attendance reply holds only what the RES_ATTEND_ROLL_INFO constructor sets, and the
        // request does not affect it.
        RES_ATTEND_ROLL_INFO dummy = new RES_ATTEND_ROLL_INFO();

        return new CmdResult(dummy);
    }

    //=====================================
    // 상점 처리
    //=====================================
    public static CmdResult BuyShopItem(REQ_BUY_SHOP_ITEM data)
    {
        // The request is not read, so every purchase gets the same default RES_BUY_SHOP_ITEM back.
        RES_BUY_SHOP_ITEM dummy = new RES_BUY_SHOP_ITEM();

        return new CmdResult(dummy);
    }

    //=====================================
    // 착용 장비 처리
    //=====================================
    public static CmdResult ChangeAutoEquipmentItem(REQ_CHANGE_AUTO_EQUIPMENT_ITEM data)
    {
        // Auto-equip and the three equipment handlers below all work the same way: build a default
        // reply, wrap it and return it, whatever the request holds.
        RES_CHANGE_AUTO_EQUIPMENT_ITEM dummy = new RES_CHANGE_AUTO_EQUIPMENT_ITEM();

        return new CmdResult(dummy);
    }

    /// <summary>
    /// The equipment change reply is built with default values, and no slot or item from the
    /// request is copied into it.
    /// </summary>
    public static CmdResult ChangeEquipmentItem(REQ_CHANGE_EQUIPMENT_ITEM data)
    {
        RES_CHANGE_EQUIPMENT_ITEM dummy = new RES_CHANGE_EQUIPMENT_ITEM();

        return new CmdResult(dummy);
    }

    /// <summary>
    /// Returns a default inventory lock reply, and the lock state named in the request is not
    /// carried into it.
    /// </summary>
    public static CmdResult ChangeInvenRemoveLock(REQ_CHANGE_INVEN_REMOVE_LOCK data)
    {
        RES_CHANGE_INVEN_REMOVE_LOCK dummy = new RES_CHANGE_INVEN_REMOVE_LOCK();

        return new CmdResult(dummy);
    }

    /// <summary>
    /// Slot number changes get a default RES_CHANGE_EQUIP_SLOT_NUM, the same for any slot number
    /// sent.
    /// </summary>
    public static CmdResult ChangeEquipSlotNum(REQ_CHANGE_EQUIP_SLOT_NUM data)
    {
        RES_CHANGE_EQUIP_SLOT_NUM dummy = new RES_CHANGE_EQUIP_SLOT_NUM();

        return new CmdResult(dummy);
    }

    //=====================================
    // 지역코드 변경 처리
    //=====================================
    public static CmdResult RequestChangeRegionCode(REQ_CHANGE_REGION_CODE data)
    {
        // The region code change returns a default reply, and the requested code is not copied
        // back.
        RES_CHANGE_REGION_CODE dummy = new RES_CHANGE_REGION_CODE();

        return new CmdResult(dummy);
    }

    //=====================================
    // 캐릭터 스킬 정보
    //=====================================
    public static CmdResult CharacterSkillCmd(REQ_CHARACTER_SKILL_CMD data)
    {
        // The skill command reply has only default fields, whatever command the request names.
        RES_CHARACTER_SKILL_CMD dummy = new RES_CHARACTER_SKILL_CMD();

        return new CmdResult(dummy);
    }

    //=====================================
    // 치트 처리
    //=====================================
    public static CmdResult CheatAddItem(REQ_CHEAT_ADD_ITEM data)
    {
        // The cheat handlers also return default replies, so nothing from the request reaches the
        // reply.
        RES_CHEAT_ADD_ITEM dummy = new RES_CHEAT_ADD_ITEM();

        return new CmdResult(dummy);
    }

    /// <summary>
    /// The stage-open cheat returns a default RES_CHEAT_OPEN_STAGE, whichever stage was requested.
    /// </summary>
    public static CmdResult CheatOpenStage(REQ_CHEAT_OPEN_STAGE data)
    {
        RES_CHEAT_OPEN_STAGE dummy = new RES_CHEAT_OPEN_STAGE();

        return new CmdResult(dummy);
    }

    public static CmdResult CheatSendGuildNotice(REQ_CHEAT_SEND_GUILD_NOTICE data)
    {
        RES_CHEAT_ADD_ITEM dummy = new RES_CHEAT_ADD_ITEM();

        return new CmdResult(dummy);
    }

    public static CmdResult CheatSendMessage(REQ_CHEAT_SEND_MESSAGE data)
    {
        // The message cheat reply is a default RES_CHEAT_SEND_MESSAGE for any message text.
        RES_CHEAT_SEND_MESSAGE dummy = new RES_CHEAT_SEND_MESSAGE();

        return new CmdResult(dummy);
    }

    //=====================================
    // 데일리 던전 처리
    //=====================================
    public static CmdResult RequestDailyDungeonInfo(REQ_DAILY_DUNGEON_INFO data)
    {
        // The daily dungeon info reply has default fields, and the four daily dungeon handlers
        // keep no counts between calls, so start, result and reset calls never change what a later
        // info call returns.
        RES_DAILY_DUNGEON_INFO dummy = new RES_DAILY_DUNGEON_INFO();

        return new CmdResult(dummy);
    }

    public static CmdResult RequestDailyDungeonResetTryCount(REQ_DAILY_DUNGEON_RESET_TRY data)
    {
        // The try-count reset reply is built with default values, and this handler writes to no
        // count.
        RES_DAILY_DUNGEON_RESET_TRY dummy = new RES_DAILY_DUNGEON_RESET_TRY();

        return new CmdResult(dummy);
    }

    public static CmdResult RequestDailyDungeonResult(REQ_DAILY_DUNGEON_RESULT data)
    {
        // The dungeon result reply does not reflect the outcome sent in the request.
        RES_DAILY_DUNGEON_RESULT dummy = new RES_DAILY_DUNGEON_RESULT();

        return new CmdResult(dummy);
    }

    public static CmdResult RequestDailyDungeonStart(REQ_DAILY_DUNGEON_START data)
    {
        // The start reply is default, so the caller gets the same answer for every dungeon and
        // every attempt.
        RES_DAILY_DUNGEON_START dummy = new RES_DAILY_DUNGEON_START();

        return new CmdResult(dummy);
    }

    //=====================================
    // 디비 초기화 처리
    //=====================================
    public static CmdResult DBReset(REQ_DB_RESET data)
    {
        // Unlike most handlers, this one sets a field itself: success is false on every call, so a
        // caller checking it sees each reset reported as unsuccessful.
        CmdResult dummy = new CmdResult(new RES_DB_RESET { success = false });

        return dummy;
    }

    //=====================================
    // 친구 처리
    //=====================================
    public static CmdResult RequestAddFriend(REQ_ADD_FRIEND data)
    {
        // The friend handlers below all return default replies, so adding a friend here changes no
        // list that the friend-list handlers return later.
        RES_ADD_FRIEND dummy = new RES_ADD_FRIEND();

        return new CmdResult(dummy);
    }

    public static CmdResult RequestApplyFriendList(REQ_APPLY_FRIEND_LIST data)
    {
        // The pending application list is a default RES_APPLY_FRIEND_LIST, so its contents are
        // whatever the constructor gives.
        RES_APPLY_FRIEND_LIST dummy = new RES_APPLY_FRIEND_LIST();

        return new CmdResult(dummy);
    }

    public static CmdResult RequestDeleteFriend(REQ_DELETE_FRIEND data)
    {
        // The delete reply is default, whichever friend the request names.
        RES_DELETE_FRIEND dummy = new RES_DELETE_FRIEND();

        return new CmdResult(dummy);
    }

    public static CmdResult RequestDeniedFriend(REQ_DENIED_FRIEND data)
    {
        // Denying an application returns a default RES_DENIED_FRIEND.
        RES_DENIED_FRIEND dummy = new RES_DENIED_FRIEND();

        return new CmdResult(dummy);
    }

    public static CmdResult RequestFindFriend(REQ_FIND_FRIEND data)
    {
        // No search is run, and the reply is default for any search term.
        RES_FIND_FRIEND dummy = new RES_FIND_FRIEND();

        return new CmdResult(dummy);
    }

    public static CmdResult FriendCharacterInfo(REQ_FRIEND_CHARACTER_INFO data)
    {
        // The friend character info reply is built with default values, and no data is taken from
        // UserInfo or from the request.
        RES_FRIEND_CHARACTER_INFO dummy = new RES_FRIEND_CHARACTER_INFO();

        return new CmdResult(dummy);
    }

    public static CmdResult RequestApplyFriend(REQ_APPLY_FRIEND data)
    {
        // Applying for friendship returns a default RES_APPLY_FRIEND.
        RES_APPLY_FRIEND dummy = new RES_APPLY_FRIEND();

        return new CmdResult(dummy);
    }

    public static CmdResult RequestFriendInfoList(REQ_FRIEND_INFO_LIST data)
    {
        // The friend info list reply is default, and earlier add or delete calls do not change it
        // because nothing is stored between calls.
        RES_FRIEND_INFO_LIST dummy = new RES_FRIEND_INFO_LIST();

        return new CmdResult(dummy);
    }


    //=====================================
    // 길드 처리
    //=====================================

    public static CmdResult BookmarkGuildList(REQ_BOOKMARK_GUILD_INFO data)
    {
        // The bookmarked guild list comes back as a default RES_BOOKMARK_GUILD_INFO.
        RES_BOOKMARK_GUILD_INFO dummy = new RES_BOOKMARK_GUILD_INFO();

        return new CmdResult(dummy);
    }

    public static CmdResult CreatGuild(REQ_CREAT_GUILD data)
    {
        // The guild creation reply is default, and the requested guild is not recorded, so the
        // guild info handlers below never see it.
        RES_CREAT_GUILD dummy = new RES_CREAT_GUILD();

        return new CmdResult(dummy);
    }

    public static CmdResult GuildCommand(REQ_GUILD_COMMAND data)
    {
        // The guild command reply is default for any command value, unlike GuildStrengthCommand,
        // which copies its command back.
        RES_GUILD_COMMAND dummy = new RES_GUILD_COMMAND();

        return new CmdResult(dummy);
    }

    public static CmdResult RequestGuildInfo(REQ_GUILD_INFO data)
    {
        // The guild info reply has default fields only.
        RES_GUILD_INFO dummy = new RES_GUILD_INFO();

        return new CmdResult(dummy);
    }

    public static CmdResult RequestJoinGuild(REQ_REQUEST_JOIN_GUILD data)
    {
        // The join request reply is default, and this handler stores no membership.
        RES_REQUEST_JOIN_GUILD dummy = new RES_REQUEST_JOIN_GUILD();

        return new CmdResult(dummy);
    }

    public static CmdResult SearchGuildInfoList(REQ_SEARCH_GUILD_INFO data)
    {
        // The search reply is built with default values, and the request's terms filter nothing.
        RES_SEARCH_GUILD_INFO dummy = new RES_SEARCH_GUILD_INFO();

        return new CmdResult(dummy);
    }


    //=====================================
    // 길드 성장 처리
    //=====================================
    public static CmdResult GuildStrengthCommand(REQ_GUILD_STRENGTH_COMMAND data)
    {
        // This is the only guild handler that copies input into its reply: the reply is created
        // first and then given the request's GSCmd.
        RES_GUILD_STRENGTH_COMMAND dummy = new RES_GUILD_STRENGTH_COMMAND();
        // Copying GSCmd means the reply names the same command the request carried, while every
        // other field keeps its constructor default.
        dummy.GSCmd = data.GSCmd;

        if (data.GSCmd == GuildStrengthCmd.REINFORCEMENT_TOWER)
        {
            
        }

        return new CmdResult(dummy);
    }

    public static CmdResult GuildStrengthInfo(REQ_GUILD_STRENGTH_INFO data)
    {
        // Builds a fixed guild strength snapshot of three ValueInfo lists, each entry an ID string
        // with an int, with the same contents on every call and the request not read.
        RES_GUILD_STRENGTH_INFO dummy = new RES_GUILD_STRENGTH_INFO();
        // Add is called on MaterialList without creating the list here, so this depends on the
        // RES_GUILD_STRENGTH_INFO constructor having made it, and a null list would throw. The
        // five material amounts step by 10, from 0 to 40.
        dummy.MaterialList.Add(new ValueInfo("30030001", 0));
        dummy.MaterialList.Add(new ValueInfo("30030002", 10));
        dummy.MaterialList.Add(new ValueInfo("30030003", 20));
        dummy.MaterialList.Add(new ValueInfo("30030004", 30));
        dummy.MaterialList.Add(new ValueInfo("30030005", 40));

        // Five soldier entries follow, each with value 1, in the order added, and SoldierList must
        // also already exist.
        dummy.SoldierList.Add(new ValueInfo("20201093", 1));
        dummy.SoldierList.Add(new ValueInfo("20202096", 1));
        dummy.SoldierList.Add(new ValueInfo("20203097", 1));
        dummy.SoldierList.Add(new ValueInfo("10201011", 1));
        dummy.SoldierList.Add(new ValueInfo("20201091", 1));

        // Two general entries follow, with values 1 and 10, and GeneralList must also already
        // exist.
        dummy.GeneralList.Add(new ValueInfo("10203010", 1));
        dummy.GeneralList.Add(new ValueInfo("20202094", 10));

        return new CmdResult(dummy);
    }


    //=====================================
    // 길드 보호탑 개선 
    //=====================================
    public static CmdResult RequestGuildTowerImproveCmd(REQ_GUILD_TOWER_IMPROVE_CMD data)
    {
        // The tower improve reply is default, and no improvement level is kept.
        RES_GUILD_TOWER_IMPROVE_CMD dummy = new RES_GUILD_TOWER_IMPROVE_CMD();
        return new CmdResult(dummy);
    }

    public static CmdResult RequestGuildTowerInfo(REQ_GUILD_TOWER_INFO data)
    {
        // The tower info reply is default, so the improve calls above never show up here.
        RES_GUILD_TOWER_INFO dummy = new RES_GUILD_TOWER_INFO();

        return new CmdResult(dummy);
    }

    //=====================================
    // 길드전 처리
    //=====================================
    public static CmdResult GuildwarEnemyAttackResult(REQ_GUILDWAR_ENEMY_ATTACK_RESULT data)
    {
        // The guild war handlers all return default replies, and the attack result reply ignores
        // the result data the request carries.
        RES_GUILDWAR_ENEMY_ATTACK_RESULT dummy = new RES_GUILDWAR_ENEMY_ATTACK_RESULT();

        return new CmdResult(dummy);
    }

    public static CmdResult GuildwarEnemyAttackStart(REQ_GUILDWAR_ENEMY_ATTACK_START data)
    {
        // The attack start reply is default for any target.
        RES_GUILDWAR_ENEMY_ATTACK_START dummy = new RES_GUILDWAR_ENEMY_ATTACK_START();

        return new CmdResult(dummy);
    }

    public static CmdResult ParticipationGuildWar(REQ_PARTICIPATION_GUILD_WAR data)
    {
        // The participation reply is default, and joining is not recorded, so the cancel handler
        // below has no recorded entry to undo.
        RES_PARTICIPATION_GUILD_WAR dummy = new RES_PARTICIPATION_GUILD_WAR();

        return new CmdResult(dummy);
    }

    public static CmdResult ParticipationGuildWarCancle(REQ_PARTICIPATION_GUILD_WAR_CANCLE data)
    {
        // The cancel reply is built with default values.
        RES_PARTICIPATION_GUILD_WAR_CANCLE dummy = new RES_PARTICIPATION_GUILD_WAR_CANCLE();

        return new CmdResult(dummy);
    }

    public static CmdResult RequestGuildWarState(REQ_GUILD_WAR_STATE data)
    {
        // The war state reply is default, and no state field is set here.
        RES_GUILD_WAR_STATE dummy = new RES_GUILD_WAR_STATE();

        return new CmdResult(dummy);
    }

    public static CmdResult RequestGuildWarInfo(REQ_GUILD_WAR_INFO data)
    {
        // The war info reply is default.
        RES_GUILD_WAR_INFO dummy = new RES_GUILD_WAR_INFO();

        return new CmdResult(dummy);
    }

    public static CmdResult RequestGuildWarResult(REQ_GUILD_WAR_RESULT data)
    {
        // The war result reply is default and does not depend on any attack result reported
        // earlier.
        RES_GUILD_WAR_RESULT dummy = new RES_GUILD_WAR_RESULT();

        return new CmdResult(dummy);
    }

    //=====================================
    // 길드전 타워 설정창 처리
    //=====================================
    public static CmdResult RequestGuildWarTowerSetting(REQ_GUILD_WAR_TOWER_SETTING data)
    {
        // The tower setting reply is default, and the settings in the request are neither stored
        // nor copied back.
        RES_GUILD_WAR_TOWER_SETTING dummy = new RES_GUILD_WAR_TOWER_SETTING();

        return new CmdResult(dummy);
    }

    //=====================================
    // 대련 시스템 처리
    //=====================================
    public static CmdResult RequestHeroCombatResult(REQ_HERO_COMBAT_RESULT data)
    {
        // The combat handlers keep no rival list, grade or reward record, and the result reply is
        // default.
        RES_HERO_COMBAT_RESULT dummy = new RES_HERO_COMBAT_RESULT();

        return new CmdResult(dummy);
    }

    public static CmdResult RequestHeroCombatStart(REQ_HERO_COMBAT_START data)
    {
        // The combat start reply is default for any rival.
        RES_HERO_COMBAT_START dummy = new RES_HERO_COMBAT_START();

        return new CmdResult(dummy);
    }

    public static CmdResult RequestHeroCombatGradeUpInfo(REQ_HERO_COMBAT_GRADE_UP_INFO data)
    {
        // The grade-up info reply is default.
        RES_HERO_COMBAT_GRADE_UP_INFO dummy = new RES_HERO_COMBAT_GRADE_UP_INFO();

        return new CmdResult(dummy);
    }

    public static CmdResult RequestHeroCombatInfo(REQ_HERO_COMBAT_INFO data)
    {
        // The combat info reply is default.
        RES_HERO_COMBAT_INFO dummy = new RES_HERO_COMBAT_INFO();

        return new CmdResult(dummy);
    }

    public static CmdResult RequestHeroCombatReward(REQ_HERO_COMBAT_REQUEST_REWARD data)
    {
        // The reward reply is default, so its fields hold only constructor values.
        RES_HERO_COMBAT_REQUEST_REWARD dummy = new RES_HERO_COMBAT_REQUEST_REWARD();

        return new CmdResult(dummy);
    }

    public static CmdResult RequestResetHeroCombatRivals(REQ_HERO_COMBAT_RESET_RIVALS data)
    {
        // The rival reset reply is default, and no rival list is kept to reset.
        RES_HERO_COMBAT_RESET_RIVALS dummy = new RES_HERO_COMBAT_RESET_RIVALS();

        return new CmdResult(dummy);
    }

    //=====================================
    // 게임 초기화 처리
    //=====================================
    public static CmdResult InitClient(REQ_INIT data)
    {
        // The client init reply is a default RES_INIT, and nothing from UserInfo is placed in it.
        RES_INIT dummy = new RES_INIT();

        return new CmdResult(dummy);
    }

    public static CmdResult ReqEquipSecretBook(REQ_EQUIP_SECRET_BOOK data)
    {
        // The secret book equip reply is default.
        RES_EQUIP_SECRET_BOOK dummy = new RES_EQUIP_SECRET_BOOK();

        return new CmdResult(dummy);
    }

    public static CmdResult InventoryCommand(REQ_INVENTORY_COMMAND data)
    {
        // The inventory command reply is default for any command.
        RES_INVENTORY_COMMAND dummy = new RES_INVENTORY_COMMAND();

        return new CmdResult(dummy);
    }

    public static CmdResult OpenMMOItemSlot(REQ_OPEN_MMO_ITEM_SLOT data)
    {
        // The MMO item slot opening reply is default.
        RES_OPEN_MMO_ITEM_SLOT dummy = new RES_OPEN_MMO_ITEM_SLOT();

        return new CmdResult(dummy);
    }

    public static CmdResult RequestInvenExpandSize(REQ_INVEN_EXPAND_SIZE data)
    {
        // The expand-size reply is default, and this handler changes no inventory size.
        RES_INVEN_EXPAND_SIZE dummy = new RES_INVEN_EXPAND_SIZE();

        return new CmdResult(dummy);
    }

    public static CmdResult RequestInvenMMOBagInfo(REQ_INVEN_MMOBAG_INFO data)
    {
        // The MMO bag info reply is default.
        RES_INVEN_MMOBAG_INFO dummy = new RES_INVEN_MMOBAG_INFO();

        return new CmdResult(dummy);
    }

    public static CmdResult RequestSecretBookInfo(REQ_SECRET_BOOK_INFO data)
    {
        // The secret book info reply is default.
        RES_SECRET_BOOK_INFO dummy = new RES_SECRET_BOOK_INFO();

        return new CmdResult(dummy);
    }

    public static CmdResult SellSecretBook(REQ_SELL_SECRET_BOOK data)
    {
        // Selling a secret book returns a default reply.
        RES_SELL_SECRET_BOOK dummy = new RES_SELL_SECRET_BOOK();

        return new CmdResult(dummy);
    }

    public static CmdResult RequestUpackageGacha(REQ_UNPACKAGE_GACHA data)
    {
        // The gacha reply is built with default values, so nothing in it is random and it is the
        // same on every call.
        RES_UNPACKAGE_GACHA dummy = new RES_UNPACKAGE_GACHA();

        return new CmdResult(dummy);
    }

    //=====================================
    // 인벤토리 처리
    //=====================================
    public static CmdResult InventoryInfo(REQ_INVENTORY_INFO data)
    {
        // The inventory info reply is default, and the inventory handlers above do not change it.
        RES_INVENTORY_INFO dummy = new RES_INVENTORY_INFO();

        return new CmdResult(dummy);
    }

    //=====================================
    // 로그인 처리
    //=====================================
    public static CmdResult Login(REQ_LOGIN data)
    {
        // The login reply is default and the same for any login request.
        RES_LOGIN dummy = new RES_LOGIN();
        return new CmdResult(dummy);
    }



    //=====================================
    // 제작 처리
    //=====================================
    public static CmdResult RequestMakeItemInfo(REQ_MAKE_ITEM_INFO data)
    {
        // The make-item info reply is default.
        RES_MAKE_ITEM_INFO dummy = new RES_MAKE_ITEM_INFO();

        return new CmdResult(dummy);
    }


    public static CmdResult RequestMakeItemCost(REQ_MAKE_ITEM_COST data)
    {
        // The cost reply is default, so any cost fields hold constructor values.
        RES_MAKE_ITEM_COST dummy = new RES_MAKE_ITEM_COST();

        return new CmdResult(dummy);
    }


    public static CmdResult RequestMakeItemEquip(REQ_MAKE_ITEM_EQUIP data)
    {
        // The equipment crafting reply is default.
        RES_MAKE_ITEM_EQUIP dummy = new RES_MAKE_ITEM_EQUIP();

        return new CmdResult(dummy);
    }


    public static CmdResult RequestMakeItemSecretBook(REQ_MAKE_ITEM_SECRETBOOK data)
    {
        // The secret book crafting reply is default.
        RES_MAKE_ITEM_SECRETBOOK dummy = new RES_MAKE_ITEM_SECRETBOOK();

        return new CmdResult(dummy);
    }


    public static CmdResult RequestMakeItemStart(REQ_MAKE_ITEM_START data)
    {
        // The crafting start reply is default for any recipe.
        RES_MAKE_ITEM_START dummy = new RES_MAKE_ITEM_START();

        return new CmdResult(dummy);
    }

    //=====================================
    // 로비정보 처리
    //=====================================
    public static CmdResult RequestLobbyInfo(REQ_LOBBY_INFO data)
    {
        // The lobby info reply is default.
        RES_LOBBY_INFO dummy = new RES_LOBBY_INFO();

        return new CmdResult(dummy);
    }
    
    public static CmdResult NetworkLobbyStatus(REQ_NETWORK_LOBBY_STATUS data)
    {
        // The lobby status reply is default for any status sent.
        RES_NETWORK_LOBBY_STATUS dummy = new RES_NETWORK_LOBBY_STATUS();

        return new CmdResult(dummy);
    }

    //=====================================
    // 약탈전 처리
    //=====================================
    public static CmdResult AttackPlunderWarEnemy(REQ_ATTACK_PLUNDER_WAR_ENEMY data)
    {
        // The plunder war handlers return default replies, and attacking does not change what
        // RequestPlunderInfo returns.
        RES_ATTACK_PLUNDER_WAR_ENEMY dummy = new RES_ATTACK_PLUNDER_WAR_ENEMY();

        return new CmdResult(dummy);
    }

    public static CmdResult AttackPlunderWarEnemyResult(REQ_ATTACK_PLUNDER_ENEMY_RESULT data)
    {
        // The plunder attack result reply is default.
        RES_ATTACK_PLUNDER_ENEMY_RESULT dummy = new RES_ATTACK_PLUNDER_ENEMY_RESULT();

        return new CmdResult(dummy);
    }

    public static CmdResult ChangePlunderWarSetting(REQ_CHANGE_PLUNDER_WAR_SETTING data)
    {
        // The setting change reply is default, and the settings are not copied back.
        RES_CHANGE_PLUNDER_WAR_SETTING dummy = new RES_CHANGE_PLUNDER_WAR_SETTING();

        return new CmdResult(dummy);
    }

    public static CmdResult FindPlunderEnemy(REQ_FIND_PLUNDER_ENEMY data)
    {
        // The enemy search reply is default, and this handler picks no enemy.
        RES_FIND_PLUNDER_ENEMY dummy = new RES_FIND_PLUNDER_ENEMY();

        return new CmdResult(dummy);
    }

    public static CmdResult ParticipationPlunderWar(REQ_PARTICIPATION_PLUNDER_WAR data)
    {
        // The participation reply is default.
        RES_PARTICIPATION_PLUNDER_WAR dummy = new RES_PARTICIPATION_PLUNDER_WAR();

        return new CmdResult(dummy);
    }

    public static CmdResult RequestPlunderInfo(REQ_REQUEST_PLUNDER_INFO data)
    {
        // The plunder info reply is default.
        RES_REQUEST_PLUNDER_INFO dummy = new RES_REQUEST_PLUNDER_INFO();

        return new CmdResult(dummy);
    }

    //=====================================
    // 포스트 처리
    //=====================================
    public static CmdResult RequestDeletePost(REQ_DELETE_POST data)
    {
        // The post handlers keep no mailbox, so deleting here removes nothing that
        // RequestPostBoxInfo would return.
        RES_DELETE_POST dummy = new RES_DELETE_POST();

        return new CmdResult(dummy);
    }

    public static CmdResult RequestReadPost(REQ_READ_POST data)
    {
        // The read reply is default for any post.
        RES_READ_POST dummy = new RES_READ_POST();

        return new CmdResult(dummy);
    }

    public static CmdResult RequestPostBoxInfo(REQ_POST_BOX_INFO data)
    {
        // The post box info reply is default.
        RES_POST_BOX_INFO dummy = new RES_POST_BOX_INFO();

        return new CmdResult(dummy);
    }

    public static CmdResult RequestPostRewardItem(REQ_POST_REWARD_ITEM data)
    {
        // The post reward reply is default, and this handler attaches no items.
        RES_POST_REWARD_ITEM dummy = new RES_POST_REWARD_ITEM();

        return new CmdResult(dummy);
    }

    public static CmdResult RequestSendPost(REQ_SEND_POST data)
    {
        // The send reply is default, and the sent post is not stored.
        RES_SEND_POST dummy = new RES_SEND_POST();

        return new CmdResult(dummy);
    }

    //=====================================
    // 지령 처리
    //=====================================
    public static CmdResult RequestQuestAccept(REQ_QUEST_ACCEPT data)
    {
        // The quest handlers share no quest state, and the accept reply is default.
        RES_QUEST_ACCEPT dummy = new RES_QUEST_ACCEPT();

        return new CmdResult(dummy);
    }

    public static CmdResult RequestQuestInfo(REQ_QUEST_INFO data)
    {
        // The quest info reply is default and is not affected by accept or progress calls.
        RES_QUEST_INFO dummy = new RES_QUEST_INFO();

        return new CmdResult(dummy);
    }

    public static CmdResult RequestQuestProgress(REQ_QUEST_PROGRESS data)
    {
        // The progress reply is default for any progress value sent.
        RES_QUEST_PROGRESS dummy = new RES_QUEST_PROGRESS();
        
        return new CmdResult(dummy);
    }

    public static CmdResult RequestQuestGradeReset(REQ_QUEST_GRADE_RESET data)
    {
        // The grade reset reply is default.
        RES_QUEST_GRADE_RESET dummy = new RES_QUEST_GRADE_RESET();

        return new CmdResult(dummy);
    }

    public static CmdResult RequestQuestReward(REQ_QUEST_REWARD data)
    {
        // The quest reward reply is default.
        RES_QUEST_REWARD dummy = new RES_QUEST_REWARD();

        return new CmdResult(dummy);
    }

    public static CmdResult RequestQuestScrollCancel(REQ_QUEST_SCROLL_CANCEL data)
    {
        // The scroll cancel reply is default.
        RES_QUEST_SCROLL_CANCEL dummy = new RES_QUEST_SCROLL_CANCEL();

        return new CmdResult(dummy);
    }

    public static CmdResult RequestQuestScrollUse(REQ_QUEST_SCROLL_USE data)
    {
        // The scroll use reply is default.
        RES_QUEST_SCROLL_USE dummy = new RES_QUEST_SCROLL_USE();

        return new CmdResult(dummy);
    }

    //=====================================
    // 빠른 장비 사용 처리
    //=====================================
    public static CmdResult RequestQuickUseRegist(REQ_QUICK_USE_REGIST data)
    {
        // The quick-use registration reply is default, and nothing is registered, so
        // RequestQuickUseUnregist has no entry to remove.
        RES_QUICK_USE_REGIST dummy = new RES_QUICK_USE_REGIST();

        return new CmdResult(dummy);
    }

    public static CmdResult RequestQuickUseUnregist(REQ_QUICK_USE_UNREGIST data)
    {
        // The unregister reply is default.
        RES_QUICK_USE_UNREGIST dummy = new RES_QUICK_USE_UNREGIST();

        return new CmdResult(dummy);
    }

    
    //=====================================
    // 로비서버 재접속 NETWORK_LOBBY_RECONNEC
    //=====================================
    public static CmdResult RequestReconnectLobbyServerInfo(REQ_RECONNECT_LOBBYSERVER_INFO data)
    {
        // The reconnect reply carries only the default server info fields.
        RES_RECONNECT_LOBBYSERVER_INFO dummy = new RES_RECONNECT_LOBBYSERVER_INFO();

        return new CmdResult(dummy);
    }

    //=====================================
    // 닉네임 등록 처리
    //=====================================
    public static CmdResult ResistNick(REQ_REGIST_NICK data)
    {
        // The nickname reply is default, and the nickname sent is not copied back.
        RES_REGIST_NICK dummy = new RES_REGIST_NICK();

        return new CmdResult(dummy);
    }

    //=====================================
    // 게임 재 초기화 처리
    //=====================================
    public static CmdResult RequestReInitClient(REQ_REINIT data)
    {
        // The re-init reply is default, like the InitClient reply.
        RES_REINIT dummy = new RES_REINIT();

        return new CmdResult(dummy);
    }

    //=====================================
    // 팀 정보 요청 처리
    //=====================================
    public static CmdResult RequestTeamInfo(REQ_TEAM_INFO data)
    {
        // The team info reply is default, and TeamChange below does not alter it.
        RES_TEAM_INFO dummy = new RES_TEAM_INFO();

        return new CmdResult(dummy);
    }

    //=====================================
    // 봉인석 처리
    //=====================================
    public static CmdResult RequestSealStoneStageInfo(REQ_SEAL_STONE_STAGE_INFO data)
    {
        // The seal stone handlers return default replies, and the stage info does not reflect any
        // results sent.
        RES_SEAL_STONE_STAGE_INFO dummy = new RES_SEAL_STONE_STAGE_INFO();

        return new CmdResult(dummy);
    }

    public static CmdResult SealStoneStageResult(REQ_SEAL_STONE_STAGE_RESULT data)
    {
        // The seal stone result reply is default.
        RES_SEAL_STONE_STAGE_RESULT dummy = new RES_SEAL_STONE_STAGE_RESULT();

        return new CmdResult(dummy);
    }

    public static CmdResult SealStoneStageStart(REQ_SEAL_STONE_STAGE_START data)
    {
        // The stage start reply is default, and unlike StoryStageStart it does not copy back the
        // stage.
        RES_SEAL_STONE_STAGE_START dummy = new RES_SEAL_STONE_STAGE_START();

        return new CmdResult(dummy);
    }

    public static CmdResult SealStoneThemeReward(REQ_SEAL_STONE_THEME_REWARD data)
    {
        // The theme reward reply is default.
        RES_SEAL_STONE_THEME_REWARD dummy = new RES_SEAL_STONE_THEME_REWARD();

        return new CmdResult(dummy);
    }

    //=====================================
    // 상점 판매 처리
    //=====================================
    public static CmdResult RequestBuyShopSaleItem(REQ_BUY_SHOP_SALE_ITEM data)
    {
        // The sale item purchase reply is default.
        RES_BUY_SHOP_SALE_ITEM dummy = new RES_BUY_SHOP_SALE_ITEM();

        return new CmdResult(dummy);
    }

    public static CmdResult RequestShopSaleList(REQ_SHOP_SALE_LIST data)
    {
        // The sale list reply is default.
        RES_SHOP_SALE_LIST dummy = new RES_SHOP_SALE_LIST();

        return new CmdResult(dummy);
    }

    //=====================================
    // 초기화 처리
    //=====================================
    public static CmdResult SingleStagePlayCntReset(REQ_SINGLE_STAGE_PLAY_CNT_RESET data)
    {
        // The play count reset reply is default.
        RES_SINGLE_STAGE_PLAY_CNT_RESET dummy = new RES_SINGLE_STAGE_PLAY_CNT_RESET();

        return new CmdResult(dummy);
    }

    public static CmdResult SingleStageTicketInfo(REQ_SINGLE_STAGE_TICKET_INFO data)
    {
        // The ticket info reply is default.
        RES_SINGLE_STAGE_TICKET_INFO dummy = new RES_SINGLE_STAGE_TICKET_INFO();

        return new CmdResult(dummy);
    }

    //=====================================
    // 스테이지 목록 요청 처리
    //=====================================
    public static CmdResult StageList(REQ_STAGELIST data)
    {
        // The stage list reply is built with default values, so its list holds whatever the
        // RES_STAGELIST constructor gives.
        RES_STAGELIST dummy = new RES_STAGELIST();

        return new CmdResult(dummy);
    }

    //=====================================
    // 스테이지 시작 확인 처리
    //=====================================
    public static CmdResult StageStartTime(REQ_STAGE_START_TIME data)
    {
        // Start is true on every call, so any stage the request names is reported as able to
        // start.
        CmdResult result = new CmdResult(new RES_STAGE_START_TIME { Start = true });
        return result;
    }

    //=====================================
    // 스토리 스테이지 처리
    //=====================================
    public static CmdResult StoryStageThemeReward(REQ_STORY_STAGE_THEME_REWARD data)
    {
        RES_STORY_STAGE_THEME_REWARD dummy = new RES_STORY_STAGE_THEME_REWARD();

        return new CmdResult(dummy);
    }

    public static CmdResult StoryStageResult(REQ_STORY_STAGE_RESULT data)
    {
        // Every scalar here is a constant and data is never read, so every story stage result
        // looks the same except for the character list taken from UserInfo.
        RES_STORY_STAGE_RESULT dummy = new RES_STORY_STAGE_RESULT();
        dummy.ClearGrade = 3;
        dummy.ClearTime = 98;
        dummy.Exp = 300;
        dummy.Gold = 150;
        dummy.NextExp = 1000;
        dummy.IsLevelUp = 0;

        // levelUpChar pairs character IDs with values, and levelInfo collects the statuses sent
        // back as LevelUpInfos.
        List<VInfo> levelUpChar = new List<VInfo>();
        List<CharacterStatus> levelInfo = new List<CharacterStatus>();

        // Two leading entries are added and then filled by index, so Character must hold at least
        // two entries or the access to Character[1] throws.
        levelUpChar.Add(new VInfo());
        levelUpChar.Add(new VInfo());

        levelUpChar[0].ID = NetworkData.UserInfo.instance.data.Character[0].ID;
        levelUpChar[1].ID = NetworkData.UserInfo.instance.data.Character[1].ID;

        // The leading pair gets the values 2 and 1, apart from the values the loop assigns.
        levelUpChar[0].Value = 2;
        levelUpChar[1].Value = 1;

        // The loop appends one more entry per character, valued by position plus one, after the
        // two leading ones. With characters A, B and C the list ends as (A,2), (B,1), (A,1),
        // (B,2), (C,3): five entries, with the first two characters appearing twice.
        for (int c = 0; c < NetworkData.UserInfo.instance.data.Character.Count; ++c)
        {
            // Each status is also added to levelInfo in the same order, so LevelUpInfos has
            // exactly one entry per character.
            CharacterStatus cs = NetworkData.UserInfo.instance.data.Character[c];
            levelUpChar.Add(new VInfo(cs.ID, c + 1));
            levelInfo.Add(cs);
        }

        // CurrentStage is a new StageInfo with ID 201 on every call, whatever stage the request
        // refers to.
        dummy.CurrentStage = new StageInfo();
        dummy.CurrentStage.ID = 201;

        dummy.LevelUpChar = levelUpChar;
        dummy.LevelUpInfos = levelInfo;

        return new CmdResult(dummy);
    }

    public static CmdResult StoryStageStart(REQ_STORY_STAGE_START data)
    {
        RES_STORY_STAGE_START dummy = new RES_STORY_STAGE_START();
        // Infos is set explicitly to an empty string, Start is true, and StageID copies
        // data.Stage, so the reply names whichever stage was asked for.
        dummy.Infos = string.Empty;
        dummy.Start = true;
        dummy.StageID = data.Stage;

        return new CmdResult(dummy);
    }


     //=====================================
     // 팀 구성 변경 처리
     //=====================================
    public static CmdResult TeamChange(REQ_TEAM_CHANGE data)
    {
        // Team is a new empty list, so readers of the reply get zero members rather than null,
        // whatever team the request proposed.
        CmdResult result = new CmdResult(new RES_TEAM_CHANGE() { Team = new System.Collections.Generic.List<CharacterStatus>() });
        return result;
    }

    //=====================================
    // 임시 스테이지 처리
    //=====================================
    public static CmdResult TempFriendInfoList(REQ_TEMP_FRIEND_INFO_LIST data)
    {
        // The temp friend list reply is default.
        RES_TEMP_FRIEND_INFO_LIST dummy = new RES_TEMP_FRIEND_INFO_LIST();

        return new CmdResult(dummy);
    }

    public static CmdResult TempResult(REQ_TEMP_RESULT data)
    {
        // Gives the same constant result as StoryStageResult, but on RES_TEMP_RESULT and with no
        // CurrentStage set.
        RES_TEMP_RESULT dummy = new RES_TEMP_RESULT();
        dummy.ClearGrade = 3;
        dummy.ClearTime = 98;
        dummy.Exp = 300;
        dummy.Gold = 150;
        dummy.NextExp = 1000;
        dummy.IsLevelUp = 0;

        // This level-up list uses ValueInfo, so character IDs are turned into strings with
        // ToString and the field written is the lowercase value.
        List<ValueInfo> levelUpChar = new List<ValueInfo>();
        List<CharacterStatus> levelInfo = new List<CharacterStatus>();

        // As in StoryStageResult, Character needs at least two entries for the indexed writes
        // below to succeed.
        levelUpChar.Add(new ValueInfo());
        levelUpChar.Add(new ValueInfo());

        levelUpChar[0].ID = NetworkData.UserInfo.instance.data.Character[0].ID.ToString();
        levelUpChar[1].ID = NetworkData.UserInfo.instance.data.Character[1].ID.ToString();

        levelUpChar[0].value = 2;
        levelUpChar[1].value = 1;

        // Appends one entry per character with the value c + 1, so characters A and B give (A,2),
        // (B,1), (A,1), (B,2).
        for (int c = 0; c < NetworkData.UserInfo.instance.data.Character.Count; ++c)
        {
            CharacterStatus cs = NetworkData.UserInfo.instance.data.Character[c];
            levelUpChar.Add(new ValueInfo(cs.ID.ToString(), c + 1));
            levelInfo.Add(cs);
        }

        dummy.LevelUpChar = levelUpChar;
        dummy.LevelUpInfos = levelInfo;

        return new CmdResult(dummy);
    }

    public static CmdResult TempStart(REQ_TEMP_START data)
    {
        // Works like StoryStageStart, but the stage copied back comes from the request's lowercase
        // stage field.
        RES_TEMP_START dummy = new RES_TEMP_START();
        dummy.Infos = string.Empty;
        dummy.Start = true;
        dummy.StageID = data.stage;

        return new CmdResult(dummy);
    }

    //=====================================
    // 테스트 캐릭터 목록 요청 처리
    //=====================================
    public static CmdResult TestCharacterInfoList(REQ_TEST_CHARACTER_LIST data)
    {
        // The test character list reply is default.
        RES_TEST_CHARACTER_LIST dummy = new RES_TEST_CHARACTER_LIST();

        return new CmdResult(dummy);
    }

    //=====================================
    // 시련의 탑 처리
    //=====================================
    public static CmdResult RequestTrialTowerInfo(REQ_TRIAL_TOWER_INFO data)
    {
        // The trial tower handlers return default replies, and reset and result calls do not
        // change the info reply.
        RES_TRIAL_TOWER_INFO dummy = new RES_TRIAL_TOWER_INFO();

        return new CmdResult(dummy);
    }

    public static CmdResult RequestTrialTowerReset(REQ_TRIAL_TOWER_RESET data)
    {
        // The tower reset reply is default.
        RES_TRIAL_TOWER_RESET dummy = new RES_TRIAL_TOWER_RESET();

        return new CmdResult(dummy);
    }

    public static CmdResult TrialTowerStageResult(REQ_TRIAL_TOWER_STAGE_RESULT data)
    {
        // The tower stage result reply is default.
        RES_TRIAL_TOWER_STAGE_RESULT dummy = new RES_TRIAL_TOWER_STAGE_RESULT();

        return new CmdResult(dummy);
    }

    public static CmdResult TrialTowerStageStart(REQ_TRIAL_TOWER_STAGE_START data)
    {
        // The tower stage start reply is default and does not copy back the stage.
        RES_TRIAL_TOWER_STAGE_START dummy = new RES_TRIAL_TOWER_STAGE_START();

        return new CmdResult(dummy);
    }

    #region Tutorial

    //=====================================
    // Tutorial Complete Request
    //=====================================
    public static CmdResult RequestTutorialComplete(REQ_TUTORIAL_COMPLETE data)
    {
        // The tutorial complete reply is default, and completion is not recorded, so
        // RequestTutorialInfo never sees it.
        RES_TUTORIAL_COMPLETE dummy = new RES_TUTORIAL_COMPLETE();

        return new CmdResult(dummy);
    }

    //=====================================
    // Tutorial Info Request
    //=====================================
    public static CmdResult RequestTutorialInfo(REQ_TUTORIAL_INFO data)
    {
        // The tutorial info reply is default.
        RES_TUTORIAL_INFO dummy = new RES_TUTORIAL_INFO();

        return new CmdResult(dummy);
    }

    #endregion // Tutorial

    #region Character

    //=====================================
    // 회원탈퇴 처리
    //=====================================
    public static CmdResult UnregistUser(REQ_UNREGIST_USER data)
    {
        // The unregister reply is default, and nothing here removes account data.
        RES_UNREGIST_USER dummy = new RES_UNREGIST_USER();

        return new CmdResult(dummy);
    }

    //=====================================
    // 캐릭터 강화
    //=====================================
    public static CmdResult UseImproveItem(REQ_USE_IMPROVE_ITEM data)
    {
        // The improve item reply is default, and no stat change is computed here.
        RES_USE_IMPROVE_ITEM dummy = new RES_USE_IMPROVE_ITEM();

        return new CmdResult(dummy);
    }

    #endregion


    //=====================================
    // 디버그 요청 처리
    //=====================================
    public static CmdResult AddCharater(REQ_ADD_CHARATER data)
    {
        // The add character reply is default, and UserInfo's character list is left as it is, so
        // StoryStageResult and TempResult see no new character.
        RES_ADD_CHARATER dummy = new RES_ADD_CHARATER();

        return new CmdResult(dummy);
    }

    public static CmdResult ChangeLeaderCharacter(REQ_CHANGE_LEADER_CHARACTER data)
    {
        // The leader change reply is default.
        RES_CHANGE_LEADER_CHARACTER dummy = new RES_CHANGE_LEADER_CHARACTER();

        return new CmdResult(dummy);
    }

    public static CmdResult ImproveCharacterStat(REQ_IMPROVE_CHARACTER_STAT data)
    {
        // The stat improvement reply is default for any stat sent.
        RES_IMPROVE_CHARACTER_STAT dummy = new RES_IMPROVE_CHARACTER_STAT();

        return new CmdResult(dummy);
    }
}
