/*
 * Wraps a mobile joystick hierarchy and its loading background. Awake caches the three joystick
 * textures, the joystick component, the background and its RawImage, then loads a random localized
 * loading image. Update runs whichever per-frame delegate is set. EventStartDirection sets
 * DirectionUpdate, which fades the joystick textures and then removes itself. SetVisible_BG
 * toggles the background and SupportManager's animation flag, and hiding the background loads a
 * new image.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UI_Joystick : MonoBehaviour
{
    public static UI_Joystick instance = null;

    GUITexture textrue_stick = null;
    GUITexture textrue_stickbg = null;
    GUITexture textrue_stickzone = null;
    UniversalMobileJoystick.UMJ_Joystick obj_joystick = null;
    Transform obj_joystick_bg = null;
    RawImage bgCanvas = null;

    /// <summary>
    /// Per-frame step run by Update; null means nothing runs.
    /// </summary>
    update_func direction_update = null;
    /// <summary>
    /// Length in seconds of the joystick fade; remain_time counts down from it.
    /// </summary>
    float direction_time = 0.5f;
    float remain_time = 0.5f;

    private delegate void update_func();

    public void Awake()
    {
        instance = this;

        textrue_stick = transform.Find("_UMJmanager/UMJStatic/UMJJoystick").GetComponent<GUITexture>();
        textrue_stickbg = transform.Find("_UMJmanager/UMJStatic/UMJJoystickBackgr").GetComponent<GUITexture>();
        textrue_stickzone = transform.Find("_UMJmanager/UMJStatic/UMJTouchZone").GetComponent<GUITexture>();
        obj_joystick = transform.Find("_UMJmanager/UMJStatic").GetComponent<UniversalMobileJoystick.UMJ_Joystick>();
        obj_joystick_bg = transform.Find("_UMJmanager/BG");
        bgCanvas = obj_joystick_bg.transform.Find("Canvas/RawImage").GetComponent<RawImage>();
        SetLoadingImage();
    }

    public void Update()
    {
        if (direction_update == null)
            return;

        direction_update();
    }

    public void EventStartDirection(EventManager.EventParam event_param_)
    {
        // Restarting the fade refills the countdown, so a second event mid-fade starts again from
        // full opacity.
        remain_time = direction_time;
        direction_update = new update_func(this.DirectionUpdate);
    }

    public void DirectionUpdate()
    {
        // Alpha is the fraction of time left: with 0.5 seconds total and 0.25 left, alpha is 0.5.
        // Alpha is set before the countdown drops, so the last frame leaves a small positive
        // alpha, not exactly 0.
        float tAlpha = remain_time / direction_time;

        if (textrue_stick)
        {
            textrue_stick.color = new Color(textrue_stick.color.r, textrue_stick.color.g, textrue_stick.color.b, tAlpha);
        }

        if (textrue_stickbg)
        {
            textrue_stickbg.color = new Color(textrue_stickbg.color.r, textrue_stickbg.color.g, textrue_stickbg.color.b, tAlpha);
        }

        if (textrue_stickzone)
        {
            textrue_stickzone.color = new Color(textrue_stickzone.color.r, textrue_stickzone.color.g, textrue_stickzone.color.b, tAlpha);
        }

        remain_time -= Time.deltaTime;
        if (remain_time <= 0)
            direction_update = null;
    }

    public void SetVisible(bool _visible)
    {
        this.gameObject.SetActive(_visible);
        // Sets the animation flag only when the background is already active. This method never
        // clears the flag.
        if (GetActiveSelf_joystickBG())
        {
			SupportManager.instance.IsAnimation = true;
        }
    }

    public UniversalMobileJoystick.UMJ_Joystick GetJoystick()
    {
        return obj_joystick == null ? null : obj_joystick;
    }

    public void ResetJostickPosition()
    {
        obj_joystick.ResetJoystickPosition();
    }

    public void SetVisible_BG(bool _visible)
    {
        if (obj_joystick_bg != null)
            obj_joystick_bg.gameObject.SetActive(_visible);

        // Picks a new random image whenever the background is hidden, so the next showing can
        // differ.
        if (!_visible)
            SetLoadingImage();

        if (_visible)
        {
			SupportManager.instance.IsAnimation = true;
        }
        else
        {
			SupportManager.instance.IsAnimation = false;
        }
    }

    public bool GetActiveSelf_joystickBG()
    {
        return obj_joystick_bg.gameObject.activeSelf;
    }

    private void SetLoadingImage()
    {
        // The integer Range excludes its upper bound, so indices run from 1 to 17.
        int randIndex = UnityEngine.Random.Range(1, 18);

        string imageIndex = randIndex.ToString();
        // Pads single digits, e.g. 5 becomes "05", so names read like "..._loading_bg_05".
        if (randIndex < 10)
            imageIndex = string.Format("0{0}", randIndex);

        string language = GameOption.instance.GetNationCode();

        string path = string.Format("ui/localize/{0}_loading_bg_{1}", language, imageIndex);
        // Indices 7 to 10 load from the "notbundle" path instead of "ui".
        if (randIndex >= 7 && randIndex <= 10)
            path = string.Format("notbundle/localize/{0}_loading_bg_{1}", language, imageIndex);

        Texture tex = RENNOTIA.AssetBundleManager.instance.Load(path, true, false) as Texture;
        bgCanvas.texture = tex;
    }
}
