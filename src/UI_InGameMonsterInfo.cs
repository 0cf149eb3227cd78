/*
 * Shows one monster's name, HP text and a two-stage draining HP gauge. SetHp snaps both gauges and
 * the effect sprite to the old HP ratio, restarts the effect fade and starts ReduceHpGage. That
 * coroutine first drains gauge 1 to the new ratio, waits, then drains gauge 2 and the effect down
 * to gauge 1, and finally dims the panel. A new SetHp stops the running coroutine, so only the
 * latest change animates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_InGameMonsterInfo : MonoBehaviour
{
    private NGUIContainer ui_container = null;

    private const string LB_NAME = "LabelName";
    private const string LB_HP = "LabelHP";
    private const string SPT_GAUGE_HP_1 = "SpriteHpGauge1";
    private const string SPT_GAUGE_HP_2 = "SpriteHpGauge2";
    private const string SPT_EFFECT = "HpEffect";
    private const string TA_EFFECT = "HpEffect";

    private float GaugePivot = 0f;
    private float EffectDuration = 0.2f;
    private float GaugeDelay = 0.5f;

    IEnumerator reduce = null;
	public UI_Buff buffCon;

	private void Awake()
    {
        ui_container = new NGUIContainer(this.transform);

        ui_container.GetNGUI<UILabel>(LB_NAME);
        ui_container.GetNGUI<UILabel>(LB_HP);
        ui_container.GetNGUI<UISprite>(SPT_GAUGE_HP_1);
        ui_container.GetNGUI<UISprite>(SPT_GAUGE_HP_2);
        ui_container.GetNGUI<UISprite>(SPT_EFFECT);
        ui_container.GetNGUI<TweenAlpha>(TA_EFFECT);
    }

    public void SetHp(int currentHp, int nextHp, int hpMax, string name_, bool isattack = true)
    {
        if (this.gameObject.activeSelf == false)
        {
            return;
        }
        // Example: currentHp 800, nextHp 500 and hpMax 1000 give current 0.8 and next 0.5; any
        // nextHp of 0 or below gives 0.
        float current = (float)currentHp / (float)hpMax;
        float next = nextHp > 0 ? (float)nextHp / (float)hpMax : 0f;

        if (reduce != null)
        {
            this.StopCoroutine(reduce);
        }
        
        ui_container.GetNGUI<UILabel>(LB_NAME).text = name_;
        ui_container.GetNGUI<UILabel>(LB_HP).text = CommonMethod.GetCommaText(nextHp) + "/" + CommonMethod.GetCommaText(hpMax);

        ui_container.GetNGUI<UISprite>(SPT_GAUGE_HP_1).fillAmount = current;
        ui_container.GetNGUI<UISprite>(SPT_GAUGE_HP_2).fillAmount = current;
        ui_container.GetNGUI<UISprite>(SPT_EFFECT).fillAmount = current;

        ui_container.GetNGUI<TweenAlpha>(TA_EFFECT).duration = this.EffectDuration;
        ui_container.GetNGUI<TweenAlpha>(TA_EFFECT).ResetToBeginning();
        ui_container.GetNGUI<TweenAlpha>(TA_EFFECT).enabled = true;

        // The enumerator is kept in reduce so the next SetHp can stop this run.
        reduce = this.ReduceHpGage(next);

        this.StartCoroutine(reduce);
    }

    IEnumerator ReduceHpGage(float nextAmount)
    {
        GaugePivot = 0;
        while (ui_container.GetNGUI<UISprite>(SPT_GAUGE_HP_1).fillAmount - nextAmount > 0f)
        {
            // Each frame's step is deltaTime*0.1 plus a pivot that grows by 0.001 per frame, so
            // the drain speeds up: at 60 fps the first steps are about 0.0017, 0.0027 and 0.0037.
            // The loop can end slightly below nextAmount.
            ui_container.GetNGUI<UISprite>(SPT_GAUGE_HP_1).fillAmount -= Time.deltaTime * 0.1f + GaugePivot;
            GaugePivot += 0.001f;
            yield return null;
        }

        yield return new WaitForSeconds(this.GaugeDelay);

        GaugePivot = 0;
        // Gauge 2 and the effect trail the same way with a slower pivot growth of 0.0005 per
        // frame, until gauge 2 is no longer above gauge 1.
        while (ui_container.GetNGUI<UISprite>(SPT_GAUGE_HP_2).fillAmount - ui_container.GetNGUI<UISprite>(SPT_GAUGE_HP_1).fillAmount > 0)
        {
            ui_container.GetNGUI<UISprite>(SPT_GAUGE_HP_2).fillAmount -= Time.deltaTime * 0.1f + GaugePivot;
            ui_container.GetNGUI<UISprite>(SPT_EFFECT).fillAmount -= Time.deltaTime * 0.1f + GaugePivot;
            GaugePivot += 0.0005f;
            yield return null;
        }
        yield return new WaitForSeconds(3f);

        // Three seconds after the drains, the panel named like this object is set almost
        // transparent, and nothing in this class raises that alpha again.
        ui_container.GetNGUI<UIPanel>(this.transform.name).alpha = 0.01f;
    }
}
