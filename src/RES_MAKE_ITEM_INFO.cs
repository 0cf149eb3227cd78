/*
 * Make-item info request with no fields, answered by makeable IDs, a special ID with start and end
 * dates, special item lists, a job type and banner text, plus equipment, lock, book and material
 * data.
 */
using System;
using System.Collections.Generic;

public class REQ_MAKE_ITEM_INFO : REQ_BASE
{
    public REQ_MAKE_ITEM_INFO()
    {
        cmd = WebCmd.MAKE_ITEM_INFO;
    }
}

public class RES_MAKE_ITEM_INFO : RES_BASE
{
    /// <summary>
    /// Most collections start empty here, but AvaSpItemList is not created and stays null until
    /// assigned.
    /// </summary>
    public RES_MAKE_ITEM_INFO()
    {
        MakeItemList = new List<int>();
        SpItemList = new List<int>();
		EquipItemList = new Dictionary<long, KeyValuePair<int, int>>();
		RemoveLockList = new List<long> ();
		BookItemList = new List<SecretBook> ();
		MaterialItem = new List<BaseItem> ();
    }

    public List<int> MakeItemList { get; set; }
    public int SpecialID {get; set;}
    public DateTime StartDate {get; set;}
    public DateTime EndDate {get; set;}
    public List<int> SpItemList {get; set;}
    public List<int> AvaSpItemList {get; set;}
    public int JobType {get; set;}
    public string BannerImg {get; set;}
    public string BannerTitle {get; set;}
	/// <summary>
	/// Keyed by a long ID; each value pairs two ints.
	/// </summary>
	public Dictionary <long, KeyValuePair<int, int>> EquipItemList {get; set;}
	public List <long> RemoveLockList {get; set;}
	public List<SecretBook> BookItemList  {get; set;}
	public List<BaseItem>MaterialItem {get; set;} //제작 아이템 제료템 리스트
}
