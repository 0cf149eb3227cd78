using System;
using System.Text;


namespace MMO
{
	/// <summary>
	/// Free ticket entry of 16 bytes: two 32-bit values, then a 64-bit time.
	/// </summary>
	public struct CSPACKET_SHOP_FREETICKET
	{
		public uint nTicketID;         // 전용무료권 ID
		public uint nTicketValue;        // 전용무료권 사용가능 횟수
		public ulong nTicketUseTime;     // 전용무료권 리필 쿨타임
		
		public CSPACKET_SHOP_FREETICKET (ref uint start_point_, byte[] bytes_)
		{
			nTicketID	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_);
			nTicketValue	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_);
			nTicketUseTime	= Packet_Encoder.GetUInt64 (ref start_point_, bytes_);
		}
	}
	
	/// <summary>
	/// Purchased package entry of 33 bytes: 8 + 4 + 2 + 2 + 1 + 8 + 8.
	/// </summary>
	public struct CSPACKET_SHOP_PURCHASEPACKAGE
	{
		public ulong nPackageIdx;	//패키지 인덱스
        public uint nPackageId;		//패키지 id
        public ushort nMaxValue;	//미션 max 조건
        public ushort nCurValue;	//현재 미션 완료도
        public byte nIsGetReward;	//보상 완료 여부
        public ulong nBuyDate;	//구매 날짜(캐쉬 구매와, 이벤트로 구매한)
        public ulong nCompleteDate;	//완료 날짜;
        
		public CSPACKET_SHOP_PURCHASEPACKAGE (ref uint start_point_, byte[] bytes_)
		{
			nPackageIdx	= Packet_Encoder.GetUInt64 (ref start_point_, bytes_);
			nPackageId	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_);
			nMaxValue	= Packet_Encoder.GetUInt16 (ref start_point_, bytes_);
			nCurValue	= Packet_Encoder.GetUInt16 (ref start_point_, bytes_);
			nIsGetReward	= Packet_Encoder.GetByte (ref start_point_, bytes_);
			nBuyDate	= Packet_Encoder.GetUInt64 (ref start_point_, bytes_);
			nCompleteDate	= Packet_Encoder.GetUInt64 (ref start_point_, bytes_);
		}
	}
	
	/// <summary>
	/// Package mission entry of 25 bytes: 8 + 4 + 4 + 1 + 8.
	/// </summary>
	public struct CSPACKET_SHOP_PURCHASEPACKAGEMISSION
	{
		public ulong nPackageIdx;   //패키지 구매 인덱스
        public uint nMissonId;   //미션 조건 id
        public uint nMissionValue; //완료도
        public byte nIsComplete;	// 미션 완료 여부
        public ulong nUpdateDate;		//갱신 시간

		public CSPACKET_SHOP_PURCHASEPACKAGEMISSION (ref uint start_point_, byte[] bytes_)
		{
			nPackageIdx	= Packet_Encoder.GetUInt64 (ref start_point_, bytes_);       
			nMissonId	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_);       
			nMissionValue	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_);       
			nIsComplete	= Packet_Encoder.GetByte (ref start_point_, bytes_);       
			nUpdateDate	= Packet_Encoder.GetUInt64 (ref start_point_, bytes_);       
		}
	}
	
	/// <summary>
	/// Purchase limit entry of 16 bytes: 4 + 2 + 2 + 8.
	/// </summary>
	public struct CSPACKET_SHOP_PURCHASE_LIMIT
	{
		public uint m_nID;
        public ushort m_nBuyQty;
        public ushort m_nBuyMaxQty;
        public ulong m_nLastBuyDate;
        
		public CSPACKET_SHOP_PURCHASE_LIMIT (ref uint start_point_, byte[] bytes_)
		{
			m_nID	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			m_nBuyQty	= Packet_Encoder.GetUInt16 (ref start_point_, bytes_); 
			m_nBuyMaxQty	= Packet_Encoder.GetUInt16 (ref start_point_, bytes_); 
			m_nLastBuyDate	= Packet_Encoder.GetUInt64 (ref start_point_, bytes_); 
		}
	}
	
	/// <summary>
	/// Shop table row; all numeric fields come first and the seven strings come last, in this exact
	/// order.
	/// </summary>
	public struct CSPACKET_SHOP_TBL_SHOP
	{
		public uint nID;	//고유 id
		public ushort nCategory;	//상위 카테고리 ID 
		public ushort nGoods_Order;	//아이템 노출 순서
		public ulong nStartDay;	//이벤트 시작일(일반은 0)
		public ulong nEndDay;	//이벤트 종료일(일반은 0)
		public ushort nGoods_Tag;	//0 : 일반, 1 : NEW, 2 : 인기, 3 : 이벤트, 4 : PREMIUM
		public ushort nProduct_ItemType;	// 1 : 개별아이템, 2 : 묶음상품, 3 : 장비교환, 4 : 미션패키지 
		public uint nSell_Item_Id;	//Product_ItemType=1 그냥 가게. Product_ItemType=2 패키지 ID.
		public uint nSell_Item_Count;	//Product_ItemType=1 그냥 가게. Product_ItemType=2 패키지 수량.
		public uint nMileage;		//구매시 얻는 마일리지
		public uint m_nFree_ResetTime;	//무료아이템 초기화 시간
		public ushort m_nFree_Count;	//무료 구매 카운트 50 이 설정되어 있으면 50번 구매 가능
		public ushort m_nFree_CoolTime;	//무료 구매 쿨 타임(초단위) 0 이면 무제한 구매
		public uint m_nMaterialItem_ID;	 // 결제에 사용되는 재료 아이템 ID
		public ushort m_nMaterialItem_Count;	// 결제에 사용되는 재료 아이템 수량
		public uint m_nWealth_Type;	// 소비 자원 타입(1: 아데나, 2: GP, 3:RP, 4: 캐시)
		public uint m_nWealth_Value;	// 소비 자원 값
		public ushort m_nSale_Cost;	//판매가(아데나)
		public ushort m_nOnOff;		//0:ON, 1:OFF 게임내 상점 상품 판매 여부
		public ushort m_nPlayOpenScene;	// 코스튬 다이얼로그에서 보여줄 애니메이션 ID
		public ushort m_nPurchase_Id;	//결제 아이템 ID
		public ushort m_nChoiceGroupID;	// 복수 선택 보상 아이템을 구성하는 그룹
		public ushort m_nCategoryID;	// 복수 선택 보상 아이템을 다시 나누는 카테고리
		public byte m_nLimitUse;	// 소지 제한 여부(0: 없음, 1: 있음) Shop_Item_Limit 참고
		public ushort m_nLimitCount;	// 소지 제한 수
		public ushort m_nLimitCountResetTime;	// 소지 초기화 시간(분, 0: 초기화 없음)
		public string m_strGoodsName;	// 상품 명
		public string m_strGoodsStringName;	// 상품 명. 한글, 영문 명칭 함수
		public string m_strGoodsDesc;	// 상품 설명 한글
		public string m_strGoodsStringDesc;	// 상품 설명. 한글, 영문 설명 함수
		public string m_strGoodsImage;	// 상점창에서 보이는 이미지
		public string m_strLimitTypeDesc;	// 제한 종류 설명
		public string m_strLimitValueDesc;	// 제한 값 설명
		
		public CSPACKET_SHOP_TBL_SHOP (ref uint start_point_, byte[] bytes_)
		{
			nID	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			nCategory	= Packet_Encoder.GetUInt16 (ref start_point_, bytes_); 
			nGoods_Order	= Packet_Encoder.GetUInt16 (ref start_point_, bytes_); 
			nStartDay	= Packet_Encoder.GetUInt64 (ref start_point_, bytes_); 
			nEndDay	= Packet_Encoder.GetUInt64 (ref start_point_, bytes_); 
			nGoods_Tag	= Packet_Encoder.GetUInt16 (ref start_point_, bytes_); 
			nProduct_ItemType	= Packet_Encoder.GetUInt16 (ref start_point_, bytes_); 
			nSell_Item_Id	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			nSell_Item_Count	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			nMileage	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			m_nFree_ResetTime	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			m_nFree_Count	= Packet_Encoder.GetUInt16 (ref start_point_, bytes_); 
			m_nFree_CoolTime	= Packet_Encoder.GetUInt16 (ref start_point_, bytes_); 
			m_nMaterialItem_ID	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			m_nMaterialItem_Count	= Packet_Encoder.GetUInt16 (ref start_point_, bytes_); 
			m_nWealth_Type	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			m_nWealth_Value	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			m_nSale_Cost	= Packet_Encoder.GetUInt16 (ref start_point_, bytes_); 
			m_nOnOff	= Packet_Encoder.GetUInt16 (ref start_point_, bytes_); 
			m_nPlayOpenScene	= Packet_Encoder.GetUInt16 (ref start_point_, bytes_); 
			m_nPurchase_Id	= Packet_Encoder.GetUInt16 (ref start_point_, bytes_); 
			m_nChoiceGroupID	= Packet_Encoder.GetUInt16 (ref start_point_, bytes_); 
			m_nCategoryID	= Packet_Encoder.GetUInt16 (ref start_point_, bytes_); 
			// The limit flag is a single byte, unlike the 16-bit fields around it; reading it
			// wider would shift every field after it.
			m_nLimitUse	= Packet_Encoder.GetByte (ref start_point_, bytes_); 
			m_nLimitCount	= Packet_Encoder.GetUInt16 (ref start_point_, bytes_); 
			m_nLimitCountResetTime	= Packet_Encoder.GetUInt16 (ref start_point_, bytes_); 
			// From here on each string is length-dependent, so the row size varies with the text.
			m_strGoodsName	= Packet_Encoder.GetString (ref start_point_, bytes_);
			m_strGoodsStringName	= Packet_Encoder.GetString (ref start_point_, bytes_);
			m_strGoodsDesc	= Packet_Encoder.GetString (ref start_point_, bytes_);
			m_strGoodsStringDesc	= Packet_Encoder.GetString (ref start_point_, bytes_);
			m_strGoodsImage	= Packet_Encoder.GetString (ref start_point_, bytes_);
			m_strLimitTypeDesc	= Packet_Encoder.GetString (ref start_point_, bytes_);
			m_strLimitValueDesc = Packet_Encoder.GetString (ref start_point_, bytes_);
		}
	}
	
	/// <summary>
	/// Package goods row; the three goods arrays come as blocks, all 7 types, then all 7 values,
	/// then all 7 counts, not as interleaved rows.
	/// </summary>
	public struct CSPACKET_SHOP_TBL_PACKAGEGOODS
	{
		public uint	nID;			// GTS_PackageGoods.xml에 있는 고유 id
		public ushort nCategory;                // 상위 카테고리
		
		public ushort m_nPackage_Order;     	// 상품순서
		public uint[] m_nGoods_Type;		//각 행 별로 아이템 정보 기입, 상품 종류(1:아이템, 2:화폐, 3:경험치, 4 : 아제나)
		public uint[] m_nGoods_Value;	// 상품 아이템인 경우 아이템 ID, 화폐인 경우 화폐 종류, 경험치는 0
		public uint[] m_nGoods_Count;		// 수량이나 경험치
		public uint m_nMileage;	// 구매 시 획득하는 마일리지
		public	uint	m_nWealth_Type;							// 소비 자원 타입(1: 아데나, 2: GP, 3:RP, 4: 캐시)
		public	uint	m_nWealth_Value;							// 소비 자원 값	
		public ushort m_nOnOff;     		// ON OFF
		public uint	m_nMission_Package_Id;					// 미션 보상인 경우 미션패키지 ID
		public ulong	m_nStart_Sales_Date;		// 이벤트 시작 날짜
		public ulong	m_nEnd_Sales_Date;		// 이벤트 종료 날짜
		public uint	m_nPackage_Tag;				// NEW : 1, 인기 : 2, 특매 : 3, 이벤트 : 4, 프리미엄 : 5
		public uint	m_nBuy_Job;				// 구매 가능 직업
		public uint	m_nPurchase_Id;				// 결제 아이템 ID
		public ushort	m_nRepurchaseType;				// 패키지 제구매 형식(0: 날짜, 1: 횟수)
		public ushort	m_nRepurchaseDay;				// 패키지 재구매 확인 날짜(날짜 지난 구매 상품이여도 구매 횟수 차감)
		public uint	m_nLimit_User_Type;				// 구매 가능 여부(0: 비회원 가능, 1: 회원 가능, 2: 테스터 가능
		public uint	m_nLimit_User_Date;				// 구매 가능 기간
		public ushort	m_nBuyType;				// 0: 재화 아이템, 1: 유료 아이템(타이탄 파츠 등)

		public string	m_wstrName;							// 한글네임
		public string	m_wstrDesc;							// 한글 설명
		public string	m_wstrPackageImage;			// 상품 이미지
		public string	m_wstrGBImage;						// 특매상품 좌측에 노출되는 이미지
		public string	m_strReward_Mail_Title;				// 우편 보상 제목
		public string	m_strReward_Mail_Desc;					// 우편 보상 내용
		public byte		m_nLimitUse;			// 제한 사용 여부(0: 없음, 1: 있음) Shop_Item_Limit 참고
		public ushort		m_nLimitCount;			// 제한 수(0이면 제한 없음)
		public ushort		m_nLimitCountResetTime;		// 구매 제한 초기화 시간(분, 0: 초기화 없음)
		public string		m_strLimitTypeDesc;		// 제한 타입 설명 (00월 00일 이내)
		public string		m_strLimitValueDesc;		// 제한 값 설명 (구매 6개 중 2개+ 아이템 사용)
		
		public ushort m_nNeedLevel; // 사용 레벨
		
		public CSPACKET_SHOP_TBL_PACKAGEGOODS (ref uint start_point_, byte[] bytes_)
		{
			nID	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			nCategory	= Packet_Encoder.GetUInt16 (ref start_point_, bytes_); 
			m_nPackage_Order	= Packet_Encoder.GetUInt16 (ref start_point_, bytes_);
			
			// Seven slots are always read even if fewer are used: 3 × 7 × 4 = 84 bytes.
			m_nGoods_Type = new uint[7];
			for (int i = 0; i < m_nGoods_Type.Length; ++i)
				m_nGoods_Type[i] = Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			m_nGoods_Value = new uint[7];
			// These loops take their bound from m_nGoods_Type.Length, so all three arrays must
			// keep the same size.
			for (int i = 0; i < m_nGoods_Type.Length; ++i)
				m_nGoods_Value[i] = Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			m_nGoods_Count = new uint[7];
			for (int i = 0; i < m_nGoods_Type.Length; ++i)
				m_nGoods_Count[i] = Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			
			m_nMileage	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			m_nWealth_Type	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			m_nWealth_Value	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			m_nOnOff	= Packet_Encoder.GetUInt16 (ref start_point_, bytes_); 
			m_nMission_Package_Id	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			m_nStart_Sales_Date	= Packet_Encoder.GetUInt64 (ref start_point_, bytes_); 
			m_nEnd_Sales_Date	= Packet_Encoder.GetUInt64 (ref start_point_, bytes_); 
			m_nPackage_Tag	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			m_nBuy_Job	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			m_nPurchase_Id	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			m_nRepurchaseType	= Packet_Encoder.GetUInt16 (ref start_point_, bytes_); 
			m_nRepurchaseDay	= Packet_Encoder.GetUInt16 (ref start_point_, bytes_); 
			m_nLimit_User_Type	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			m_nLimit_User_Date	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			m_nBuyType	= Packet_Encoder.GetUInt16 (ref start_point_, bytes_); 
			m_wstrName	= Packet_Encoder.GetString (ref start_point_, bytes_);
			m_wstrDesc	= Packet_Encoder.GetString (ref start_point_, bytes_);
			m_wstrPackageImage	= Packet_Encoder.GetString (ref start_point_, bytes_);
			m_wstrGBImage	= Packet_Encoder.GetString (ref start_point_, bytes_);
			m_strReward_Mail_Title	= Packet_Encoder.GetString (ref start_point_, bytes_);
			m_strReward_Mail_Desc	= Packet_Encoder.GetString (ref start_point_, bytes_);
			// After the six strings come three numeric fields, two more strings and then the
			// level, so the strings are not all at the end.
			m_nLimitUse	= Packet_Encoder.GetByte (ref start_point_, bytes_); 
			m_nLimitCount	= Packet_Encoder.GetUInt16 (ref start_point_, bytes_); 
			m_nLimitCountResetTime	= Packet_Encoder.GetUInt16 (ref start_point_, bytes_); 
			m_strLimitTypeDesc	= Packet_Encoder.GetString (ref start_point_, bytes_);
			m_strLimitValueDesc = Packet_Encoder.GetString (ref start_point_, bytes_);
			m_nNeedLevel	= Packet_Encoder.GetUInt16 (ref start_point_, bytes_); 
		}
	}
	
	/// <summary>
	/// Mission package row; the reward arrays are sized by a shared constant, so client and server
	/// must agree on its value.
	/// </summary>
	public struct CSPACKET_SHOP_TBL_MISSIONPACKAGE
	{
		// 해당 값들은 상점에서 미션 패키지로 사용하는데 필요한 값들
		public uint m_nMissionPackageId;		// MissionPackageID
		public ushort m_nPackageType;			// PackageType : 미션 패키지 종류(0:일반, 1:특수) 등급을 나누기 위함
		public ushort m_nMissionNum;				// MissionNum : 미션 개수
		public uint m_nMissionMinId;			// MissionMinID
		public uint m_nMissionMaxId;		// MissionMaxID
		public ushort m_nClearType;				// ClearType : 미션 클리어 방법 종류
		public ushort m_nClearValue;			// ClearValue : 미션 클리어 방법 수치
		public int[] m_nRewardType;		// RewardType : 아잍메/경험치
		public uint[] m_nRewardItemID;	// RewardItemId : 아이템ID
		public uint[] m_nRewardCount;	// RewardCount : 수량
		public	uint	m_nReward_Get_Type;				// 보상 획득 타입(1: 개별 보상, 2: 선택 보상), 보상 획득
		public	string	m_wstrKorName;						// 한글 이름
		public string	m_wstrQDesc;							// 한글 설명
		public string	m_wstrRewardItemImg1;				// 보상아이템이미지
		public string	m_wstrRewardItemImg2;				// 보상아이템명
		public string	m_wstrRewardItemImg3;	// 보상 아이템 이미지(720*255) 
		public string	m_strReward_Mail_Title;				// 우편 보상 제목
		public string	m_strReward_Mail_Desc;

		public CSPACKET_SHOP_TBL_MISSIONPACKAGE (ref uint start_point_, byte[] bytes_)
		{
			m_nMissionPackageId	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			m_nPackageType	= Packet_Encoder.GetUInt16 (ref start_point_, bytes_); 
			m_nMissionNum	= Packet_Encoder.GetUInt16 (ref start_point_, bytes_); 
			m_nMissionMinId	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			m_nMissionMaxId	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			m_nClearType	= Packet_Encoder.GetUInt16 (ref start_point_, bytes_); 
			m_nClearValue	= Packet_Encoder.GetUInt16 (ref start_point_, bytes_);
			
			// Reward types are read as signed ints while ids and counts are unsigned; the widths
			// match but the signedness differs.
			m_nRewardType = new int[(int)Receive_Shop_All_Infos.MAX_MISSION_PACKAGE_REWARD_COUNT];
			for (int i = 0; i < m_nRewardType.Length; ++i)
				m_nRewardType[i] = Packet_Encoder.GetInt (ref start_point_, bytes_); 
			m_nRewardItemID = new uint[(int)Receive_Shop_All_Infos.MAX_MISSION_PACKAGE_REWARD_COUNT];
			for (int i = 0; i < m_nRewardItemID.Length; ++i)
				m_nRewardItemID[i] = Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			m_nRewardCount = new uint[(int)Receive_Shop_All_Infos.MAX_MISSION_PACKAGE_REWARD_COUNT];
			for (int i = 0; i < m_nRewardCount.Length; ++i)
				m_nRewardCount[i] = Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			
			m_nReward_Get_Type	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			m_wstrKorName	= Packet_Encoder.GetString (ref start_point_, bytes_);
			m_wstrQDesc	= Packet_Encoder.GetString (ref start_point_, bytes_);
			m_wstrRewardItemImg1	= Packet_Encoder.GetString (ref start_point_, bytes_);
			m_wstrRewardItemImg2	= Packet_Encoder.GetString (ref start_point_, bytes_);
			m_wstrRewardItemImg3	= Packet_Encoder.GetString (ref start_point_, bytes_);
			m_strReward_Mail_Title	= Packet_Encoder.GetString (ref start_point_, bytes_);
			m_strReward_Mail_Desc  = Packet_Encoder.GetString (ref start_point_, bytes_);
		}
	}
	
	/// <summary>
	/// Purchase id row: four 32-bit amounts, then five strings in this order.
	/// </summary>
	public struct CSPACKET_SHOP_TBL_PURCHASEID
	{
		public uint m_nId;				// 고유 아이디
		public uint m_nCash_ONESTORE;		// 원스토어 캐시 양
		public uint m_nCash_AOS;		// AOS 캐시 양
		public uint m_nCash_IOS;		// IOS 캐시 양
		public string m_nShop_ID;  // 스토어 ID(캐시 아이템ID)
		public string m_wstrName;				// 캐시 아이템 명
		public string		m_sPurchase_Code_ONESTORE;			// 편의상 사용하기 위한 상품 코드, ONESTORE의 경우
		public string		m_sPurchase_Code_AOS;			// 편의상 사용하기 위한 상품 코드, AOS의 경우
		public string		m_sPurchase_Code_IOS;			// 편의상 사용하기 위한 상품 코드, IOS의 경우

		public CSPACKET_SHOP_TBL_PURCHASEID (ref uint start_point_, byte[] bytes_)
		{
			m_nId	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_);
			m_nCash_ONESTORE	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_);
			m_nCash_AOS	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_);
			m_nCash_IOS	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_);
			m_nShop_ID	= Packet_Encoder.GetString (ref start_point_, bytes_);
			m_wstrName	= Packet_Encoder.GetString (ref start_point_, bytes_);
			m_sPurchase_Code_ONESTORE	= Packet_Encoder.GetString (ref start_point_, bytes_);
			m_sPurchase_Code_AOS	= Packet_Encoder.GetString (ref start_point_, bytes_);
			m_sPurchase_Code_IOS = Packet_Encoder.GetString (ref start_point_, bytes_);
		}
	}
	
	/// <summary>
	/// Gacha group row: only three fields are read from the stream.
	/// </summary>
	public struct CSPACKET_SHOP_TBL_SHOPGACHAGROUP
	{
		public uint m_nId; // 확률을 적용 시킬 그룹 아이디 지속적으로 증가(도메인존 생략되는 혼동가능성이 존재하므로 절대 중간 아이디 빼지 않기!)
		public ushort m_nGroup_Type;		// 0 : 일반, 1 : 직업 그룹
		public uint m_nGroup_ID_Common;
		public uint[] m_nGroup_ID_Job;

		public CSPACKET_SHOP_TBL_SHOPGACHAGROUP (ref uint start_point_, byte[] bytes_)
		{
			m_nId	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_);
			m_nGroup_Type	= Packet_Encoder.GetUInt16 (ref start_point_, bytes_);
			m_nGroup_ID_Common	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_);
			// The job id array is created with one zeroed slot and is not filled from the stream.
			m_nGroup_ID_Job = new uint[1];
		}
	}
	
	/// <summary>
	/// Gacha item row of ten 32-bit values, 40 bytes in all.
	/// </summary>
	public struct CSPACKET_SHOP_TBL_GACHAITEMLIST
	{
		public uint m_nId; // 확률에 적용될 아이템 고유 아이디, 지속적으로 증가(도메인존 생략되는 혼동가능성이 존재하므로 절대 중간 아이디 빼지 않기!)
		public uint m_nGroup_ID;	// 아이템이 속한 그룹 ID
		public uint m_nJob;
		public	uint m_nGet_Item_Type;		// 획득 아이템종류 종류(1:아이템, 2:화폐, 3:아제나)
		public uint m_nGet_Item;	// 획득 아이템 ID, 재화라면 재화 고유 값
		public uint m_nGet_Item_Count;	// 아이템 수량 or InGame_Wealth_Type 값에 해당하는 재화 수치
		public uint m_nGet_Item_Grade;			// 아이템 grade
		public uint m_nGet_Prob;	// 아이템 확률
		public uint m_nTotal_Prob;	// 전체 확률 Total_Prob. 해당 아이템의 확률 총합, 현 시스템에선 10000 으로 만들어진다.
		public uint m_nBelongProb;		// 해당 그룹의 아이템 확률의 합이 0~m_nBelongProb 안에 들었을 때당 결과를 리턴 한다. 여러개의 그룹들이 존재 m_nBelongProb 기준 총합은 항상 더 커야 한다.

		public CSPACKET_SHOP_TBL_GACHAITEMLIST (ref uint start_point_, byte[] bytes_)
		{
			m_nId	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			m_nGroup_ID	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			m_nJob	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			m_nGet_Item_Type	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			m_nGet_Item	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			m_nGet_Item_Count	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			m_nGet_Item_Grade	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			m_nGet_Prob	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			m_nTotal_Prob	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			m_nBelongProb = Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
		}
	}
	
	/// <summary>
	/// Event popup row: 4 + 2 + 2 bytes, then four strings.
	/// </summary>
	public struct CSPACKET_SHOP_TBL_EVENTPOPUP
	{
		public uint   m_nId ;	// 고유 아이디, 이벤트 팝업 아이디
		public ushort   m_nType ;	// 1 : default(서버 DB), 2 : 공지사항(DB 미사용)
		public ushort   m_nOrder;		// 팝업 순서
		public string   m_wstrNameEng;		// 영어 이름
		public string   m_wstrNameKor;		// 한글 이름
		public string   m_wstrPopup_Img;		// 팝업 이미지
		public string   m_wstrMove_Depth ;	// 팝업에서 이동하는 창

		public CSPACKET_SHOP_TBL_EVENTPOPUP (ref uint start_point_, byte[] bytes_)
		{
			m_nId	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_); 
			m_nType	= Packet_Encoder.GetUInt16 (ref start_point_, bytes_); 
			m_nOrder	= Packet_Encoder.GetUInt16 (ref start_point_, bytes_); 
			m_wstrNameEng	= Packet_Encoder.GetString (ref start_point_, bytes_);
			m_wstrNameKor	= Packet_Encoder.GetString (ref start_point_, bytes_);
			m_wstrPopup_Img	= Packet_Encoder.GetString (ref start_point_, bytes_);
			m_wstrMove_Depth = Packet_Encoder.GetString (ref start_point_, bytes_);
		}
	}
	
	/// <summary>
	/// Popular item row: the 16-bit type sits between two 32-bit fields, then one string.
	/// </summary>
	public struct CSPACKET_SHOP_TBL_POPULARITEM
	{
		public uint   m_nId ;				// 고유 아이디
		public ushort   m_nGoodsGetType ;	// 상품 구매 타입 1 : 상점 아이템, 2 : 유료 아이템
		public uint   m_nGoodsID ;		// 아이템 ID
		public string  m_wstrImage;		// 보여줄 이미지(5s_Launcher.xml 의 이미지 ID)

		public CSPACKET_SHOP_TBL_POPULARITEM (ref uint start_point_, byte[] bytes_)
		{
			m_nId	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_);
			m_nGoodsGetType	= Packet_Encoder.GetUInt16 (ref start_point_, bytes_);
			m_nGoodsID	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_);
			m_wstrImage = Packet_Encoder.GetString (ref start_point_, bytes_);
		}
	}
	
	/// <summary>
	/// Reservation request written by the client; the layout is 1 store byte, then a fixed 130-byte
	/// product id field.
	/// </summary>
	public struct CSPACKET_SHOP_INAPP_RESERVE_INFO
	{
		public byte nAppStoreCd;			// 앱스토어 구분 Define 참조
		public string wstrProductID;		// 상품 아이디 ex) ios.xl2.starpack.1

		public CSPACKET_SHOP_INAPP_RESERVE_INFO ( byte storeID, string wstrProductID )
		{
			nAppStoreCd = storeID;
			this.wstrProductID = wstrProductID;
		}
		
		/// <summary>
		/// Must match the bytes SetByte advances over: 1 + 130 = 131.
		/// </summary>
		public UInt32 GetPacketSize ()
		{
			
			uint nPacketSize = 0;
			
			nPacketSize = 1;		//char
			
			nPacketSize += 130;		//product id
			
			return nPacketSize;
		}
		
		/// <summary>
		/// Writes at start_point_ and returns the next free offset so the caller can chain further
		/// fields.
		/// </summary>
		public int SetByte(RequestPacket packet_, int start_point_)
		{
			packet_.SetByteData (nAppStoreCd, start_point_);
			start_point_ += 1;
			
			// The offset always moves 130 bytes whatever the encoded length, so the id must fit in
			// 130 bytes, 65 UTF-16 units including the terminator.
			packet_.SetByteData(Packet_Encoder.GetBytesToUniCode_AddNull(wstrProductID), start_point_);
	        start_point_ = start_point_ + 130;
			
			return start_point_;
		}
	}
	
	
	/// <summary>
	/// Reservation reply: the product id, then the order id, both length-prefixed strings.
	/// </summary>
	public struct CSPACKET_SHOP_INAPP_RESERVE_RESULT
	{
		public string wstrProductID;		// 상품 아이디
		public string wstrOrderID;          // Order ID (Json String)
		

		public CSPACKET_SHOP_INAPP_RESERVE_RESULT (ref uint start_point_, byte[] bytes_)
		{
			wstrProductID	= Packet_Encoder.GetString (ref start_point_, bytes_);          
			wstrOrderID	= Packet_Encoder.GetString (ref start_point_, bytes_);          
		}
	}

	/// <summary>
	/// Same request with an OS byte after the store byte; the layout is 1 + 1 + 130 bytes.
	/// </summary>
	public struct CSPACKET_SHOP_INAPP_RESERVE_INFO_SO7
	{
		public byte nAppStoreCd;			// 앱스토어 구분 Define 참조
		public byte nOStype;          // OS 종류
		public string wstrProductID;		// 상품 아이디 ex) ios.xl2.starpack.1

		public CSPACKET_SHOP_INAPP_RESERVE_INFO_SO7 ( byte storeID, byte platformType, string wstrProductID )
		{
			nAppStoreCd = storeID;
			nOStype = platformType;
			this.wstrProductID = wstrProductID;
		}
		
		/// <summary>
		/// 1 + 1 + 130 = 132 bytes, which must match how far SetByte advances.
		/// </summary>
		public UInt32 GetPacketSize ()
		{
			
			uint nPacketSize = 0;
			
			nPacketSize = 1;		//char
			nPacketSize += 1;		//char
			
			nPacketSize += 130;		//product id
			
			return nPacketSize;
		}
		
		public int SetByte(RequestPacket packet_, int start_point_)
		{
			packet_.SetByteData (nAppStoreCd, start_point_);
			start_point_ += 1;
			
			packet_.SetByteData (nOStype, start_point_);
			start_point_ += 1;
			
			// As in the shorter request, 130 bytes are reserved for the id regardless of its
			// actual length.
			packet_.SetByteData(Packet_Encoder.GetBytesToUniCode_AddNull(wstrProductID), start_point_);
	        start_point_ = start_point_ + 130;
			
			return start_point_;
		}
		
	}
}
