using UnityEngine;

// 사운드에 사용하는 키 값들을 모아놓음
public class SoundDefine
{
    #region FX
    public class FX
    {
        public static readonly string BTN_1 = "Impact_BTN_Press1";
        public static readonly string BTN_2 = "Impact_BTN_Press2";
        public static readonly string TAB_1 = "Impact_TAB_Press1";
        public static readonly string TAB_2 = "Impact_TAB_Press2";
        public static readonly string NOTIFICATION = "Impact_Notification";                 //          System/Notification 액션 됐는데 리턴됐을 때
        public static readonly string SKILLGUAGE_CHARGE = "Impact_SkillGauge_Charge";        //          UI/GaugeCharge_Loop 스킬게이지  충전했을 때
        public static readonly string SKILLGUAGE_FULLCHARGE = "Impact_SkillGauge_FullCharge";     //          System/Full 스킬 게이지 Full일 때
        public static readonly string TRANSFORM_FULLCHARGE = "Impact_DemonformGauge_FullCharge";       //UI/TransformAbility_Full 변환 게이지 Full일 때
        public static readonly string SELL = "Impact_Item_Sell";                             //          Equip_Sell
        public static readonly string EQUIPITEM = "Impact_Item_Equip";                       //          Equip/Use 아이템 장착
        public static readonly string EQUIPGEM = "Impact_Item_Gem_Equip";                    //EffectMaterial/Gem_MountOn Equip_Gem 보석 장착
        /// <summary>
        /// UNEQUIPGEM carries the same key as EQUIPGEM, so equipping and unequipping a gem play one
        /// sound; giving it its own key means that sound must exist under the new name.
        /// </summary>
        public static readonly string UNEQUIPGEM = "Impact_Item_Gem_Equip";                  //            “Impact_Item_Gem_Equip*Equip_Gem 보석 장착해재

        public static readonly string EQUIP_ENCHANT_SUCCESS = "Impact_Inchant_Success";      //  EquipEnchant    인첸트 성공
        public static readonly string EQUIP_ENCHANT_BIG_SUCCESS = "Impact_Inchant_BigSuccess"; //    EquipEnchant    대성공
        public static readonly string EQUIP_ENCHANT_FIAL = "Impact_Inchant_Fail";            //  EquipEnchant    인첸트 실패
        public static readonly string EQUIP_ENCHANT_BIG_FAIL = "Impact_Inchant_BigFail";    //  EquipEnchant    인첸트 3연박패
        public static readonly string EQUIP_ENCHANT_FILA_PROTECTE = "Impact_Inchant_Fail_P"; //    EquipEnchant    프로텍션 걸린 인첸트 실패
        public static readonly string EQUIP_ENCHANT_BIG_FAIL_PROTECTE = "Impact_Inchant_BigFail_P"; //EquipEnchant         프로텍션 걸린 인첸트 3연박패
      
        public static readonly string MONSTER_BOOK_LEVEL_UP = "Impact_Essence_Levelup";      //  MONSTER_BOOK_LEVEL_UP CHA_LevelUpOnce            정령 이펙트

        public static readonly string ITEM_UPGRADE_SOULFLY = "Impact_Item_Upgrade_SoulFly";
        public static readonly string ITEM_UPGRADE_SOULDRAIN = "Impact_Item_Upgrade_SoulDrain";
        public static readonly string ITEM_UPGRADE_BLAST = "Impact_Item_Upgrade_Blast";
        public static readonly string ITEM_LVUP = "Impact_Item_Levelup";       //EffectMaterial/LevelUpOnce Equip_OneWord 장착아이템 강제훈련 Once
        public static readonly string CHA_STATUP = "Impact_CHA_StatUP";                      //      EquipReset_Push    영웅스탯을 초기화 할 때

        public static readonly string STONE_SLOW_TURN = "Impact_GachaCard_TurnSlow";       //  Gacha/SlowTurn   소환석 클릭해서 Drag하여 느린 회전
        public static readonly string STONE_BREAK_1 = "Impact_GachaStone_Break1"; // Gacha/Normal   일반등급 돌깨지는 소리
        public static readonly string STONE_BREAK_2 = "Impact_GachaStone_Break2";         // 일반)돌이 깨질 때
        /// <summary>
        /// These three gacha stone keys are empty strings, so any code that looks them up by name
        /// gets an empty key; any check made before playing has to treat an empty key as no sound.
        /// </summary>
        public static readonly string STONE_PRE_RARE = string.Empty; // Gacha/NormalPreExcellent
        public static readonly string STONE_BREAK_EFFECT_ACCUMULATE = string.Empty; // Gacha/BreakEffectAccumulate
        public static readonly string STONE_BREAK_EFFECT_BLAST = string.Empty; // Gacha/BreakEffectBlast
        public static readonly string GACHA_CARD_SLIDE = "Impact_GachaBox_CardSlide"; //  GachaBox_CardSlide 가차박스에서 Card가 나가는 사운드
        public static readonly string GACHA_CARD_TURN = "Impact_GachaCard_TurnNormal";     //  GachaCard_TurnCard 가차카드가 Turn하는 사운드
        public static readonly string NORMALSTONE_NORCARD = "Impact_GachaCard_Open1";    //    Normal          NormalStone안에서 Normal Card 오픈
        public static readonly string NORMALSTONE_EXCARD = "Impact_GachaCard_Open2";       //  Normal          NormalStone안에서 EX Card 오픈
        /// <summary>
        /// EXSTONE_NORCARD and NORMALSTONE_EXCARD share "Impact_GachaCard_Open2", so the open
        /// sounds form three steps: Open1 for a normal card in a normal stone, Open2 for either
        /// mixed case, and Open3 for an EX card in an EX stone.
        /// </summary>
        public static readonly string EXSTONE_NORCARD = "Impact_GachaCard_Open2";          //      EX          ExStone안에서 Normal Card 오픈
        public static readonly string EXSTONE_EXCARD = "Impact_GachaCard_Open3";           //  EX          ExStone안에서 EX Card 오픈

        public static readonly string MMO_BEAD_DROP = "Impact_Gem_Drop";               //  GemDrop          경험의 구슬 떨어짐
        public static readonly string MMO_BEAD_ROOT = "Impact_Gem_Root";            //          경험의 구슬 흡수
        public static readonly string MMO_BEAD_FULL = "Impact_Gem_Reward";            //      Gem_Reward          경험의 구슬갯수에 따라 이전 구슬사운드에 티링티링 사운드가 붙음.

        public static readonly string MMO_REWARD_BOX_OPEN = "Impact_GachaBox_Open";         //  GachaBox_Open
        public static readonly string MMO_REWARD_BOX_POPUP_OPEN = "Impact_GachaBox_PopUpOpen";  // GachaBox_Open      보상 박스 팝업 열림
        /// <summary>
        /// Same key as GACHA_CARD_SLIDE; changing one does not change the other, so a new slide
        /// sound has to be set on both fields to keep the gacha box and the reward box alike.
        /// </summary>
        public static readonly string MMO_REWARD_BOX_CARDSLIDE = "Impact_GachaBox_CardSlide"; // GachaUI        보상 상자 속 카드
        /// <summary>
        /// Same key as STAGECLEAR_APPEAR_RARE_ITEM, so the reward box EX card and the stage result
        /// rare item sound alike unless one of them is given its own key.
        /// </summary>
        public static readonly string MMO_REWARD_BOX_EXCARD = "Impact_UI_StageResult_EXCard";    //   StageClear       스테이지 클리어 Exselect
        public static readonly string MMO_QUEST_CLEAR = "Impact_Quest_Clear";        //      UI/Mission_Clear   UI나타날때 미션클리어
        public static readonly string STAGE_START = "Impact_UI_StageStart";                  //   UI_StageStart  스테이지 시작 UI가 나타날때
        /// <summary>
        /// The stage event keys start with "UI_StageEvent_" and have no "Impact_" prefix, unlike
        /// most keys in this class; a lookup that adds or strips a prefix would not match them.
        /// </summary>
        public static readonly string THEMEREWARD = "UI_StageEvent_ThemeReward";       //        Impact/UI_StageEvent_ThemeReward    지역진행   에피소드 클리어에 따른 보상
        public static readonly string EPISODECLEARBOXOPEN = "UI_StageEvent_EpisodeClearBoxOpen";  // Impact/UI_StageEvent_EpisodeClearBoxOpen 에피소드 클리어 보상박스 열기
        public static readonly string EPISODECLEARBOXOPENEFFECT = "UI_StageEvent_EpisodeClearBoxEffect"; // Impact/UI_StageEvent_EpisodeClearBoxEffect 에피소드 클리어 보상박스 보상받을때
        public static readonly string STAGECLEAR = "UI_StageEvent_StageClear";          //  Impact/UI_StageEvent_StageClear  지역진행   지역진행 스테이지 클리어 엑셀메달
        public static readonly string STAGEOPEN = "UI_StageEvent_StageOpen";            //  Impact/UI_StageEvent_StageOpen지역진행   스테이지 열림
        public static readonly string EPISODECLEAR = "UI_StageEvent_EpisodeClear"; //Impact/UI_StageEvent_EpisodeClear 지역진행 에피소드 클리어시
        public static readonly string EPISODEOPEN = "UI_StageEvent_EpisodeOpen";        //  Impact/UI_StageEvent_EpisodeOpen에피소드 오픈 떨어질 때
        public static readonly string STAGECLEARSTAR = "UI_StageEvent_Star";            //  Impact/UI_StageEvent_Star지역진행   스테이지별 클리어 별
        public static readonly string STAGECLEARLVUP = "Impact_UI_StageResult_Levelup";        // StageClear      스테이지 클리어 에 레벨업
        public static readonly string STAGECLEAR_CRASH = "Impact_UI_StageResult_Panel_Slide";        //   Start 보상받기위해 오픈
        public static readonly string STAGECLEAR_APPEAR_STAR = "Impact_UI_StageResult_Star";        //   StageClear 별 나타날 때
        public static readonly string STAGECLEAR_APPEAR_NORMAL_ITEM = "Impact_UI_StageResult_NorCard";  //   StageClear NormalItem     나타날때
        public static readonly string STAGECLEAR_APPEAR_RARE_ITEM = "Impact_UI_StageResult_EXCard";        //   StageClear 레어아이템 나타날 때

        public static readonly string PVE_RANK_UP = "Impact_PVE_Promotion";                     //      Arena/Promotion                지역진행 승강 PvE랭크업 했을 때
        public static readonly string PVE_RANK_DOWN = "Impact_PVE_Demotion";                    //      Arena/Demotiondan              지역진행 승강 PvE랭크 다운 했을 때

        public static readonly string SKILL_UPGRADE = "Impact_Skill_Upgrade";                //      Skill_SkillAdvance           스킬창 속 사용 가능 스킬 각성눌렀을 때
        public static readonly string SKILL_AWAKEN = "Impact_Skill_Awaken";                  //      Skill_SkillAwaken             스킬창 속 다음 각성 스킬 사용되러 panel이동 중

        public static readonly string INDUN_SEAL_OPEN = "Impact_SealStone_GaugeOn";          //      SealStone_GaugeOn   인던 스탬프 게이지 뜰때
        public static readonly string INDUN_SEAL_CLOSE = "Impact_SealStone_GaugeOff";       //      SealStone_GaugeOff인던 스탬프 게이지 사라질 때
        public static readonly string SOULSTONE_MIX = "Impact_Item_SoulStone_Mix";           //    Item_SoulStone_Mix                     승소 재료소울스톤들 가운데로 모이는 소리
        public static readonly string GEM_MIX = "Impact_Item_Gem_Mix";                       //              Item_Gem_Mix                     인젝션 재료젬들 가운데로 모이는 소리
        public static readonly string CHA_LVUP = "Impact_Character_LVUP";                        // CHA_LevelUp                      승소 HF 레벨업
        /// <summary>
        /// CHA_REVIVE uses the level-up key "Impact_Character_LVUP", the same one CHA_LVUP holds,
        /// so revive and level up play one sound.
        /// </summary>
        public static readonly string CHA_REVIVE = "Impact_Character_LVUP";                        //   CHA_ReviveTrans             인젝션 HF 레벨업
        public static readonly string WAYPOINT_WARP = "Impact_WayPoint_Warp";                // WayPoint/WarpAvater                                  웨이포인트에서 Warp할 때마다
        public static readonly string APPEAR_SOUL = "Impact_Soul_ComeOut";                   //     Environment/Soul/ComeOut                          필드몬스터가 죽은 후 과할 나옴
        public static readonly string GET_SOUL = "Impact_Soul_Get";                          //     Environment/Soul/Get                              영혼을 먹을 때마다

        public static readonly string HIT_2 = "Impact_Beshot_Hard1";                         //  GetHit_Hard1                          무거운 피격시 1
        public static readonly string HIT_3 = "Impact_Beshot_Hard2";                         //  GetHit_Hard2                             무거운 피격시 2
        public static readonly string HIT_4 = "Impact_Beshot_Normal1";                       //  GetHit_Normal1                         일반 피격시 1
        public static readonly string HIT_5 = "Impact_Beshot_Normal2";                       //  GetHit_Normal2                         일반 피격시 2
        public static readonly string HIT_6 = "Impact_Beshot_Soft1";                         //  GetHit_Soft1                             가벼운 피격시 1
        public static readonly string HIT_7 = "Impact_Beshot_Soft2";                         //  GetHit_Soft2                             가벼운 피격시

        public static readonly string Heal = "Impact_Heal";                                  //           State/Heal           상태이상_치료
        public static readonly string Electric = "Impact_Electric";                          //   State/Electric           상태이상_감전
        public static readonly string Bleed = "Impact_Bleed";                                //              State/Bleed               상태이상_출혈
        public static readonly string Poison = "Impact_Poison";                              //             State/Poison               상태이상_중독
        public static readonly string Slow = "Impact_Slow";                                  //              State/Slow               상태이상_둔화
        public static readonly string Stun = "Impact_Stun";                                  //              State/Stun               상태이상_스턴
        public static readonly string Freeze = "Impact_Freeze";                              //           State/Freeze                상태이상_빙결
        public static readonly string Freeze_Break = "Impact_Freeze_Break";                  //   State/FreezeBreak               상태이상_빙결해재
        public static readonly string Barricade_Hit = "Impact_Barricade_Beshot";                    //       Gadget/Barricade_Hit                잠군책상 피격시
        public static readonly string Barricade_Die = "Impact_Barricade_Die";                //      Gadget/Barricade_Die                잠군책상 파괴될때
        /// <summary>
        /// Both wood barricade keys repeat the Barricade_Hit and Barricade_Die keys above, so every
        /// barricade type shares one hit sound and one destroy sound.
        /// </summary>
        public static readonly string GADGET_WOODBARRICADES_HIT = "Impact_Barricade_Beshot";        //    Gadget/WoodBarricades_Hit              통나무 방책 피격시
        public static readonly string GADGET_WOODBARRICADES_DIE = "Impact_Barricade_Die";       //    Gadget/WoodBarricades_Die               통나무 방책 파괴될때
        public static readonly string Food = "Impact_Food_Pick";                                    //           Gadget/Food_Pick                음식 줍기
        public static readonly string GATHER_SUCCESS = "Impact_Gather_Success";                      //      Gadget/Gather_Success           채집 완료
        public static readonly string ROLL = "Impact_SpecialMove_Roll";                      //  Roll  /Normal                                          구르기
        /// <summary>
        /// This key has neither the "Impact_" prefix nor a path, unlike most keys in this class; it
        /// is looked up by this name exactly as written.
        /// </summary>
        public static readonly string GET_4 = "blueball_1";                                  //              blueball_1                     MMO 보상
        public static readonly string SHIELD_GUARD = "Impact_SpecialMove_Guard";             //      SpecialMove/Guard_Win                          방패막이
        public static readonly string SHIELD_BROKEN = "Impact_SpecialMove_Crush";            //      SpecialMove/Guard_Crush                  방패막이 깨질때    

        // GATE
        public static readonly string DOOR_BIG_METAL_OPEN = "Impact_Door_WoodMetal_Open";                     //              Door/Door_WoodMetal_Open               철문 열기
        public static readonly string DOOR_BIG_WOOD_OPEN = "Impact_Door_WoodMetal_Open";                     //          Door/Door_WoodMetal_Open               나무 성문 열기
        public static readonly string DOOR_WOOD_OPEN = "Impact_Door_WoodMetal_Open";                         //              Door/Door_WoodMetal_Open               나무문 열기
        public static readonly string PILLAR_OPEN = "Impact_Door_Soul_Disappear";                            //          Door/Door_Soul_Disappear               기둥 열기
        public static readonly string DOOR_BRIDGE = "Impact_Door_Bridge";                                    //              Door/Door_Bridge                       다리(수중) Open
        public static readonly string DOOR_PRISON = "Impact_Door_Prison";                                    //              Door/Door_SeizeUpBars                  감옥 Open

        public static readonly string SEAL_STONE_HIT = "Impact_SealStone_Beshot";                                  //    Gadget/SealStone_Hit                   봉인석 언데드 타격시
        public static readonly string SEAL_STONE_HALF_BREAK = "Impact_Sealstone_HalfDestroy";                              //      Gadget/SealStone_HalfBreak     봉인석 언데드 잔해 남김
        public static readonly string SEAL_STONE_DIE = "Impact_Sealstone_Destroy";                              //     Gadget/SealStone_Die                           봉인석 언데드 파괴될 때

        //MACHO
        public static readonly string SWPA_LAND = "Impact_Jump_ATK";                                               //          Macho/SWPA_Land            마초 스프린트 쪼개기 어택 타격
        public static readonly string SWPA_JUMP1 = "Impact_Switch_Hide";                                        //      Macho/SWPA_Jump1               마초 스프린트 쪼개기 숨기기

        //ARCHER
        public static readonly string CHARGE = "Impact_ChargeAttack_Charge";                                    //         Archer/Charge               아처 강궁타격 스태미너모음
        public static readonly string CHARGE_NOTIFY = "Impact_ChargeAttack_FullCharge";

        //BOW
        public static readonly string BOW_SMASH = "Impact_Chargeattatck_Attack1";           // Archer/Attack_Smash                     강궁타격
        public static readonly string BOW_HIT = "bow_attack_hit1";                                  //          Bow/bow_attack_hit                   강궁타격 피격
        public static readonly string BOW_SKILL_RAIN = "bow_skill01";                               //              Bow/bow_skill01                 슈팅스타
        public static readonly string BOW_SKILL_TURRET_SHOW_1 = "catapult_start_01";                      //        Bow/catapult_start_01                 투척기설치시1
        public static readonly string BOW_SKILL_TURRET_SHOW_2 = "catapult_start_02";             //          Bow/catapult_start_02                 투척기설치시2

        //BOSS
        public static readonly string BOSS_ENCOUNTER_CINEMATIC = "BGM_Impact_BossCutScene"; //           Boss/Boss_Encounter_Cinematic        보스몹 시네마틱
        /// <summary>
        /// The boss skill keys are "Boss_Skill1" and "Boss_Skill2" with no prefix, and BOSS_SKILL1
        /// is declared further down under the stage 1 group.
        /// </summary>
        public static readonly string BOSS_SKILL2 = "Boss_Skill2";       // 보스 스킬 발동 시                                           // 보스 스킬 발동 시

        //BOSS_STAGE1
        public static readonly string BOSS_SKILL1 = "Boss_Skill1";        //             Boss1/Boss_Stage1_Fly_Skill       언데드 보스 날 때            
        public static readonly string BOSS_STAGE1_DIE = "Boss_Stage1_Die";       //       Boss1/Boss_Stage1_Die               언데드 보스 파괴될 때   
        public static readonly string BOSS_ATTACK = "Boss_Attack";

        //ARROWRAIN_
        public static readonly string ARROWRAIN_DROP = "Impact_ArrowRain_ArrowDrop";               //              Bow/ArrowRain_ArrowDrop     화살비 떨어지는 사운드
        /// <summary>
        /// ARROWRAIN_2ND and ARROWRAIN_3RD share "Impact_ArrowRain_SpearDrop2", so the second and
        /// third steps sound the same; only the first step differs.
        /// </summary>
        public static readonly string ARROWRAIN_1ST = "Impact_ArrowRain_SpearDrop1";              //                Bow/ArrowRain_SpearDrop1     장비 강화 때 화살비
        public static readonly string ARROWRAIN_2ND = "Impact_ArrowRain_SpearDrop2";              //                Bow/ArrowRain_SpearDrop2             3연박 장비강화 때 화살비
        public static readonly string ARROWRAIN_3RD = "Impact_ArrowRain_SpearDrop2";              //                Bow/ArrowRain_SpearDrop2             3연박 장비강화 때 화살비

        //EXPLOSIONARROW_
        public static readonly string EXPLOSION_READY = "Impact_ExplosionArrow_Ready";          //        Bow/ExplosionArrow_Ready     폭발 화살 날아가는 사운드
        /// <summary>
        /// The second and third steps share both keys, Boom2 and SmallBoom, so only the first step
        /// has its own explosion sound.
        /// </summary>
        public static readonly string EXPLOSION_BOOM1ST = "Impact_ExplosionArrow_Boom1";          //          Bow/ExplosionArrow_Boom1             장비 강화 때 폭발 화살
        public static readonly string EXPLOSION_BOOM2ND = "Impact_ExplosionArrow_Boom2";          //          Bow/ExplosionArrow_Boom2             3연박 장비강화 때 폭발 화살
        public static readonly string EXPLOSION_BOOMSMALL2ND = "Impact_ExplosionArrow_SmallBoom";     //          Bow/ExplosionArrow_SmallBoom        3연박 장비강화 때 폭발 화살 작은거
        public static readonly string EXPLOSION_BOOM3RD = "Impact_ExplosionArrow_Boom2";          //          Bow/ExplosionArrow_Boom2             3연박 장비강화 때 폭발 화살
        public static readonly string EXPLOSION_BOOMSMALL3RD = "Impact_ExplosionArrow_SmallBoom";     //          Bow/ExplosionArrow_SmallBoom        3연박 장비강화 때 폭발 화살 작은거

        //Chainarrow
        public static readonly string CHAINARROW_1ST = "Impact_ChainArrow_Link1";                 //         Bow/ChainArrow_Link1         장비 강화 때 연결 화살 사운드
        /// <summary>
        /// CHAINARROW_2ND and CHAINARROW_3RD share "Impact_ChainArrow_Link2"; only CHAINARROW_1ST
        /// differs.
        /// </summary>
        public static readonly string CHAINARROW_2ND = "Impact_ChainArrow_Link2";           //         Bow/ChainArrow_Link2         3연박 장비강화 때 화살 연결 사운드
        public static readonly string CHAINARROW_3RD = "Impact_ChainArrow_Link2";           //         Bow/ChainArrow_Link2         3연박 장비강화 때 화살 연결 사운드

        //SupportingFire
        public static readonly string SUPPOTING_1ST = "Impact_SupportingFire_Effect1";            //         Bow/Supporting_Effect1       장료시 굴러가는 포탄
        public static readonly string SUPPOTING_2ND = "Impact_SupportingFire_Effect2";            //         Bow/Supporting_Effect2       장료시 공중에 올라간 포탄 사운드
        public static readonly string SUPPOTING_3RD = "Impact_SupportingFire_Effect3";            //         Bow/Supporting_Effect3       장료시 땅 가서 터진 포탄 사운드

        //샤무니스 스킬 관련
        public static readonly string SHINMU1_SUMMON = "Shinmu1_Summon"; //         샤무니스 스킬 소환

        //Sound Of Environment
        public static readonly string EATCOIN = "Impact_Gold_Root";                          //       Gold                      동전 먹는 사운드
        public static readonly string MAKECOINSMALL = "Impact_Gold_DropSmall";               //    Gold_Drop_Small            동전 나타나는 사운드 작게
        public static readonly string MAKECOINLARGE = "Impact_Gold_DropLarge";               //    Gold_Drop_Large            동전 나타나는 사운드 크게

        //TowerFire
        public static readonly string TOWERFIRE_FLY = "Tower_Fire_Fly";//날아가는           
        public static readonly string TOWERFIRE_BOMB = "Tower_Fire_Bomb";//터지는           

        // 소후트라(남법사)
        public static readonly string SORERCER_JUDGMENT_BLASET_1 = "Impact_Judgment_Blast1";
        public static readonly string SORERCER_JUDGMENT_BLASET_2 = "Impact_Judgment_Blast2";
        public static readonly string SORERCER_JUDGMENT_BLASET_3 = "Impact_Judgment_Blast3";

        //WARRIOR_
        public static readonly string ATTACK_1 = "Impact_Sword_Swing1";              // 1타-육 상->하
        public static readonly string ATTACK_2 = "Impact_Sword_Swing2";              // 2타-육 하->상
        public static readonly string ATTACK_4 = "Impact_Sword_Swing3";              // 4타-합도로 찌르기
        public static readonly string ATTACK_5 = "Impact_Sword_Swing4";              // 5타-발도로 마무리
        //MACHO_
        public static readonly string MACHO_ATTACK_1 = "Impact_Shield_Swing1";           // 1타
        public static readonly string MACHO_ATTACK_2 = "Impact_Shield_Swing2";           // 2타
        /// <summary>
        /// The third shield attack has two sounds, one for the front part and one for the end, so
        /// keys Swing3 and Swing4 both belong to the third hit and Swing5 belongs to the fourth.
        /// </summary>
        public static readonly string MACHO_ATTACK_3_1 = "Impact_Shield_Swing3";        // 3타 앞쪽
        public static readonly string MACHO_ATTACK_3_2 = "Impact_Shield_Swing4";            // 3타 끝쪽
        public static readonly string MACHO_ATTACK_4 = "Impact_Shield_Swing5";            // 4타

        //EPISODE 이펙트
        public static readonly string QUEST_SGRADE = "Impact_Quest_Sgrade";//퀘스트 완수 점수체크
        public static readonly string QUEST_CHANGEGRADE = "Impact_Quest_Changegrade";//퀘스트 완수 뷰
        public static readonly string EPISODE_CHECK = "Impact_Episode_Clear";//에피소드 클리어
        public static readonly string EPISODE_EFFECT = "Impact_Episode_Next";//에피소드 마무리 이펙트
        public static readonly string EPISODE_COMPLETE = "Impact_Episode_Complete";

        public static readonly string CONTENTS__UNLOCK = "Impact_Contents_Unlock";

        public static readonly string IMPACT_MAKE_DOING = "Impact_Make_Doing";
        public static readonly string IMPACT_MAKE_SUCCESS = "Impact_Make_Success";
        public static readonly string IMPACT_MAKE_BIGSUCCESS = "Impact_Make_BigSuccess";
        public static readonly string IMPACT_MAKE_FAIL = "Impact_Make_Fail";

        public static readonly string IMPACT_SHOP_BUY = "Impact_Shop_Buy";
        public static readonly string IMPACT_SEND_REWARD = "Impact_Send_Reward";
        public static readonly string IMPACT_ESSENCE_USE = "Impact_Essence_Use";
        public static readonly string IMPACT_TAKE_ORBTHROW = "Impact_Take_OrbThrow";
        public static readonly string IMPACT_MAKE_FINISH = "Impact_Make_Finish";
        public static readonly string IMPACT_BOSSRAID_REWARD = "Impact_Bossraid_Reward";
        public static readonly string IMPACT_DUNGEON_UNLOCK = "Impact_Dungeon_Unlock";
        public static readonly string IMPACT_EQUIP_AUTO = "Impact_Equip_Auto";
        public static readonly string IMPACT_GACHATICKET_OPEN = "Impact_GachaTicket_Open_get";
        public static readonly string IMPACT_USE_CHARM = "Impact_Use_Charm";
        public static readonly string IMPACT_ASURA_THUNDERSTOMP_BLAST = "Impact_Asura_ThunderStomp_Blast";
    }
    #endregion

    #region FX_GROUP
    /// <summary>
    /// Group names for sounds that are chosen among several clips, for hits, deaths, voices and
    /// monster casts, rather than single clip keys; these are group names, not file names.
    /// </summary>
    public class FX_GROUP
    {
        public static readonly string TICK = "TICK";

        /// <summary>
        /// "Hit" and "Die" are short, general names, so a group added elsewhere with the same name
        /// would take the same lookup.
        /// </summary>
        public static readonly string HIT = "Hit";
        public static readonly string DIE = "Die";

        //BOW
        public static readonly string BOW_SMASH_VOICE = "BowSmashVoice";        // BOW 강타 보이스
        public static readonly string ARCHER_ATTACK = "ArcherAttack";          // 활 크리티컬 사운드

        /// <summary>
        /// Unlike the other group names here, these two values follow the "Impact_" clip key
        /// pattern of the FX class, so they look like single clip names held in the group table.
        /// </summary>
        public static readonly string BOW_ATTACK_1 = "Impact_Bow_Shooting1"; //       Bow/Attack_1                     활 1타
        public static readonly string BOW_ATTACK_2 = "Impact_Bow_Shooting2";//        Bow/Attack_2                     활 2타

        //BOW-SKILL
        public static readonly string BOW_SKILL_TUREET_SHOW = "TurretShow";//     투척기 소환시간에 맞게 흐려지도록


        //히트 음성 사운드
        public static readonly string WARRIOR_HIT_VOICE = "WarriorHitVoice";
        public static readonly string MACHO_HIT_VOICE = "MachoHitVoice";
        public static readonly string BOW_HIT_VOICE = "BowHitVoice";
        public static readonly string SORCERER_HIT_VOICE = "SorcererHitVoice";

        //MONSTER_
        public static readonly string MON_SMALL1_CASTING = "MON_SMALL1_CASTING";
        public static readonly string MON_SMALL1_DIE = "MON_SMALL1_DIE";

        public static readonly string MON_SMALL2_CASTING = "MON_SMALL2_CASTING";
        public static readonly string MON_SMALL2_DIE = "MON_SMALL2_DIE";

        public static readonly string MON_SMALL3_CASTING = "MON_SMALL3_CASTING";
        public static readonly string MON_SMALL3_DIE = "MON_SMALL3_DIE";

        public static readonly string MON_LARGE1_CASTING = "MON_LARGE1_CASTING";
        public static readonly string MON_LARGE1_DIE = "MON_LARGE1_DIE";

        public static readonly string MON_LARGE2_CASTING = "MON_LARGE2_CASTING";
        public static readonly string MON_LARGE2_DIE = "MON_LARGE2_DIE";

        public static readonly string MON_LARGE3_CASTING = "MON_LARGE3_CASTING";
        public static readonly string MON_LARGE3_DIE = "MON_LARGE3_DIE";

        public static readonly string MON_BIG1_CASTING = "MON_BIG1_CASTING";
        public static readonly string MON_BIG1_DIE = "MON_BIG1_DIE";


        public static readonly string MON_BIG2_CASTING = "MON_BIG2_CASTING";
        public static readonly string MON_BIG2_DIE = "MON_BIG2_DIE";


        public static readonly string MON_BIG3_CASTING = "MON_BIG3_CASTING";
        public static readonly string MON_BIG3_DIE = "MON_BIG3_DIE";

        public static readonly string MON_MAGICIAN1_CASTING = "MON_MAGICIAN1_CASTING";
        public static readonly string MON_MAGICIAN1_DIE = "MON_MAGICIAN1_DIE";


        public static readonly string MON_MAGICIAN2_CASTING = "MON_MAGICIAN2_CASTING";
        public static readonly string MON_MAGICIAN2_DIE = "MON_MAGICIAN2_DIE";


        public static readonly string MON_MAGICIAN3_CASTING = "MON_MAGICIAN3_CASTING";
        public static readonly string MON_MAGICIAN3_DIE = "MON_MAGICIAN3_DIE";


        public static readonly string MON_HUMANMALE1_CASTING = "MON_HUMANMALE1_CASTING";
        public static readonly string MON_HUMANMALE1_DIE = "MON_HUMANMALE1_DIE";


        public static readonly string MON_HUMANMALE2_CASTING = "MON_HUMANMALE2_CASTING";
        public static readonly string MON_HUMANMALE2_DIE = "MON_HUMANMALE2_DIE";


        public static readonly string MON_HUMANMALE3_CASTING = "MON_HUMANMALE3_CASTING";
        public static readonly string MON_HUMANMALE3_DIE = "MON_HUMANMALE3_DIE";

        public static readonly string MON_HUMANFEMALE1_CASTING = "MON_HUMANFEMALE1_CASTING";
        public static readonly string MON_HUMANFEMALE1_DIE = "MON_HUMANFEMALE1_DIE";


        public static readonly string MON_HUMANFEMALE2_CASTING = "MON_HUMANFEMALE2_CASTING";
        public static readonly string MON_HUMANFEMALE2_DIE = "MON_HUMANFEMALE2_DIE";


        public static readonly string MON_HUMANFEMALE3_CASTING = "MON_HUMANFEMALE3_CASTING";
        public static readonly string MON_HUMANFEMALE3_DIE = "MON_HUMANFEMALE3_DIE";


        /// <summary>
        /// The first monkey family is split into A and B variants, each with its own cast and death
        /// group, while the second monkey family has one pair.
        /// </summary>
        public static readonly string MON_MONKEY1_A_CASTING = "MON_MONKEY1_A_CASTING";
        public static readonly string MON_MONKEY1_A_DIE = "MON_MONKEY1_A_DIE";


        public static readonly string MON_MONKEY1_B_CASTING = "MON_MONKEY1_B_CASTING";
        public static readonly string MON_MONKEY1_B_DIE = "MON_MONKEY1_B_DIE";


        public static readonly string MON_MONKEY2_CASTING = "MON_MONKEY2_CASTING";
        public static readonly string MON_MONKEY2_DIE = "MON_MONKEY2_DIE";

        //몬스터 공격 사운드
        public static readonly string MON_ATTACK_SWORD_1 = "MON_ATTACK_SWORD_1";
        public static readonly string MON_ATTACK_LANDSTOMP = "MON_ATTACK_LANDSTOMP";
        public static readonly string MON_ATTACK_BOW = "MON_ATTACK_BOW";
    }
    #endregion

    /// <summary> BGM </summary>
    #region BGM
    public class BGM
    {
        /// <summary>
        /// The name BGM_1 says nothing of its scene; the value is the boss fight track.
        /// </summary>
        public static readonly string BGM_1 = "BGM_FightBoss";//         ?? Boss Bgm

        /// <summary>
        /// These keys differ from the ConnectionName entries of the same name: the BGM class holds
        /// "BGM_Impact_..." track names, and ConnectionName holds "MissionClear" and "MissionFail".
        /// </summary>
        public static readonly string MISSION_CLEAR = "BGM_Impact_StageClear";//        Common/MissionClear        MISSION CLEAR Bgm
        public static readonly string MISSION_FAIL = "BGM_Impact_MissionFail";       //         Common/MissionFail        MISSION FAIL Bgm
    }
    #endregion

    #region ConnectionName

    /// <summary>
    /// Names for the music of each scene or state. The first block holds short names and some
    /// entries reused from elsewhere; the second block holds "BGM_" track names.
    /// </summary>
    public class ConnectionName
    {
        public static readonly string LOGIN = "Logintitle";     // 로그인 화면
        /// <summary>
        /// PROLOGUE and BGM_GuildLobby both hold "BGM_Guild_Lobby", so the prologue and the guild
        /// lobby play the same track.
        /// </summary>
        public static readonly string PROLOGUE = "BGM_Guild_Lobby";    // 프롤로그(스토리 연출 전)
        public static readonly string EPILOGUE_1 = "BGM_Common_GamePlay";    // 에필로그(첫번째 스토리 연출 후)
        public static readonly string EPILOGUE_2 = "BGM_MMOField3_Hell";    // 에필로그(두번째 스토리 연출 후)
        /// <summary>
        /// INGAME holds a name that does not follow the "BGM_" pattern, and its own comment says
        /// another entry is used in place of the in-game one.
        /// </summary>
        public static readonly string INGAME = "avatartActionTest"; // 인게임    (지금 인게임 마스터를 못찾는 관계로 그냥 다른걸로 함)
        public static readonly string MISSION_CLEAR = "MissionClear";         // MISSION CLEAR Bgm
        public static readonly string MISSION_FAIL = "MissionFail";         // MISSION FAIL Bgm
        public static readonly string BOSS = "Boss";                // BOSS 전투   
        public static readonly string BGM = "Bgm";
        public static readonly string LOBBY_BGM = "LobbyBgm";

        /// <summary>
        /// LOGIN and Login differ only by case and hold different values, "Logintitle" and
        /// "BGM_Login"; member names in C# are case-sensitive, so the one referenced decides which
        /// track plays.
        /// </summary>
        public static readonly string Login = "BGM_Login";
        public static readonly string BGM_CharacterSelect = "BGM_CharacterSelect";
        public static readonly string BGM_BaseCamp = "BGM_BaseCamp";
        public static readonly string BGM_MMOLobby_BlossomTown = "BGM_MMOLobby_BlossomTown";     // 시범도시 (메인 로비)
        public static readonly string BGM_GuildLobby = "BGM_Guild_Lobby";
        /// <summary>
        /// The name says in-game play, but the comment marks this track for the last stage boss
        /// fight; ConnectionName.BOSS holds a separate value for boss battles.
        /// </summary>
        public static readonly string BGM_InGamePlay = "BGM_InGamePlay";     //마지막 스테이지 보스전
        public static readonly string BGM_MMOField_Mountain = "BGM_MMOField_Mountain";
        public static readonly string BGM_MMOField_Desert = "BGM_MMOField_Desert";
        public static readonly string BGM_MMOField_Hell = "BGM_MMOField_Hell";
        public static readonly string BGM_BossRaid_1 = "BGM_BossRaid_1";        // 보스레이드
        public static readonly string BGM_Tutorial = "BGM_Tutorial";       // 튜토리얼
        public static readonly string BGM_Mine = "BGM_Mine";             // 채굴
        public static readonly string BGM_PVP_Scuffle = "BGM_PVP_Scuffle";      // 대인전
       
    }
    #endregion
}
