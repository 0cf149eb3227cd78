/*
 * Holds one background frame of the field scroll view with fixed "PointN" anchors; RegisterUser
 * parents a member object onto one of them.
 */
using UnityEngine;

/// <summary>
/// ギルド戦 スクロールの各項目.
/// </summary>
public class UI_GuildWarFieldScrollViewItem : MonoBehaviour
{
	private UITexture	texture_bg;

	private GameObject[] user = new GameObject[UI_GuildWarData.BATTLEFIELD_NUM_PER_ONE_FRAME];

	//-------------------------------------------------

	private void Awake()
	{
		texture_bg = GetComponent<UITexture>();

		for( int i = 0; i < UI_GuildWarData.BATTLEFIELD_NUM_PER_ONE_FRAME; i ++ ){
			user[i] = transform.Find( "Point" + ( i + 1 ) ).gameObject;
		}
	}

	public void SetItem( Texture texture_, Color color_ )
	{
		texture_bg.mainTexture	= texture_;
		texture_bg.color		= color_;
	}

	public void RegisterUser( GameObject user_, int index_ )
	{
		// index_ is zero-based while the anchors are named from 1, so index_ must be below
		// BATTLEFIELD_NUM_PER_ONE_FRAME.
		user_.transform.parent = user[index_].transform;

		// Resetting local position and scale after reparenting places the object exactly on the
		// anchor at unit size.
		user_.transform.localPosition	= new Vector3( 0,0,0 );
		user_.transform.localScale		= new Vector3( 1,1,1 );
	}
}
