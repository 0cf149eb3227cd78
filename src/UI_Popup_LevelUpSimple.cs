/*
 * Data for a simple level-up popup event: per-stat increases, status and skill points, and old and
 * new total power, wrapped in an event param with an optional confirm callback.
 */
using UnityEngine;

public struct LevelUpParam
{
  public int char_id;
  public int after_lv;
  public int up_ability_str;
  public int up_ability_dex;
  public int up_ability_int;
  public int up_ability_vit;
  public int point_status;
  public int point_skill;
  public float totalpower_old;
  public float totalpower_current;

  /// <summary>
  /// Resets every field to zero, so a reused value starts clean.
  /// </summary>
  public void init()
  {
    char_id = 0;
    after_lv = 0;
    up_ability_str = 0;
    up_ability_dex = 0;
    up_ability_int = 0;
    up_ability_vit = 0;
    point_status = 0;
    point_skill = 0;
    totalpower_old = 0f;
    totalpower_current = 0f;
  }
}

public class EventParamPopupLevelUpSimple : EventManager.EventParam
{
  public UICommonEvent.OnClickConfirm onConfirmMethod;
  public LevelUpParam levelupInfo;
}
