/// <summary>
/// Value types for gadget data. Gadgetstatus holds the amounts a gadget gives out: Hp is the amount
/// sent by FoodObject, and GadgetState_Die reads Gold through Skill_3 in declared order as soul
/// kinds 1 to 8, but only when Soul_Use is 1. GadgetInfo pairs a gadget object with its type and is
/// sent in the "InGadget" message.
/// </summary>
public struct Gadgetstatus
{
  public int Soul_Use;
  public int Gold;
  public int Exp;
  public int Hp;
  public int Mp;
  public int Shinmu;
  public int Skill_1;
  public int Skill_2;
  public int Skill_3;

  public Gadgetstatus(int _use, int _gold, int _exp, int _hp, int _mp, int _shinmu, int _skill_1, int _skill_2, int _skill_3)
  {
    this.Soul_Use = _use;
    this.Gold = _gold;
    this.Exp = _exp;
    this.Hp = _hp;
    this.Mp = _mp;
    this.Shinmu = _shinmu;
    this.Skill_1 = _skill_1;
    this.Skill_2 = _skill_2;
    this.Skill_3 = _skill_3;
  }
}

public struct GadgetInfo
{
  public E_GadgetType type;
  public UnityEngine.GameObject target;

  public GadgetInfo(UnityEngine.GameObject obj, E_GadgetType type)
  {
    this.target = obj;
    this.type = type;
  }
}
