/*
 * Plays a UI sound when this object is enabled or disabled, chosen separately for each event.
 * NONE, the default for both, means silence. The dictionary has no NONE entry, so both handlers
 * must return before the lookup in that case.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_EnableObjectSound : MonoBehaviour
{
  public UI_EnableObjectSound.SoundType enable_Sound_type = UI_EnableObjectSound.SoundType.NONE;
  public UI_EnableObjectSound.SoundType disable_Sound_type = UI_EnableObjectSound.SoundType.NONE;
  private Dictionary<UI_EnableObjectSound.SoundType, string> dic_sound;

  public UI_EnableObjectSound()
  {
    Dictionary<UI_EnableObjectSound.SoundType, string> dictionary = new Dictionary<UI_EnableObjectSound.SoundType, string>();
    dictionary.Add(UI_EnableObjectSound.SoundType.BTN_1, SoundDefine.FX.BTN_1);
    dictionary.Add(UI_EnableObjectSound.SoundType.BTN_2, SoundDefine.FX.BTN_2);
    dictionary.Add(UI_EnableObjectSound.SoundType.TAB_1, SoundDefine.FX.TAB_1);
    dictionary.Add(UI_EnableObjectSound.SoundType.TAB_2, SoundDefine.FX.TAB_2);
    this.dic_sound = dictionary;
  }

  private void OnEnable()
  {
    if (this.enable_Sound_type == UI_EnableObjectSound.SoundType.NONE)
      return;
    // A non-NONE type is always present in dic_sound, because the constructor maps all four.
    SoundManager.instance.PlaySFX(SoundManager.instance.Load(this.dic_sound[this.enable_Sound_type]), 0.0f);
  }

  private void OnDisable()
  {
    if (this.disable_Sound_type == UI_EnableObjectSound.SoundType.NONE)
      return;
    SoundManager.instance.PlaySFX(SoundManager.instance.Load(this.dic_sound[this.disable_Sound_type]), 0.0f);
  }

  public enum SoundType
  {
    NONE,
    BTN_1,
    BTN_2,
    TAB_1,
    TAB_2,
  }
}
