/*
 * Loads the stage reward, stage open and stage clear effect prefabs through the asset bundle
 * manager. Each is added to lst_effectInfo with its effect type, and control then passes to the
 * base effect manager's Awake.
 */
using UnityEngine;
using RENNOTIA;

public class UI_SealedMemoryEffect : UI_EffectManager<SealedMemoryEffect>
{
    public override void Awake()
    {
        EffectInfo info = new EffectInfo();
        info.type = SealedMemoryEffect.StageReward;
        info.effect = (AssetBundleManager.instance.Load("Prefabs/Effect/FX_UI_SealedMemoryClearReward", false, false) as GameObject).transform;
        lst_effectInfo.Add(info);

        info = new EffectInfo();
        info.type = SealedMemoryEffect.StageOpen;
        info.effect = (AssetBundleManager.instance.Load("Prefabs/Effect/FX_UI_SealedMemoryStageOpne", false, false) as GameObject).transform;
        lst_effectInfo.Add(info);

        info = new EffectInfo();
        info.type = SealedMemoryEffect.StageClear;
        info.effect = (AssetBundleManager.instance.Load("Prefabs/Effect/FX_UI_SealedMemoryStageClear", false, false) as GameObject).transform;
        lst_effectInfo.Add(info);

        // The list is filled before base.Awake is called, so the base runs with all three entries
        // present.
        base.Awake();
    }
}
