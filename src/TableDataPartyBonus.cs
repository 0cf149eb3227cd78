/*
 * Reads a party-bonus row into three float lists and two sprite names: ten level penalties, party
 * bonuses and penalty-party bonuses, with each bonus list padded by a leading 0. The XML overload
 * returns the instance unchanged.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class TableDataPartyBonus : ITableData
{
	private enum COLUMN
	{
		PenaltyLv1 = 0,
		PenaltyLv2,
		PenaltyLv3,
		PenaltyLv4,
		PenaltyLv5,
		PenaltyLv6,
		PenaltyLv7,
		PenaltyLv8,
		PenaltyLv9,
		PenaltyLv10,
		PartyBonus2,
		PartyBonus3,
		PartyBonus4,
		EXPSprite,
		GOLDSprite,
		PenaltyPartyBonus1,
		PenaltyPartyBonus2,
		PenaltyPartyBonus3



		
	};

	public List<float> lst_Penalty;
	public List<float> lst_PartyBonus;
	public List<float> lst_PenaltyPartyBonus;
	
	public string expSprite;
	public string goldSprite;

	public override string reference_code { get ; set ; }
	public override int reference_id { get ; set ; }
	
	
	public override ITableData Parse(string[] node)
	{
		reference_id = TableParserUtility.GetInt(node, (int)TableDataPartyBonus.COLUMN.PenaltyLv1 );
		reference_code = TableParserUtility.GetString(node, (int)TableDataPartyBonus.COLUMN.PenaltyLv1);

		// Each list is rebuilt on every Parse; lst_Penalty index i holds column i, that is
		// PenaltyLv(i+1).
		lst_Penalty = new List<float>();
		for (int i = 0; i < 10; ++i) 
		{
			lst_Penalty.Add(TableParserUtility.GetFloat(node, i));
		}

		// Index 0 is a fixed 0 and indexes 1 to 3 hold columns 10 to 12, so index n holds
		// PartyBonus(n+1).
		lst_PartyBonus = new List<float>();
		lst_PartyBonus.Add(0);
		for (int i = 0; i < 3; ++i) 
		{
			lst_PartyBonus.Add(TableParserUtility.GetFloat(node, 10 + i));
		}

		lst_PenaltyPartyBonus = new List<float>();
		// Same padding for columns 15 to 17: index n holds PenaltyPartyBonus n for n from 1 to 3.
		lst_PenaltyPartyBonus.Add(0);
		for (int i = 0; i < 3; ++i) 
		{
			lst_PenaltyPartyBonus.Add(TableParserUtility.GetFloat(node, 15 + i));
		}

		expSprite = TableParserUtility.GetString(node, (int)TableDataPartyBonus.COLUMN.EXPSprite);
		goldSprite =  TableParserUtility.GetString(node, (int)TableDataPartyBonus.COLUMN.GOLDSprite);
		
		return this;
	}
	
	public override ITableData Parse(XmlNode node)
	{
		return this;
	}
	
}
