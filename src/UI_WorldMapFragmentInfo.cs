/*
 * Shows fragment pickups on the world map. A pickup plays the fragment effect at its world
 * position, updates the count label half a second later and, if the fragment UI exists, shows that
 * UI there. The test variant builds the position from a 2D point plus a height and anchors the UI
 * at the local player's nameplate. ReceivedFragmentCount sets the label at once.
 */
using System.Collections;
using MMO;
using UnityEngine;

public class UI_WorldMapFragmentInfo : MonoBehaviour {

	// < 싱글톤 패턴 >
	public static UI_WorldMapFragmentInfo instance;

	public UILabel lbl_fragCount;

	void Awake()
	{
		// Whichever instance ran Awake most recently is the one other code reaches through this
		// static.
		instance = this;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void GetFragment(
        Receive_MFragmentInfo _fragInfo,
        float _posY)
    {
        Vector3 pos = GlobalUtil.GetWorldPosition(_fragInfo.pos);

        EffectManager.instance.Fetch(
                EffectType.PLAYER_FRAGMENT,
                pos,
                Quaternion.identity,
                true);

        StartCoroutine(DisplayCount((int)_fragInfo.count));
        
        if(UI_WorldMap_FragUI.instance != null)
                UI_WorldMap_FragUI.instance.DisplayFragmentUI(pos);
    }

	// 클라이언트 테스트 전용 함수
	public void GetFragment_Test(Vector2 _pos, float _posY, int _count)
	{
		Vector3 pos = new Vector3(_pos.x, _posY, _pos.y);
		
        EffectManager.instance.Fetch(EffectType.PLAYER_FRAGMENT, pos, Quaternion.identity, true);

        StartCoroutine(DisplayCount(_count));

        if (UI_WorldMap_FragUI.instance != null)
        {
            WorldMap_PC_Controller crrPC = WorldMap_FieldManager.instance.GetLocalPlayerController();

            if(crrPC != null)
                UI_WorldMap_FragUI.instance.DisplayFragmentUI(crrPC.nickNameUITransform.transform.position);
        }
	}

	private IEnumerator DisplayCount(int _count)
	{
		// The label changes only after the effect has started. A ReceivedFragmentCount that
		// arrives within this half second is overwritten when the wait ends.
		yield return new WaitForSeconds(0.5f);

        if(lbl_fragCount != null)
		    lbl_fragCount.text = _count.ToString();

        yield return null;
	}
	
	public void ReceivedFragmentCount(int _count)
	{
        if(lbl_fragCount != null)
		    lbl_fragCount.text = _count.ToString();
	}
}
