// Stand-in for NGUI's UIDragScrollView: names the scroll view that drags on its object move.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}
