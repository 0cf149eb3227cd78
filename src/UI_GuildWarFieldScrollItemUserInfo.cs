/*
 * Fills one member entry in the guild-war field scroll list: rank number, name, up to three stars,
 * a tower icon and markers for "mine" and "in battle". SetInfo takes a GuildMember and keeps its
 * nick name, which a click on the entry's own button then posts as the event payload. Own and
 * enemy members differ only in colours and sprite names.
 */
using UnityEngine;

/// <summary>
/// ギルド戦 スクロールのサーバ別項目.
/// </summary>
public class UI_GuildWarFieldScrollItemUserInfo : MonoBehaviour
{
	private NGUIContainer ui_container;

	private const string SPT_NAME			= "SpriteName";
	private const string LB_NUMBER			= "LabelNumber";
	private const string LB_NAME			= SPT_NAME + "/LabelName";
	private const string SPT_STAR1			= "SpriteScore1/SpriteStar";
	private const string SPT_STAR2			= "SpriteScore2/SpriteStar";
	private const string SPT_STAR3			= "SpriteScore3/SpriteStar";
	private const string SPT_ICON			= "SpriteIcon";
	private const string LB_MYINFO			= "MyInfo";
	private const string SPT_DURING_BATTLE	= "SpriteDuringBattle";
	private const string TT_DESTROY_TOWER	= "DestroyTower";

	private string user_name;

	// ネームはここで終わらせる！
    private Color color_guild_name = new Color(176f / 255f, 229f / 255f, 255f / 255f);
    private Color color_oppenent_guild_name = new Color(255f / 255f, 195f / 255f, 150f / 255f);
    private readonly string sprite_name_nickname_bg					= "episode_complete_bg_2";
	private readonly string sprite_name_oppenent_nickname_bg		= "episode_complete_bg_3";
	private readonly string sprite_name_tower_rank_0				= "mapicon_tower_myside_0";
	private readonly string sprite_name_tower_rank_1				= "mapicon_tower_myside_1";
	private readonly string sprite_name_tower_rank_2				= "mapicon_tower_myside_2";
	private readonly string sprite_name_tower_rank_3				= "mapicon_tower_myside_3";
	private readonly string sprite_name_oppenent_tower_rank_0		= "mapicon_tower_enemyside_0";
	private readonly string sprite_name_oppenent_tower_rank_1		= "mapicon_tower_enemyside_1";
	private readonly string sprite_name_oppenent_tower_rank_2		= "mapicon_tower_enemyside_2";
	private readonly string sprite_name_oppenent_tower_rank_3		= "mapicon_tower_enemyside_3";

	public UI_GuildWarFieldScrollItemUserInfo(){}

	private void Awake()
	{
		ui_container = new NGUIContainer( this.transform );

		// The button is looked up under this object's own name, and its click is routed to
		// CreateEventOnClick.
		ui_container.GetNGUI<UIButton>( transform.name ).onClick.Add( new EventDelegate( CreateEventOnClick ) );

		ui_container.GetNGUI<UISprite>( SPT_NAME );
		ui_container.GetNGUI<UILabel>( LB_NUMBER );
		ui_container.GetNGUI<UILabel>( LB_NAME );
		ui_container.GetNGUI<UISprite>( SPT_STAR1 );
		ui_container.GetNGUI<UISprite>( SPT_STAR2 );
		ui_container.GetNGUI<UISprite>( SPT_STAR3 );
		ui_container.GetNGUI<UISprite>( SPT_ICON );
		ui_container.GetNGUI<UISprite>( LB_MYINFO );
		ui_container.GetNGUI<UISprite>( SPT_DURING_BATTLE );
		ui_container.GetNGUI<UITexture>( TT_DESTROY_TOWER );
	}

	public void SetInfo( UI_GuildWarData.GuildMember member_ )
	{
		user_name = member_.nick_name;
        // Rank is zero-based and shown two digits wide: rank 0 gives "01 ", rank 8 gives "09 ",
        // rank 9 gives "10 ".
        string s = ( member_.rank < 9 ? "0" : string.Empty ) + ( member_.rank + 1 ).ToString() + " ";

		ui_container.GetNGUI<UISprite>( SPT_NAME ).spriteName		= ( member_.enemy ) ? sprite_name_oppenent_nickname_bg : sprite_name_nickname_bg;
		ui_container.GetNGUI<UILabel>( LB_NUMBER ).text				= s;
		ui_container.GetNGUI<UILabel>( LB_NAME ).text				= user_name;
        ui_container.GetNGUI<UILabel>( LB_NAME ).color              = ( member_.enemy ) ? color_oppenent_guild_name : color_guild_name;

        // The star count is looked up by nick name, not taken from the member object.
        int star = UI_GuildWarData.GetLoseScore(user_name);
		// Stars fill in order: a score of 2 shows stars one and two and hides the third; 0 or less
		// hides all.
		ui_container.GetNGUI<UISprite>( SPT_STAR1 ).gameObject.SetActive( star >= 1 );
		ui_container.GetNGUI<UISprite>( SPT_STAR2 ).gameObject.SetActive( star >= 2 );
		ui_container.GetNGUI<UISprite>( SPT_STAR3 ).gameObject.SetActive( star >= 3 );
		// The destroy texture is always hidden here, whatever the score.
		ui_container.GetNGUI<UITexture>( TT_DESTROY_TOWER ).gameObject.SetActive( false );
		ui_container.GetNGUI<UISprite>( LB_MYINFO ).gameObject.SetActive( member_.IsMine() );
		ui_container.GetNGUI<UISprite>( SPT_DURING_BATTLE ).gameObject.SetActive( member_.IsDuringBattle() );
		// Reaching the maximum score selects the rank-0 icon, overriding the rank-based choice
		// below.
		if (star >= UI_GuildWarData.GetMaxScore())
		{
			ui_container.GetNGUI<UISprite>( SPT_ICON ).spriteName = ( member_.enemy ) ? sprite_name_oppenent_tower_rank_0 : sprite_name_tower_rank_0;
		}else
		{
			// Upper, Middle and Lower map to icons 3, 2 and 1; any other group leaves the icon
			// sprite as it was.
			switch (UI_GuildWarData.RankToRankGroup(member_.rank))
			{
			case UI_GuildWarData.RankGroup.Upper:
				ui_container.GetNGUI<UISprite>( SPT_ICON ).spriteName = ( member_.enemy ) ? sprite_name_oppenent_tower_rank_3 : sprite_name_tower_rank_3;
				break;
			case UI_GuildWarData.RankGroup.Middle:
				ui_container.GetNGUI<UISprite>( SPT_ICON ).spriteName = ( member_.enemy ) ? sprite_name_oppenent_tower_rank_2 : sprite_name_tower_rank_2;
				break;
			case UI_GuildWarData.RankGroup.Lower:
				ui_container.GetNGUI<UISprite>( SPT_ICON ).spriteName = ( member_.enemy ) ? sprite_name_oppenent_tower_rank_1 : sprite_name_tower_rank_1;
				break;
			}
		}
	}

	public void CreateEventOnClick()
	{
		EventManager.Event e = EventManager.instance.CreateEventRegister<EventManager.EventParam>(
			8/*GuildWar*/,
			1,
			EventManager.eEventDisseminate.None
		);
		// user_name is only set by SetInfo, so a click before SetInfo posts null.
		e.event_param.param = user_name;
	}
}
