/*
 * Drives one stage button on a stage select screen: Awake caches the lock, clear, forbidden,
 * selected, icon and three star sprites, and SetStageIcon shows the ones that fit the given stage
 * state. Clicks reach the UI manager only for clear or selected stages. Two coroutines play the
 * opening or clearing sequence, timed from a particle effect's duration and stepped through SetBG
 * states with an Animator integer, and then the star sequence. SetStageIcon must run before a
 * click or the star coroutine, since both read themeStageInfo.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StageIcon : MonoBehaviour {

	/// <summary>
	/// 상태에 맞는 스테이지 정보 할당
	/// </summary>
	public ThemeStageInfo themeStageInfo { get; private set; }

	// 스테이지 UI 전체 관리
	public scStageUIMgr StageUIMgr;

	// 스테이지 Locker 표시 SpirteUI
	private UISprite Lock;

	// 스테이지 Clear 표시 SpirteUI
	private UISprite Clear;

	// 스테이지 NotPlay 표시 SpirteUI
	private UISprite Forbidden;

	// 선택된 스테이지 표시를 위한 SpritUI
	private UISprite Selected; 

	// 스테이지 등급별 별표시를 위한 SpriteUI
	private UISprite[] StarFrames;

	// 스테이지 아이콘 SpriteUI
	private UISprite Icon;

	private UISprite[] Stars;

	private Animator animator;

	/// <summary>
	/// Almost white; SetSpriteBG switches a sprite's color between this and pure white.
	/// </summary>
	private Color updateColor = new Color(1f, 1f, 1f, 0.9999f);

	void Awake() {

		animator = gameObject.GetComponent<Animator>();

		// 모든 스프라이트UI에 대한 캐싱 과정
		Lock = UI_Utility<UISprite>.GetUIComponent(transform, "Container/Lock"); 
		Clear = UI_Utility<UISprite>.GetUIComponent(transform, "Container/Clear");
		Forbidden = UI_Utility<UISprite>.GetUIComponent(transform, "Container/Forbidden");
		Selected = UI_Utility<UISprite>.GetUIComponent(transform, "Container/Selected");
		Icon = UI_Utility<UISprite>.GetUIComponent(transform, "Container/Icon");

		StarFrames = new UISprite[3];
		Stars = new UISprite[3];
		string starFrameStr = "Container/Star{0}";
		string starStr = "Container/Star{0}/Star";
		// Child names are 1-based, so index 0 maps to "Container/Star1".
		for (int i=0; i<3; ++i) {
			StarFrames[i] = UI_Utility<UISprite>.GetUIComponent(transform, string.Format(starFrameStr, i+1));
			Stars[i]      = UI_Utility<UISprite>.GetUIComponent(transform, string.Format(starStr, i+1));

			// 초기화하면서 별을 안보이게
			StarFrames[i].enabled = false;
			Stars[i].enabled      = false;
		}
	}
	
	void Start () {		
	}

	void Update () {
	}

	/// <summary>
	/// 스테이지의 아이콘 이미지 및 등급 설정
	/// </summary>
	public void SetStageIcon(ThemeStageInfo info) {
	
		themeStageInfo = info;
		// An ID of 0 keeps the icon sprite already set.
		if (info.stageIconID != 0) {
			CommonMethod.SetSprite(this.Icon.GetComponent<UISprite>(), TableManager.instance.tableBaseMonster.GetData(info.stageIconID).sprite_name_1);
		}
		SetStar(info.clearGrade, info.isClear);		
		// The icon shows for SELECTED and CLEAR only, so locked and forbidden stages show no
		// monster icon.
		SetSpriteBG(this.Icon,          info.iconState == ThemeStageInfo.E_StageIconState.SELECTED || info.iconState ==ThemeStageInfo.E_StageIconState.CLEAR);
		SetSpriteBG(this.Lock,          info.iconState == ThemeStageInfo.E_StageIconState.LOCK);
		SetSpriteBG(this.Clear,         info.iconState == ThemeStageInfo.E_StageIconState.CLEAR);
		SetSpriteBG(this.Forbidden,     info.iconState == ThemeStageInfo.E_StageIconState.FORBIDDEN);
		SetSpriteBG(this.Selected,      info.iconState == ThemeStageInfo.E_StageIconState.SELECTED);
	
		// The open idle effect plays only on the stage marked for play while no clear result is
		// waiting.
		if (themeStageInfo.stageID == SingleDungeonData.instance.PlayStage
			&& SingleDungeonData.instance.clearStageInfo == null) {
			UI_StageEffectList.instance.PlayEffect("Container", gameObject.transform, E_UIStageSelectEffect.STAGEOPENIDLE, true);
		}
	}

	public void StopAnimation() {
		// Zero is the state _ShowDirectionEffect also returns to when it ends.
		animator.SetInteger("DirectionState",0);
	}

	private void SetStar(int _clearGrade, bool isClear) {

		// With clearGrade 2 and isClear true, all three frames show and stars 1 and 2 show; with
		// isClear false, frames and stars are all hidden.
		for (int i = 0; i < Stars.Length; i++) {

			StarFrames[i].enabled = isClear;
			Stars[i].enabled = isClear ? _clearGrade >= (i + 1) : false;
		}
	}

	public void SetBG(int state) {
		// State 3 shows icon, selected and lock, and state 4 shows icon, selected and clear;
		// _ShowDirectionEffect moves from 3 to 0 for a theme opening and from 4 to 2 otherwise.
		// Values outside 0 to 4 change nothing.
		switch (state) {
		case 0: SetSpriteBG(this.Icon, true); SetSpriteBG(this.Selected, true); SetSpriteBG(this.Clear, false); SetSpriteBG(this.Lock, false); SetSpriteBG(this.Forbidden, false); break;
		case 1: SetSpriteBG(this.Icon, false); SetSpriteBG(this.Selected, false); SetSpriteBG(this.Clear, false); SetSpriteBG(this.Lock, true); SetSpriteBG(this.Forbidden, false); break;
		case 2: SetSpriteBG(this.Icon, true); SetSpriteBG(this.Selected, false); SetSpriteBG(this.Clear, true); SetSpriteBG(this.Lock, false); SetSpriteBG(this.Forbidden, false); break;
		case 3: SetSpriteBG(this.Icon, true); SetSpriteBG(this.Selected, true); SetSpriteBG(this.Clear, false); SetSpriteBG(this.Lock, true); SetSpriteBG(this.Forbidden, false); break;
		case 4: SetSpriteBG(this.Icon, true); SetSpriteBG(this.Selected, true); SetSpriteBG(this.Clear, true); SetSpriteBG(this.Lock, false); SetSpriteBG(this.Forbidden, false); break;
		}
	}

	/// <summary>
	/// 스테이지 스프라이트 버튼 활성화 및 비활성화
	/// </summary>
	/// <param name="sprite">버튼 스프라이트</param>
	/// <param name="visible">활성화 여부</param>
	private void SetSpriteBG(UISprite sprite, bool visible) {
		sprite.enabled = visible;
		// Each call writes a color other than the current one: white becomes updateColor, and any
		// other color becomes white.
		sprite.color = sprite.color == Color.white ? updateColor : Color.white;
	}

	public void OnClickStageSelect() {

		// Lock and forbidden states ignore the click.
		if (themeStageInfo.iconState == ThemeStageInfo.E_StageIconState.CLEAR
				|| themeStageInfo.iconState == ThemeStageInfo.E_StageIconState.SELECTED ) {
			StageUIMgr.SelectStage(themeStageInfo.stageID, themeStageInfo.clearGrade);
		}
	}

	/// <summary>
	/// Shows the selected highlight for 0.2 seconds, then hides it.
	/// </summary>
	private IEnumerator ShowSelectEffect() {
		Selected.enabled = true;
		yield return new WaitForSeconds(0.2f);
		Selected.enabled = false;
	}

	/// <summary>
	/// Timeline as fractions of the effect's particle duration: with a 2 second duration, THEMEOPEN
	/// waits 0.6, 0.4 and 1.4 seconds (2.4 total), while other types wait 0.6, 0.4, 0.4 (STAGECLEAR
	/// only) and 0.6.
	/// </summary>
	public IEnumerator _ShowDirectionEffect(E_UIStageSelectEffect type, ThemeStageInfo info) {
		Transform effect = UI_StageEffectList.instance.GetEffect(type);
		Transform effectParent = transform.Find("Container");
		effect.gameObject.SetActive(true);
		// Reparents the shared effect under this icon's Container and resets its local transform
		// so it sits on the icon.
		effect.parent = effectParent;
		effect.localPosition = Vector3.zero;
		effect.localRotation = Quaternion.identity;
		effect.localScale = Vector3.one;
		animator.Rebind();
		// The Animator gets 3 for THEMEOPEN and 4 for any other type.
		animator.SetInteger("DirectionState",type == E_UIStageSelectEffect.THEMEOPEN ? 3 : 4);

		SetBG(type == E_UIStageSelectEffect.THEMEOPEN ? 3 : 4);
		float waitTime =GlobalUtil.GetParticleSystemDuration(effect.gameObject);
		yield return new WaitForSeconds(waitTime * 0.3f);

		if (type == E_UIStageSelectEffect.THEMEOPEN) {
			UI_StageEffectList.instance.PlayEffect("Container", transform, E_UIStageSelectEffect.STAGEOPENIDLE, true);
		}
		// STAGECLEAR gets the clear sound, and every other type gets the open sound.
		SoundManager.instance.PlaySFX(SoundManager.instance.Load(type == E_UIStageSelectEffect.STAGECLEAR ? SoundDefine.FX.STAGECLEAR : SoundDefine.FX.STAGEOPEN));
		yield return new WaitForSeconds(waitTime * 0.2f);

		SetBG(type == E_UIStageSelectEffect.THEMEOPEN ? 0 : 2);

		if (type == E_UIStageSelectEffect.STAGECLEAR) {
			yield return new WaitForSeconds(waitTime * 0.2f);
			// The star sequence runs as a separate coroutine with newData true, so every earned
			// star animates from the first.
			StartCoroutine(_ShowStarDirection(info.clearGrade, true));
		}

		yield return new WaitForSeconds(type == E_UIStageSelectEffect.THEMEOPEN ? waitTime * 0.7f : waitTime * 0.3f);
		animator.SetInteger("DirectionState",0);
		effect.gameObject.SetActive(false);
	}

	public IEnumerator _ShowStarDirection(int clearGrade, bool newData) {

		bool direction = newData;

		// 어디를 방문했다면 이벤트는 들어와야만 한다.
		// 이것은 기획이 시킨 무모한 예외사항으로
		// 정확한 이유가 무엇인지 기획에게 물어볼 수 조차 없으니 억지로 때려맞추기로 하였다.
		// 어디를 갔다온 이상 이벤트는 들어와야만 하는 일이다.
		if ( false == direction)
		{
			// Without new data, the sequence plays only when the grade is higher than the stored
			// one.
			direction = clearGrade > themeStageInfo.clearGrade;
			LogMgr.LogWarning(LogEnum.Default, "[StageIcon : _ShowStarDirection] Check old Data");
		}

		if (direction) {
			Transform allClearEffect = null;
			float waitTime = 0;
			
			// Grade 3 adds the all-clear effect, whose duration then sets the wait.
			if(clearGrade == 3 ) {
				allClearEffect = UI_StageEffectList.instance.GetEffect(E_UIStageSelectEffect.STAGEGRADESTARTCOMPLETE, this.transform.Find("Container"));
				allClearEffect.gameObject.SetActive(true);
				waitTime = GlobalUtil.GetParticleSystemDuration(allClearEffect.gameObject);
			}
			
			for (int i = 0; i < StarFrames.Length; i++) {
				StarFrames[i].enabled = true;
			}

			Transform[] effects = new Transform[ 3 ];
			// If the new grade is below the stored grade, no star effects play, though the frames
			// still show and the sound plays.
			if (clearGrade >= themeStageInfo.clearGrade) {
				E_UIStageSelectEffect starEffectType = E_UIStageSelectEffect.STAGEGRADESTAR_001;

				int startIndex = 0;
				if (!newData) {
					// With old data, animation starts after the stars already held: stored grade 1
					// and new grade 3 animates indices 1 and 2.
					startIndex = themeStageInfo.clearGrade;
				}

				for (int i = startIndex; i < clearGrade; i++) {
					// Star i uses the enum value i steps after STAGEGRADESTAR_001.
					starEffectType = (E_UIStageSelectEffect)(E_UIStageSelectEffect.STAGEGRADESTAR_001 + i);
					
					effects[i] = UI_StageEffectList.instance.GetEffect(starEffectType, StarFrames[i].transform);
					effects[i].gameObject.SetActive(true);
					Stars[i].enabled = clearGrade >= (i+1);
				}

				// Without the all-clear effect, the wait is the duration of the first animated
				// star's effect; it stays 0 if no star animated.
				if (waitTime == 0 && startIndex < clearGrade)	waitTime = GlobalUtil.GetParticleSystemDuration(effects[startIndex].gameObject);
			}
			SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.STAGECLEARSTAR));
			yield return new WaitForSeconds(waitTime);

			// 모두 클리어 연출 대기
			if (allClearEffect != null)
				allClearEffect.gameObject.SetActive(false);
			// 스타 연출 대기
			for (int i = themeStageInfo.clearGrade; i < clearGrade; i++) {
				effects[i].gameObject.SetActive(false);
			}
		}

		yield return null;
	}
}
