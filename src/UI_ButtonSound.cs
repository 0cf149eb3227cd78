/*
 * Adds a click sound to an NGUI button or event trigger. Start finds the control through an
 * NGUIContainer by this object's own name, preferring UIButton over UIEventTrigger, and adds an
 * onClick delegate. At click time the delegate plays the sound mapped to sound_type.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_ButtonSound : MonoBehaviour
{
  public UI_ButtonSound.SoundType sound_type;
  private NGUIContainer ui_container;
  private Dictionary<UI_ButtonSound.SoundType, string> dic_sound;

  public UI_ButtonSound()
  {
    // Maps all four SoundType values, so the lookup in the click delegate always finds a key.
    Dictionary<UI_ButtonSound.SoundType, string> dictionary = new Dictionary<UI_ButtonSound.SoundType, string>();
    dictionary.Add(UI_ButtonSound.SoundType.BTN_1, SoundDefine.FX.BTN_1);
    dictionary.Add(UI_ButtonSound.SoundType.BTN_2, SoundDefine.FX.BTN_2);
    dictionary.Add(UI_ButtonSound.SoundType.TAB_1, SoundDefine.FX.TAB_1);
    dictionary.Add(UI_ButtonSound.SoundType.TAB_2, SoundDefine.FX.TAB_2);
    this.dic_sound = dictionary;
  }

  private void Start()
  {
    this.ui_container = new NGUIContainer(this.transform);
    // Without a SoundManager, no handler is added and the control stays silent.
    if (this.ui_container == null || SoundManager.instance == null)
      return;
    if (this.ui_container.GetNGUI<UIButton>(this.transform.name) != null)
      this.ui_container.GetNGUI<UIButton>(this.transform.name).onClick.Add(new EventDelegate(() => SoundManager.instance.PlaySFX(SoundManager.instance.Load(this.dic_sound[this.sound_type]), 0.0f)));
    else if (this.ui_container.GetNGUI<UIEventTrigger>(this.transform.name) != null)
      this.ui_container.GetNGUI<UIEventTrigger>(this.transform.name).onClick.Add(new EventDelegate(() => SoundManager.instance.PlaySFX(SoundManager.instance.Load(this.dic_sound[this.sound_type]), 0.0f)));
  }

  public enum SoundType
  {
    BTN_1,
    BTN_2,
    TAB_1,
    TAB_2,
  }
}
