/*
 * Holds the number of posts of one post type, read from a CSPACKET_POST_NEW_INFO packet with
 * nPostQty cast to int, or left at zero by the default constructor.
 */
using System;

[Serializable]
public class RES_PostTypeCountEntity
{
	#region Properties
	
	// post_type
	public short postType
	{
		get; set;
	}

	// tot_count
	public int totCount
	{
		get; set;
	}

	#endregion

	public RES_PostTypeCountEntity()
	{	
		postType = 0;
		totCount = 0;
	}

	// constructor
	public RES_PostTypeCountEntity(MMO.CSPACKET_POST_NEW_INFO new_info_)
	{
		postType = new_info_.nPostType;
		totCount = (int)new_info_.nPostQty;
	}
		
	~RES_PostTypeCountEntity()
	{	
		postType = 0;
		totCount = 0;
	}
}
