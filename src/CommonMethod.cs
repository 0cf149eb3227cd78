using System;
using System.Collections.Generic;
using UnityEngine.Audio;
using UnityEngine;
using MMO;
using LitJson;
using System.IO;
using RENNOTIA;
using System.Text;

public static class CommonMethod 
{
	#region PosCalc
	struct OccupationPosition
	{
		public int index;
		public int raw; // 몇번째 깊이.
		public Vector3 position;
	}
	private static List<OccupationPosition> lst_occupation_positon = new List<OccupationPosition>();
	private static float pulled_radius = 0.26f; // 펄때 캐릭터의 지름. ( 여유공간 포함 )
	private static int pulled_divided_area_num = 8;
	private static int pulled_depth = 2;
	private static Dictionary<int, Dictionary<int, List<int>>> dic_divided_pos = new Dictionary<int, Dictionary<int, List<int>>>();
	public static List<int> _temp_occupation_position = new List<int>();

	private static void CalculatePulledPosition () 
	{
		CalculatePulledPosition( pulled_depth );
		CalculatePulledDividedVector();
	}
	// 펄때 각각의 위치를 z축으로 떨어진 뒤 그로부터 회전하여 위치 생산.
	private static void CalculatePulledPosition ( int index_ ) 
	{
		if ( index_ < 1 ) return;
		List<int> lst_raw = new List<int>();
		int calc_near_count = (int)( ( Mathf.PI * 2 * ( 2 * index_ * pulled_radius ) ) / ( 2 * pulled_radius ) );
		float calc_divide_angle = 360f / calc_near_count;
		Vector3 calc_vec = new Vector3( 0, 0, 2 * index_ * pulled_radius );
		
		for ( int i = 0; i < calc_near_count; ++i ) 
		{
			OccupationPosition temp;
			temp = new OccupationPosition();
			temp.index = lst_occupation_positon.Count;
			temp.raw = index_;
			temp.position = Quaternion.Euler( 0, calc_divide_angle * i, 0 ) * calc_vec;
			lst_occupation_positon.Add( temp );
			lst_raw.Add( temp.index );
		}

		CalculatePulledPosition( --index_ );
	}
	private struct DividedVector
	{
		public Vector3 vector1;
		public Vector3 vector2;
	}
	private static void CalculatePulledDividedVector ()
	{
		dic_divided_pos.Clear();
		for ( int i = 0; i < pulled_divided_area_num; ++i ) 
		{
			dic_divided_pos.Add( i, new Dictionary<int, List<int>>() );
			for ( int j = 1; j <= pulled_depth; ++j ) 
			{
				dic_divided_pos[i].Add( j, new List<int>() ); 
			}
		}

		for ( int i = 0; i < lst_occupation_positon.Count; ++i ) 
		{
			dic_divided_pos[GetDivicedArea( lst_occupation_positon[i].position )][lst_occupation_positon[i].raw].Add( lst_occupation_positon[i].index );
		}
	}
	private static int GetDivicedArea ( Vector3 pos_ ) 
	{
		Vector3 calc_front_vector = new Vector3( 0, 0, 1 );
		float calc_angle_temp = 0f;
		float calc_angle = 0f;
		
		calc_angle_temp = Vector3.Dot( calc_front_vector, Vector3.Normalize( pos_ ) );
		calc_angle = Mathf.Acos( calc_angle_temp );
		calc_angle = Mathf.Rad2Deg * calc_angle;

		if ( pos_.x < 0 ) calc_angle = 360 - calc_angle;

		return (int)calc_angle / (int)( 360 / pulled_divided_area_num );
	}

	public static Vector3 GetPulledPosition( int index_, int raw_ = 1 ) 
	{
		return new Vector3( 0, 0, 0 );
	}

	public static Vector3 GetPulledPosition( List<int> lst_occupation_, Vector3 position_ )
	{
		List<int> checked_epa = new List<int>();
		return GetPulledPosition( lst_occupation_, GetDivicedArea( position_ ), checked_epa );
	}

	private static Vector3 GetPulledPosition( List<int> lst_occupation_, int divided_area_, List<int> lst_checked_area_ ) 
	{
		Dictionary<int, List<int>> calc_y_position = dic_divided_pos[divided_area_];
		List<int> lst_position = null;
		int k = 0;
		for ( int i = 1; i <= pulled_depth; ++i ) 
		{
			lst_position = calc_y_position[i];
			for ( int j = 0; j < lst_position.Count; ++j ) 
			{
				k = 0;
				for ( ; k < lst_occupation_.Count; ++k ) 
				{
					if ( lst_position[j] == lst_occupation_[k] ) break;
				}
				if ( k == lst_occupation_.Count ) 
				{
					lst_occupation_.Add( lst_position[j] );
					return lst_occupation_positon.Find( x => x.index == lst_position[j] ).position;
				}
			}
		}
		lst_checked_area_.Add( divided_area_ );
		// 다음 두개는 인접한 두 영역 체크용.

		int next_pulled_area = divided_area_ + 1;
		next_pulled_area = next_pulled_area >= pulled_divided_area_num ? 0 : next_pulled_area;
		int lop = 0;
		for ( lop = 0 ; lop < lst_checked_area_.Count; ++lop ) 
		{
			if ( lst_checked_area_[lop] == next_pulled_area ) break;
		}
		if ( lop == lst_checked_area_.Count ) 
		{
			return GetPulledPosition( lst_occupation_, next_pulled_area, lst_checked_area_ );
		}

		next_pulled_area = divided_area_ - 1;
		next_pulled_area = next_pulled_area < 0 ? pulled_divided_area_num - 1 : next_pulled_area;
		for ( lop = 0 ; lop < lst_checked_area_.Count; ++lop ) 
		{
			if ( lst_checked_area_[lop] == next_pulled_area ) break;
		}
		if ( lop == lst_checked_area_.Count ) 
		{
			return GetPulledPosition( lst_occupation_, next_pulled_area, lst_checked_area_ );
		}
		return new Vector3( 0, 0, 0 );
	}

	#endregion

	public static Color[] chatTextColor = new Color[ 8 ];

	public static AttendType attendType = AttendType.NORMAL_USER;
	public static int normalAttend = 0;
	public static int contAttend = 0;
	public static bool bloginReward = false;
	public static int showshopcategory = -1;
	public static bool[] Survey_bool = new bool[]{ true, true };
	public static string[] Survey_str = new string[]{ "https://survey.example/form", string.Empty };
	public static string sceneName;

	static CommonMethod()
	{
		CalculatePulledPosition();

		chatTextColor[0] = new Color( 1f, 1f, 1f );
		chatTextColor[1] = new Color( 1f, 1f, 1f );
		chatTextColor[2] = new Color( 129 / (float)255, 207 / (float)255, 1f );
		chatTextColor[3] = new Color( 122 / (float)255, 1f, 135 / (float)255 );
		chatTextColor[4] = new Color( 179 / (float)255, 129 / (float)255, 1f );
		chatTextColor[5] = new Color( 1f, 218 / (float)255, 129 / (float)255 );
		chatTextColor[7] = new Color( 122 / (float)255, 1f, 135 / (float)255 );
	}

	public static bool EqualElement<T>( List<T> lst_a, List<T> lst_b ) 
	{
		for ( int i = 0; i < lst_a.Count; ++i ) 
		{
			if ( lst_b.Contains( lst_a[i] ) ) return true;
		}
		return false;
	}

	public static string GetLocalText( string id )
	{
		string returnValue = string.Empty;
		TableDataLocalize localData = TableManager.instance.tableLocalize.GetData( id );
		if ( localData != null ) returnValue = localData.text;

		returnValue = returnValue.Replace( '^' , ',' ); // 엑셀에 쉽표 입력시 엑셀 저장할때 저장 안되서 ^ 사용.

		return returnValue;
	}

	public static string ToLocalizeString( this string id )
	{
		return GetLocalText( id );
	}

	public static string GetLocalText( int id )
	{
		string returnValue = string.Empty;
		TableDataLocalize localData = TableManager.instance.tableLocalize.GetData( id );
		if ( localData != null ) returnValue = localData.text;
		return returnValue;
	}
        public static string GetQuestLocalText(string id)
        {
            string returnValue = string.Empty;
            TableDataQuestLocalize questData = TableManager.instance.tableLocalizeQuest.GetData(id);
            if (questData != null) returnValue = questData.text;
            return returnValue;
        }

        public static string GetQuestLocalText(int id)
        {
            string returnValue = string.Empty;
            TableDataQuestLocalize questData = TableManager.instance.tableLocalizeQuest.GetData(id);
            if (questData != null) returnValue = questData.text;
            return returnValue;
        }

	public static string GetLocalTextPacketError( string id )
	{
		string returnValue = string.Empty;
		TableDataErrorMsgPacket localData = TableManager.instance.tableDataErroMsgPacket.GetData( id );
		if ( localData != null ) returnValue = localData.text;
		return returnValue;
	}

	public static string GetLocalTextPacketError( int id )
	{
		string returnValue = string.Empty;
		TableDataErrorMsgPacket localData = TableManager.instance.tableDataErroMsgPacket.GetData( id );
		if ( localData != null ) returnValue = localData.text;
		return returnValue;
	}

	public static string GetLocalText( string id , string value )
	{
		string returnValue = string.Empty;
		TableDataLocalize localData = TableManager.instance.tableLocalize.GetData( id );
		if ( localData != null ) returnValue = localData.text;

		returnValue = returnValue.Replace( "[n]", value );
		returnValue = returnValue.Replace( "[n1]", value );

		return returnValue;
	}

	public static string GetLocalText( string id , params string[] values ) 
	{
		string returnValue = string.Empty;
		TableDataLocalize localData = TableManager.instance.tableLocalize.GetData( id );
		if ( localData != null ) returnValue = localData.text;
		
		int count = values.Length;
		for ( int i = 0; i < count; ++i ) 
		{
			returnValue = returnValue.Replace("[n"+ (i+1).ToString()+"]" , values[i].ToString() );
		}

		if ( count > 0 ) returnValue = returnValue.Replace( "[n]", values[0].ToString() ); // '[n]' 도 동시에 지원함.

		returnValue = returnValue.Replace( '^' , ',' ); // 엑셀에 쉽표 입력시 엑셀 저장할때 저장 안되서 ^ 사용.

		return returnValue;
	}

	public static string GetLocalTextDirect( string localize , params string[] values ) 
	{
		string returnValue = string.Empty;
		if ( localize.Length == 0 ) return returnValue;
		returnValue = localize;
		int count = values.Length;
		for ( int i = 0; i < count; ++i ) 
		{
			returnValue = returnValue.Replace("[n"+ (i+1).ToString()+"]" , values[i].ToString() );
		}

		return returnValue;
	}

	public static bool EqualsList<T>( List<T> lst_a , List<T> lst_b ) 
	{
		if ( lst_a.Count != lst_b.Count ) return false;
		for ( int i = 0; i < lst_b.Count; ++i ) 
		{
			if ( lst_a.Contains( lst_b[i] ) == false ) return false;
		}
		return true;
	}

	public static void CopyList<T>( List<T> lst_dest, List<T> lst_sorce ) 
	{
		lst_dest.Clear();
		lst_dest.InsertRange( 0, lst_sorce );
	}

	// ex) index : 1 - 아래로 갈수록 더 깊은 스킬이 되는 연퇴.
	public static int GetSkillGradeFromSkillID( int skill_id_ ) 
	{
		int skill_index = skill_id_ % 100;
		int skill_grade = ( ( skill_index - 1 ) / 3 ) *3;

		skill_index -= skill_grade;

		return skill_index;
	}

	// json 문자열을 깊이에 따라 들여쓰기 하여 줄 단위로 정리.
	public static void ParsingJson( ref StringBuilder result_, string data_, int depth = 0 )
	{
		string[] split_data = data_.Split( ',' );
		int prev_depth = 0;
		for ( int i = 0; i < split_data.Length; ++i )
		{
			string[] split_bracket = new string[0];
			StringBuilder indent = new StringBuilder();
			prev_depth = depth;
			depth += split_data[i].Contains( "{" ) ? 1 : 0;
			depth += split_data[i].Contains( "[" ) ? 1 : 0;
			depth += split_data[i].Contains( "}" ) ? -1 : 0;
			depth += split_data[i].Contains( "]" ) ? -1 : 0;

			if ( prev_depth != depth )
			{
				indent.Remove( 0, indent.Length );
				for ( int j = 0; j < prev_depth; ++j )
				{
					indent.Append( " " );
				}

				if ( split_data[i].Contains( "{" ) ) split_bracket = split_data[i].Split( '{' );
				else if ( split_data[i].Contains( "[" ) ) split_bracket = split_data[i].Split( '[' );
				else if ( split_data[i].Contains( "}" ) ) split_bracket = split_data[i].Split( '}' );
				else if ( split_data[i].Contains( "]" ) ) split_bracket = split_data[i].Split( ']' );

				for ( int k = 0; k < split_bracket.Length; ++k )
				{
					split_bracket[k] = split_bracket[k].Replace( '{', ' ' );
					split_bracket[k] = split_bracket[k].Replace( '[', ' ' );
					split_bracket[k] = split_bracket[k].Replace( ']', ' ' );
					split_bracket[k] = split_bracket[k].Replace( '}', ' ' );
					result_.Append( indent.ToString() + split_bracket[k] + "\n" );
				}
			}
			else
			{
				result_.Append( indent.ToString() + split_data[i] + "\n" );
			}
		}
	}

	public static void LogClass( object data_ ) 
	{
		if ( data_ == null ) return;

		Type type = data_.GetType();
		String log_x = type.Name + "\n";
		log_x += "{ \n";
		System.Reflection.PropertyInfo tempPropertyInfo;
		object tempValue; //해당 속성값
		for (int i = 0 ;i < type.GetProperties().Length; ++i) {
			//해당 속성 추출
			tempPropertyInfo = type.GetProperties()[i];
			//해당 속성의 값 추출
			tempValue = tempPropertyInfo.GetValue(data_, null);
			if ( tempValue != null ) log_x += tempPropertyInfo.Name + " : " + tempValue.ToString() + "\n";
		}
		log_x += "} \n";
		LogMgr.Log( LogEnum.Default, log_x );
	}

	// 지하유적, 차원의 서고는 마리오네트가 이 레벨, 나머지 스테이지는 최적화 레벨.
	public static int GetStageCombatLevel( int stage_event_id_ )
	{
		StageEventInfo data = TableManager.instance.stageEventBaseData.GetStageEventData( stage_event_id_ );
		
		return ( data != null ) ? data.fn_mon_id : 0;
	}

	public static void SetSprite( UISprite sprite_, string path_ ) 
	{
		if ( sprite_ == null ) return;

		if ( path_ == null || path_ == string.Empty ) 
		{
			sprite_.spriteName = " ";
			return;
		}
		string[] strSplit = new string[2];
		string[] strSplitFolder = path_.Split( '/' );
		for ( int i = 0; i < strSplitFolder.Length - 1; ++i )
		{
			strSplit[0] += strSplitFolder[i];
			if ( i < strSplitFolder.Length - 2 ) strSplit[0] += "/";
		}
		strSplit[1] = strSplitFolder[ strSplitFolder.Length -1 ];

		GameObject new_go = AssetBundleManager.instance.Load( strSplit[0], typeof(GameObject) ) as GameObject;
		if ( new_go != null ) 
		{
			UIAtlas atlas = new_go.GetComponent<UIAtlas>(); 
			sprite_.atlas = atlas;
			sprite_.spriteName = strSplit[1];
		}
		else
		{
			sprite_.spriteName = path_;
		}
	}

	public static string GetPathAtlasName( string path_ )
	{
		string[] strSplit = new string[2];
		string[] strSplitFolder = path_.Split( '/' );
		for ( int i = 0; i < strSplitFolder.Length - 1; ++i )
		{
			strSplit[0] += strSplitFolder[i];
			if ( i < strSplitFolder.Length - 2 ) strSplit[0] += "/";
		}
		strSplit[1] = strSplitFolder[ strSplitFolder.Length -1 ];

		return strSplit[0];
	}

	public static string GetPathSpriteName( string path_ )
	{
		string[] strSplit = new string[2];
		string[] strSplitFolder = path_.Split( '/' );
		if ( strSplitFolder.Length > 1 ) 
		{
			for ( int i = 0; i < strSplitFolder.Length - 1; ++i )
			{
				strSplit[0] += strSplitFolder[i];
				if ( i < strSplitFolder.Length - 2 ) strSplit[0] += "/";
			}
			strSplit[1] = strSplitFolder[ strSplitFolder.Length -1 ];

			return strSplit[1];
		}
		else if ( strSplitFolder.Length == 1 )
		{
			return strSplitFolder[0];
		}
		return string.Empty;
	}

	public static int GetItemID( int base_item_id )
	{
		switch( (E_CHARACTER)NetworkData.UserInfo.instance.data.LeaderCharater ) 
		{
		case E_CHARACTER.Macho: 
			base_item_id += 10000;
			break;
		case E_CHARACTER.BOW: 
			base_item_id += 20000;
			break;
		case E_CHARACTER.SORCERER: 
			base_item_id += 30000;
			break;
		}
		return base_item_id;
	}

	public static void MonsterPause( bool pause_ )
	{
		if ( Main.instance != null )
		{
			Main.instance.monster_pause = pause_;
		}
	}

	public static bool GetMonsterPause()
	{
		if ( Main.instance != null )
		{
			return Main.instance.monster_pause;
		}
		return false;
	}

	public static GameObject AttachEffect( GameObject _target, string _prefab_name )
	{
		if( _target == null ) return null;


		GameObject returnValue = null;

		Transform eff =_target.transform.Find( _prefab_name );
		if( eff != null ) 
		{
			returnValue = eff.gameObject;
			returnValue.SetActive( false );
			returnValue.SetActive( true );

		} else {
			
			GameObject obj = AssetBundleManager.instance.Load( "Prefabs/Effect/" + _prefab_name, false ) as GameObject;
			if( obj != null ) {
			
				returnValue = (GameObject)GameObject.Instantiate( obj );
				{			
					if( returnValue != null ) 
					{
					if( _target != null ) 
					{
						returnValue.transform.parent = _target.transform;
					}
					
					returnValue.name = _prefab_name;
					returnValue.transform.localPosition = Vector3.zero;
					returnValue.transform.localScale = Vector3.one;
				}
				}
			}
		}
		return returnValue;
	}

	public static void SetStatusSkillRewardIcon( GameObject object_ , int reward_type_ , int reward_value_ ) 
	{
		Transform temp = null;
		UISprite icon_sprite = null;
		UILabel icon_label = null;

		temp = object_.transform.Find("SpriteReward");
		if ( temp != null ) 
		{
			icon_sprite = temp.GetComponent<UISprite>();
		}
		temp = object_.transform.Find("LabelReward");
		if ( temp != null ) 
		{
			icon_label = temp.GetComponent<UILabel>();
		}

		if ( icon_sprite && icon_label ) 
		{
			string set_labeltext = null;
			string set_iconsprite = null;
			Color set_color = Color.white;

			switch ( reward_type_ ) 
			{
			case 1:
				set_iconsprite = "icon_sp_02";
				set_labeltext = GetLocalText( "IDS_Inventory_Main_StatusPoint" ); // 상급 스테이투스 포인트
				set_color = new Color( 255 / (float)255, 238 / (float)255 , 174 / (float)255 );
				break;
			case 2:
				set_iconsprite = "icon_sp_01";
				set_labeltext = GetLocalText( "IDS_LevelUp_Msg_Skill" ); // 스킬 포인트
				set_color = new Color( 229 / (float)255, 167 / (float)255 , 255 / (float)255 );
				break;
			}

			icon_label.text = set_labeltext;
			icon_label.color = set_color;
			icon_sprite.spriteName = set_iconsprite;
		}
	}

	public static float GetItemMainValue( TableDataBaseItem table_item_ , int level_ = 1 ) 
	{
		if ( table_item_ == null ) return 0.0f;

		TableDataItemLevelUpInfo itemLevelup = TableManager.instance.tableDataItemLevelUpInfo.GetData( table_item_.id );

		float main_value = 0.0f;

		if ( table_item_.item_type == 3 ) main_value = table_item_.atkDmg_min + ( itemLevelup.atkDmg_min * level_ );
		else main_value = table_item_.option_main_value + ( itemLevelup.option_main_value * level_ );

		return main_value;
	}

	public static string GetOptionText( int _id , float _value ) 
	{
		string value_desc = string.Empty;
		TableDataStatusID data = TableManager.instance.tableDataStatusID.GetData( _id );

		if ( data == null ) return value_desc;

		float value = _value;
		float revision_value = 0.01f;
		if ( data.sec_type == 1 ) revision_value = 0.001f; // 몇몇 스테이터스는 100분의 1을 나타내야 하는 경우가 있음.

		string add_text = data.ui_notation;
		if ( data.type == "value" && value < 0 ) 
		{
			add_text = string.Empty;
		}

		value_desc = ExchangeToString( value, data.type, revision_value, 2, add_text, data.sec_type );

		return value_desc;
	}

	/// <summary>
	/// Statetable의 값을 통합적으로 정리하여 나타내는 함수
	/// </summary>
	/// <param name="_value">statustable의 value값</param>
	/// <param name="_stat_type">table의 type값(value or rate)</param>
	/// <param name="_options">리비전값,소수점값,localize에 치환을 위한 값,value형식일때 추가로 붙일 문자열(ex %d 받은 회복포션 %d개를 사용해 치유력 %s 증가)</param>
	/// <returns></returns>
	public static string ExchangeToString( float _value , string _stat_type, float _revision_value = 0.01f, int _dicimal_point = 2, string _add_text = "", int _sec_type = 0 ) 
	{
		string returnValue = string.Empty;

		if ( _stat_type == "value" ) 
		{
			if ( _sec_type == 1 )
			{
				// 어려운 처리가 필요함.
				// 네자리 스탯에 대해 두자리에서 네자리로, 세자리에서 세자리로, 네자리에서 세자리로.
				// revision_value 이 .10f 혹은 .01f 가 들어옴.
				// ex) 1234567890 값으로 매치된 1,234567890 값을 1.234.56 1.234.567 1,234.57 로 표기하도록 처리.
				// #,##0.00 . 은 소숫점 격리.

				if ( _dicimal_point > 2 ) 
				{
					_dicimal_point = 2;
				}
				
				string output_decimal_point_format = "{0:#,##0.#0}";
				if ( _dicimal_point == 0 ) 
				{
					output_decimal_point_format = "{0:#,##0}";
				}
				else if ( _dicimal_point == 1 ) 
				{
					output_decimal_point_format = "{0:#,##0.0}";
				}
				else if ( _dicimal_point == 2 ) 
				{	
					output_decimal_point_format = "{0:#,##0.#0}";
				}
				int temp_value = (int)(_value);

				double set_value = (double)temp_value * (double)_revision_value;

				returnValue = string.Format( output_decimal_point_format , set_value );
			}
			else
			{
				returnValue = GetCommaText((int)_value);
			}
			if ( _add_text != string.Empty ) returnValue = GetLocalText( _add_text, new string[]{ returnValue } );
		} 
		else if ( _stat_type == "rate" )
		{
			if ( _dicimal_point > 2 ) 
			{
				_dicimal_point = 2;
			}

			string output_decimal_point_format = "{0:#,##0.#0}";
			if ( _dicimal_point == 0 ) 
			{
				output_decimal_point_format = "{0:#,##0}";
			}
			else if ( _dicimal_point == 1 ) 
			{
				output_decimal_point_format = "{0:#,##0.0}";
			}
			else if ( _dicimal_point == 2 ) 
			{
				output_decimal_point_format = "{0:#,##0.#0}";
			}
			int temp_value = (int)(_value);

			double set_value = (double)temp_value * (double)_revision_value;

			returnValue = string.Format( output_decimal_point_format , set_value );

			if ( _add_text != string.Empty ) returnValue = GetLocalText( _add_text, new string[]{ returnValue } );
		}

		return returnValue;
	}

	public static string ExchangeToString( double _value , string _stat_type, float _revision_value = 0.01f, int _dicimal_point = 2, string _add_text = "", int _sec_type = 0 ) 
	{
		string returnValue = string.Empty;
		
		if ( _stat_type == "value" ) 
		{
			if ( _sec_type == 1 )
			{
				// 어려운 처리가 필요함.
				// 네자리 스탯에 대해 두자리에서 네자리로, 세자리에서 세자리로, 네자리에서 세자리로.
				// revision_value 이 .10f 혹은 .01f 가 들어옴.
				// ex) 1234567890 값으로 매치된 1,234567890 값을 1.234.56 1.234.567 1,234.57 로 표기하도록 처리.
				// #,##0.00 . 은 소숫점 격리.
				
				if ( _dicimal_point > 2 ) 
				{
					_dicimal_point = 2;
				}
				
				string output_decimal_point_format = "{0:#,##0.#0}";
				if ( _dicimal_point == 0 ) 
				{
					output_decimal_point_format = "{0:#,##0}";
				}
				else if ( _dicimal_point == 1 ) 
				{
					output_decimal_point_format = "{0:#,##0.0}";
				}
				else if ( _dicimal_point == 2 ) 
				{	
					output_decimal_point_format = "{0:#,##0.#0}";
				}
				int temp_value = (int)(_value);
				
				double set_value = (double)temp_value * (double)_revision_value;
				
				returnValue = string.Format( output_decimal_point_format , set_value );
			}
			else
			{
				returnValue = GetCommaText((int)_value);
			}
			if ( _add_text != string.Empty ) returnValue = GetLocalText( _add_text, new string[]{ returnValue } );
		} 
		else if ( _stat_type == "rate" )
		{
			if( _dicimal_point > 0 )
			{
				string format = "N" + _dicimal_point.ToString();
				returnValue = ( _value * _revision_value ).ToString( format );
			}
			else
			{
				returnValue = ( _value * _revision_value ).ToString();
			}
			if ( _add_text != string.Empty ) returnValue = GetLocalText( _add_text, new string[]{ returnValue } );
			else returnValue = returnValue + '%';
		}
		
		return returnValue;
	}

	// 메일 타입을 포스트 타입으로 변환.
	public static PostBoxType PostTypeToPostBoxType( PostType type_ )
	{
		PostBoxType postType = PostBoxType.Normal;
		switch( type_ )
		{
		case PostType.SendMessage: postType = PostBoxType.SendPostBox; break;
		case PostType.ReceiveMessage: postType = PostBoxType.ReceivePostBox; break;
		case PostType.RewardItem: postType = PostBoxType.RewardItem; break;
		case PostType.GachaItem: postType = PostBoxType.GachaItem; break;
		}

		return postType;
	}

	public static string GetCommaText( int _data )
	{
		return string.Format("{0:#,##0}", _data ); 
	}	
	public static string GetCommaText( long _data )
	{
		return string.Format("{0:#,##0}", _data ); 
	}
	
	public static Color GetChatTextColor( int _index )
	{
		if( _index >= chatTextColor.Length )
			return Color.white;
		
		return chatTextColor[ _index ];
	}

	public static void StageOpenCheat( int _stageEventID = 1 )
	{
	#if UNITY_EDITOR
		
		StageEventAttr tempStageEventAttr = new StageEventAttr ();
		
		tempStageEventAttr.Index =(byte)_stageEventID;
		tempStageEventAttr.Enabled =1;
		
		tempStageEventAttr.SegCount = 255;
		
		tempStageEventAttr.SegProg = new bool[tempStageEventAttr.SegCount];
		if ( tempStageEventAttr.SegProg.Length>0 )
		{
			for ( int index = 0 ; index<tempStageEventAttr.SegCount ; index++ )
			{
				tempStageEventAttr.SegProg[index] =true;
			}
		}
		
		NetworkData.UserInfo.instance.data.StageEventAttr.Add( tempStageEventAttr.Index, tempStageEventAttr );
		
		List<RES_EpisodeBroken>[] temp_List_RES_EpisodeBroken = TableManager.instance.questTable.CheckEpisode( StageTable.Episode.초보모험가 , NetworkData.UserInfo.instance.data.StageEventAttr );
		
		if ( temp_List_RES_EpisodeBroken!=null )
		{
			if ( UI_Map_Quest.instance!=null )
			{
				for ( int index =0 ; index<temp_List_RES_EpisodeBroken.Length ; index++ )
				{
					if ( temp_List_RES_EpisodeBroken[index]!=null && temp_List_RES_EpisodeBroken[index].Count>0 )
					{
						for ( int index_ =0 ; index_<temp_List_RES_EpisodeBroken[index].Count ; index_++ )
						{
							if( UI_Map_Portal_Position.instance )
							{
								Dictionary<int,EpisodeStageUI>.Enumerator temp_Enumerator =UI_Map_Portal_Position.instance.dictionary_WPIdx_EpisodeStageUI.GetEnumerator();
								while( temp_Enumerator.MoveNext() )
								{
									if ( temp_Enumerator.Current.Value.STAGE_IDX ==temp_List_RES_EpisodeBroken[index][index_] )
									{
										temp_Enumerator.Current.Value.episodeUIController.SetOpenState(new Vector3());
										break;
									}
								}
							}
						}
					}
				}
				
				for ( int index =0 ; index<temp_List_RES_EpisodeBroken.Length ; index++ )
				{
					if ( temp_List_RES_EpisodeBroken[index]!=null && temp_List_RES_EpisodeBroken[index].Count>0 )
					{
						for ( int index_ =0 ; index_<temp_List_RES_EpisodeBroken[index].Count ; index_++ )
						{
							SystemManager.instance.dictionary_Object_WorldMapArea[SystemManager.SceneState.Field].UpdateContentsOpenState( (int)temp_List_RES_EpisodeBroken[index][index_] );
						}
					}
				}
			}
		}
	#endif
	}

	public static void LoadLevel( string _nextSceneName, bool _isShowLoadPage = false ) 
	{
		LogMgr.Log(LogEnum.Default, "LoadLevel : {0}, isShowLoadPage : {1}", _nextSceneName, _isShowLoadPage );

		// 로드레벨될때 소셜 창 강제 종료
        if (SupportManager.instance !=null)
        {
            SupportManager.instance.AllClose();
        }
        // 로드레벨될때 메시지 팝업
        if (AlarmMessageManager.instance != null)
        {
            AlarmMessageManager.instance.AllStopAlarm();
        }
		
		//싱글 컨텐츠로 진입하는 경우 MMO UI정리
		if( IsSingleContents( _nextSceneName ) )
		{
			//지우지 말고 디스트로이.
			CreateDontDestroy.Destroy_MMOUI();
		}
		else
		{
			if ( CreateDontDestroy.joystick_mmo == null )
			{
				CreateDontDestroy.Load_MMOUI();
			}
			
			//월드맵은 숨김(끄면 다시 로드 시켜야함)
			if( UI_WorldMap.instance != null )
			{
				UI_WorldMap.instance.VisibleOff();
				UI_WorldMap.instance.ClearUI();
			}
		}

		//임시 팝업들 정리!
		if( UI_Common.instance != null ) UI_Common.instance.AllClosePopUp();
		
		sceneName = _nextSceneName;
		
		E_SceneType sceneType = GlobalUtil.GetApplicationLoaded_SceneType( _nextSceneName );
		
		ResourceManager.instance.AllDeletePool();
		
		if( _isShowLoadPage ) 
		{
			UI_Loading.LoadLevel( _nextSceneName, sceneType );
		}
		else
		{
			if( UI_Chatting.instance ) UI_Chatting.instance.ShowChat(_nextSceneName);
			System.GC.Collect();
			UnityEngine.SceneManagement.SceneManager.LoadScene(_nextSceneName);
		}
	}
	
	//싱글 컨텐츠인지
	static bool IsSingleContents( string _nextSceneName )
	{
		E_SceneType sceneType = GlobalUtil.GetApplicationLoaded_SceneType( _nextSceneName );
		
		switch( sceneType )
		{
		case E_SceneType.PRIVATELOBBY:
		case E_SceneType.LOBBY:
		case E_SceneType.GUILDLOBBY:
		case E_SceneType.BASE:
		case E_SceneType.FIELD:
		case E_SceneType.DUNGEON:
		case E_SceneType.GUILD:
		case E_SceneType.GUILD_RAID:
			return false;
		}
		return true;
	}

	public static string ColorToHex( Color _color ) 
	{ 
		int r = (int)( _color.r * 255 );
		int g = (int)( _color.g * 255 );
		int b = (int)( _color.b * 255 );
		string hex = r.ToString("X2") + g.ToString("X2") + b.ToString("X2");

		return hex;
	}

	public static void ItemListReLoadToServer()
	{
		Request_HERO_INVENINFO pakcet = null;
		WorldMap_CM_Protocol protocol = WorldMap_CM_Protocol.BASE;
		
		if( WorldMapLobby.instance ) {
			protocol = WorldMap_CM_Protocol.LOBBY_CM_HERO_INVENINFO;
		}
		else if( WorldMap_FieldManager.instance ) {
			protocol = WorldMap_CM_Protocol.FIELD_CM_HERO_INVENINFO;
		}
		
		if( protocol != WorldMap_CM_Protocol.BASE ) {
			pakcet = new Request_HERO_INVENINFO( protocol );
			WorldMap_PacketManager.instance.SendPacket( pakcet );
		}
	}

	public static void GotoLobby()
	{
		if( UI_TopMenu.instance != null ) {
			UI_TopMenu.instance.OnClickGotoLobby();
		}else {
			CommonMethod.LoadLevel( NetworkData.UserInfo.instance.beforeLobbyName );
		}
	}

	public static void GoPreScene()
	{
		if( WorldMap_PacketManager.instance != null )
		{
			string prev_scene = WorldMap_PacketManager.instance.preSceneName;

			if(prev_scene == "Login" ) {
				WorldMap_PacketManager.instance.Disconnect();
				SupportManager.instance.IsLogout = true;
				LoadLevel( "Login", true );

			}else {
				WorldMap_PacketManager.instance.SetPreScene();
				WorldMap_PacketManager.instance.PacketProcessLock( true );
				LoadLevel( prev_scene, true );
			}
		}
	}

	public static void InitList<T>( ref List<T> list_ )
	{
		if ( list_ == null ) list_ = new List<T>();
		else list_.Clear();
	}
	
	public static void InitDictionary<K,V>( ref Dictionary<K,V> dic_ )
	{
		if ( dic_ == null ) dic_ = new Dictionary<K,V>();
		else dic_.Clear();
	}

	// 클래스 변수 읽기 함수.
	public static void ClassLog( object class_ ) 
	{
		LogMgr.Log( LogEnum.Default, "{0} : {1}", class_.ToString(), Network.NetUtil.ToJson( class_, false ) );
	}



	public static void PacketProcessLock() 
	{
		if ( WorldMap_PortalManager.instance.isPrivateLobby == false ) 
		{
			int regionCode = PlayerPrefs.GetInt("RegionCode");
			TableDataSceneInfo sceneData = TableManager.instance.GetRegionScene(regionCode);

			// 전장(아레나), 길드전장, 이름없는 비석(cemetery)에서는 lock 하지 않도록 처리.
			if ( sceneData.sceneType == 2 || sceneData.sceneType == 4 || sceneData.sceneType == 5 ) 
			{
				//콜로세움에서는 lob서버로 클라가 패킷을 보낸다, 돌아갈때도 로비서버를 거쳐서 돌아가므로 패킷 잠금만 해제하자
				if(sceneData.sceneType == 5)
				{
					WorldMap_PacketManager.instance.isLobby = false;
				}

				WorldMap_PacketManager.instance.PacketProcessLock(true);
			}
		}
	}

	public static void ResetNavController()
	{
		if( QuestGuideManager.instance != null )
		{
			QuestGuideManager.instance.Naigation_Stop( eSTATUSPLAYER_AUTOPILOT.SCENE_CHANGE , -1 , false, true );
		}
	}

	public static void Disconnect_WorldMap()
	{
		if( UI_Common.instance != null )
		{		//MMO 접속중.
			if( UI_Common.instance.curLobbyType == UI_LOBBY_TYPE.MMO )
			{
				if( WorldMap_PacketManager.instance != null )
				{
					WorldMap_CM_Protocol protocol = WorldMapLobby.instance == null 
						?  WorldMap_CM_Protocol.WORLDMAPFIELD_CM_ACCOUNT_CHECKOUT
						:  WorldMap_CM_Protocol.WORLDMAPLOBBY_CM_ACCOUNT_CHECKOUT;
					
					WorldMap_PacketManager.instance.SendPacket( new Request_AccountCheckOut( protocol ) );
					WorldMap_PacketManager pm = WorldMap_PacketManager.instance;
					GameObject.DestroyImmediate( pm );
					Network.ClientNetwork.Instance.WorldMap_Disconnect();
				}
			}
		}
	}

	public static void UpdateActionButtons( int _charId )
	{
		if ( NetworkData.UserInfo.instance.Character.SelectSkills == null )
			NetworkData.UserInfo.instance.Character.SelectSkills = new Dictionary<string, int>();
		int[] _actionSkillsID = { 0, 0, 0 };

		for ( int i = 0; i < _actionSkillsID.Length; ++i )
		{
			string key = i.ToString();
			if ( !NetworkData.UserInfo.instance.Character.SelectSkills.ContainsKey( key ) )
				continue;
			int skillValue = NetworkData.UserInfo.instance.Character.SelectSkills[key];
			_actionSkillsID [ i ] = skillValue;
		}	

		UI_ButtonIcons.SetButtonIcon( _charId, _actionSkillsID );
		UI_Buttons.instance.SetVehicleLock ();
	}

	public static void UpdateActionButtons( uint[] _skills )
	{
		int[] _actionSkillsID = new int[_skills.Length];
		
		for ( int i = 0; i < _skills.Length; ++i )
		{
			_actionSkillsID [ i ] = (int)_skills [ i ];
		}	

		UI_ButtonIcons.SetButtonIcon( NetworkData.UserInfo.instance.data.LeaderCharater, _actionSkillsID );
	}

	public static GameObject GetUIObject( GameObject _obj, string _targetTransformName )
	{
		Transform trans = GetUITransform( _obj.transform, _targetTransformName );
		if( trans == null ) return null;
		
		return trans.gameObject;
	}

	public static Transform GetUITransform( Transform _root, string _targetTransformName )
	{
		Transform trans = _root.Find( _targetTransformName );
		if( trans == null ) UnityEngine.Debug.LogWarning( string.Format( "[CommonMethod : GetUITransform] Not Found Target Transform. TargetName = {0}", _targetTransformName ) );
		
		return trans;
	}

	public static UISprite GetUISprite( Transform _root, string _targetObjectName )
	{
		Transform obj = GetUITransform( _root, _targetObjectName );
		if( obj == null ) return null;
		
		UISprite uiSprite = obj.GetComponent<UISprite>();
		if( uiSprite == null ) UnityEngine.Debug.LogWarning( string.Format( "[CommonMethod : GetUISprite] Not Found Target UISprite. TargetName = {0}", _targetObjectName ) );

		return uiSprite;
	}

	public static UILabel GetUILabel( Transform _root, string _targetObjectName )
	{
		Transform obj = GetUITransform( _root, _targetObjectName );
		if( obj == null ) return null;
		
		UILabel uiLabel = obj.GetComponent<UILabel>();
		if( uiLabel == null ) UnityEngine.Debug.LogWarning( string.Format( "[CommonMethod : GetUISprite] Not Found Target UILabel. TargetName = {0}", _targetObjectName ) );

		return uiLabel;
	}

	public static void UpdateUILabel( Transform _parent, string _path, string _localtext )
	{
		Transform obj = _parent.Find( _path );
		if( obj == null ) 
		{
			LogMgr.LogError( LogEnum.Default, string.Format( "[CommonMethod : UpdateUILabel] Fial. Transform Find. Parent = {0}, Path {1}", _parent.name, _path ) );
			return;
		}

		UILabel uiLabel = obj.GetComponent<UILabel>(); 
		if( uiLabel == null ) 
		{
			LogMgr.LogError( LogEnum.Default, string.Format( "[CommonMethod : UpdateUILabel] Fial. UIlabel Find. Transform Name = {0},", obj.name ) );
			return;
		}

		uiLabel.gameObject.SetActive( true );
		uiLabel.text = _localtext;
	}

	public static void UpdateUISprite( Transform _parent, string _path, string _spriteName )
	{
		Transform obj = _parent.Find( _path );
		if( obj == null ) 
		{
			LogMgr.LogError( LogEnum.Default, string.Format( "[CommonMethod : UpdateUISprite] Fial. Transform Find. Parent = {0}, Path {1}", _parent.name, _path ) );
			return;
		}
		
		UISprite uiSprite = obj.GetComponent<UISprite>(); 
		if( uiSprite == null ) 
		{
			LogMgr.LogError( LogEnum.Default, string.Format( "[CommonMethod : UpdateUISprite] Fial. UISprite Find. Transform Name = {0},", obj.name ) );
			return;
		}
		
		uiSprite.gameObject.SetActive( true );
		uiSprite.spriteName = _spriteName;
	}

	public static void UpdateGameObjectVisible( Transform _parent, string _path, bool _visible )
	{
		Transform obj = _parent.Find( _path );
		if( obj == null ) 
		{
			LogMgr.LogError( LogEnum.Default, string.Format( "[CommonMethod : UpdateUISprite] Fial. Transform Find. Parent = {0}, Path {1}", _parent.name, _path ) );
			return;
		}

		obj.gameObject.SetActive( _visible );
	}
	
	public static void PlayUITween( Transform _target, bool _reverse = false )
	{
		UITweener[] tweenerGroup = _target.GetComponentsInChildren<UITweener>();
		for( int i = 0; i < tweenerGroup.Length; i++ )
		{
			tweenerGroup[ i ].ResetToBeginning();
			if( _reverse ) tweenerGroup[ i ].PlayReverse();
			else tweenerGroup[ i ].PlayForward();
		}
	}

	public static void PartyJoin( string _nickName )
	{
		if( UI_Party_mmo.instance != null && UI_Party_mmo.instance.IsParty_LocalPlayer() && !UI_Party_mmo.instance.IsHost() )
		{
			CreateEventOpenSystemNotice( GetLocalText("IDS_Patry_InviteErr") );
			return;
		}

		WorldMap_CM_Protocol protocol = WorldMapLobby.instance == null 
			?  WorldMap_CM_Protocol.WORLDMAPFIELD_CM_PARTY_INVITE_OUTSERVER
			:  WorldMap_CM_Protocol.WORLDMAPLOBBY_CM_PARTY_INVITE_OUTSERVER;

		WorldMap_PacketManager.instance.SendPacket( new Request_Party_Invite_OutServer( protocol, _nickName ) );
		CreateEventOpenSystemNotice( GetLocalText( "IDS_Party_Invite", new string[]{ _nickName } ) );
	}

	#region monster grade
	/// <summary>
	/// 0:일반, 1:정예, 2:챔피언, 3:고대, 4;보스
	/// </summary>
	/// <param name="grade"></param>
	/// <returns></returns>
	public static string GetMonsterGrade( int grade )
	{
		string grade_localize = string.Empty;
		switch( (MonsterGrade)grade )
		{
		case MonsterGrade.Normal:
			grade_localize = "IDS_Title_MobClass_1";//일반
			break;
		case MonsterGrade.Elite:
			grade_localize = "IDS_Title_MobClass_2";//정예
			break;
		case MonsterGrade.Champion:
			grade_localize = "IDS_Title_MobClass_3";//챔피언
			break;
		case MonsterGrade.Antiquity:
			grade_localize = "IDS_Title_MobClass_4";//고대
			break;
		default:
			grade_localize = "IDS_Title_MobClass_1";//일반
			break;
		}

		string returnValue = string.Empty;
		TableDataLocalize localData = TableManager.instance.tableLocalize.GetData( grade_localize );
		if ( localData != null ) returnValue = localData.text;

		return returnValue;
	}
	#endregion

	public static void Reconnect()
	{
		WorldMap_PacketManager.instance.Reconnect();
	}

	public static void WebRevonnect( Ref_CmdResult _err )
	{
		string _localizeText = null;
		
		if( _err == Ref_CmdResult.CONNECT_ERROR )
		{
			_localizeText = GetLocalText( "IDS_System_NotConnect01" );
		}
		else if( _err == Ref_CmdResult.SERVER_TIMEOUT )
		{
			_localizeText = GetLocalText( "IDS_System_NotConnect02" );		
		}
		
		if( _localizeText == null ) return;
		
		CreateEventOpenTitlePopup_OneBtn( _localizeText , "알림" , false ,  GoToLogin, GoToLogin );
	}
	
	public static void GoToLogin()
	{
		NetworkData.UserInfo.instance.SetCurrentQuestID(-1);
		CommonMethod.LoadLevel( "Login", true );
		NetworkManager.instance.isreconnet = false;
	}

	public static string GetBuffMessage( int _buffID , float[] _value )
	{
		TableDataWorldBuff buff_table = TableManager.instance.tableDataWorldBuff.GetData( _buffID );
		
		if ( buff_table == null ) return string.Empty;

		List<string> value_list = new List<string>();
		for ( int i = 0; i < _value.Length; ++i ) 
		{
			if ( _value[i].Equals( 0.0f ) ) continue;

			if ( buff_table.messageValue[i].Equals( "rate" ) ) 
			{
				value_list.Add( ( _value[i] * 0.01f ).ToString() );
			}
			else 
			{
				value_list.Add( ( (int)_value[i] ).ToString() );
			}
		}
		if ( value_list.Count <= 0 )
			return GetLocalText( buff_table.messageLocalize );

		return GetLocalText( buff_table.messageLocalize, value_list.ToArray() );
	}
	public static string ChangeSpriteName_Last(string _oriName, string _changeName)
	{
		string value = _oriName.Substring (0, _oriName.Length-1);
		return value + _changeName;
	}

	public static void GoShop()
	{
		if ( UI_StoreManager.instance != null && UI_StoreManager.instance.IsShop )
			return;

		if( WorldMap_PacketManager.instance )
		{
			WorldMap_PacketManager.instance.SendPacket( new Request_Shop_All_Infos( WorldMap_CM_Protocol.CM_SHOP_ALLINFOS, (uint)StoreData.version ) );
			
			PacketProcessResult.RegisterCallBack( MMO.WorldMap_SM_Protocol.SM_SHOP_ALLINFOS.ToString() , 
			                                     (result_) =>
			{
				Receive_Shop_All_Infos receiveData = result_ as Receive_Shop_All_Infos;
				
				if( receiveData is Receive_Shop_All_Infos )
				{
					StoreData.Init(receiveData );
					
					SupportManager.instance.GoShopSub();
				}
			}	, null);
		}
	}

	public static bool CheckAbilityUP( BaseEquipItem _baseequip )
	{
		float equip_change_ability = 0f;
		
		if( _baseequip.MainAbility == null )
		{
			_baseequip.MainAbility = NetworkData.UserInfo.instance.GetItemMainAbility_TableData( _baseequip.ItemID, _baseequip.ItemLevel );
		}
		
		if( _baseequip.MainAbility == null ) return false;
		float equip_ability = _baseequip.MainAbility.Value;
		
		// 장비 탈착시 변화율 계산.
		int characterIndex = NetworkData.UserInfo.instance.Character.EquipNum;
		CommonClass.ItemInfo beforeEquip = GameItem.instance.GetQuickEquipItemData( characterIndex, _baseequip.EquipType );
		
		if( beforeEquip == null )
		{
			equip_change_ability = 0;
		}
		else
		{
			if( beforeEquip.equip_item.MainAbility == null )
			{
				beforeEquip.equip_item.MainAbility = NetworkData.UserInfo.instance.GetItemMainAbility_TableData( beforeEquip.equip_item.ItemID, beforeEquip.equip_item.ItemLevel );
			}
			equip_change_ability = beforeEquip.equip_item.MainAbility != null ? beforeEquip.equip_item.MainAbility.Value : 0;
		}
		// 장비 해제시 능력치 변화.
		if ( equip_ability - equip_change_ability > 0 ) 
		{
			return true;
		}
		return false;
	}

	public static int GetItemId_SingleTicket( SingleDungeonType _dungeon_type )
	{
		switch( _dungeon_type )
		{
		case SingleDungeonType.STORY: //特定次元突破券
			return 56001001;
		case SingleDungeonType.DAYDUNGEON: //飕风脱出推荐券
			return 56002001;
		case SingleDungeonType.TRIALTOWER: //神兆灵塔推荐券
			return 56003001;
		case SingleDungeonType.SEALSTONE: //封魔之战推荐券
			return 56004001;
		case SingleDungeonType.HEROCOMBAT: //战斗竞技场推荐券
			return 56005001;
		}
		return 0;
	}

	public static SingleDungeonType GetSingleDungeonType( E_StageEventType _event_type )
	{
		switch( _event_type )
		{
		case E_StageEventType.THEME: // 테마
		case E_StageEventType.STORY: // 스토리
		case E_StageEventType.BONUS: // 상자숨기기
			return SingleDungeonType.STORY;
		case E_StageEventType.WAYOFASCETICISM: // 이형의길
			return SingleDungeonType.DAYDUNGEON;
		case E_StageEventType.ORDEAL: // 테스트
			return SingleDungeonType.TRIALTOWER;
		case E_StageEventType.PVE: // 용병 참여 전투
			return SingleDungeonType.HEROCOMBAT;
		case E_StageEventType.WARRIOR_THEME: // 봉마석
		case E_StageEventType.MACHO_THEME:
		case E_StageEventType.ARCHER_THEME:
		case E_StageEventType.SORCERER_THEME:
		case E_StageEventType.WARRIOR:
		case E_StageEventType.MACHO:
		case E_StageEventType.ARCHER:
		case E_StageEventType.SORCERER:
			return SingleDungeonType.SEALSTONE;
		}
		return SingleDungeonType.NONE;
	}

	public static CSkillV Converter_SkillInfo( CSPACKET_SKILLINFO _receivedSkillInfo )
	{
		CSkillV _skillV = new CSkillV();
		_skillV.ID = (int)_receivedSkillInfo.skillID;
		_skillV.Lv = (short)_receivedSkillInfo.skillLevel;
		_skillV.TypeIndex = (short)_receivedSkillInfo.sortIndex;
		_skillV.UnlockLv = (short)_receivedSkillInfo.unlockLevel;
		
		_skillV.Rune = new List<VInfo>();
		if( _receivedSkillInfo.listRune != null )
		{
			foreach( CSPACKET_RUNEINFO rune in _receivedSkillInfo.listRune )
			{
				_skillV.Rune.Add( Converter_RuneInfo( rune ) );
			}
		}	
		

		_skillV.SecretBookID = (long)_receivedSkillInfo.skillBookIdx;
		if ( _receivedSkillInfo.skillBookIdx > 0 ) 
		{
			CommonClass.ItemInfo _secretBook = GameItem.instance.GetInventoryItem( (long)_receivedSkillInfo.skillBookIdx );
			if ( _secretBook != null ) 
			{
				_skillV.BookInfo = _secretBook.skill_book;
			}
		}
		return _skillV;
	}

	public static VInfo Converter_RuneInfo( CSPACKET_RUNEINFO _receivedRuneInfo )
	{
		VInfo _vInfo = new VInfo();
		_vInfo.ID = (int)_receivedRuneInfo.nID;
		_vInfo.Value = (int)_receivedRuneInfo.nLv;
		
		return _vInfo;
	}

	public static UI_ItemObjectSlot MakeItemObjectSlot( ItemSlotSize _size = ItemSlotSize.Small )
	{
		string path = string.Empty;
		if( _size == ItemSlotSize.Small )
		{
			path = "Prefabs/OutGame/CharacterManagement/ItemObjectSlot_Small";
		}
		else
		{
			path = "Prefabs/OutGame/CharacterManagement/ItemObjectSlot_Big";
		}
		
		GameObject createObj = UnityEngine.Object.Instantiate( AssetBundleManager.instance.Load( path  ) as GameObject ) as GameObject;
		if( createObj != null )
		{
			return createObj.GetComponent<UI_ItemObjectSlot>();
		}
		
		return null;
	}
	
	public static void LocalPlayer_LevelUp( int _nextLevel, int _completeQuestID = 0 )
	{
		if( QuestGuideManager.instance == null ) return;

		//=====================자신의 정보의 UI갱신	
		if( UI_UserInfo_mmo.instance != null ) UI_UserInfo_mmo.instance.SetLevel( _nextLevel );
		
		//=====================컨텐츠 열림=====================
		AlarmMessageManager.instance.Start_Alarm( eAlarmGroup.CENTER_LEVELUP, eDialogType.ONLY_TIME, string.Empty, null, null );
		
		//----[ 다음 퀘스트 표시 ]
		
		QuestGuideManager.instance.GuestPalyer_LevelUP( _nextLevel );	//퀘스트 가이드도 레벨업
		
		if( _completeQuestID > 0 ) 
		{
			// 현재 퀘스트 에피소드가 있으면 해당 에피소드 열기
			QuestGuideManager.instance.Call_Display_Episode( _completeQuestID );
		}
		
		QuestGuideManager.instance.LevelUP_FX( _nextLevel );								//레벨업 이펙트 사용
		
		
		QuestGuideManager.instance.Call_UnlockMessage( _completeQuestID, _nextLevel );		//자동으로 컨텐츠 개방 메세지
		QuestGuideManager.instance.Refresh_LocalPlayerLevel( _nextLevel );	//전투원 레벨 갱신
		
		//----[ 스킬 , 아이템 상자에서 NEW표시의 변경 ]
		
		if( NoticeManager.instance != null )
		{
			NoticeManager.instance.RefreshNotice( NoticeType.SKILL, true, true);
			NoticeManager.instance.RefreshNotice( NoticeType.ITEM, true, true);
		}
	}

	public static EffectType GetEnchantType( int charactertype )
	{
		switch( charactertype )
		{
		case 10101001: return EffectType.WARRIA_ENCHANT;
		case 10102001: return EffectType.MACHO_ENCHANT;
		case 10103001: return EffectType.ARCHER_ENCHANT;
		case 10104001: return EffectType.SORCERER_ENCHANT;
		}
		return EffectType.WARRIA_ENCHANT;
	}

	public static float GetEnchantMainTexturePower( int num )
	{
		Dictionary<int,float> mapper = new Dictionary<int, float>()
		{ 
			{ 10,  50.0f } ,
			{ 20, 100.0f } , 
			{ 30, 150.0f } , 
			{ 35, 300.0f } , 
			{ 40, 330.0f } };
		float returnvalue = 1f;
		foreach( var pair in mapper )
		{
			if( num >= pair.Key )
				returnvalue = pair.Value;
		}
		
		return returnvalue;
	}
	
	public static Color GetEnchantMainColor( int num )
	{
		Dictionary<int,Color> mapper = new Dictionary<int, Color>()
		{ 
			{ 10, new Color(  84f,255f, 94f ) } ,
			{ 20, new Color( 255f,166f,100f ) } , 
			{ 30, new Color( 255f,  0f,  9f ) } , 
			{ 35, new Color(  53f, 80f,255f ) } , 
			{ 40, new Color( 185f, 28f,255f ) } };
		Color returnvalue = new Color( 0f,0f,0f,0f );
		foreach( var pair in mapper )
		{
			if( num >= pair.Key )
				returnvalue = pair.Value;
		}
		returnvalue.r /= 255;
		returnvalue.g /= 255;
		returnvalue.b /= 255;
		returnvalue.a = 1;
		return returnvalue;
	}
	
	public static Color GetEnchantSubColor( int num )
	{
		Dictionary<int,Color> mapper = new Dictionary<int, Color>()
		{ 
			{  10, new Color( 168f,255f,167f ) } ,
			{  20, new Color( 255f,236f,146f ) } , 
			{  30, new Color( 255f,167f,167f ) } , 
			{  35, new Color( 167f,219f,255f ) } , 
			{  40, new Color( 164f,146f,255f ) } };
		Color returnvalue = new Color( 0f, 0f, 0f, 0f );
		foreach( var pair in mapper )
		{
			if( num >= pair.Key )
				returnvalue = pair.Value;
		}
		returnvalue.r /= 255;
		returnvalue.g /= 255;
		returnvalue.b /= 255;
		returnvalue.a = 1;
		return returnvalue;
	}
	
	public static void FaceBookInit()
	{
	}
	
	public static void FaceBookSendAppEvent( string _eventname )
	{
	}

	public static void ShowEpilogue( int _num )
	{
		EpilogueType epilogueType = EpilogueType.NONE;
		switch( _num )
		{
		case 1:
			epilogueType = EpilogueType.Type_1;
			break;
		case 2:
			epilogueType = EpilogueType.Type_2;
			break;
		default:
			LogMgr.LogWarning( LogEnum.Default, "셋팅되지 않은 Epilogue 번호임 : {0}", _num );
			return;
		}

		SupportManager.instance.OpenEpilogue( epilogueType );
	}

	public static void CallVibrate()
	{
		if( !GameOption.instance.vibration ) return;
		
		Handheld.Vibrate();
	}
	public static void CallHelper(HelperType _type)
	{
		TableDataHelper helperData = TableManager.instance.tableDataHelper.GetData( (int)_type );
		if( helperData == null || helperData.LinkURL.Equals("0"))
		{
			if(GameSetting.GetInstance().language == e_Game_language.CHINA)
			{
				CreateEventOpenTitlePopup_OneBtn( CommonMethod.GetLocalText( "IDS_Button_NotUsed" ) , CommonMethod.GetLocalText( "IDS_System_Chat_Notice_001" ), null );
			}
			return;
			
		}
		CreateEventOpenEvent( helperData.LinkURL, CommonMethod.GetLocalText( helperData.localizeName ), helperData.helperType );
	}

	public static byte[] ZLibDecompress( byte[] zLibCompressedBuffer )
	{
		byte[] plainBuffer = null;
		MemoryStream ms = new MemoryStream( zLibCompressedBuffer );
		MemoryStream ms2 = new MemoryStream( zLibCompressedBuffer.Length );

		ICSharpCode.SharpZipLib.Zip.Compression.Streams.InflaterInputStream aZip = new ICSharpCode.SharpZipLib.Zip.Compression.Streams.InflaterInputStream( ms );
		ms.Position = 0;

		try
		{
			byte[] cacheBuffer = new byte[ zLibCompressedBuffer.Length ];
			int readLen = 0;
			// read를 한번에 끝낼 수 없어서 여러번 시도하는 loop
			do 
			{
				readLen = aZip.Read( cacheBuffer, 0, cacheBuffer.Length );
				if( readLen > 0 ) ms2.Write( cacheBuffer, 0, readLen );
			} while( readLen > 0 );

			plainBuffer = ms2.ToArray();
		}
		finally
		{
			aZip.Close();
			ms.Close();
			ms2.Close();
		}
		return plainBuffer;
	}

	public static void Debug( string _message )
	{
		UnityEngine.Debug.LogWarning( _message );
	}

	#region LocalPlayer

	public static int GetLocalPlayerLevel()
	{
		if( WorldMap_FieldManager.instance != null )
		{
			return WorldMap_FieldManager.instance.GetLocalPlayerController().level;
		}
		else if( WorldMapLobby.instance != null )
		{
			return WorldMapLobby.instance.GetLocalPlayerController().level;
		}

		return 0;
	}
	
	public static string GetLocalPlayerName()
	{
		if( WorldMap_FieldManager.instance != null )
		{
			return WorldMap_FieldManager.instance.GetLocalPlayerController().nickName;
		}
		else if( WorldMapLobby.instance != null )
		{
			return WorldMapLobby.instance.GetLocalPlayerController().nickName;
		}
		
		return string.Empty;
	}

	public static int GetLocalPlayerJobStep()
	{
		if( WorldMap_FieldManager.instance != null )
		{
			return WorldMap_FieldManager.instance.GetLocalPlayerController().unitData.jobStep;
		}
		else if( WorldMapLobby.instance != null )
		{
			return WorldMapLobby.instance.GetLocalPlayerController().GetJobStep();
		}

		return 1;
	}

	public static bool GetLocalPlayerQuickSlotCheck( int _slotNum )
	{
		if( WorldMap_FieldManager.instance != null )
		{
			return WorldMap_FieldManager.instance.GetLocalPlayerController().GetQuickSlotCheck( _slotNum );
		}
		else if( WorldMapLobby.instance != null )
		{
			return WorldMapLobby.instance.GetLocalPlayerController().GetQuickSlotCheck( _slotNum );
		}
		
		return false;
	}

	public static int GetLoclaPlayerCharacterID()
	{
		if( WorldMap_FieldManager.instance != null )
		{
			return WorldMap_FieldManager.instance.GetLocalPlayerController().unitData.unitId;
		}
		else if( WorldMapLobby.instance != null )
		{
			return WorldMapLobby.instance.GetLocalPlayerController().characterID;
		}

		return 0;
	}

	public static Vector3 GetLocalPlayerPosition()
	{
		if( WorldMap_FieldManager.instance != null )
		{
			return WorldMap_FieldManager.instance.GetLocalPlayerPosition();
		}
		else if( WorldMapLobby.instance != null )
		{
			return WorldMapLobby.instance.GetLocalPlayerPosition();
		}
		
		return Vector3.zero;
	}

	public static VehicleInfo GetVehicleInfo( int _index )
	{
		if( WorldMap_FieldManager.instance != null )
		{
			return WorldMap_FieldManager.instance.vehicleManager.GetVehicleInfo( _index );
		}
		else
		{
			return WorldMapLobby.instance.vehicleManager.GetVehicleInfo( _index );
		}
	}
	
	public static string GetLocalPlayerGuildName()
	{
		if( WorldMap_FieldManager.instance != null )
		{
			return WorldMap_FieldManager.instance.GetLocalPlayerController().guildName;
		}
		else if( WorldMapLobby.instance != null )
		{
			return WorldMapLobby.instance.GetLocalPlayerController().guildName;
		}

		return string.Empty;
	}
	
	public static bool GetLocalPlayerBattleState()
	{
		if( WorldMap_FieldManager.instance != null )
		{
			return WorldMap_FieldManager.instance.GetLocalPlayerController().IsBattleState;
		}
		
		return false;
	}

	public static void UpdatePlayersWing()
	{
		if( WorldMap_FieldManager.instance != null )
		{
			WorldMap_FieldManager.instance.GetPlayerManager().UpdatePlayersWing();
		}
		else
		{
			WorldMapLobby.instance.UpdatePlayersWing();
		}
	}

	public static EffectType GetLocalPlayerWingType()
	{
		if( WorldMap_FieldManager.instance != null )
		{
			return WorldMap_FieldManager.instance.GetLocalPlayerController().wingType;
		}
		else if( WorldMapLobby.instance != null )
		{
			return WorldMapLobby.instance.GetLocalPlayerController().wingType;
		}
		
		return EffectType.WING_01;
	}

	#endregion

	public static string GetCurrentSceneName()
	{
		return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
	}

	public static uint[] GetCurrentCharEquipInfo( uint[] _equip, uint[] _costume, byte[] _nCostumeShow )
	{
		uint[] newEquip = new uint[4];
		for( int i = 0; i < _nCostumeShow.Length; ++i )
		{
			if( _nCostumeShow[i] == 0 )
			{
				newEquip[i] = _equip[i];
			}
			else
			{
				newEquip[i] = _costume[i];
			}
		}
		
		return newEquip;
	}

	public static bool GetSingleDungeonOpenState( SingleDungeonType _type )
	{
		bool isOpen = false;
		TableDataSingleDungeon singleDungeonTable = null;
		int tempValue;
		for( int i = 0, size = TableManager.instance.tableDataSingleDungeon.GetCount(); i < size; ++i )
		{
			singleDungeonTable = TableManager.instance.tableDataSingleDungeon.GetDataByIndex( i );
			if( singleDungeonTable.type == (int)_type )
			{
				tempValue = NetworkData.UserInfo.instance.GetLevel();
				if ( tempValue < singleDungeonTable.openValue )
				{
					isOpen = false;
				}
				else
				{
					isOpen = true;
				}
				break;
			}
		}
		
		return isOpen;
	}

	public static double ConvertUtcDataTimeToTimeStamp( DateTime dataTime )
	{
		return ( dataTime - new DateTime( 1970, 1, 1 ) ).TotalSeconds;
	}

	public static double GetUtcTimeStamp()
	{	
		DateTime now = DateTime.Now.ToLocalTime();
		TimeSpan elapsedTicks = now - new DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime();
		int epochSeconds = (int)elapsedTicks.TotalSeconds;
		return epochSeconds;
	}

	/// <summary>
	/// Shows a tooltip for a failed packet result.
	/// </summary>
	/// <param name="cmd_result_">Ref_ cmd result.</param>
	public static void CreateEventOpenTooltipPacketFail( Ref_CmdResult cmd_result_ )
	{
		switch( cmd_result_ )
		{
		case Ref_CmdResult.NOT_ENOUGH_CHARACTER_LEVEL:
			CommonMethod.CreateEventOpenTooltip( CommonMethod.GetLocalText( "SysMsg_Character_Level_short" ) );
			break;
		case Ref_CmdResult.WRONG_POST_ID:
			CommonMethod.CreateEventOpenTooltip( CommonMethod.GetLocalText( "SysMsg_not_reward_item" ) );
			break;
		default:
			CommonMethod.CreateEventOpenTooltip( cmd_result_.ToString() );
			break;
		}
	}

	public static void CreateEventOpenTooltip( string content_ )
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_TOOLTIP ,
		                                                                  EventManager.eEventDisseminate.None );

		temp_event.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		temp_event.event_param.param = content_;
		
		EventManager.instance.RegisterEvent( temp_event );	
	}
	
	public static void CreateEventOpenTooltip_Manual( string content_ )
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_TOOLTIP_MANUAL ,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		temp_event.event_param.param = content_;
		
		EventManager.instance.RegisterEvent( temp_event );	
	}
	
	public static void CreateEventCloseTooltip_Manual()
	{
		EventManager.instance.CreateEventRegister<EventManager.EventParam>( (int)EventManager.EventType.TOOLTIP ,
		                                                                   (int)UI_Common.EventTooltip.CLOSE_TOOLTIP_MANUAL ,
		                                                                   EventManager.eEventDisseminate.None );
	}

	[System.Diagnostics.Conditional ("ENABLE_LOGS")]
	public static void CreateEventOpenTooltipDebug( string content_ )
	{
		CreateEventOpenTooltip( content_ );
	}

	public static void CreateEventOpenTooltip_Item( string content_, CommonClass.ItemInfo itemInfo_ )
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_TOOLTIP_ITEM ,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		
		EventParamTooltipItem eventParam = new EventParamTooltipItem();
		eventParam.textString = content_;
		eventParam.itemInfo = itemInfo_;
		temp_event.event_param.param = eventParam;
		
		EventManager.instance.RegisterEvent( temp_event );
	}


	public static void CreateEventOpenPopup_TwoBtn( string content_,  UICommonEvent.OnClickConfirm onConfirm, UICommonEvent.OnClickCancel onCancel = null ) 
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_POPUP_TWOBTN ,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventParamPopupTwoBtn>();
		( temp_event.event_param as EventParamPopupTwoBtn ).param = content_;

		( temp_event.event_param as EventParamPopupTwoBtn ).onConfirmMethod = null;
		( temp_event.event_param as EventParamPopupTwoBtn ).onCancelMethod = null;

		if ( onConfirm != null ) ( temp_event.event_param as EventParamPopupTwoBtn ).onConfirmMethod += onConfirm;
		if ( onCancel != null ) ( temp_event.event_param as EventParamPopupTwoBtn ).onCancelMethod += onCancel;

		EventManager.instance.RegisterEvent( temp_event );
	}

	
	public static void CreateEventClosePopup_TwoBtn()
	{
		EventManager.instance.CreateEventRegister<EventManager.EventParam>( (int)EventManager.EventType.TOOLTIP ,
		                                                                   (int)UI_Common.EventTooltip.CLOSE_POPUP_TWOBTN ,
		                                                                   EventManager.eEventDisseminate.None );
	}

	// 타이틀 팝업.
	public static void CreateEventOpenTitlePopup_OneBtn( string content_, string _title, UICommonEvent.OnClickConfirm onConfirm = null, UICommonEvent.OnClickCancel onCancel = null, string _label_button = null ) 
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_POPUP_TITLE_ONEBTN ,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventParamTitlePopupOneBtn>();
		( temp_event.event_param as EventParamTitlePopupOneBtn ).param = content_;
		( temp_event.event_param as EventParamTitlePopupOneBtn ).title = _title;
		( temp_event.event_param as EventParamTitlePopupOneBtn ).visibleCancelButton = true;

		( temp_event.event_param as EventParamTitlePopupOneBtn ).onConfirmMethod = null;
		( temp_event.event_param as EventParamTitlePopupOneBtn ).onCancelMethod = null;
		( temp_event.event_param as EventParamTitlePopupOneBtn ).label_button = _label_button;

		if ( onConfirm != null ) ( temp_event.event_param as EventParamTitlePopupOneBtn ).onConfirmMethod += onConfirm;
		if ( onCancel != null ) ( temp_event.event_param as EventParamTitlePopupOneBtn ).onCancelMethod += onCancel;
		
		EventManager.instance.RegisterEvent( temp_event );
	}

	// X버튼 설정하고 싶으면 날려.
	public static void CreateEventOpenTitlePopup_OneBtn( string content_, string _title, bool _visbleCancelButton, UICommonEvent.OnClickConfirm onConfirm = null, UICommonEvent.OnClickCancel onCancel = null, string _label_button = null ) 
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_POPUP_TITLE_ONEBTN ,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventParamTitlePopupOneBtn>();
		( temp_event.event_param as EventParamTitlePopupOneBtn ).param = content_;
		( temp_event.event_param as EventParamTitlePopupOneBtn ).title = _title;
		( temp_event.event_param as EventParamTitlePopupOneBtn ).visibleCancelButton = _visbleCancelButton;
		( temp_event.event_param as EventParamTitlePopupOneBtn ).label_button = _label_button;
		
		( temp_event.event_param as EventParamTitlePopupOneBtn ).onConfirmMethod = null;
		( temp_event.event_param as EventParamTitlePopupOneBtn ).onCancelMethod = null;
		
		if ( onConfirm != null ) ( temp_event.event_param as EventParamTitlePopupOneBtn ).onConfirmMethod += onConfirm;
		if ( onCancel != null ) ( temp_event.event_param as EventParamTitlePopupOneBtn ).onCancelMethod += onCancel;
		
		EventManager.instance.RegisterEvent( temp_event );
	}
	
	public static void CreateEventCloseTitlePopup_OneBtn()
	{
		EventManager.instance.CreateEventRegister<EventManager.EventParam>( (int)EventManager.EventType.TOOLTIP ,
		                                                                   (int)UI_Common.EventTooltip.CLOSE_POPUP_TITLE_ONEBTN ,
		                                                                   EventManager.eEventDisseminate.None );
	}

	public static void CreateEventOpenTitlePopup_TwoBtn( string _title, string content_, string _label_one_button, string _label_two_button, UICommonEvent.OnClickConfirm onClickOneButton = null, UICommonEvent.OnClickCancel onClickTwoButton = null, eTitlePopupTwoBtn_Type _type = eTitlePopupTwoBtn_Type.DEFAULT ) 
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_POPUP_TITLE_TWOBTN ,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventParamTitlePopupTwoBtn>();
		( temp_event.event_param as EventParamTitlePopupTwoBtn ).param = content_;
		( temp_event.event_param as EventParamTitlePopupTwoBtn ).title = _title;
		( temp_event.event_param as EventParamTitlePopupTwoBtn ).label_one_button = _label_one_button;
		( temp_event.event_param as EventParamTitlePopupTwoBtn ).label_two_button = _label_two_button;
		( temp_event.event_param as EventParamTitlePopupTwoBtn )._PopupType = _type;
		
		( temp_event.event_param as EventParamTitlePopupTwoBtn ).onClickOneButton = null;
		( temp_event.event_param as EventParamTitlePopupTwoBtn ).onClickTwoButton = null;

		if( onClickTwoButton != null && onClickTwoButton.Method.Name == "GoTitle" )
		{
			LogMgr.Log( LogEnum.Default, "[龍] Regist Title Popup Two Button" );
		}
		
		if ( onClickOneButton != null ) ( temp_event.event_param as EventParamTitlePopupTwoBtn ).onClickOneButton += onClickOneButton;
		if ( onClickTwoButton != null ) ( temp_event.event_param as EventParamTitlePopupTwoBtn ).onClickTwoButton += onClickTwoButton;
		
		EventManager.instance.RegisterEvent( temp_event );
	}

	public static void CreateEventOpenTitlePopup_TwoBtnWithItem( string title, string content, string labelOneButton, string labelTwoButton, string itemName, string itemDesc, string itemImage, UICommonEvent.OnClickConfirm onClickOneButton = null , UICommonEvent.OnClickCancel onClickTwoButton = null , eTitlePopupTwoBtnWithItem_Type type = eTitlePopupTwoBtnWithItem_Type.DEFAULT )
	{
        EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
                                                                          (int)UI_Common.EventTooltip.OPEN_POPUP_TITLE_TWOBTNWITHITEM ,
                                                                          EventManager.eEventDisseminate.None );
        
        temp_event.event_param = EventManager.instance.CreateEventParam<EventParamTitlePopupTwoBtnWithItem>();
		( temp_event.event_param as EventParamTitlePopupTwoBtnWithItem ).param = content;
		( temp_event.event_param as EventParamTitlePopupTwoBtnWithItem ).title = title;
		( temp_event.event_param as EventParamTitlePopupTwoBtnWithItem ).labelOneButton = labelOneButton;
		( temp_event.event_param as EventParamTitlePopupTwoBtnWithItem ).labelTwoButton = labelTwoButton;

		( temp_event.event_param as EventParamTitlePopupTwoBtnWithItem ).itemName = itemName;
		( temp_event.event_param as EventParamTitlePopupTwoBtnWithItem ).itemDesc = itemDesc;
		( temp_event.event_param as EventParamTitlePopupTwoBtnWithItem ).itemImage = itemImage;
		( temp_event.event_param as EventParamTitlePopupTwoBtnWithItem ).popupType = type;
        
        ( temp_event.event_param as EventParamTitlePopupTwoBtnWithItem ).onClickOneButton = null;
		( temp_event.event_param as EventParamTitlePopupTwoBtnWithItem ).onClickTwoButton = null;
        
        if ( onClickOneButton != null ) ( temp_event.event_param as EventParamTitlePopupTwoBtnWithItem ).onClickOneButton += onClickOneButton;
		if ( onClickTwoButton != null ) ( temp_event.event_param as EventParamTitlePopupTwoBtnWithItem ).onClickTwoButton += onClickTwoButton;
        
        EventManager.instance.RegisterEvent( temp_event );
	}

	public static void CreateEventOpenTooltip_TwoBtn( string content_,  UICommonEvent.OnClickConfirm onConfirm, UICommonEvent.OnClickCancel onCancel = null, string _acceptLabel = "", string _cancelLabel = "" ) 
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_TOOLTIP_TWOBTN ,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventParamTooltipTwoBtn>();
		( temp_event.event_param as EventParamTooltipTwoBtn ).param = content_;

		( temp_event.event_param as EventParamTooltipTwoBtn ).onConfirmMethod = null;
		( temp_event.event_param as EventParamTooltipTwoBtn ).onCancelMethod = null;

		if ( onConfirm != null ) ( temp_event.event_param as EventParamTooltipTwoBtn ).onConfirmMethod += onConfirm;
		if ( onCancel != null ) ( temp_event.event_param as EventParamTooltipTwoBtn ).onCancelMethod += onCancel;

		( temp_event.event_param as EventParamTooltipTwoBtn ).acceptLabel = _acceptLabel;
		( temp_event.event_param as EventParamTooltipTwoBtn ).cancelLabel = _cancelLabel;

		EventManager.instance.RegisterEvent( temp_event );
	}
	
	public static void CreateEventCloseTooltip_TwoBtn()
	{
		EventManager.instance.CreateEventRegister<EventManager.EventParam>( (int)EventManager.EventType.TOOLTIP ,
		                                                                   (int)UI_Common.EventTooltip.CLOSE_TOOLTIP_TWOBTN ,
		                                                                   EventManager.eEventDisseminate.None );
	}
	

	public static void CreateEventOpenPopup_OneBtn( string content_, UICommonEvent.OnClickConfirm onConfirm = null, UICommonEvent.OnClickCancel onCancel = null ) 
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_POPUP_ONEBTN ,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventParamPopupOneBtn>();
		( temp_event.event_param as EventParamPopupOneBtn ).param = content_;				
		( temp_event.event_param as EventParamPopupOneBtn ).onConfirmMethod = null;
		( temp_event.event_param as EventParamPopupOneBtn ).onCancelMethod = null;

		if ( onConfirm != null ) ( temp_event.event_param as EventParamPopupOneBtn ).onConfirmMethod += onConfirm;
		if ( onCancel != null ) ( temp_event.event_param as EventParamPopupOneBtn ).onCancelMethod += onCancel;

		EventManager.instance.RegisterEvent( temp_event );
	}

	public static void CreateEventOpenPopupTwoButtonCost( string title_, string content_, int cost_, int cost_id_, string _cost_desc, UICommonEvent.OnClickConfirm onConfirm = null, UICommonEvent.OnClickCancel onCancel = null , UI_Common.CostType costType_ = UI_Common.CostType.WEALTH , bool isShow_have_cost_ = false )
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_POPUP_TWOBTN_WITHCOST ,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventParamPopupTwoBtnCost>();
		( temp_event.event_param as EventParamPopupTwoBtnCost ).title = title_;
		( temp_event.event_param as EventParamPopupTwoBtnCost ).content = content_;
		( temp_event.event_param as EventParamPopupTwoBtnCost ).cost = cost_;
		(temp_event.event_param as EventParamPopupTwoBtnCost).cost_desc = _cost_desc;
		( temp_event.event_param as EventParamPopupTwoBtnCost ).cost_id = cost_id_;
		( temp_event.event_param as EventParamPopupTwoBtnCost ).cost_type = costType_;
		( temp_event.event_param as EventParamPopupTwoBtnCost ).isShow_haveCost = isShow_have_cost_;
		( temp_event.event_param as EventParamPopupTwoBtnCost ).onConfirmMethod = onConfirm;
		( temp_event.event_param as EventParamPopupTwoBtnCost ).onCancelMethod = onCancel;
		
		EventManager.instance.RegisterEvent( temp_event );
	}
	
	public static void CreateEventClosePopupTwoButtonCost()
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.CLOSE_POPUP_TWOBTN_WITHCOST ,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		
		EventManager.instance.RegisterEvent( temp_event );
	}
	
	public static void CreateEventOpenPopupDefeat( UICommonEvent.OnClickConfirm onConfirm = null )
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_POPUP_DEFEAT ,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventParamPopupDefeat>();
		( temp_event.event_param as EventParamPopupDefeat ).onConfirmMethod = onConfirm;

		EventManager.instance.RegisterEvent( temp_event );

		CreateEventControllInputLimitation( true, 0.4f );
	}

	public static void CreateEventClosePopupDefeat()
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.CLOSE_POPUP_DEFEAT ,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		
		EventManager.instance.RegisterEvent( temp_event );
		CreateEventControllInputLimitation( false );
	}

	public static void CreateEventControllInputLimitation( bool _isOpen, float alpha_ = 0.1f )
	{
		int _eventType = (int)UI_Common.EventTooltip.OPEN_POPUP_INPUT_LIMITATION;
		if( _isOpen == false ) _eventType = (int)UI_Common.EventTooltip.CLOSE_POPUP_INPUT_LIMITATION;
		
		
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  _eventType,
		                                                                  EventManager.eEventDisseminate.None );
		temp_event.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		temp_event.event_param.param = alpha_;
		
		EventManager.instance.RegisterEvent( temp_event );
	}
	
	public static void CreateEventOpenPopupStageStart( string top_, string bottom_, Action complete_ = null )
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_POPUP_STAGE_START ,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventParamPopupStageStart>();

		( temp_event.event_param as EventParamPopupStageStart ).Top = top_;
		( temp_event.event_param as EventParamPopupStageStart ).Bottom = bottom_;
		( temp_event.event_param as EventParamPopupStageStart ).onCompleteAction = complete_;

		EventManager.instance.RegisterEvent( temp_event );
	}
	
	public static void CreateEventClosePopupStageStart()
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.CLOSE_POPUP_STAGE_START ,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();		
		
		EventManager.instance.RegisterEvent( temp_event );
	}
	
	public static void CreateEventOpenPopupCount( int count_ )
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_POPUP_COUNT ,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		temp_event.event_param.param = count_;
		
		EventManager.instance.RegisterEvent( temp_event );
	}
		
	public static void CreateEventClosePopupReward()
	{
		CommonMethod.CreateEventControllInputLimitation( false );
		
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.CLOSE_POPUP_REWARD,
		                                                                  EventManager.eEventDisseminate.None );

		temp_event.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();

		EventManager.instance.RegisterEvent( temp_event );
	}
	
	public static void CreateEventOpenPopupReward( CommonClass.ItemInfo info_ )
	{
		CommonMethod.CreateEventControllInputLimitation( true );
		
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_POPUP_REWARD,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		temp_event.event_param.param = info_;
		
		EventManager.instance.RegisterEvent( temp_event );
	}
	
	public static void CreateEventOpenPopupReward( BaseEquipItem info_ )
	{
		CommonClass.ItemInfo rewardinfo = new CommonClass.ItemInfo( info_ as BaseEquipItem ); 
		if ( rewardinfo == null ) return;

		CommonMethod.CreateEventControllInputLimitation( true );

		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_POPUP_REWARD,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		temp_event.event_param.param = rewardinfo;
		
		EventManager.instance.RegisterEvent( temp_event );
	}
	
	public static void CreateEventOpenPopupReward( BaseItem info_ )
	{
		CommonClass.ItemInfo rewardinfo = new CommonClass.ItemInfo( info_ );
		if ( rewardinfo == null ) return;
		
		CommonMethod.CreateEventControllInputLimitation( true );

		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_POPUP_REWARD,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		temp_event.event_param.param = rewardinfo;
		
		EventManager.instance.RegisterEvent( temp_event );
	}
	
	public static void CreateEventOpenPopupReward( SecretBook info_ )
	{
		CommonClass.ItemInfo rewardinfo = new CommonClass.ItemInfo( info_ );
		if ( rewardinfo == null ) return;
		
		CommonMethod.CreateEventControllInputLimitation( true );

		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_POPUP_REWARD,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		temp_event.event_param.param = rewardinfo;
		
		EventManager.instance.RegisterEvent( temp_event );
	}
	
	public static void CreateEventClosePopupConversation( )
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP,
		                                                                  (int)UI_Common.EventTooltip.CLOSE_POPUP_CONVERSATION ,
		                                                                  EventManager.eEventDisseminate.None );

		temp_event.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		
		EventManager.instance.RegisterEvent( temp_event );
	}

	public static void CreateEventOpenPopupConversation( int group_id_, 
	                                                     VoidVoidDelegate finish_ = null, 
                                                         DialogType eDialogType_ = DialogType.DIALOG_SINGLE ,
                                                         int _characterID = 0 )
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP,
		                                                                  (int)UI_Common.EventTooltip.OPEN_POPUP_CONVERSATION ,
		                                                                  EventManager.eEventDisseminate.None );

		temp_event.event_param = EventManager.instance.CreateEventParam<UI_Common.EventParamConversation>();
		( temp_event.event_param as UI_Common.EventParamConversation ).group_id = group_id_;
		( temp_event.event_param as UI_Common.EventParamConversation ).eDialogType = eDialogType_;
		( temp_event.event_param as UI_Common.EventParamConversation ).characterID = _characterID;

		( temp_event.event_param as UI_Common.EventParamConversation ).conversation_finish = finish_;
		
		EventManager.instance.RegisterEvent( temp_event );
	}

	public static void CreateEventOpenDirectGetItem( List<BaseEquipItem> _equipItems, List<BaseItem> _baseItems, List<SecretBook> _secretBooks, UICommonEvent.OnClickConfirm onConfirm = null ) 
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_POPUP_DIRECTGETITEM ,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventParamDirectGetItem>();
		
		List<CommonClass.ItemInfo> listGetItemsInfo_ = new List<CommonClass.ItemInfo>();
		
		if ( _equipItems != null ) 
		{
			for ( int i = 0; i < _equipItems.Count; ++i ) 
			{
				listGetItemsInfo_.Add( new CommonClass.ItemInfo( _equipItems[i] ) );
			}
		}

		if ( _baseItems != null ) 
		{
			for ( int i = 0; i < _baseItems.Count; ++i ) 
			{
				if ( _baseItems[i].Type == (int)BaseItemType.GOLD || _baseItems[i].Type == (int)BaseItemType.CROSS )
					continue;

				listGetItemsInfo_.Add( new CommonClass.ItemInfo( _baseItems[i] ) );
			}
		}
		
		if ( _secretBooks != null ) 
		{
			for ( int i = 0; i < _secretBooks.Count; ++i ) 
			{
				listGetItemsInfo_.Add( new CommonClass.ItemInfo( _secretBooks[i] ) );
			}
		}

		( temp_event.event_param as EventParamDirectGetItem ).listGetItemsInfo = listGetItemsInfo_;
		( temp_event.event_param as EventParamDirectGetItem ).onConfirmMethod = onConfirm;
		
		EventManager.instance.RegisterEvent( temp_event );
	}

	public static void CreateEventOpenDirectGetItem( List<CommonClass.ItemInfo> _listItems, UICommonEvent.OnClickConfirm onConfirm = null ) 
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_POPUP_DIRECTGETITEM ,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventParamDirectGetItem>();
		
		( temp_event.event_param as EventParamDirectGetItem ).listGetItemsInfo = _listItems;
		( temp_event.event_param as EventParamDirectGetItem ).onConfirmMethod = onConfirm;
		
		EventManager.instance.RegisterEvent( temp_event );
	}

	public static void CreateEventClosePopupCombineResult() 
	{
		CommonMethod.CreateEventControllInputLimitation( false );
		
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.CLOSE_POPUP_COMBINERESULT ,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventParamCombineResult>();
		
		EventManager.instance.RegisterEvent( temp_event );
	}

	public static void CreateEventOpenPopupCombineResult( BaseEquipItem _beforeInfo, BaseEquipItem _afterInfo ) 
	{
		CommonMethod.CreateEventControllInputLimitation( true, 0.5f );
		
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_POPUP_COMBINERESULT ,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventParamCombineResult>();
		( temp_event.event_param as EventParamCombineResult ).before = _beforeInfo;
		( temp_event.event_param as EventParamCombineResult ).after = _afterInfo;
		
		EventManager.instance.RegisterEvent( temp_event );
	}

	public static void CreateEventOpenQuestReward( List<CommonClass.ItemInfo> _items, string _description, string _subdescription, UICommonEvent.OnClickConfirm onConfirm = null )
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_POPUP_QUESTREWARD ,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventParamQuestReward>();
		( temp_event.event_param as EventParamQuestReward ).listGetItemInfo = _items;
		( temp_event.event_param as EventParamQuestReward ).questDescription = _description;
		( temp_event.event_param as EventParamQuestReward ).onConfirmMethod = onConfirm;
		( temp_event.event_param as EventParamQuestReward ).subDescription = _subdescription;

		EventManager.instance.RegisterEvent( temp_event );
	}

	public static void CreateEventOpenQuestReward_Simple( string _description, QuestInfo _qInfo = null )
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_POPUP_QUESTREWARD_SIMPLE ,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventParamQuestReward_Simple>();
		( temp_event.event_param as EventParamQuestReward_Simple ).questDescription = _description;
		( temp_event.event_param as EventParamQuestReward_Simple ).questInfo = _qInfo;

		EventManager.instance.RegisterEvent( temp_event );
	}
	
	public static void CreateEventCloseQuestReward_Simple()
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP ,
		                                          (int)UI_Common.EventTooltip.CLOSE_POPUP_QUESTREWARD_SIMPLE ,
		                                          EventManager.eEventDisseminate.None );
	}

	public static void CreateEventOpenMail() 
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_POPUP_MAIL,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		
		EventManager.instance.RegisterEvent( temp_event );
	}
	
	public static void CreateEventCloseMail()
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.CLOSE_POPUP_MAIL,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		
		EventManager.instance.RegisterEvent( temp_event );
	}

	public static void CreateEventOpenSendMail( object param_ = null ) 
	{
		EventManager.Event temp_event = EventManager.instance.CreateEventRegister<EventManager.EventParam>( (int)EventManager.EventType.TOOLTIP ,
		                                                                   (int)UI_Common.EventTooltip.OPEN_POPUP_SENDMAIL ,
		                                                                   EventManager.eEventDisseminate.None );

		temp_event.event_param.param = param_;
	}

	public static void CreateEventCloseSendMail()
	{
		EventManager.instance.CreateEventRegister<EventManager.EventParam>( (int)EventManager.EventType.TOOLTIP ,
		                                                                   (int)UI_Common.EventTooltip.CLOSE_POPUP_SENDMAIL ,
		                                                                   EventManager.eEventDisseminate.None );
	}

	public static void CreateEventOpenPopupUserInfo( ChatUserInfoData _chatData, CharacterStatus _charStatus, UICommonEvent.OnClickConfirm onConfirm = null )
	{
		CommonMethod.CreateEventControllInputLimitation( true, 0.5f );
		
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_POPUP_USERINFO,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventParamPopupUserInfo>();
		
		( temp_event.event_param as EventParamPopupUserInfo ).nick_name = _chatData.user_nick;
		( temp_event.event_param as EventParamPopupUserInfo ).isGuildMember = _chatData.isGuild_member;
		( temp_event.event_param as EventParamPopupUserInfo ).guild_name = _chatData.guild_name;
		( temp_event.event_param as EventParamPopupUserInfo ).grade_in_guild = _chatData.grade_in_guild;
		( temp_event.event_param as EventParamPopupUserInfo ).guild_mark = _chatData.guild_mark;
		( temp_event.event_param as EventParamPopupUserInfo ).char_id = _charStatus.ID;
		( temp_event.event_param as EventParamPopupUserInfo ).char_level = _charStatus.Level;
		( temp_event.event_param as EventParamPopupUserInfo ).equip_items = new List<BaseEquipItem>( _charStatus.Equip );
		( temp_event.event_param as EventParamPopupUserInfo ).char_power = _charStatus.TotalPower;
	
		( temp_event.event_param as EventParamPopupUserInfo ).onConfirmMethod = onConfirm;
		
		EventManager.instance.RegisterEvent( temp_event );
	}

	public static void CreateEventOpenPopupUserInfo( ChatUserInfoData _chatData, int _char_id, int _level, List<BaseEquipItem> _equips, float _char_power, UICommonEvent.OnClickConfirm onConfirm = null )
	{
		CommonMethod.CreateEventControllInputLimitation( true, 0.5f );
		
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_POPUP_USERINFO,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventParamPopupUserInfo>();
		
		( temp_event.event_param as EventParamPopupUserInfo ).nick_name = _chatData.user_nick;
		( temp_event.event_param as EventParamPopupUserInfo ).isGuildMember = _chatData.isGuild_member;
		( temp_event.event_param as EventParamPopupUserInfo ).guild_name = _chatData.guild_name;
		( temp_event.event_param as EventParamPopupUserInfo ).grade_in_guild = _chatData.grade_in_guild;
		( temp_event.event_param as EventParamPopupUserInfo ).guild_mark = _chatData.guild_mark;
		( temp_event.event_param as EventParamPopupUserInfo ).char_id = _char_id;
		( temp_event.event_param as EventParamPopupUserInfo ).char_level = _level;
		( temp_event.event_param as EventParamPopupUserInfo ).char_power = _char_power;
		if( _equips != null ) 
		{
			( temp_event.event_param as EventParamPopupUserInfo ).equip_items = new List<BaseEquipItem>( _equips ); //콜로세움에서 클릭 이펙트으로 들어올때 equip 정보가 없음 (0~8)
		}
		
		( temp_event.event_param as EventParamPopupUserInfo ).onConfirmMethod = onConfirm;
		
		EventManager.instance.RegisterEvent( temp_event );
	}
	
	public static void CreateEventClosePopupUserInfo()
	{
		CommonMethod.CreateEventControllInputLimitation( false );
		
		EventManager.instance.CreateEventRegister<EventManager.EventParam>( (int)EventManager.EventType.TOOLTIP ,
		                                                                   (int)UI_Common.EventTooltip.CLOSE_POPUP_USERINFO,
		                                                                   EventManager.eEventDisseminate.None );
	}
	
	public static void CreateEventOpenPopupUserInfoDetail( Receive_HeroOtherHeroInfo _data, UICommonEvent.OnClickConfirm onConfirm = null )
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_POPUP_USERINFO_DETAIL,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventParamPopupUserInfoDetail>();
		
		( temp_event.event_param as EventParamPopupUserInfoDetail ).result_data_tcp = _data;
		( temp_event.event_param as EventParamPopupUserInfoDetail ).onConfirmMethod = onConfirm;
		
		EventManager.instance.RegisterEvent( temp_event );
	}
	
	public static void CreateEventClosePopupUserInfoDetail()
	{
		EventManager.instance.CreateEventRegister<EventManager.EventParam>( (int)EventManager.EventType.TOOLTIP ,
		                                                                   (int)UI_Common.EventTooltip.CLOSE_POPUP_USERINFO_DETAIL,
		                                                                   EventManager.eEventDisseminate.None );
	}

	public static void CreateEventOpenPopupDetailItem( BaseEquipItem _info, Vector3 _popupPos, List<ItemKind> _listEquipSetTypes = null, UICommonEvent.OnClickConfirm onConfirm = null )
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_POPUP_DETAILITEM,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventParamPopupDetailItem>();
		( temp_event.event_param as EventParamPopupDetailItem ).onConfirmMethod = onConfirm;
		( temp_event.event_param as EventParamPopupDetailItem ).itemInfo = _info;
		( temp_event.event_param as EventParamPopupDetailItem ).popup_position = _popupPos;
		( temp_event.event_param as EventParamPopupDetailItem ).listEquipSetItemTypes = _listEquipSetTypes;
		
		EventManager.instance.RegisterEvent( temp_event );
	}
	
	public static void CreateEventClosePopupDetailItem()
	{
		EventManager.instance.CreateEventRegister<EventParamPopupDetailItem>( (int)EventManager.EventType.TOOLTIP ,
		                                                                     (int)UI_Common.EventTooltip.CLOSE_POPUP_DETAILITEM,
		                                                                     EventManager.eEventDisseminate.None );
	}

	public static void CreateEventOpenPopupSimpleItem( BaseEquipItem _info, Vector3 _popupPos, UICommonEvent.OnClickConfirm onConfirm = null )
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_POPUP_SIMPLEITEM,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventParamPopupSimpleItem>();
		( temp_event.event_param as EventParamPopupSimpleItem ).onConfirmMethod = onConfirm;
		( temp_event.event_param as EventParamPopupSimpleItem ).itemInfo = _info;
		( temp_event.event_param as EventParamPopupSimpleItem ).popup_position = _popupPos;
		
		EventManager.instance.RegisterEvent( temp_event );
	}
	
	public static void CreateEventClosePopupSimpleItem()
	{
		EventManager.instance.CreateEventRegister<EventParamPopupSimpleItem>( (int)EventManager.EventType.TOOLTIP ,
		                                                                     (int)UI_Common.EventTooltip.CLOSE_POPUP_SIMPLEITEM,
		                                                                     EventManager.eEventDisseminate.None );
	}

	public static void CreateEventOpenPopupAreaName( int WPIdx )
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_POPUP_AREANAME,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventParamPopupAreaName>();
		( temp_event.event_param as EventParamPopupAreaName ).WP_IDX = WPIdx;
		
		EventManager.instance.RegisterEvent( temp_event );	
	}

	public static void CreateEventOpenPopupAreaName( int WPIdx, EventParamPopupAreaName.NameType _nameType )
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_POPUP_AREANAME,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventParamPopupAreaName>();
		( temp_event.event_param as EventParamPopupAreaName ).WP_IDX = WPIdx;
		( temp_event.event_param as EventParamPopupAreaName ).type = _nameType;
		
		EventManager.instance.RegisterEvent( temp_event );
	}

	public static void CreateEventOpenPopupAreaName( int _regionCode, Vector3 _pos, EventParamPopupAreaName2.NameType _nameType )
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_POPUP_AREANAME,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventParamPopupAreaName2>();
		( temp_event.event_param as EventParamPopupAreaName2 ).regionCode = _regionCode;
		( temp_event.event_param as EventParamPopupAreaName2 ).pos = _pos;
		( temp_event.event_param as EventParamPopupAreaName2 ).type = _nameType;
		
		EventManager.instance.RegisterEvent( temp_event );
	}

	public static void CreateEventClosePopupAreaName()
	{
		EventManager.instance.CreateEventRegister<EventParamPopupAreaName>( (int)EventManager.EventType.TOOLTIP,
		                                                                   (int)UI_Common.EventTooltip.CLOSE_POPUP_AREANAME,
		                                                                   EventManager.eEventDisseminate.None );
	}
	
	public static void CreateEventOpenPopupFieldName( int WPIdx )
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_POPUP_FIELDNAME,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventParamPopupAreaName>();
		( temp_event.event_param as EventParamPopupAreaName ).WP_IDX = WPIdx;
		
		EventManager.instance.RegisterEvent( temp_event );	
	}

	public static void CreateEventOpenPopupMoveFieldSetting( int WPIdx )
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_POPUP_MOVEFIELDSETTING,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventParamPopupAreaName>();
		( temp_event.event_param as EventParamPopupAreaName ).WP_IDX = WPIdx;
		
		EventManager.instance.RegisterEvent( temp_event );
	}

	public static void CreateEventOpenPopupMoveFieldSetting( int WPIdx, EventParamPopupAreaName.NameType _nameType )
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_POPUP_MOVEFIELDSETTING,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventParamPopupAreaName>();
		( temp_event.event_param as EventParamPopupAreaName ).WP_IDX = WPIdx;
		( temp_event.event_param as EventParamPopupAreaName ).type = _nameType;
		
		EventManager.instance.RegisterEvent( temp_event );
	}

	public static void CreateEventOpenAnyButtons( UI_CommonAnyButtons.ButtonType type_, int npc_id_ )
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_ANYBUTTONS,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventParamUICommonAnyButtons>();
		( temp_event.event_param as EventParamUICommonAnyButtons ).type = type_;
		( temp_event.event_param as EventParamUICommonAnyButtons ).npc_id = npc_id_;
		
		EventManager.instance.RegisterEvent( temp_event );
	}

	public static void CreateEventCloseAnyButtons( UI_CommonAnyButtons.ButtonType type_ )
	{
		EventManager.Event temp_event = EventManager.instance.CreateEventRegister<EventParamPopupAreaName>( (int)EventManager.EventType.TOOLTIP ,
		                                                                                                    (int)UI_Common.EventTooltip.CLOSE_ANYBUTTONS,
		                                                                                                    EventManager.eEventDisseminate.None );
		temp_event.event_param.param = type_;
	}

	public static void CreateEventOpenPopupVictory( UICommonEvent.OnClickConfirm onConfirm = null )
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_POPUP_VICTORY ,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventParamPopupVictory>();
		( temp_event.event_param as EventParamPopupVictory ).onConfirmMethod = onConfirm;
		
		EventManager.instance.RegisterEvent( temp_event );

		CreateEventControllInputLimitation( true, 0.4f );
	}
	
	public static void CreateEventClosePopupVictory()
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.CLOSE_POPUP_VICTORY ,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		
		EventManager.instance.RegisterEvent( temp_event );

		CreateEventControllInputLimitation( false );
	}

	public static void CreateEventOpenTooltipIconDesc( string _iconPath, string _message )
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_TOOLTIP_ICONDESC ,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventParamTooltipIconDesc>();
		( temp_event.event_param as EventParamTooltipIconDesc ).icon_path = _iconPath;
		( temp_event.event_param as EventParamTooltipIconDesc ).message = _message;
		
		EventManager.instance.RegisterEvent( temp_event );
	}
	
	public static void CreateEventCloseTooltipIconDesc()
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.CLOSE_TOOLTIP_ICONDESC ,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		
		EventManager.instance.RegisterEvent( temp_event );	
	}
	
	public static void CreateEventOpenTooltip_Purple( string content_ )
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_TOOLTIP_PURPLE ,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		temp_event.event_param.param = content_;
		
		EventManager.instance.RegisterEvent( temp_event );	
	}

	public static void CreateEventOpenTooltip_Purple( string content_, float duration_ )
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_TOOLTIP_PURPLE ,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventParamTooltipPurple>();
		( temp_event.event_param as EventParamTooltipPurple ).content = content_;
		( temp_event.event_param as EventParamTooltipPurple ).duration = duration_;
		
		EventManager.instance.RegisterEvent( temp_event );	
	}

	public static void CreateEventOpenTooltip_Hilight( string content_ )
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_TOOLTIP_HILIGHT ,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		temp_event.event_param.param = content_;
		
		EventManager.instance.RegisterEvent( temp_event );	
	}

	public static void CreateEventOpenImmediatelyEquipItem( int table_id_, BaseEquipItem _item )
	{
		EventManager.instance.CreateEventRegisterReturnParam< UI_Panel_ImmediatelyEquipItem.EventParamImmediatelyEquipItem >( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_IMMEDIATELYEQUIPITEM,
		                                                                  EventManager.eEventDisseminate.None ).SetInfo( table_id_, _item );
	}
	
	public static void CreateEventCloseImmediatelyEquipItem()
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP ,
		                                                                   (int)UI_Common.EventTooltip.CLOSE_IMMEDIATELYEQUIPITEM,
		                                                                   EventManager.eEventDisseminate.None );
	}
	
	public static void CreateEventOpenIncreasedCombatPower( int combat_power_, int creased_combatpower_, bool isInven_ = false, bool isLevelup_ = false )
	{
		EventManager.instance.CreateEventRegisterReturnParam<UI_PanelCombatPowerIncrease.EventParamCombatPowerIncrease>( (int)EventManager.EventType.TOOLTIP ,
		                                                                                                               (int)UI_Common.EventTooltip.OPEN_INCREASEDCOMBATPOWER,
		                                                                                                               EventManager.eEventDisseminate.None ).SetInfo( combat_power_, creased_combatpower_, isInven_, isLevelup_ );
	}

	public static void CreateEventCloseIncreasedCombatPower()
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP ,
		                                          (int)UI_Common.EventTooltip.CLOSE_INCREASEDCOMBATPOWER,
		                                          EventManager.eEventDisseminate.None );
	}

	public static void CreateEventOpenAchievement( string achievement_, VoidVoidDelegate achievement_delete_ = null )
	{
		EventManager.instance.CreateEventRegisterReturnParam<UI_PanelAchivement.EventParamAchievement>( (int)EventManager.EventType.TOOLTIP ,
		                                                                                                (int)UI_Common.EventTooltip.OPEN_ACHIEVEMENT,
		                                                                                                EventManager.eEventDisseminate.None ).SetInfo( achievement_, achievement_delete_ );
	}
	
	public static void CreateEventCloseAchievement()
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP ,
		                                                    (int)UI_Common.EventTooltip.CLOSE_ACHIEVEMENT,
		                                                    EventManager.eEventDisseminate.None );
	}
	#region EventBoard.

	public static void CreateTableEventBoard( Receive_Event_TableInfo _receivedPacket )
	{
		EventManager.instance.CreateEventRegisterReturnParam<UI_EventBoard.EventBoardParam>( (int)EventManager.EventType.TOOLTIP ,
		                                                                                                 (int)UI_Common.EventTooltip.OPEN_EVENT_TABLE_INFO,
		                                                                                                 EventManager.eEventDisseminate.None )
		.SetEventBoardParam( _receivedPacket, eEventBoardType.NONE, null );
	}

	public static void CreateEventBoard_UpdateInfo(Receive_Event_Info _receivedPacket)
	{
		EventManager.instance.CreateEventRegisterReturnParam<UI_EventBoard.EventBoardParam>( (int)EventManager.EventType.TOOLTIP ,
		                                                                   (int)UI_Common.EventTooltip.OPEN_EVENT_UPDATE_INFO,
		                                                                   EventManager.eEventDisseminate.None )
		.SetEventBoardParam( _receivedPacket, eEventBoardType.NONE, null );
	}
	public static void CreateEventBoard_ChangeInfo(Receive_Event_ChangeInfo _receivedPacket)
	{
		EventManager.instance.CreateEventRegisterReturnParam<UI_EventBoard.EventBoardParam>( (int)EventManager.EventType.TOOLTIP ,
		                                                                                    (int)UI_Common.EventTooltip.OPEN_EVENT_CHANGE_INFO,
		                                                                                    EventManager.eEventDisseminate.None )
		.SetEventBoardParam( _receivedPacket, eEventBoardType.NONE, null );
	}
	public static void CreateEventBoard_CompleteInfo(Receive_Event_Complete _receivedPacket)
	{
		EventManager.instance.CreateEventRegisterReturnParam<UI_EventBoard.EventBoardParam>( (int)EventManager.EventType.TOOLTIP ,
		                                                                    (int)UI_Common.EventTooltip.OPEN_EVENT_COMPLETE_INFO,
		                                                                    EventManager.eEventDisseminate.None )
		.SetEventBoardParam( _receivedPacket, eEventBoardType.NONE, null );
	}
	public static void CreateEventOpenEventBoard()
	{
		EventManager.instance.CreateEventRegisterReturnParam<UI_EventBoard.EventBoardParam>( (int)EventManager.EventType.TOOLTIP ,
		                                                                                     (int)UI_Common.EventTooltip.OPEN_EVENT_BOARD,
		                                                                                     EventManager.eEventDisseminate.None );
	}
	public static void CreateEventChangeSelectDayEventBoard( int _day )
	{
		EventManager.instance.CreateEventRegisterReturnParam<UI_EventBoard.EventBoardParam>( (int)EventManager.EventType.TOOLTIP ,
		                                                                                    (int)UI_Common.EventTooltip.CHANGE_SELECT_DAY_EVENT_BOARD,
		                                                                                    EventManager.eEventDisseminate.None ).SetInfo( _day );
	}

	public static void CreateEventBoard_ServerKill_Info(Receive_Event_Serverkill_Info _receivedPacket)
	{
		EventManager.instance.CreateEventRegisterReturnParam<UI_EventBoard.EventBoardParam>( (int)EventManager.EventType.TOOLTIP ,
		                                                                                    (int)UI_Common.EventTooltip.OPEN_EVENT_SERVERKILL_INFO,
		                                                                                    EventManager.eEventDisseminate.None )
		.SetEventBoardParam( _receivedPacket, eEventBoardType.NONE, null );
	}

	public static void CreateEventOpenFirstUpdate()
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP ,
		                                          (int)UI_Common.EventTooltip.OPEN_EVENT_FIRST_UPDATE,
		                                          EventManager.eEventDisseminate.None );
	}
	public static void CreateEventCloseFirstUpdate()
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP ,
		                                          (int)UI_Common.EventTooltip.CLOSE_EVENT_FIRST_UPDATE,
		                                          EventManager.eEventDisseminate.None );
	}

	public static void CreateEventCloseEventBoard()
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP ,
		                                          (int)UI_Common.EventTooltip.CLOSE_EVENT_BOARD,
		                                          EventManager.eEventDisseminate.None );
	}

	public static void CreateEventUIFirstInitCheck()
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP ,
		                                        (int)UI_Common.EventTooltip.UI_FIRST_INIT_CHECK,
		                                        EventManager.eEventDisseminate.None );
	}

	#endregion EventBoard.

	public static void CreateEventOpenRankBoard()
	{
		EventManager.Event temp_event = EventManager.instance.CreateEventRegister<EventManager.EventParam>( (int)EventManager.EventType.TOOLTIP ,
		                                                                    (int)UI_Common.EventTooltip.OPEN_RANK_BOARD,
		                                                                    EventManager.eEventDisseminate.None );
		temp_event.event_param.param = true;
	}
	
	public static void CreateEventCloseRankBoard()
	{
		EventManager.Event temp_event = EventManager.instance.CreateEventRegister<EventManager.EventParam>( (int)EventManager.EventType.TOOLTIP ,
		                                                                    (int)UI_Common.EventTooltip.CLOSE_RANK_BOARD,
		                                                                    EventManager.eEventDisseminate.None );
		temp_event.event_param.param = false;
	}

	public static void CreateEventOpenSystemNotice( string notice_ )
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP ,
		                                          (int)UI_Common.EventTooltip.OPEN_SYSTEMNOTICE,
		                                          EventManager.eEventDisseminate.None ).event_param.param = notice_;
	}
	
	public static void CreateEventCloseSystemNotice()
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP ,
		                                          (int)UI_Common.EventTooltip.CLOSE_SYSTEMNOTICE,
		                                          EventManager.eEventDisseminate.None );
	}

	public static void CreateEventOpenNotice( string notice_ )
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP ,
		                                          (int)UI_Common.EventTooltip.OPEN_NOTICE,
		                                          EventManager.eEventDisseminate.None ).event_param.param = notice_;
	}

	public static void CreateEventCloseNotice()
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP ,
		                                          (int)UI_Common.EventTooltip.CLOSE_NOTICE,
		                                          EventManager.eEventDisseminate.None );
	}

	public static void CreateEventOpenCenterNotice( string notice_ )
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP ,
		                                          (int)UI_Common.EventTooltip.OPEN_CENTER_NOTICE,
		                                          EventManager.eEventDisseminate.None ).event_param.param = notice_;
	}
	
	public static void CreateEventCloseCenterNotice()
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP ,
		                                          (int)UI_Common.EventTooltip.CLOSE_CENTER_NOTICE,
		                                          EventManager.eEventDisseminate.None );
	}

	public static void CreateEventOpenMonsterAdvent( string monster_icon_sprite_, string title_, string desc_, VoidVoidDelegate move_delete_ = null )
	{
		EventManager.instance.CreateEventRegisterReturnParam<UI_PanelMonsterAdvent.EventParamMonsterAdvent>( (int)EventManager.EventType.TOOLTIP ,
		                                                                                                    (int)UI_Common.EventTooltip.OPEN_MONSTERADVENT,
		                                                                                                    EventManager.eEventDisseminate.None ).SetInfo( monster_icon_sprite_, title_, desc_, move_delete_ );
	}
	
	public static void CreateEventCloseMonsterAdvent()
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP ,
		                                          (int)UI_Common.EventTooltip.CLOSE_MONSTERADVENT,
		                                          EventManager.eEventDisseminate.None );
	}

	public static void CreateEventOpenUnLock( string desc_ )
	{
		EventManager.Event temp_event = EventManager.instance.CreateEventRegister<EventManager.EventParam>( (int)EventManager.EventType.TOOLTIP ,
		                                          (int)UI_Common.EventTooltip.OPEN_UNLOCK,
		                                          EventManager.eEventDisseminate.None );
		temp_event.event_param.param = desc_;
	}
	
	public static void CreateEventCloseUnLock()
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP ,
		                                          (int)UI_Common.EventTooltip.CLOSE_UNLOCK,
		                                          EventManager.eEventDisseminate.None );
	}

	public static void CreateEventOpenGuildWarNotice( int guild_state_, string killer_ = null, string killed_member_ = null )
	{
		EventManager.instance.CreateEventRegisterT<UI_PanelGuildWarNotice.EventParamGuildWarNotice>( (int)EventManager.EventType.TOOLTIP ,
		                                                                                            (int)UI_Common.EventTooltip.OPEN_GUILDWARNOTICE,
		                                                                                            EventManager.eEventDisseminate.None ).SetInfo( (UI_PanelGuildWarNotice.GuildWarNotice)guild_state_, killer_, killed_member_ );
	}
	
	public static void CreateEventCloseGuildWarNotice()
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP ,
		                                          (int)UI_Common.EventTooltip.CLOSE_GUILDWARNOTICE,
		                                          EventManager.eEventDisseminate.None );
	}

	public static void CreateEventOpenPopupLevelUpSimple( LevelUpParam _levelupInfo, int _LeadCharacterID, UICommonEvent.OnClickConfirm onConfirm = null )
	{
		if( _LeadCharacterID <= 0 ) return;
		
		switch( GlobalUtil.GetApplicationLoaded_SceneType() )
		{
		case E_SceneType.LOBBY:
		case E_SceneType.BASE:
		case E_SceneType.FIELD:
			UpdateActionButtons( _LeadCharacterID );
			
			//퀘스트 가이드의 레벨관련 갱신은 CommonMethod.LocalPlayer_LevelUp 에서
			break;
		}

		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_POPUP_LEVELUPSIMPLE,
		                                                                  EventManager.eEventDisseminate.None );
		temp_event.event_param = EventManager.instance.CreateEventParam<EventParamPopupLevelUpSimple>();
		( temp_event.event_param as EventParamPopupLevelUpSimple ).levelupInfo = _levelupInfo;
		( temp_event.event_param as EventParamPopupLevelUpSimple ).onConfirmMethod = onConfirm;
		
		EventManager.instance.RegisterEvent( temp_event );
	}
	
	public static void CreateEventClosePopupLevelUpSimple()
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP ,
		                                          (int)UI_Common.EventTooltip.CLOSE_POPUP_LEVELUPSIMPLE,
		                                          EventManager.eEventDisseminate.None );
	}

	public static void CreateEventOpenLog( string log_ )
	{
		LogMgr.Log( LogEnum.Default, log_ );
		
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP ,
		                                          (int)UI_Common.EventTooltip.OPEN_LOG,
		                                          EventManager.eEventDisseminate.None ).event_param.param = log_;
	}
	
	public static void CreateEventCloseLog()
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.CLOSE_LOG,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		
		EventManager.instance.RegisterEvent( temp_event );
	}

	public static void CreateEventOpenLoading()
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP ,
		                                          (int)UI_Common.EventTooltip.OPEN_LOADING,
		                                          EventManager.eEventDisseminate.None );
	}
	
	public static void CreateEventCloseLoading()
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP ,
		                                          (int)UI_Common.EventTooltip.CLOSE_LOADING,
		                                          EventManager.eEventDisseminate.None );
	}

	public static void CreateEventOpenRandomBoss( string notice_ )
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP ,
		                                          (int)UI_Common.EventTooltip.OPEN_RANDOMBOSS,
		                                          EventManager.eEventDisseminate.None ).event_param.param = notice_;
	}
	
	public static void CreateEventCloseRandomBoss()
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP ,
		                                          (int)UI_Common.EventTooltip.CLOSE_RANDOMBOSS,
		                                          EventManager.eEventDisseminate.None );
	}
	
	public static void CreateEventOpenRandomBossShow( ChatMessage _chatmessage )
	{
		EventManager.Event temp_event = EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP ,
		                                          (int)UI_Common.EventTooltip.OPEN_RANDOMBOSS_SHOW,
		                                          EventManager.eEventDisseminate.None );
		temp_event.event_param = EventManager.instance.CreateEventParam<UI_Panel_RandomBossShow.EventParamRandomBoss>();
		( temp_event.event_param as UI_Panel_RandomBossShow.EventParamRandomBoss ).SetInfo( _chatmessage );
		EventManager.instance.RegisterEvent( temp_event );
	}
	
	public static void CreateEventCloseRandomBossShow()
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP ,
		                                          (int)UI_Common.EventTooltip.CLOSE_RANDOMBOSS_SHOW,
		                                          EventManager.eEventDisseminate.None );
	}

	public static void CreateEventOpenOption()
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP,
		                                          (int)UI_Common.EventTooltip.OPEN_OPTION,
		                                          EventManager.eEventDisseminate.None );
	}
	
	public static void CreateEventCloseOption()
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP,
		                                          (int)UI_Common.EventTooltip.CLOSE_OPTION,
		                                          EventManager.eEventDisseminate.None );
	}

	public static void CreateEventOpenAttendance()
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP,
		                                          (int)UI_Common.EventTooltip.OPEN_ATTENDANCE,
		                                          EventManager.eEventDisseminate.None );
	}
	
	public static void CreateEventCloseAttendance()
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP,
		                                          (int)UI_Common.EventTooltip.CLOSE_ATTENDANCE,
		                                          EventManager.eEventDisseminate.None );
	}

	public static void CreateEventOpenEvent( string url_, string title_ = null, int type = -1 )
	{
		EventManager.instance.CreateEventRegisterT<UI_PopupEvent.EventParamPopupEvent>( (int)EventManager.EventType.TOOLTIP ,
		                                          (int)UI_Common.EventTooltip.OPEN_EVENT,
		                                          EventManager.eEventDisseminate.None ).SetInfo( title_, url_, type );
	}
	
	public static void CreateEventCloseEvent()
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP ,
		                                          (int)UI_Common.EventTooltip.CLOSE_EVENT,
		                                          EventManager.eEventDisseminate.None );
	}

	public static void CreateEventOpenWebView( int left_, int top_, int right_, int bottom_, string url_ )
	{
		EventManager.instance.CreateEventRegisterT<UI_PopupWebView.EventParamPopupWebView>( (int)EventManager.EventType.TOOLTIP ,
		                                                                                    (int)UI_Common.EventTooltip.OPEN_WEBVIEW,
		                                                                                    EventManager.eEventDisseminate.None ).SetInfo( left_, top_, right_, bottom_, url_ );
	}
	
	public static void CreateEventCloseWebView()
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP ,
		                                                    (int)UI_Common.EventTooltip.CLOSE_WEBVIEW,
		                                                    EventManager.eEventDisseminate.None );
	}

	public static void CreateEventImplementNextBeginingNotice()
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TUTORIAL ,
		                                                    0,
		                                                    EventManager.eEventDisseminate.None );
	}

	public static void CreateEventOpenSelectUseItem( ePopupSelectItemType _popup_type, CommonClass.ItemInfo _itemInfo, WealthType _wealth_type, UICommonEvent.OnClickCancel onOpen = null )
	{
		EventManager.Event temp_event = EventManager.instance.CreateEvent( (int)EventManager.EventType.TOOLTIP ,
		                                                                  (int)UI_Common.EventTooltip.OPEN_SELECT_USEITEM,
		                                                                  EventManager.eEventDisseminate.None );
		
		temp_event.event_param = EventManager.instance.CreateEventParam<EventParamSelectUseItem>();
		( temp_event.event_param as EventParamSelectUseItem ).onCloseMethod = onOpen;
		( temp_event.event_param as EventParamSelectUseItem ).popup_type = _popup_type;
		( temp_event.event_param as EventParamSelectUseItem ).itemInfo = _itemInfo;
		( temp_event.event_param as EventParamSelectUseItem ).wealthType = _wealth_type;
		
		EventManager.instance.RegisterEvent( temp_event );
	}
	
	public static void CreateEventCloseSelectUseItem()
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP ,
		                                                    (int)UI_Common.EventTooltip.CLOSE_SELECT_USEITEM,
		                                                    EventManager.eEventDisseminate.None );
	}

	public static void CreateEventOpenExceptionTutorial() 
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP_EXCEPTION ,
		                                          (int)UI_Common.EventTooltipException.OPEN_EXCEPTION_TUTORIAL,
		                                          EventManager.eEventDisseminate.None );
	}

	public static void CreateEventCloseExceptionTutorial()
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP_EXCEPTION ,
		                                          (int)UI_Common.EventTooltipException.CLOSE_EXCEPTION_TUTORIAL,
		                                          EventManager.eEventDisseminate.None );
	}

	public static void CreateEventOpenGuildAttendance( RES_GuildAttendDataContainer attend_ )
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP,
		                                          (int)UI_Common.EventTooltip.OPEN_GUILD_ATTENDANCE,
		                                          EventManager.eEventDisseminate.None ).event_param.param = attend_;
	}
	
	public static void CreateEventCloseGuildAttendance()
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP,
		                                          (int)UI_Common.EventTooltip.CLOSE_GUILD_ATTENDANCE,
		                                          EventManager.eEventDisseminate.None );
	}

	public static void CreateEventOpenGuildInfo( RES_GuildInfoDataContainer guild_info_ )
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP,
		                                          (int)UI_Common.EventTooltip.OPEN_GUILD_INFO,
		                                          EventManager.eEventDisseminate.None ).event_param.param = guild_info_;
	}
	
	public static void CreateEventCloseGuildInfo()
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.EventType.TOOLTIP,
		                                          (int)UI_Common.EventTooltip.CLOSE_GUILD_INFO,
		                                          EventManager.eEventDisseminate.None );
	}
}
