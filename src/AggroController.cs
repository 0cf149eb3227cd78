/*
 * Tracks a monster's aggro entries in one list per aggro type and chooses the entry whose
 * transform is the current target. Init must run first, because SetAggro and TargetReset index the
 * dictionary directly and a missing key throws. Entries come from the shared AggroSystem pool. A
 * repeated transform has its value added to the existing entry, and the incoming entry goes back
 * to the pool. Every two seconds Update calls TargetReset, which picks the highest value in the
 * Time list if that list has entries, otherwise in the Figure list. GetTarget replaces a current
 * target that is missing, inactive or dead before returning it.
 */
using System.Collections.Generic;
using UnityEngine;

public class AggroController
{
    public enum eAggroInputType
    {
        None,
        See,
        Attack,
    }

    public MonsterController controller = null;

    /// <summary>
    /// Seconds between automatic re-selections in TargetReset.
    /// </summary>
    private const float update_time = 2f;
    private float remained_time = 0f;
    private Aggro cur_aggro = null;
    private Dictionary<eAggroType, List<Aggro>> dic_aggro = new Dictionary<eAggroType, List<Aggro>>();

    /// <summary>
    /// Creates the lists for enum values 0 to 2, then registers the current character with value 1
    /// and the swap character, if any, with value 0.
    /// </summary>
    public void Init()
    {
        // AggroType List - For init.
        for (int i = 0; i < 3; ++i)
            dic_aggro.Add((eAggroType)i, new List<Aggro>());

        // Hero aggro registration - For init.
        this.SetAggro(AggroSystem.GetAggro(eAggroType.Figure, CharacterManager.instance.GetCurrentCharacter().transform, 1f));
        if (CharacterManager.instance.GetSwapCharacter() != null)
        {
            this.SetAggro(AggroSystem.GetAggro(eAggroType.Figure, CharacterManager.instance.GetSwapCharacter().transform, 0f));
        }

        // Target reset.
        this.remained_time = update_time;
    }

    public void Update()
    {
        this.remained_time -= Time.deltaTime;

        if(remained_time < 0)
        {
            this.TargetReset();
        }        
    }

    /// <summary>
    /// If both lists are empty, result stays null and cur_aggro becomes null. The strict less-than
    /// keeps the earliest of equal values, so values 1, 3, 3 select the first 3.
    /// </summary>
    private void TargetReset()
    {
        // Look for the aggro object with the highest priority.
        List<Aggro> lst_target = null;
        if(dic_aggro.ContainsKey(eAggroType.Time) && dic_aggro[eAggroType.Time].Count > 0)
        {
            lst_target = dic_aggro[eAggroType.Time];
        }
        else
        {
            lst_target = dic_aggro[eAggroType.Figure];
        }

        // Lookup for the highest aggro object.
        Aggro result = null;
        for (int i = 0; i < lst_target.Count; ++i)
        {
            if (result == null || result.value < lst_target[i].value)
                result = lst_target[i];
        }

        this.remained_time = update_time;
        this.cur_aggro = result;
    }

    public void SetAggro(Aggro aggro_)
    {
        List<Aggro> lst_target = dic_aggro[aggro_.type];
        // Entries are matched by transform, so each target has at most one entry per type.
        Aggro result = lst_target.Find(x => x.transform == aggro_.transform);

        if (result == null)
        {
            lst_target.Add(aggro_);
            result = aggro_;
        }
        else
        {
            result.value += aggro_.value;
            AggroSystem.SetAggro(aggro_);
        }

        // A Figure entry takes over only when there is no current target or the current one is a
        // Time entry.
        if (result.type == eAggroType.Figure)
        {            
            if (cur_aggro == null || cur_aggro.type == eAggroType.Time)
            {
                cur_aggro = result;
                this.remained_time = update_time;
            }
        }
        else if(result.type == eAggroType.Time)
        {
            // This finds aggro_ itself only when it was just added. A repeat lookup returns the
            // older merged entry, so only a first Time entry takes over. Setting remained_time to
            // 1000 holds that choice for 1000 seconds of countdown.
            Aggro time = this.dic_aggro[eAggroType.Time].Find(x => x.transform == aggro_.transform);
            if(time == aggro_) // It means the first.
            {
                cur_aggro = result;
                this.remained_time = 1000;
            }
        }
    }

    /// <summary>
    /// When there is no current target, the current character is registered with value 1 and
    /// selection reruns.
    /// </summary>
    public GameObject GetTarget()
    {
        if(cur_aggro == null)
        {
            this.SetAggro(AggroSystem.GetAggro(eAggroType.Figure, CharacterManager.instance.GetCurrentCharacter().transform, 1f));
            this.TargetReset();
        }
        else if(cur_aggro.transform.gameObject.activeSelf == false)
        {
            // An inactive target is removed from its list without going back to the pool. If
            // nothing remains, the current character is registered again.
            this.ReleaseAggro(cur_aggro);
            this.TargetReset();
            if (cur_aggro == null)
            {
                this.SetAggro(AggroSystem.GetAggro(eAggroType.Figure, CharacterManager.instance.GetCurrentCharacter().transform, 1f));
                this.TargetReset();
            }
        }
        else
        {
            // A target without a UnitController is never treated as dead.
            var target = cur_aggro.transform.gameObject.GetComponent<UnitController>();
            if(target != null && target.IsDie)
            {
                this.ReleaseAggro(cur_aggro);
                this.SetAggro(AggroSystem.GetAggro(eAggroType.Figure, CharacterManager.instance.GetCurrentCharacter().transform, 1f));
                this.TargetReset();
            }
        }
        return cur_aggro.transform.gameObject;
    }

    /// <summary>
    /// List.Remove does nothing when the entry is not present.
    /// </summary>
    public void ReleaseAggro(Aggro aggro_)
    {
        if (dic_aggro.ContainsKey(aggro_.type) == true)
        {
            dic_aggro[aggro_.type].Remove(aggro_);
        }
    }

    /// <summary>
    /// Returns every entry to the AggroSystem pool before clearing, so the pool can reuse them.
    /// </summary>
    public void ReleaseAggro()
    {
        for (int i = 0; i < 3; ++i)
        {
            if (dic_aggro.ContainsKey((eAggroType)i) == true)
            {
                for (int j = 0; j < dic_aggro[(eAggroType)i].Count; ++j)
                {
                    AggroSystem.SetAggro(dic_aggro[(eAggroType)i][j]);
                }
                dic_aggro[(eAggroType)i].Clear();
            }
        }
    }
}
