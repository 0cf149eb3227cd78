/*
 * Shows one stage's info card: Awake finds the name, count and icon widgets and three star sprites
 * by child path, and Set copies a stStageInfoFrame into them, lighting one star per clear. Awake
 * must have run before Set, or the widget fields are still null.
 */
using UnityEngine;

public class scStageInfoFrame : MonoBehaviour
{
	public struct stStageInfoFrame
	{
		public string	Name;
		public int		LifeNum;
		public string	Icon;
		public int		ClearNum;

		public stStageInfoFrame( string name_, int lifenum_, string icon, int clearnum_ )
		{
			this.Name		= name_;
			this.LifeNum	= lifenum_;
			this.Icon		= icon;
			this.ClearNum	= clearnum_;
		}
	}

	private stStageInfoFrame	StageInfo;

	private UILabel	Name;
	private UILabel	LifeNum;
	private UISprite Icon;

	private UISprite[] Star = new UISprite[3];

	// Use this for initialization
	void Awake ()
	{
		this.Name		= this.transform.Find("NameFrame/LabelName"		).GetComponent<UILabel>();
		this.LifeNum	= this.transform.Find("NameFrame/LabelMoney"	).GetComponent<UILabel>();

		this.Icon		= this.transform.Find("Icon/Sprite"				).GetComponent<UISprite>();

		this.Star[0]	= this.transform.Find("Star1/Sprite"			).GetComponent<UISprite>();
		this.Star[1]	= this.transform.Find("Star2/Sprite"			).GetComponent<UISprite>();
		this.Star[2]	= this.transform.Find("Star3/Sprite"			).GetComponent<UISprite>();
	}
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void Set( stStageInfoFrame info_ )
	{
		// The struct is a value type, so this keeps a copy that later changes by the caller do not
		// touch.
		this.StageInfo = info_;

		this.Name.text	 = this.StageInfo.Name;
		this.LifeNum.text = this.StageInfo.LifeNum.ToString();

		this.Icon.spriteName = this.StageInfo.Icon;

		// ClearNum 2 shows stars one and two and hides the third; 0 or less shows none, and 3 or
		// more shows all three.
		this.Star[0].gameObject.SetActive( (this.StageInfo.ClearNum >= 1) );
		this.Star[1].gameObject.SetActive( (this.StageInfo.ClearNum >= 2) );
		this.Star[2].gameObject.SetActive( (this.StageInfo.ClearNum >= 3) );
	}
}
