/*
 * Decodes the requests and results for putting a skill into a skill book and taking it out. Each
 * constructor reads fixed-width fields from offset 0 in declaration order. There are no size
 * constants or Init methods, so the widths come from the reads: 12 bytes for the equip request, 20
 * for its result, 4 for the removal request and 12 for its result.
 */
using System;

namespace MMO {
	//------------------------------------------------------------------------
	/* 스킬북에 스킬 장착 아이템 정보 */
	public struct CSPACKET_INVEN_SKILLBOOK_EQUIPITEM_INFO {
		public UInt64	item_DB_index;
		public UInt32	skill_id;

		public	CSPACKET_INVEN_SKILLBOOK_EQUIPITEM_INFO( byte[] packet ) {
			UInt32 point = 0;
			UInt32 size = 8;
			item_DB_index = Packet_Encoder.GetUInt64( size, point, packet );
			point = point + size;

			size = 4;
			skill_id = Packet_Encoder.GetUInt32( size, point, packet );
			point = point + size;
		}
	};
	//------------------------------------------------------------------------
	/* 스킬북에 스킬 장착하여서 나온 결과 정보 */
	public struct CSPACKET_INVEN_SKILLBOOK_EQUIPITEM_RLT {
		public UInt64	item_DB_index;
		public UInt32	skill_id;				/* 장착할 스킬 ID */
		public UInt64	unEquipItem_DB_index;	/* 체인지 될 스킬북안의 스킬 item_DB_index, 없는 경우 : 0 */

		public	CSPACKET_INVEN_SKILLBOOK_EQUIPITEM_RLT( byte[] packet ) {
			UInt32 point = 0;
			UInt32 size = 8;
			item_DB_index = Packet_Encoder.GetUInt64( size, point, packet );
			point = point + size;

			size = 4;
			skill_id = Packet_Encoder.GetUInt32( size, point, packet );
			point = point + size;

			size = 8;
			// unEquipItem_DB_index sits at offset 12, after the 8-byte item index and the 4-byte
			// skill id.
			unEquipItem_DB_index = Packet_Encoder.GetUInt64( size, point, packet );
			point = point + size;
		}
	};
	//------------------------------------------------------------------------
	/* 스킬북에 스킬 제거 아이템 정보 */
	public struct CSPACKET_INVEN_SKILLBOOK_UNEQUIPITEM_INFO {
		public UInt32	skill_id;

		public	CSPACKET_INVEN_SKILLBOOK_UNEQUIPITEM_INFO( byte[] packet ) {
			UInt32 point = 0;

			UInt32 size = 4;
			// The removal request carries only the 4-byte skill id, with no item index.
			skill_id = Packet_Encoder.GetUInt32( size, point, packet );
			point = point + size;
		}
	};
	//------------------------------------------------------------------------
	/* 스킬북에 스킬 제거하여서 나온 결과 정보 */
	public struct CSPACKET_INVEN_SKILLBOOK_UNEQUIPITEM_RLT {
		public UInt64	item_DB_index;
		public UInt32	skill_id;

		public	CSPACKET_INVEN_SKILLBOOK_UNEQUIPITEM_RLT( byte[] packet ) {
			UInt32 point = 0;
			UInt32 size = 8;
			item_DB_index = Packet_Encoder.GetUInt64( size, point, packet );
			point = point + size;

			size = 4;
			skill_id = Packet_Encoder.GetUInt32( size, point, packet );
			point = point + size;
		}
	};
}
