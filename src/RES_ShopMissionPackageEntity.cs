/*
 * Holds one mission package row from a CSPACKET_SHOP_TBL_MISSIONPACKAGE packet. It covers the
 * package id and type, mission number, name and description, the minimum and maximum mission ids,
 * the clear type and value, three reward slots with images, the reward get type, and a reward mail
 * title and text. The packet constructor flattens the packet's three parallel reward arrays into
 * numbered properties. The default constructor and the finalizer reset every property except
 * korName.
 */
using System;

[Serializable]
public class RES_ShopMissionPackageEntity
{
	#region Properties

	// mission_package_id
	public int missionPackageId
	{
		get; set;
	}
	// package_type
	public int packageType
	{
		get; set;
	}

	// mission_num
	public int missionNum
	{
		get; set;
	}

	// kor_name
	public string korName
	{
		get; set;
	}
	// desc
	public string desc
	{
		get; set;
	}
	// mission_min_id
	public int missionMinId
	{
		get; set;
	}
	// mission_max_id
	public int missionMaxId
	{
		get; set;
	}
	// clear_type
	public int clearType
	{
		get; set;
	}
	// clearValue
	public int clearValue
	{
		get; set;
	}
	// product_id_1
	public int productId1
	{
		get; set;
	}
	// reward_id_1
	public int rewardId1
	{
		get; set;
	}
	// reward_count_1
	public int rewardCount1
	{
		get; set;
	}
	// product_id_2
	public int productId2
	{
		get; set;
	}
	// reward_id_2
	public int rewardId2
	{
		get; set;
	}
	// reward_count_2
	public int rewardCount2
	{
		get; set;
	}
	// product_id_3
	public int productId3
	{
		get; set;
	}
	// reward_id_3
	public int rewardId3
	{
		get; set;
	}
	// reward_count_3
	public int rewardCount3
	{
		get; set;
	}
	// reward_get_type
	public int rewardGetType
	{
		get; set;
	}
	// reward_item_img_1
	public string rewardItemImg1
	{
		get; set;
	}
	// reward_item_img_2
	public string rewardItemImg2
	{
		get; set;
	}
	// reward_item_img_3
	public string rewardItemImg3
	{
		get; set;
	}

	// reward_mail_title
	public string rewardMailTitle
	{
		get; set;
	}
	// reward_mail_desc
	public string rewardMailDesc
	{
		get; set;
	}

	#endregion

	/// <summary>
	/// korName is not assigned, so a default-built entity has it null while desc is string.Empty.
	/// </summary>
	public RES_ShopMissionPackageEntity()
	{
		missionPackageId = 0;
		packageType = 0;
		missionNum = 0;
		desc = string.Empty;
		missionMinId = 0;
		missionMaxId = 0;
		clearType = 0;
		clearValue = 0;
		productId1 = 0;
		rewardId1 = 0;
		rewardCount1 = 0;
		productId2 = 0;
		rewardId2 = 0;
		rewardCount2 = 0;
		productId3 = 0;
		rewardId3 = 0;
		rewardCount3 = 0;
		rewardGetType = 0;
		rewardItemImg1 = string.Empty;
		rewardItemImg2 = string.Empty;
		rewardItemImg3 = string.Empty;
		rewardMailTitle = string.Empty;
		rewardMailDesc = string.Empty;
	}

	// constructor
	public RES_ShopMissionPackageEntity(MMO.CSPACKET_SHOP_TBL_MISSIONPACKAGE mission_package_)
	{
		// Ids and counts are narrowed to int by cast. Under the default unchecked context, an
		// oversized integral value wraps rather than throwing.
		missionPackageId = (int)mission_package_.m_nMissionPackageId;
		packageType = mission_package_.m_nPackageType;
		missionNum = mission_package_.m_nMissionNum;
		korName = mission_package_.m_wstrKorName;
		desc = mission_package_.m_wstrQDesc;
		missionMinId = (int)mission_package_.m_nMissionMinId;
		missionMaxId = (int)mission_package_.m_nMissionMaxId;
		clearType = mission_package_.m_nClearType;
		clearValue = mission_package_.m_nClearValue;
		// Slot 1 reads index 0 of m_nRewardType, m_nRewardItemID and m_nRewardCount, slot 2 reads
		// index 1, and slot 3 reads index 2. The type array feeds productIdN. An array shorter
		// than 3 throws IndexOutOfRangeException.
		productId1 = mission_package_.m_nRewardType[0];
		rewardId1 = (int)mission_package_.m_nRewardItemID[0];
		rewardCount1 = (int)mission_package_.m_nRewardCount[0];
		productId2 = mission_package_.m_nRewardType[1];
		rewardId2 = (int)mission_package_.m_nRewardItemID[1];
		rewardCount2 = (int)mission_package_.m_nRewardCount[1];
		productId3 = mission_package_.m_nRewardType[2];
		rewardId3 = (int)mission_package_.m_nRewardItemID[2];
		rewardCount3 = (int)mission_package_.m_nRewardCount[2];
		rewardGetType = (int)mission_package_.m_nReward_Get_Type;
		// The image, mail title and mail text strings are assigned by reference, so a null from
		// the packet stays null.
		rewardItemImg1 = mission_package_.m_wstrRewardItemImg1;
		rewardItemImg2 = mission_package_.m_wstrRewardItemImg2;
		rewardItemImg3 = mission_package_.m_wstrRewardItemImg3;
		rewardMailTitle = mission_package_.m_strReward_Mail_Title;
		rewardMailDesc = mission_package_.m_strReward_Mail_Desc;
	}

	/// <summary>
	/// Sets desc to null but the image and mail strings to string.Empty, and leaves korName as it
	/// was.
	/// </summary>
	~RES_ShopMissionPackageEntity()
	{
		missionPackageId = 0;
		packageType = 0;
		missionNum = 0;
		desc = null;
		missionMinId = 0;
		missionMaxId = 0;
		clearType = 0;
		clearValue = 0;
		productId1 = 0;
		rewardId1 = 0;
		rewardCount1 = 0;
		productId2 = 0;
		rewardId2 = 0;
		rewardCount2 = 0;
		productId3 = 0;
		rewardId3 = 0;
		rewardCount3 = 0;
		rewardGetType = 0;
		rewardItemImg1 = string.Empty;
		rewardItemImg2 = string.Empty;
		rewardItemImg3 = string.Empty;
		rewardMailTitle = string.Empty;
		rewardMailDesc = string.Empty;
	}
}
