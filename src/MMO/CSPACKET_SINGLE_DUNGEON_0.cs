/*
 * Decodes single-dungeon records (resurrection cost, free-play counters, the grow mode's character
 * roster, stage, theme, start and finish data) from byte arrays that each hold one record at index
 * zero. Every constructor keeps a local offset passed by value to the reader, reads one field at
 * its explicit width and advances by that width before the next read, so statement order is the
 * wire layout. A nested record is read by handing a byte array for its slot to the inner
 * constructor. Fixed-length arrays take their counts from Protocol_Item constants rather than from
 * the packet.
 */
using UnityEngine;

namespace MMO
{
///////////////////////////////////////////////
public struct CSPACKET_SINGLE_DUNGEON_RESURRECTION_RESULT
{
	public	ulong			nCostCrystalGreen;
	public	ulong			nFinalCrystalGreen;

	// 생성자
	public CSPACKET_SINGLE_DUNGEON_RESURRECTION_RESULT(byte[] packet)
	{
		// The offset starts at zero, so packet must be this record alone, not a larger buffer with
		// the record somewhere inside.
		uint offset = 0;

		uint size = Packet_Encoder._UInt64Size;
		nCostCrystalGreen = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;

		size = Packet_Encoder._UInt64Size;
		nFinalCrystalGreen = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;
	}

	public void Init()
	{
		nCostCrystalGreen = 0;
		nFinalCrystalGreen = 0;
	}
};//


///////////////////////////////////////////////
public struct CSPACKET_SINGLE_DUNGEON_FREEUSE_INFO
{
	public	byte			nDungeonType;
	public	byte			nFreePlayCount;
	public	byte			nFreePlayReset;

	// 생성자
	public CSPACKET_SINGLE_DUNGEON_FREEUSE_INFO(byte[] packet)
	{
		uint offset = 0;

		// GetByte takes only the offset; size is set so that the step after it matches a byte
		// field's width.
		uint size = Packet_Encoder._ByteSize;
		nDungeonType = Packet_Encoder.GetByte(offset, packet);
		offset += size;

		size = Packet_Encoder._ByteSize;
		nFreePlayCount = Packet_Encoder.GetByte(offset, packet);
		offset += size;

		size = Packet_Encoder._ByteSize;
		nFreePlayReset = Packet_Encoder.GetByte(offset, packet);
		offset += size;
	}

	public void Init()
	{
		nDungeonType = 0;
		nFreePlayCount = 0;
		nFreePlayReset = 0;
	}
};//



/// /////////////////////////////////////////////
public struct	CSPACKET_SINGLE_DUNGEON_FREEUSE_INIT_RESULT
{
	public	byte			nFreePlayCount;
	public	byte			nFreePlayReset;
	public	ulong			nFinalCrystalGreen;
	public	ulong			nFinalCrystalRed;
	
	// 생성자
	public CSPACKET_SINGLE_DUNGEON_FREEUSE_INIT_RESULT(byte[] packet)
	{
		uint offset = 0;

		// Two single bytes come first, so the green crystal total starts at 2 × _ByteSize and the
		// red one _UInt64Size after that.
		uint size = Packet_Encoder._ByteSize;
		nFreePlayCount = Packet_Encoder.GetByte(offset,packet);
		offset += size;

		size = Packet_Encoder._ByteSize;
		nFreePlayReset = Packet_Encoder.GetByte(offset,packet);
		offset += size;

		size = Packet_Encoder._UInt64Size;
		nFinalCrystalGreen = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;

		size = Packet_Encoder._UInt64Size;
		nFinalCrystalRed = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;
	}		
	
	public void Init()
	{
		nFreePlayCount = 0;
		nFreePlayReset = 0;
		nFinalCrystalGreen = 0;
		nFinalCrystalRed = 0;
	}			
};//

/// /////////////////////////////////////////////
public struct	CSPACKET_SINGLE_DUNGEON_GROW_CHAR_SUMMARY_INFO
{
	public	uint					nCharacter;				// 케릭터 코드
	public	ushort					nCharacterLevel;		// 케릭터 레벨
	public	int						nBattlePower;			// 전투력
	public	uint					jobStep;
	public	uint[]					nUseSkillD;
	
	// 생성자
	public CSPACKET_SINGLE_DUNGEON_GROW_CHAR_SUMMARY_INFO(byte[] packet)
	{
		// Reads from index zero, so packet must already be this summary's own bytes.
		uint offset = 0;

		uint size = Packet_Encoder._UIntSize;
		nCharacter = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;

		size = Packet_Encoder._UShortSize;
		nCharacterLevel = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;

		size = Packet_Encoder._UIntSize;
		// The value is signed and read with GetInt at _UIntSize width, so its slot is as wide as
		// the unsigned fields around it.
		nBattlePower = Packet_Encoder.GetInt(size, offset, packet);
		offset += size;

		size = Packet_Encoder._UIntSize;
		jobStep = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;

		size = Packet_Encoder._UIntSize;
		// The array is allocated on every parse and filled with MAX_USE_SKILL_SLOT consecutive
		// 32-bit ids, so the record takes that many _UIntSize steps after jobStep. The length
		// comes from the constant and is not carried in the packet.
		nUseSkillD = new uint[Protocol_Item.MAX_USE_SKILL_SLOT];
		for(int i=0; i< Protocol_Item.MAX_USE_SKILL_SLOT; ++i)
		{
			nUseSkillD[i] = Packet_Encoder.GetUInt32(size, offset, packet);
			offset += size;
		}
	}		
	
	/// <summary>
	/// Replaces nUseSkillD with a fresh zeroed array of the same length, so code indexing a cleared
	/// summary doesn't hit null.
	/// </summary>
	public void Init()
	{
		nCharacter = 0; 
		nCharacterLevel = 0;
		nBattlePower = 0;
		jobStep = 0;
		nUseSkillD = new uint[Protocol_Item.MAX_USE_SKILL_SLOT];
	}			
};//
/// /////////////////////////////////////////////
public struct	CSPACKET_SINGLE_DUNGEON_GROW_CHAR_INFO
{
	/// <summary>
	/// The constructor steps by per-field sizes and never reads Size, so a layout change has to be
	/// made in both places to keep them in agreement.
	/// </summary>
	public const int Size = (int)PacketSize.SIZE_SINGLE_DUNGEON_GROW_CHAR_INFO; // 4 + 8 + 2 + 4 + 4 + 4 * 4 + 1 + 4 * 3 + 4 * 4 + 4
	public	uint					nCharacter;				// 케릭터 코드
	public	ulong					nTotalExp;				// 누적경험치
	public	ushort					nCharacterLevel;		// 케릭터 레벨
	public	int						nBattlePower;			// 전투력
	public	uint					jobStep;				// 직업 단계
	public	uint[]					nEquip;					// 등록된 장비 : 0:머리, 1:갑옷, 2,3: 기타
	public	byte					nWeaponEnchanLevel;		// 무기 강화 수치
	public	uint[]					nUseSkillD;				// 등록된 스킬들
	public	uint[]					costume;
	public	byte[]					nCostumeShow;

	
	// 생성자
	public CSPACKET_SINGLE_DUNGEON_GROW_CHAR_INFO(byte[] packet)
	{
		uint offset = 0;
		
		uint size = Packet_Encoder._UIntSize;
		nCharacter = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;

		size = Packet_Encoder._UInt64Size;
		nTotalExp = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;

		size = Packet_Encoder._UShortSize;
		nCharacterLevel = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;

		size = Packet_Encoder._UIntSize;
		// Signed value read from a _UIntSize slot with GetInt, as in the summary record.
		nBattlePower = Packet_Encoder.GetInt(size, offset, packet);
		offset += size;

		size = Packet_Encoder._UIntSize;
		jobStep = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;

		size = Packet_Encoder._UIntSize;
		// Equipment ids are a block of WEARING_SLOT_TYPE_NUM 32-bit values read back to back.
		nEquip = new uint[Protocol_Item.WEARING_SLOT_TYPE_NUM];
		for(int i=0; i < Protocol_Item.WEARING_SLOT_TYPE_NUM; ++i)
		{
			nEquip[i] = Packet_Encoder.GetUInt32(size, offset, packet);
			offset += size;
		}

		size = Packet_Encoder._ByteSize;
		// The enchant level is one byte, so the skill block starts _ByteSize after the last
		// equipment id, not a full uint later.
		nWeaponEnchanLevel = Packet_Encoder.GetByte(offset, packet);
		offset += size;
		
		size = Packet_Encoder._UIntSize;
		nUseSkillD = new uint[Protocol_Item.MAX_USE_SKILL_SLOT];
		for(int i=0; i < Protocol_Item.MAX_USE_SKILL_SLOT; ++i)
		{
			nUseSkillD[i] = Packet_Encoder.GetUInt32(size, offset, packet);
			offset += size;
		}
		size = Packet_Encoder._UIntSize;
		// Costume ids and their show flags are two separate blocks, both
		// WEARING_COSTUME_SLOT_TYPE_NUM long: all the ids first, then one byte per slot. Index i
		// therefore lines up across both arrays.
		costume = new uint[Protocol_Item.WEARING_COSTUME_SLOT_TYPE_NUM];
		for( int i = 0; i < Protocol_Item.WEARING_COSTUME_SLOT_TYPE_NUM; ++i )
		{
			costume[i] = Packet_Encoder.GetUInt32( size, offset, packet );
			offset += size;
		}
		size = Packet_Encoder._ByteSize;
		nCostumeShow = new byte[Protocol_Item.WEARING_COSTUME_SLOT_TYPE_NUM];
		for(int i = 0; i < Protocol_Item.WEARING_COSTUME_SLOT_TYPE_NUM; ++i)
		{
			nCostumeShow[i] = Packet_Encoder.GetByte(offset, packet);
			offset += size;
		}
	}		
	
	/// <summary>
	/// Scalars go to zero, and nEquip and nUseSkillD get fresh zeroed arrays.
	/// </summary>
	public void Init()
	{
		nCharacter = 0; 
		nTotalExp = 0;
		nCharacterLevel = 0;
		nBattlePower = 0;
		jobStep = 0;
		nEquip = new uint[4];
		nWeaponEnchanLevel = 0;
		nUseSkillD = new uint[Protocol_Item.MAX_USE_SKILL_SLOT];
	}			
};//
/// /////////////////////////////////////////////
public struct	CSPACKET_SINGLE_DUNGEON_GROW_INFO
{
	public	byte									nFreePlayCount;					// 무료 플레이 카운트
	public	byte									nFreePlayReset;					// 무료 플레이 리셋 횟수

	public	uint									nDungeonTicketItemID;			// 던전 입장 가능 수 충전 아이템
	public	ushort									nDungeonTicketItemQty;			// 던전 입장 가능 수 충전 아이템 수량
	public	CSPACKET_SINGLE_DUNGEON_GROW_CHAR_SUMMARY_INFO[]	sCharacterInfo;	// 등록된 캐릭터
	
	public	uint									nCurrentStage;					// 진행중인 다음 스테이지 ID
	public	uint									nUsableLastStage;				// 마지막 공략 스테이지 ID

	// 생성자
	public CSPACKET_SINGLE_DUNGEON_GROW_INFO(byte[] packet)
	{
		// Two bytes, a 32-bit ticket item id and a 16-bit quantity come before the roster, so the
		// first summary starts at 2 × _ByteSize + _UIntSize + _UShortSize.
		uint offset = 0;

		uint size = Packet_Encoder._ByteSize;
		nFreePlayCount = Packet_Encoder.GetByte(offset, packet);
		offset += size;

		size = Packet_Encoder._ByteSize;
		nFreePlayReset = Packet_Encoder.GetByte(offset, packet);
		offset += size;

		size = Packet_Encoder._UIntSize;
		nDungeonTicketItemID = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;

		size = Packet_Encoder._UShortSize;
		nDungeonTicketItemQty = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;

		// Each roster entry takes SINGLE_DUNGEON_GROW_CHAR_SUMMARY_INFO_SIZE bytes. The offset
		// steps by this constant whatever the summary reads, so the constant has to match the
		// summary layout: uint, ushort, int, uint, then MAX_USE_SKILL_SLOT uints.
		size = Protocol_Item.SINGLE_DUNGEON_GROW_CHAR_SUMMARY_INFO_SIZE;
		// The roster always has POSSESSION_MAX_CHARACTER_QTY entries; the count comes from the
		// constant, not from the packet.
		sCharacterInfo = new CSPACKET_SINGLE_DUNGEON_GROW_CHAR_SUMMARY_INFO[Protocol_Item.POSSESSION_MAX_CHARACTER_QTY];
		for(int i=0; i < Protocol_Item.POSSESSION_MAX_CHARACTER_QTY; ++i)
		{
			// GetByte with a width returns a byte array here, which the summary constructor parses
			// from its own index zero; that is why the inner constructor needs no offset.
			sCharacterInfo[i] = new CSPACKET_SINGLE_DUNGEON_GROW_CHAR_SUMMARY_INFO(Packet_Encoder.GetByte(size,offset,packet));
			offset += size;
		}

		// Stage ids follow the whole roster, starting POSSESSION_MAX_CHARACTER_QTY ×
		// SINGLE_DUNGEON_GROW_CHAR_SUMMARY_INFO_SIZE bytes after the roster's start.
		size = Packet_Encoder._UIntSize;
		nCurrentStage = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;

		size = Packet_Encoder._UIntSize;
		nUsableLastStage = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
	}		
	
	public void Init()
	{
		nFreePlayCount = 0;
		nFreePlayReset = 0;
		nDungeonTicketItemID = 0;
		nDungeonTicketItemQty = 0;
		// The fresh four-slot roster holds default structs, so their nUseSkillD arrays are null
		// until parsed or initialised.
		sCharacterInfo = new CSPACKET_SINGLE_DUNGEON_GROW_CHAR_SUMMARY_INFO[4];
		nCurrentStage = 0;
		nUsableLastStage = 0;
	}			
};//

/// /////////////////////////////////////////////
public struct	CSPACKET_SINGLE_DUNGEON_GROW_STAGE_INFO
{
	public	uint									nStageID;		// 스테이지 ID
	public	byte									nGrade;			// 스테이지 등급
	
	// 생성자
	public CSPACKET_SINGLE_DUNGEON_GROW_STAGE_INFO(byte[] packet)
	{
		uint offset = 0;

		uint size = Packet_Encoder._UIntSize;
		nStageID = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;

		size = Packet_Encoder._ByteSize;
		nGrade = Packet_Encoder.GetByte(offset, packet);
		offset += size;
	}		
	
	public void Init()
	{
		nStageID = 0;
		nGrade = 0;
	}			
};//

/// /////////////////////////////////////////////
public struct	CSPACKET_SINGLE_DUNGEON_GROW_THEME_REWARD_INFO
{
	/// <summary>
	/// The theme reward info and the theme reward result share the same one-field layout, a 16-bit
	/// theme id at index zero, so the same bytes decode as either.
	/// </summary>
	public	ushort									nThemeID;		// 테마 ID
	
	// 생성자
	public CSPACKET_SINGLE_DUNGEON_GROW_THEME_REWARD_INFO(byte[] packet)
	{
		uint offset = 0;

		uint size = Packet_Encoder._UShortSize;
		nThemeID = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;
	}		
	
	public void Init()
	{
		nThemeID = 0;
	}			
};//

/// /////////////////////////////////////////////
public struct	CSPACKET_SINGLE_DUNGEON_GROW_THEME_REWARD_RESULT
{
	public	ushort									nThemeID;		// 테마 ID
	
	// 생성자
	public CSPACKET_SINGLE_DUNGEON_GROW_THEME_REWARD_RESULT(byte[] packet)
	{
		uint offset = 0;

		uint size = Packet_Encoder._UShortSize;
		nThemeID = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;
	}		
	
	public void Init()
	{
		nThemeID = 0;
	}			
};//

/// /////////////////////////////////////////////
public struct	CSPACKET_SINGLE_DUNGEON_GROW_START_INFO
{
	public	uint									nSubCharacter;	// 지원 캐릭터 코드
	public	uint									nStageID;		// 스테이지 ID
	
	// 생성자
	public CSPACKET_SINGLE_DUNGEON_GROW_START_INFO(byte[] packet)
	{
		uint offset = 0;

		uint size = Packet_Encoder._UIntSize;
		nSubCharacter = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;

		size = Packet_Encoder._UIntSize;
		// The stage id is the last field, so no step follows it.
		nStageID = Packet_Encoder.GetUInt32(size, offset, packet);
	}		
	
	public void Init()
	{
		nSubCharacter = 0;
		nStageID = 0;
	}			
};//
/// /////////////////////////////////////////////
public struct	CSPACKET_SINGLE_DUNGEON_GROW_START_RESULT
{
	public	ulong									nStartTocken;			// 시작 토큰
	public	uint									nStageID;				// 스테이지 ID

	public	byte									nFreePlayCount;			// 무료 플레이 카운트
	public	byte									nFreePlayReset;			// 무료 플레이 리셋 횟수
	public	uint									nDungeonTicketItemID;	// 던전 입장 가능 수 충전 아이템
	public	ushort									nDungeonTicketItemQty;	// 던전 입장 가능 수 충전 아이템 수량
	
	// 생성자
	public CSPACKET_SINGLE_DUNGEON_GROW_START_RESULT(byte[] packet)
	{
		// A 64-bit token and a stage id come first. After them, the free-play bytes and ticket
		// fields are laid out as at the start of the grow info, without the roster.
		uint offset = 0;

		uint size = Packet_Encoder._UInt64Size;
		nStartTocken = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;

		size = Packet_Encoder._UIntSize;
		nStageID = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;

		size = Packet_Encoder._ByteSize;
		nFreePlayCount = Packet_Encoder.GetByte(offset, packet);
		offset += size;

		size = Packet_Encoder._ByteSize;
		nFreePlayReset = Packet_Encoder.GetByte(offset, packet);
		offset += size;

		size = Packet_Encoder._UIntSize;
		nDungeonTicketItemID = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;

		size = Packet_Encoder._UShortSize;
		nDungeonTicketItemQty = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;
	}		
	
	public void Init()
	{
		nStartTocken = 0;
		nStageID = 0;
		nFreePlayCount = 0;
		nFreePlayReset = 0;
		nDungeonTicketItemID = 0;
		nDungeonTicketItemQty = 0;
	}			
};//
/// /////////////////////////////////////////////
public struct	CSPACKET_SINGLE_DUNGEON_GROW_FINISH_INFO
{
	public	ulong									nStartTocken;			// 시작 토큰
	public	uint									nStageID;				// 스테이지 ID

	public	ushort									nStageClearTime;		// 스테이지 클리어 타임
	public	byte									nIsStageClear;			// 스테이지 클리어 여부 0 : 실패, 1 : 성공
	public	ushort									nStagePauseTime;		// 스테이지 멈춤 타임

	// 생성자
	public CSPACKET_SINGLE_DUNGEON_GROW_FINISH_INFO(byte[] packet)
	{
		// Begins with the same 64-bit token and 32-bit stage id as the start result, in the same
		// order.
		uint offset = 0;

		uint size = Packet_Encoder._UInt64Size;
		nStartTocken = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;

		size = Packet_Encoder._UIntSize;
		nStageID = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;

		size = Packet_Encoder._UShortSize;
		// Clear time and pause time are both 16-bit; the clear flag byte between them moves pause
		// time by only _ByteSize.
		nStageClearTime = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;

		size = Packet_Encoder._ByteSize;
		nIsStageClear = Packet_Encoder.GetByte(offset, packet);
		offset += size;

		size = Packet_Encoder._UShortSize;
		nStagePauseTime = Packet_Encoder.GetUInt16(size, offset, packet);
	}		
	
	public void Init()
	{
		nStartTocken = 0;
		nStageID = 0;
		nStageClearTime = 0;
		nIsStageClear = 0;
		nStagePauseTime = 0;
	}			
};//
/// /////////////////////////////////////////////
public struct	CSPACKET_SINGLE_DUNGEON_GROW_FINISH_RESULT
{
	public	uint									nStageID;						// 스테이지 ID
	public	byte									nIsStageClearGrade;				// 스테이지 클리어 등급 : 1-D, 2-C, 3-B, 4-A, 5-S
	public	ushort									nStageClearTime;				// 스테이지 클리어 타임
	public	byte									nIsStageClear;					// 스테이지 클리어 여부 0 : 실패, 1 : 성공
	public	uint									nNextStageID;					// 다음 스테이지 ID
	public	ulong									nCharacterRewardGold;			// 케릭터 보상 골드
	public	ulong									nCharacterRewardExp;			// 케릭터 보상 경험치

	public	byte									nFreePlayCount;					// 무료 플레이 카운트
	public	byte									nFreePlayReset;					// 무료 플레이 리셋 횟수

	public	uint									nDungeonTicketItemID;			// 던전 입장 가능 수 충전 아이템
	public	ushort									nDungeonTicketItemQty;			// 던전 입장 가능 수 충전 아이템 수량

	public	ulong									nCharacterFinalGold;			// 케릭터 최종 골드
	public	ulong									nCharacterFinalExp;				// 케릭터 최종 경험치
	public	ulong									nSubCharacterFinalExp;			// 서브 케릭터 최종 경험치

	// 생성자
	public CSPACKET_SINGLE_DUNGEON_GROW_FINISH_RESULT(byte[] packet)
	{
		// Reads the stage id, grade, clear time, clear flag, next stage and two rewards, then the
		// same free-play and ticket block as the start result, and ends with three final totals.
		uint offset = 0;

		uint size = Packet_Encoder._UIntSize;
		nStageID = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;

		size = Packet_Encoder._ByteSize;
		nIsStageClearGrade = Packet_Encoder.GetByte(offset, packet);
		offset += size;

		size = Packet_Encoder._UShortSize;
		nStageClearTime = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;

		size = Packet_Encoder._ByteSize;
		nIsStageClear = Packet_Encoder.GetByte(offset, packet);
		offset += size;

		size = Packet_Encoder._UIntSize;
		nNextStageID = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;

		// size is set once for the reward gold and exp pair; the two reads share it, and each
		// still needs its own offset step.
		size = Packet_Encoder._UInt64Size;
		nCharacterRewardGold = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;
		nCharacterRewardExp = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;

		size = Packet_Encoder._ByteSize;
		nFreePlayCount = Packet_Encoder.GetByte(offset, packet);
		offset += size;
		// The reset count follows the count byte directly, with size still _ByteSize from the step
		// above.
		nFreePlayReset = Packet_Encoder.GetByte(offset, packet);
		offset += size;

		size = Packet_Encoder._UIntSize;
		nDungeonTicketItemID = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;

		size = Packet_Encoder._UShortSize;
		nDungeonTicketItemQty = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;

		// The three final totals are consecutive 64-bit values that close the record; the last
		// step leaves offset at the record's full length.
		size = Packet_Encoder._UInt64Size;
		nCharacterFinalGold = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;
		nCharacterFinalExp = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;
		nSubCharacterFinalExp = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;
	}		
	
	/// <summary>
	/// Resets every one of the fourteen fields to zero.
	/// </summary>
	public void Init()
	{
		nStageID = 0;
		nIsStageClearGrade = 0;
		nStageClearTime = 0;
		nIsStageClear = 0;
		nNextStageID = 0;
		nCharacterRewardGold = 0;
		nCharacterRewardExp = 0;

		nFreePlayCount = 0;
		nFreePlayReset = 0;
		nDungeonTicketItemID = 0;
		nDungeonTicketItemQty = 0;

		nCharacterFinalGold = 0;
		nCharacterFinalExp = 0;
		nSubCharacterFinalExp = 0;
	}			
};//
/// /////////////////////////////////////////////
}
