using UnityEngine;
using System.Runtime.InteropServices;


namespace MMO
{
#region [SPACKET_SINGLE_DUNGEON]

#region [WEEK DUNGEON]

// 주간 던전 정보
[StructLayoutAttribute(LayoutKind.Sequential)]
public struct CSPACKET_SINGLE_DUNGEON_WEEK_INFO {
	public byte					nFreePlayCount; // [Char] 무료 플레이 카운트
	public byte					nFreePlayReset; // [Char] 무료 플레이 초기화 여부
	public uint					nDungeonTicketItemID; // [UInt] 던전 입장권 아이템 ID
	public ushort				nDungeonTicketItemQty; // [Short] 던전 입장권 아이템 수량
	public uint					nAnnihilGrade; // [UInt] 전멸전 숙련도
	public uint					nAnnihilStage; // [UInt] 전멸전 스테이지 ID
	public uint					nDefenceGrade; // [UInt] 영웅 디펜스 숙련도
	public uint					nDefenceStage; // [UInt] 영웅 디펜스 스테이지 ID
	
	public CSPACKET_SINGLE_DUNGEON_WEEK_INFO(byte[] packet){
		// The offset always starts at zero, so the buffer must begin exactly at this record's
		// first field with any header already removed.
		uint offset = 0;
		// The size variable is reused: it is set only when the field width changes, and it carries
		// over across runs of fields of the same width.
		uint size = Defines.SIZE_BYTE;
		// The single-byte reader takes no size argument, but size still has to hold SIZE_BYTE so
		// that the offset advances correctly.
		nFreePlayCount = Packet_Encoder.GetByte(offset, packet);
		offset += size;
		nFreePlayReset = Packet_Encoder.GetByte(offset, packet);
		offset += size;
		// The size must be reset before each change in width. Leaving it at SIZE_BYTE here would
		// read the ticket ID from too few bytes and misplace every later field.
		size = Defines.SIZE_UINT;
		nDungeonTicketItemID = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
		size = Defines.SIZE_USHORT;
		nDungeonTicketItemQty = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;
		size = Defines.SIZE_UINT;
		nAnnihilGrade = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
		// These four fields share the SIZE_UINT set above, so adding a field of another width in
		// the middle needs its own size assignment and a reset afterwards.
		nAnnihilStage = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
		nDefenceGrade = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
		nDefenceStage = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
	}
	
	/// <summary>
	/// Init clears every field to zero in place. It is the reset path for reusing a record without
	/// parsing a buffer.
	/// </summary>
	public void Init() {
		nFreePlayCount = (byte)0;
		nFreePlayReset = (byte)0;
		nDungeonTicketItemID = (uint)0;
		nDungeonTicketItemQty = (ushort)0;
		nAnnihilGrade = (uint)0;
		nAnnihilStage = (uint)0;
		nDefenceGrade = (uint)0;
		nDefenceStage = (uint)0;
	}
}
// 주간 던전 정보

// 주간 던전 시작
[StructLayoutAttribute(LayoutKind.Sequential)]
public struct CSPACKET_SINGLE_DUNGEON_WEEK_START_INFO {
	public uint					nStageID; // [UInt] 스테이지 ID
	
	public CSPACKET_SINGLE_DUNGEON_WEEK_START_INFO(byte[] packet){
		uint offset = 0;
		uint size = Defines.SIZE_UINT;
		nStageID = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
	}
	
	public void Init() {
		nStageID = (uint)0;
	}
}

/// <summary>
/// This is the server's reply to a week start. The token read first is the value the matching
/// finish record carries back.
/// </summary>
[StructLayoutAttribute(LayoutKind.Sequential)]
public struct CSPACKET_SINGLE_DUNGEON_WEEK_START_RESULT {
	public ulong				nStartTocken; // [ULong] 토큰
	public uint					nStageID; // [UInt] 스테이지 ID
	public byte					nFreePlayCount; // [Char] 무료 플레이 카운트
	public byte					nFreePlayReset; // [Char] 무료 플레이 초기화 여부
	public uint					nDungeonTicketItemID; // [UInt] 던전 입장권 아이템 ID
	public ushort				nDungeonTicketItemQty; // [Short] 던전 입장권 아이템 수량
	public CSPACKET_SINGLE_DUNGEON_GROW_CHAR_INFO sCharacterInfo;
	
	/// <summary>
	/// The layout is the 8-byte token, the stage ID, the free play bytes and the ticket data,
	/// followed by one 71-byte character block.
	/// </summary>
	public CSPACKET_SINGLE_DUNGEON_WEEK_START_RESULT(byte[] packet){
		uint offset = 0;
		uint size = Defines.SIZE_ULONG;
		nStartTocken = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;
		size = Defines.SIZE_UINT;
		nStageID = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
		size = Defines.SIZE_BYTE;
		nFreePlayCount = Packet_Encoder.GetByte(offset, packet);
		offset += size;
		nFreePlayReset = Packet_Encoder.GetByte(offset, packet);
		offset += size;
		size = Defines.SIZE_UINT;
		nDungeonTicketItemID = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
		size = Defines.SIZE_USHORT;
		nDungeonTicketItemQty = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;
		// Each character block on the wire is a fixed 71 bytes, so this size must match what the
		// CSPACKET_SINGLE_DUNGEON_GROW_CHAR_INFO constructor reads. If that record grows or
		// shrinks, every 71u in this file must change with it, or all fields after the block
		// shift.
		size = 71u;
		// The next 71 bytes from the current offset are handed to the nested record, which parses
		// them from its own offset zero.
		sCharacterInfo = new CSPACKET_SINGLE_DUNGEON_GROW_CHAR_INFO(Packet_Encoder.GetByte(size, offset, packet));
		offset += size;
	}
	
	public void Init() {
		nStartTocken = (ulong)0;
		nStageID = (uint)0;
		nFreePlayCount = (byte)0;
		nFreePlayReset = (byte)0;
		nDungeonTicketItemID = (uint)0;
		nDungeonTicketItemQty = (ushort)0;
		// Init gives the nested record its default value, so all of its fields read as zero rather
		// than holding stale data.
		sCharacterInfo = new CSPACKET_SINGLE_DUNGEON_GROW_CHAR_INFO();
	}
}
// 주간 던전 시작

// 주간 던전 종료
[StructLayoutAttribute(LayoutKind.Sequential)]
public struct CSPACKET_SINGLE_DUNGEON_WEEK_FINISH_INFO {
	public ulong				nStartTocken; // [ULong] 시작 토큰
	public uint					nStageID; // [UInt] 스테이지 ID
	public ushort				nMonsterKillCount; // [Short] 몬스터 처치 수
	public ushort				nStageClearTime; // [Short] 스테이지 클리어 시간
	public byte					nIsStageClear; // [Char] 스테이지 클리어 여부
	public ushort				nStagePauseTime; // [Short] 일시정지 시간
	
	/// <summary>
	/// The start token comes first and must be the value received in the start result for the same
	/// run.
	/// </summary>
	public CSPACKET_SINGLE_DUNGEON_WEEK_FINISH_INFO(byte[] packet){
		uint offset = 0;
		uint size = Defines.SIZE_ULONG;
		nStartTocken = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;
		size = Defines.SIZE_UINT;
		nStageID = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
		size = Defines.SIZE_USHORT;
		nMonsterKillCount = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;
		nStageClearTime = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;
		// A one-byte flag sits between two 16-bit fields, so the reads rely on the buffer being
		// packed with no alignment padding.
		size = Defines.SIZE_BYTE;
		nIsStageClear = Packet_Encoder.GetByte(offset, packet);
		offset += size;
		size = Defines.SIZE_USHORT;
		nStagePauseTime = Packet_Encoder.GetUInt16(size, offset, packet);
	}
	
	public void Init() {
		nStartTocken = (ulong)0;
		nStageID = (uint)0;
		nMonsterKillCount = (ushort)0;
		nStageClearTime = (ushort)0;
		nIsStageClear = (byte)0;
		nStagePauseTime = (ushort)0;
	}
}

[StructLayoutAttribute(LayoutKind.Sequential)]
public struct CSPACKET_SINGLE_DUNGEON_WEEK_FINISH_RESULT {
	public uint					nStageID; // [UInt] 스테이지 ID
	public ushort				nStageClearTime; // [Short] 스테이지 클리어 시간
	public byte					nIsStageClear; // [Char] 스테이지 클리어 여부
	public byte					nFreePlayCount; // [Char] 무료 플레이 카운트
	public byte					nFreePlayReset; // [Char] 무료 플레이 초기화 여부
	public uint					nDungeonTicketItemID; // [UInt] 던전 입장권 아이템 ID
	public ushort				nDungeonTicketItemQty; // [Short] 던전 입장권 아이템 수량
	public ulong				nAddGold; // [ULong]획득 골드
	public ulong				nAddExp; // [ULong]획득 경험치
	public ulong				nTotalGold; // [ULong]최대 보유량 초과 골드
	public ulong				nTotalExp; // [ULong] 최대 보유량 초과 경험치
	public uint					nAnnihilGrade; // [UInt] 전멸전 숙련도
	public uint					nAnnihilStage; // [UInt] 전멸전 스테이지 ID
	public uint					nDefenceGrade; // [UInt] 영웅 디펜스 숙련도
	public uint					nDefenceStage; // [UInt] 영웅 디펜스 스테이지 ID
	
	/// <summary>
	/// The gold and experience values use 64-bit reads, and the four 32-bit grade and stage fields
	/// must follow them in this order.
	/// </summary>
	public CSPACKET_SINGLE_DUNGEON_WEEK_FINISH_RESULT(byte[] packet){
		uint offset = 0;
		uint size = Defines.SIZE_UINT;
		nStageID = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
		size = Defines.SIZE_USHORT;
		nStageClearTime = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;
		size = Defines.SIZE_BYTE;
		nIsStageClear = Packet_Encoder.GetByte(offset, packet);
		offset += size;
		nFreePlayCount = Packet_Encoder.GetByte(offset, packet);
		offset += size;
		nFreePlayReset = Packet_Encoder.GetByte(offset, packet);
		offset += size;
		size = Defines.SIZE_UINT;
		nDungeonTicketItemID = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
		size = Defines.SIZE_USHORT;
		nDungeonTicketItemQty = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;
		// These four 64-bit values are read back to back under a single SIZE_ULONG setting.
		size = Defines.SIZE_ULONG;
		nAddGold = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;
		nAddExp = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;
		nTotalGold = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;
		nTotalExp = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;
		size = Defines.SIZE_UINT;
		nAnnihilGrade = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
		nAnnihilStage = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
		nDefenceGrade = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
		nDefenceStage = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
	}
	
	public void Init() {
		nStageID = (uint)0;
		nStageClearTime = (ushort)0;
		nIsStageClear = (byte)0;
		nFreePlayCount = (byte)0;
		nFreePlayReset = (byte)0;
		nDungeonTicketItemID = (uint)0;
		nDungeonTicketItemQty = (ushort)0;
		nAddGold = (ulong)0;
		nAddExp = (ulong)0;
		nTotalGold = (ulong)0;
		nTotalExp = (ulong)0;
		nAnnihilGrade = (uint)0;
		nAnnihilStage = (uint)0;
		nDefenceGrade = (uint)0;
		nDefenceStage = (uint)0;
	}
}
// 주간 던전 종료

#endregion [WEEK DUNGEON]

#region [ENDLESS DUNGEON]

// 무한 던전 정보
[StructLayoutAttribute(LayoutKind.Sequential)]
public struct CSPACKET_SINGLE_DUNGEON_ENDLESS_INFO {
	public byte					nFreePlayCount; // [Char] 무료 플레이 카운트
	public byte					nFreePlayReset; // [Char] 무료 플레이 초기화 여부
	public uint					nDungeonTicketItemID; // [UInt] 던전 입장권 아이템 ID
	public ushort				nDungeonTicketItemQty; // [Short] 던전 입장권 아이템 수량
	public CSPACKET_SINGLE_DUNGEON_GROW_CHAR_INFO sCharacterInfo;
	public uint					nStageCurrent; // [UInt] 스테이지 현재 단계
	public uint					nStageReach; // [UInt] 스테이지 최고 도달 단계
	
	/// <summary>
	/// The reads here follow the declaration order, including the character block between the
	/// ticket data and the stage fields.
	/// </summary>
	public CSPACKET_SINGLE_DUNGEON_ENDLESS_INFO(byte[] packet){
		uint offset = 0;
		uint size = Defines.SIZE_BYTE;
		nFreePlayCount = Packet_Encoder.GetByte(offset, packet);
		offset += size;
		nFreePlayReset = Packet_Encoder.GetByte(offset, packet);
		offset += size;
		size = Defines.SIZE_UINT;
		nDungeonTicketItemID = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
		size = Defines.SIZE_USHORT;
		nDungeonTicketItemQty = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;
		// This is the same fixed 71-byte character block as in the week start result. The two
		// stage fields after it are read only once offset has moved past the whole block.
		size = 71u;
		// The character block sits between the ticket quantity and the stage fields, so its place
		// in this read order is part of the wire layout.
		sCharacterInfo = new CSPACKET_SINGLE_DUNGEON_GROW_CHAR_INFO(Packet_Encoder.GetByte(size, offset, packet));
		offset += size;
		size = Defines.SIZE_UINT;
		nStageCurrent = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
		nStageReach = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
	}
	
	public void Init() {
		nFreePlayCount = (byte)0;
		nFreePlayReset = (byte)0;
		nDungeonTicketItemID = (uint)0;
		nDungeonTicketItemQty = (ushort)0;
		// Init resets the nested character record to its default value along with the other
		// fields.
		sCharacterInfo = new CSPACKET_SINGLE_DUNGEON_GROW_CHAR_INFO();
		nStageCurrent = (uint)0;
		nStageReach = (uint)0;
	}
}
// 무한 던전 정보

// 무한 던전 시작
[StructLayoutAttribute(LayoutKind.Sequential)]
public struct CSPACKET_SINGLE_DUNGEON_ENDLESS_START_INFO {
	public uint					nStageID; // [UInt] 스테이지 ID
	
	public CSPACKET_SINGLE_DUNGEON_ENDLESS_START_INFO(byte[] packet){
		uint offset = 0;
		uint size = Defines.SIZE_UINT;
		nStageID = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
	}
	
	public void Init() {
		nStageID = (uint)0;
	}
}

[StructLayoutAttribute(LayoutKind.Sequential)]
public struct CSPACKET_SINGLE_DUNGEON_ENDLESS_START_RESULT {
	public ulong				nStartTocken; // [ULong] 토큰
	public uint					nStageID; // [UInt] 스테이지 ID
	public byte					nFreePlayCount; // [Char] 무료 플레이 카운트
	public byte					nFreePlayReset; // [Char] 무료 플레이 초기화 여부
	public uint					nDungeonTicketItemID; // [UInt] 던전 입장권 아이템 ID
	public ushort				nDungeonTicketItemQty; // [Short] 던전 입장권 아이템 수량
	
	public CSPACKET_SINGLE_DUNGEON_ENDLESS_START_RESULT(byte[] packet){
		uint offset = 0;
		uint size = Defines.SIZE_ULONG;
		nStartTocken = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;
		size = Defines.SIZE_UINT;
		nStageID = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
		size = Defines.SIZE_BYTE;
		nFreePlayCount = Packet_Encoder.GetByte(offset, packet);
		offset += size;
		nFreePlayReset = Packet_Encoder.GetByte(offset, packet);
		offset += size;
		size = Defines.SIZE_UINT;
		nDungeonTicketItemID = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
		size = Defines.SIZE_USHORT;
		nDungeonTicketItemQty = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;
	}
	
	public void Init() {
		nStartTocken = (ulong)0;
		nStageID = (uint)0;
		nFreePlayCount = (byte)0;
		nFreePlayReset = (byte)0;
		nDungeonTicketItemID = (uint)0;
		nDungeonTicketItemQty = (ushort)0;
	}
}
// 무한 던전 시작

// 무한 던전 종료
[StructLayoutAttribute(LayoutKind.Sequential)]
public struct CSPACKET_SINGLE_DUNGEON_ENDLESS_FINISH_INFO {
	public ulong				nStartTocken; // [ULong] 시작 토큰
	public uint					nStageID; // [UInt] 스테이지 ID
	public ushort				nMonsterKillCount; // [Short] 몬스터 처치 수
	public ushort				nStageClearTime; // [Short] 스테이지 클리어 시간
	public byte					nIsStageClear; // [Char] 스테이지 클리어 여부
	public ushort				nStagePauseTime; // [Short] 일시정지 시간
	
	public CSPACKET_SINGLE_DUNGEON_ENDLESS_FINISH_INFO(byte[] packet){
		uint offset = 0;
		uint size = Defines.SIZE_ULONG;
		nStartTocken = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;
		size = Defines.SIZE_UINT;
		nStageID = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
		size = Defines.SIZE_USHORT;
		nMonsterKillCount = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;
		nStageClearTime = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;
		size = Defines.SIZE_BYTE;
		nIsStageClear = Packet_Encoder.GetByte(offset, packet);
		offset += size;
		size = Defines.SIZE_USHORT;
		nStagePauseTime = Packet_Encoder.GetUInt16(size, offset, packet);
	}
	
	public void Init() {
		nStartTocken = (ulong)0;
		nStageID = (uint)0;
		nMonsterKillCount = (ushort)0;
		nStageClearTime = (ushort)0;
		nIsStageClear = (byte)0;
		nStagePauseTime = (ushort)0;
	}
}

[StructLayoutAttribute(LayoutKind.Sequential)]
public struct CSPACKET_SINGLE_DUNGEON_ENDLESS_FINISH_RESULT {
	public const int Size = (int)PacketSize.SIZE_SINGLE_DUNGEON_ENDLESS_FINISH_RESULT; // 4 + 2 + 1 + 4 + 2 + 1 + 1 + 4 + 2 + 8 * 4 + 4
	public uint					nStageID; // [UInt] 스테이지 ID
	public ushort				nStageClearTime; // [Short] 스테이지 클리어 시간
	public byte					nIsStageClear; // [Char] 스테이지 클리어 여부
	public uint					nNextStageID; // [UInt] 다음 스테이지 ID
	public ushort				nOpenLevel; // [Short] 던전 오픈 레벨
	public byte					nFreePlayCount; // [Char] 무료 플레이 카운트
	public byte					nFreePlayReset; // [Char] 무료 플레이 초기화 여부
	public uint					nDungeonTicketItemID; // [UInt] 던전 입장권 아이템 ID
	public ushort				nDungeonTicketItemQty; // [Short] 던전 입장권 아이템 수량
	public ulong				nAddGold; // [ULong] 획득 골드
	public ulong				nAddExp; // [ULong] 획득 경험치
	public ulong				nTotalGold; // [ULong] 최대 보유량 초과 골드
	public ulong				nTotalExp; // [ULong] 최대 보유량 초과 경험치
	public uint					nStageReach; // [UInt] 스테이지 최고 도달 단계
	
	/// <summary>
	/// The next stage ID and the open level come straight after the clear flag, which sets this
	/// record apart from the week finish result.
	/// </summary>
	public CSPACKET_SINGLE_DUNGEON_ENDLESS_FINISH_RESULT(byte[] packet){
		uint offset = 0;
		uint size = Defines.SIZE_UINT;
		nStageID = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
		size = Defines.SIZE_USHORT;
		nStageClearTime = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;
		size = Defines.SIZE_BYTE;
		nIsStageClear = Packet_Encoder.GetByte(offset, packet);
		offset += size;
		size = Defines.SIZE_UINT;
		nNextStageID = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
		size = Defines.SIZE_USHORT;
		nOpenLevel = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;
		size = Defines.SIZE_BYTE;
		nFreePlayCount = Packet_Encoder.GetByte(offset, packet);
		offset += size;
		nFreePlayReset = Packet_Encoder.GetByte(offset, packet);
		offset += size;
		size = Defines.SIZE_UINT;
		nDungeonTicketItemID = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
		size = Defines.SIZE_USHORT;
		nDungeonTicketItemQty = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;
		// The four 64-bit gold and experience values are read in the order add gold, add exp,
		// total gold, total exp.
		size = Defines.SIZE_ULONG;
		nAddGold = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;
		nAddExp = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;
		nTotalGold = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;
		nTotalExp = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;
		size = Defines.SIZE_UINT;
		nStageReach = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
	}
	
	public void Init() {
		nStageID = (uint)0;
		nStageClearTime = (ushort)0;
		nIsStageClear = (byte)0;
		nNextStageID = (uint)0;
		nOpenLevel = (ushort)0;
		nFreePlayCount = (byte)0;
		nFreePlayReset = (byte)0;
		nDungeonTicketItemID = (uint)0;
		nDungeonTicketItemQty = (ushort)0;
		nAddGold = (ulong)0;
		nAddExp = (ulong)0;
		nTotalGold = (ulong)0;
		nTotalExp = (ulong)0;
		nStageReach = (uint)0;
	}
}
// 무한 던전 종료

#endregion [ENDLESS DUNGEON]

#region [MEMORY DUNGEON]

// 기억 던전 정보
[StructLayoutAttribute(LayoutKind.Sequential)]
public struct CSPACKET_SINGLE_DUNGEON_MEMORY_INFO {
	public const int Size = (int)PacketSize.SIZE_SINGLE_DUNGEON_MEMORY_INFO; // 1 + 1 + 4 + 2 + 71
	public byte					nFreePlayCount; // [Char] 무료 플레이 카운트
	public byte					nFreePlayReset; // [Char] 무료 플레이 초기화 여부
	public uint					nDungeonTicketItemID; // [UInt] 던전 입장권 아이템 ID
	public ushort				nDungeonTicketItemQty; // [Short] 던전 입장권 아이템 수량
	public CSPACKET_SINGLE_DUNGEON_GROW_CHAR_INFO sCharacterInfo;
	
	public CSPACKET_SINGLE_DUNGEON_MEMORY_INFO(byte[] packet){
		uint offset = 0;
		uint size = Defines.SIZE_BYTE;
		nFreePlayCount = Packet_Encoder.GetByte(offset, packet);
		offset += size;
		nFreePlayReset = Packet_Encoder.GetByte(offset, packet);
		offset += size;
		size = Defines.SIZE_UINT;
		nDungeonTicketItemID = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
		size = Defines.SIZE_USHORT;
		nDungeonTicketItemQty = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;
		// This is the same fixed 71-byte character block. It is the last field, so the advance
		// after it only matters if more fields are added.
		size = 71u;
		sCharacterInfo = new CSPACKET_SINGLE_DUNGEON_GROW_CHAR_INFO(Packet_Encoder.GetByte(size, offset, packet));
		offset += size;
	}
	
	public void Init() {
		nFreePlayCount = (byte)0;
		nFreePlayReset = (byte)0;
		nDungeonTicketItemID = (uint)0;
		nDungeonTicketItemQty = (ushort)0;
		sCharacterInfo = new CSPACKET_SINGLE_DUNGEON_GROW_CHAR_INFO();
	}
}
// 기억 던전 정보

// 기억 던전 테마 스테이지 정보
[StructLayoutAttribute(LayoutKind.Sequential)]
public struct CSPACKET_SINGLE_DUNGEON_MEMORY_STAGE_INFO {
	public const int Size = (int)PacketSize.SIZE_SINGLE_DUNGEON_MEMORY_STAGE_INFO; // 4 + 1
	public uint					nStageID; // [UInt] 스테이지 ID
	public byte					nGrade; // [Char] 등급

	
	/// <summary>
	/// The stage ID comes first and the one-byte grade follows it. The record occupies 4 + 1 bytes
	/// when SIZE_UINT is 4.
	/// </summary>
	public CSPACKET_SINGLE_DUNGEON_MEMORY_STAGE_INFO(byte[] packet){
		uint offset = 0;
		uint size = Defines.SIZE_UINT;
		nStageID = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
		size = Defines.SIZE_BYTE;
		nGrade = Packet_Encoder.GetByte(offset, packet);
	}
	
	public void Init() {
		nStageID = (uint)0;
		nGrade = (byte)0;
	}
}


// 기억 던전 테마 완료 보상 요청
[StructLayoutAttribute(LayoutKind.Sequential)]
public struct CSPACKET_SINGLE_DUNGEON_MEMORY_THEME_REWARD_INFO {
	public const int Size = (int)PacketSize.SIZE_SINGLE_DUNGEON_MEMORY_THEME_REWARD_INFO; // 2
	public ushort				nThemeID;
	
	/// <summary>
	/// The theme ID is a 16-bit value, unlike the 32-bit stage IDs used elsewhere in this file.
	/// </summary>
	public CSPACKET_SINGLE_DUNGEON_MEMORY_THEME_REWARD_INFO(byte[] packet){
		uint offset = 0;
		uint size = Defines.SIZE_USHORT;
		nThemeID = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;
	}
	
	public void Init() {
		nThemeID = (ushort)0;
	}
}

[StructLayoutAttribute(LayoutKind.Sequential)]
public struct CSPACKET_SINGLE_DUNGEON_MEMORY_THEME_REWARD_RESULT {
	public const int Size = (int)PacketSize.SIZE_SINGLE_DUNGEON_MEMORY_THEME_REWARD_RESULT; // 2
	public ushort				nThemeID; // [Short] 테마 ID
	
	/// <summary>
	/// The reply echoes the theme ID in the same single 16-bit field as the request.
	/// </summary>
	public CSPACKET_SINGLE_DUNGEON_MEMORY_THEME_REWARD_RESULT(byte[] packet){
		uint offset = 0;
		uint size = Defines.SIZE_USHORT;
		nThemeID = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;
	}
	
	public void Init() {
		nThemeID = (ushort)0;
	}
}
// 기억 던전 테마 완료 보상 요청


// 기억 던전 시작 요청
[StructLayoutAttribute(LayoutKind.Sequential)]
public struct CSPACKET_SINGLE_DUNGEON_MEMORY_START_INFO {
	public const int Size = (int)PacketSize.SIZE_SINGLE_DUNGEON_MEMORY_START_INFO; // 4
	public uint					nStageID; // [UInt] 스테이지 ID
	
	public CSPACKET_SINGLE_DUNGEON_MEMORY_START_INFO(byte[] packet){
		uint offset = 0;
		uint size = Defines.SIZE_UINT;
		nStageID = Packet_Encoder.GetUInt32(size, offset, packet);
	}
	
	public void Init() {
		nStageID = (uint)0;
	}
}

[StructLayoutAttribute(LayoutKind.Sequential)]
public struct CSPACKET_SINGLE_DUNGEON_MEMORY_START_RESULT {
	public const int Size = (int)PacketSize.SIZE_SINGLE_DUNGEON_MEMORY_START_RESULT; // 8 + 4 + 1 + 1 + 4 + 2
	public ulong				nStartTocken; // [ULong] 토큰
	public uint					nStageID; // [UInt] 스테이지 ID
	public byte					nFreePlayCount; // [Char] 무료 플레이 카운트
	public byte					nFreePlayReset; // [Char] 무료 플레이 초기화 여부
	public uint					nDungeonTicketItemID; // [UInt] 던전 입장권 아이템 ID
	public ushort				nDungeonTicketItemQty; // [Short] 던전 입장권 아이템 수량
	
	public CSPACKET_SINGLE_DUNGEON_MEMORY_START_RESULT(byte[] packet){
		uint offset = 0;
		uint size = Defines.SIZE_ULONG;
		nStartTocken = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;
		size = Defines.SIZE_UINT;
		nStageID = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
		size = Defines.SIZE_BYTE;
		nFreePlayCount = Packet_Encoder.GetByte(offset, packet);
		offset += size;
		nFreePlayReset = Packet_Encoder.GetByte(offset, packet);
		offset += size;
		size = Defines.SIZE_UINT;
		nDungeonTicketItemID = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
		size = Defines.SIZE_USHORT;
		nDungeonTicketItemQty = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;
	}
	
	public void Init() {
		nStartTocken = (ulong)0;
		nStageID = (uint)0;
		nFreePlayCount = (byte)0;
		nFreePlayReset = (byte)0;
		nDungeonTicketItemID = (uint)0;
		nDungeonTicketItemQty = (ushort)0;
	}
}
// 기억 던전 시작 요청

// 기억 던전 종료
[StructLayoutAttribute(LayoutKind.Sequential)]
public struct CSPACKET_SINGLE_DUNGEON_MEMORY_FINISH_INFO {
	public ulong				nStartTocken; // [ULong] 시작 토큰
	public uint					nStageID; // [UInt] 스테이지 ID
	public ushort				nMonsterKillCount; // [Short] 몬스터 처치 수
	public ushort				nStageClearTime; // [Short] 스테이지 클리어 시간
	public byte					nIsStageClear; // [Char] 스테이지 클리어 여부
	public ushort				nStagePauseTime; // [Short] 일시정지 시간
	
	public CSPACKET_SINGLE_DUNGEON_MEMORY_FINISH_INFO(byte[] packet){
		uint offset = 0;
		uint size = Defines.SIZE_ULONG;
		nStartTocken = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;
		size = Defines.SIZE_UINT;
		nStageID = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
		size = Defines.SIZE_USHORT;
		nMonsterKillCount = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;
		nStageClearTime = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;
		size = Defines.SIZE_BYTE;
		nIsStageClear = Packet_Encoder.GetByte(offset, packet);
		offset += size;
		size = Defines.SIZE_USHORT;
		nStagePauseTime = Packet_Encoder.GetUInt16(size, offset, packet);
	}
	
	public void Init() {
		nStartTocken = (ulong)0;
		nStageID = (uint)0;
		nMonsterKillCount = (ushort)0;
		nStageClearTime = (ushort)0;
		nIsStageClear = (byte)0;
		nStagePauseTime = (ushort)0;
	}
}

[StructLayoutAttribute(LayoutKind.Sequential)]
public struct CSPACKET_SINGLE_DUNGEON_MEMORY_FINISH_RESULT {
	public const int Size = (int)PacketSize.SIZE_SINGLE_DUNGEON_MEMORY_FINISH_RESULT; // 4 + 1 + 2 + 1 + 4 + 2 + 1 + 1 + 4 + 2 + 8 * 4 + 2 + 2
	public uint					nStageID; // [UInt] 스테이지 ID
	public byte					nStageClearGrade; // [Char] 스테이지 클리어 등급
	public ushort				nStageClearTime; // [Short] 스테이지 클리어 시간
	public byte					nIsStageClear; // [Char] 스테이지 클리어 여부
	public uint					nNextStageID; // [UInt] 다음 스테이지 ID
	public ushort				nOpenLevel; // [Short] 던전 오픈 레벨
	public byte					nFreePlayCount; // [Char] 무료 플레이 카운트
	public byte					nFreePlayReset; // [Char] 무료 플레이 초기화 여부
	public uint					nDungeonTicketItemID; // [UInt] 던전 입장권 아이템 ID
	public ushort				nDungeonTicketItemQty; // [Short] 던전 입장권 아이템 수량
	public ulong				nCharacterRewardGold; // [ULong] 캐릭터 획득 골드
	public ulong				nCharacterRewardExp; // [ULong] 캐릭터 획득 경험치
	public ulong				nCharacterFinalGold; // [ULong] 캐릭터 최종 골드
	public ulong				nCharacterFinalExp; // [ULong] 캐릭터 최종 경험치
	public ushort				nCharacterRewardStatPoint; // [Short] 캐릭터 획득 스탯 포인트
	public ushort				nCharacterRewardSkillPoint; // [Short] 캐릭터 획득 스킬 포인트
	
	/// <summary>
	/// The clear grade byte comes before the clear time here, which differs from the other finish
	/// results, so copying their read order would misalign this record.
	/// </summary>
	public CSPACKET_SINGLE_DUNGEON_MEMORY_FINISH_RESULT(byte[] packet){
		uint offset = 0;
		uint size = Defines.SIZE_UINT;
		nStageID = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
		size = Defines.SIZE_BYTE;
		nStageClearGrade = Packet_Encoder.GetByte(offset, packet);
		offset += size;
		size = Defines.SIZE_USHORT;
		nStageClearTime = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;
		size = Defines.SIZE_BYTE;
		nIsStageClear = Packet_Encoder.GetByte(offset, packet);
		offset += size;
		size = Defines.SIZE_UINT;
		nNextStageID = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
		size = Defines.SIZE_USHORT;
		nOpenLevel = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;
		size = Defines.SIZE_BYTE;
		nFreePlayCount = Packet_Encoder.GetByte(offset, packet);
		offset += size;
		nFreePlayReset = Packet_Encoder.GetByte(offset, packet);
		offset += size;
		size = Defines.SIZE_UINT;
		nDungeonTicketItemID = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
		size = Defines.SIZE_USHORT;
		nDungeonTicketItemQty = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;
		// The reward values and the final values are separate 64-bit fields, and the two 16-bit
		// point counts follow them.
		size = Defines.SIZE_ULONG;
		nCharacterRewardGold = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;
		nCharacterRewardExp = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;
		nCharacterFinalGold = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;
		nCharacterFinalExp = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;
		size = Defines.SIZE_USHORT;
		nCharacterRewardStatPoint = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;
		nCharacterRewardSkillPoint = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;
	}
	
	public void Init() {
		nStageID = (uint)0;
		nStageClearGrade = (byte)0;
		nStageClearTime = (ushort)0;
		nIsStageClear = (byte)0;
		nNextStageID = (uint)0;
		nOpenLevel = (ushort)0;
		nFreePlayCount = (byte)0;
		nFreePlayReset = (byte)0;
		nDungeonTicketItemID = (uint)0;
		nDungeonTicketItemQty = (ushort)0;
		nCharacterRewardGold = (ulong)0;
		nCharacterRewardExp = (ulong)0;
		nCharacterFinalGold = (ulong)0;
		nCharacterFinalExp = (ulong)0;
		nCharacterRewardStatPoint = (ushort)0;
		nCharacterRewardSkillPoint = (ushort)0;
	}
}
// 기억 던전 종료

#endregion [MEMORY DUNGEON]

#region [COMBAT DUNGEON]

// 전투 의 탑 정보
[StructLayoutAttribute(LayoutKind.Sequential)]
public struct CSPACKET_SINGLE_DUNGEON_COMBAT_INFO {
	public const int Size = (int)PacketSize.SIZE_SINGLE_DUNGEON_COMBAT_INFO; // 63 + 71 * 4
	public byte					nFreePlayCount; // [Char] 무료 플레이 카운트
	public byte					nFreePlayReset; // [Char] 무료 플레이 초기화 여부
	public uint					nDungeonTicketItemID; // [UInt] 던전 입장권 아이템 ID
	public ushort				nDungeonTicketItemQty; // [Short] 던전 입장권 아이템 수량
	public uint					nCombatGrade; // [UInt] 전투 의 탑 등급
	public ulong				nCombatScore; // [ULong] 전투 의 탑 점수
	public ulong				nCombatRank; // [ULong] 전투 의 탑 랭크
	public uint					nCombatWinCount; // [UInt] 전투 의 탑 연승 카운트
	public uint					nCombatSucc; // [UInt] 전투 의 탑 승수
	public ushort				nCombatDailyWinCnt; // [Short] 전투 의 탑 일일 승수
	public ushort				nCombatSeasonWinCnt; // [Short] 전투 의 탑 시즌 승수
	public byte					nCombatDailyReward; // [Char] 전투 의 탑 일일 승수 보상 수령 여부
	public byte					nCombatSeasonReward; // [Char] 전투 의 탑 시즌 승수 보상 수령 여부
	public uint					nCombatResetCount; // [UInt] 전투 의 탑 리셋 카운트
	public uint					nCombatGradeUpResetCount; // [UInt] 전투 의 탑 승급 리셋 카운트
	public ulong				nCombatTime; // [ULong] 전투 의 탑 시간(Date)
	public byte					nCombatCanUpgrade; // [Char] 전투 의 탑 승급 가능 횟수
	public uint					nCombatSeasonRank; // [UInt] 전투 의 탑 시즌 랭킹
	public CSPACKET_SINGLE_DUNGEON_GROW_CHAR_INFO[] sCharacterInfo;
	
	/// <summary>
	/// Many width changes occur here, and each size assignment must stay paired with the field
	/// group that follows it.
	/// </summary>
	public CSPACKET_SINGLE_DUNGEON_COMBAT_INFO(byte[] packet){
		uint offset = 0;
		uint size = Defines.SIZE_BYTE;
		nFreePlayCount = Packet_Encoder.GetByte(offset, packet);
		offset += size;
		nFreePlayReset = Packet_Encoder.GetByte(offset, packet);
		offset += size;
		size = Defines.SIZE_UINT;
		nDungeonTicketItemID = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
		size = Defines.SIZE_USHORT;
		nDungeonTicketItemQty = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;
		size = Defines.SIZE_UINT;
		nCombatGrade = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
		// Score and rank are both 64-bit, and the two 32-bit win fields come after them.
		size = Defines.SIZE_ULONG;
		nCombatScore = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;
		nCombatRank = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;
		size = Defines.SIZE_UINT;
		nCombatWinCount = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
		nCombatSucc = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
		size = Defines.SIZE_USHORT;
		nCombatDailyWinCnt = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;
		nCombatSeasonWinCnt = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;
		size = Defines.SIZE_BYTE;
		nCombatDailyReward = Packet_Encoder.GetByte(offset, packet);
		offset += size;
		nCombatSeasonReward = Packet_Encoder.GetByte(offset, packet);
		offset += size;
		size = Defines.SIZE_UINT;
		nCombatResetCount = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
		nCombatGradeUpResetCount = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
		// The time is read as a raw 64-bit value with no conversion applied in this record.
		size = Defines.SIZE_ULONG;
		nCombatTime = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;
		size = Defines.SIZE_BYTE;
		nCombatCanUpgrade = Packet_Encoder.GetByte(offset, packet);
		offset += size;
		size = Defines.SIZE_UINT;
		nCombatSeasonRank = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
		// The four character blocks follow the season rank back to back, each 71 bytes, so
		// together they take 284 bytes.
		size = 71u;
		// The count of four is fixed by the layout and is not sent in the packet. Init also
		// allocates four slots, so both places must change together.
		sCharacterInfo = new CSPACKET_SINGLE_DUNGEON_GROW_CHAR_INFO[4];
		// Each pass reads one block and then advances offset by 71. The block at index i starts 71
		// * i bytes after the season rank.
		for(int i = 0; i<4; ++i){
			sCharacterInfo[i] = 		new CSPACKET_SINGLE_DUNGEON_GROW_CHAR_INFO(Packet_Encoder.GetByte(size, offset, packet));
			offset += size;
		}
	
	}
	
	/// <summary>
	/// Init fills the character array with four default records rather than leaving it null, so
	/// code that indexes slots 0 to 3 works after a reset.
	/// </summary>
	public void Init() {
		nFreePlayCount = (byte)0;
		nFreePlayReset = (byte)0;
		nDungeonTicketItemID = (uint)0;
		nDungeonTicketItemQty = (ushort)0;
		nCombatGrade = (uint)0;
		nCombatScore = (ulong)0;
		nCombatRank = (ulong)0;
		nCombatWinCount = (uint)0;
		nCombatSucc = (uint)0;
		nCombatDailyWinCnt = (ushort)0;
		nCombatSeasonWinCnt = (ushort)0;
		nCombatDailyReward = (byte)0;
		nCombatSeasonReward = (byte)0;
		nCombatResetCount = (uint)0;
		nCombatGradeUpResetCount = (uint)0;
		nCombatTime = (ulong)0;
		nCombatCanUpgrade = (byte)0;
		nCombatSeasonRank = (uint)0;
		sCharacterInfo = new CSPACKET_SINGLE_DUNGEON_GROW_CHAR_INFO[4];
	}
}
// 전투 의 탑 정보

// 전투의 탑 상대 정보 요청
[StructLayoutAttribute(LayoutKind.Sequential)]
public struct CSPACKET_SINGLE_DUNGEON_COMBAT_RIVAL_INFO {
	public const int Size = (int)PacketSize.SIZE_SINGLE_DUNGEON_COMBAT_RIVAL_INFO; // 8 + 4 + 8 + 8 + 2 + 34 + 71 * 4
	public ulong				nUserIdx; // [ULong] 유저 고유번호
	public uint					nBaseCharType; // [UInt] 기본 캐릭터 타입
	public ulong				nCombatRank; // [ULong] 전투의 탑 순위
	public ulong				nCombatScore; // [ULong] 전투의 탑 점수
	public ushort				nIsWin; // [Short] 승/패/무승부
	public string				wstrNick; // [WCHAR] 캐릭터 닉네임
	public CSPACKET_SINGLE_DUNGEON_GROW_CHAR_INFO[] sCharacterInfo;
	
	/// <summary>
	/// The fixed-size fields come first, then the 34-byte nickname slot, and then the four
	/// character blocks.
	/// </summary>
	public CSPACKET_SINGLE_DUNGEON_COMBAT_RIVAL_INFO(byte[] packet){
		uint offset = 0;
		uint size = Defines.SIZE_ULONG;
		nUserIdx = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;
		size = Defines.SIZE_UINT;
		nBaseCharType = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;
		size = Defines.SIZE_ULONG;
		nCombatRank = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;
		nCombatScore = Packet_Encoder.GetUInt64(size, offset, packet);
		offset += size;
		size = Defines.SIZE_USHORT;
		nIsWin = Packet_Encoder.GetUInt16(size, offset, packet);
		offset += size;
		// The nickname takes a fixed 34-byte slot of UTF-16 characters, which is 17 code units
		// including padding. The slot is always skipped in full, whatever the name's length.
		size = 34u;
		wstrNick = Packet_Encoder.GetStringToUnicode(size, offset, packet);
		// Only the text before the first null character is kept, so padding in the fixed slot does
		// not reach the visible name.
		wstrNick = wstrNick.Substring(0, wstrNick.IndexOf ('\0'));
		// The offset moves by the whole 34-byte slot, not by the trimmed name length, so the
		// character blocks after it stay aligned.
		offset += size;
		// These are four fixed 71-byte character blocks, the same layout as in the combat info
		// record.
		size = 71u;
		// There are always four rival character slots, matching the four allocated by Init.
		sCharacterInfo = new CSPACKET_SINGLE_DUNGEON_GROW_CHAR_INFO[4];
		for(int i = 0; i<4; ++i){
			sCharacterInfo[i] = 		new CSPACKET_SINGLE_DUNGEON_GROW_CHAR_INFO(Packet_Encoder.GetByte(size, offset, packet));
			offset += size;
		}
	
	}
	
	/// <summary>
	/// Init sets the nickname to an empty string and allocates four default character slots,
	/// matching the shape the constructor produces.
	/// </summary>
	public void Init() {
		nUserIdx = (ulong)0;
		nBaseCharType = (uint)0;
		nCombatRank = (ulong)0;
		nCombatScore = (ulong)0;
		nIsWin = (ushort)0;
		wstrNick = string.Empty;
		sCharacterInfo = new CSPACKET_SINGLE_DUNGEON_GROW_CHAR_INFO[4];
	}
}
// 전투의 탑 상대 정보 요청

#endregion [COMBAT DUNGEON]

#endregion [SPACKET_SINGLE_DUNGEON]
}
