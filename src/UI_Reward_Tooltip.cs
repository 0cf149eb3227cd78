/*
 * Shows one shared item tooltip next to a given object. Awake registers the singleton and caches
 * the UI_SelectReward on the same object, and Start hides it. Set_ItemTooltip places the tooltip
 * above the parent, copies the layer and fills the text, but showing it is left to Visible(true).
 */
using UnityEngine;

public class UI_Reward_Tooltip : MonoBehaviour
{
    public static UI_Reward_Tooltip instance;

    private UI_SelectReward slot_tooltip;

    void Awake()
    {
        instance = this;
        slot_tooltip = this.GetComponent<UI_SelectReward>();
    }

    void Start()
    {
        Visible(false);
    }

    public void Set_ItemTooltip(GameObject _obj_parent, string _iconName, string _itemName, string _itemExplain, float _sizeY, int _layerMask)
    {
        if (slot_tooltip != null && _obj_parent != null)
        {
            this.transform.position = _obj_parent.transform.position;
            Vector3 _mPos = this.transform.localPosition;
            // _sizeY is added in local space after the tooltip takes the parent's world position.
            _mPos.y += _sizeY;
            this.transform.localPosition = _mPos;

            // _layerMask is assigned to GameObject.layer, so it must be a layer index from 0 to
            // 31, not a bit mask.
            SetLayerRecursively(this.gameObject, _layerMask);
            slot_tooltip.SetItemInfo(_iconName, _itemName, _itemExplain);  // 원래 버전에서는 현재 동시에 사용안하므로 아이템 스트로 조회 
        }
    }

    public void Visible(bool _visible)
    {
        gameObject.SetActive(_visible);
    }

    void SetLayerRecursively(GameObject _obj, int newLayer)
    {
        if (_obj == null)
        {
            return;
        }

        this.gameObject.layer = newLayer;

        var allTrans = _obj.transform.GetComponentsInChildren<Transform>();

        foreach (Transform childTransform in allTrans)
        {
            childTransform.gameObject.layer = newLayer;
        }
    }

}
