/*
 * Shows another player's profile in the chat window: a 3D character preview, the nickname, a power
 * value, and the character name from the base character table. A preview model is created the
 * first time its model id is requested and cached in dicModels; later requests only reactivate and
 * reposition it. ResetUserInfo hides the current preview by moving it aside and deactivating it.
 * Widget lookup happens once, on the first InitUserInfo.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using MMO;
using UnityEngine.SceneManagement;

public class UI_Chatting_UserInfo : MonoBehaviour {

    UILabel lb_nickName;
    UILabel lb_level_value;

    UILabel lb_modelName;
    UILabel lb_power;

    List<UI_EquipItemSlot> listEquips = new List<UI_EquipItemSlot>();
    Dictionary<int, GameObject> dicModels = new Dictionary<int, GameObject>();
    bool isInit = false;

    int curCharModelId = 0;

    void Start () {
		
	}
	
	void Update () {
		
	}

    /// <summary>
    /// Stores the model id, so ResetUserInfo later knows which cached preview to hide.
    /// </summary>
    public void InitUserInfo(int _charModelId, string _userNick)
    {
        if (isInit == false)
        {
            InitObjectLink();
        }

        curCharModelId = _charModelId;

        SetModel(curCharModelId);
        SetNickName(_userNick);
        SetEqiupItems();
        SetPower(12321);
        SetPower(77);
        SetModelName(curCharModelId);
    }

    public void ResetUserInfo()
    {
        ResetModel();
    }

    private void InitObjectLink()
    {
        lb_nickName = transform.Find("lb_nick_name").GetComponent<UILabel>();
        lb_level_value = transform.Find("Group_CharInfo/lb_lv_value").GetComponent<UILabel>();

        lb_modelName = transform.Find("Group_CharInfo/lb_char_name").GetComponent<UILabel>();
        lb_power = transform.Find("Group_CharInfo/lb_char_power").GetComponent<UILabel>();
       
        isInit = true;
    }

    /// <summary>
    /// Ids of 0 or below are ignored, and a failed creation is not cached, so the next call tries
    /// again. New models get the Chatting layer on their root, a 180-degree turn around Y and unit
    /// scale, and the MeshRenderer on their root_bone child is disabled. A cached model that Unity
    /// has destroyed compares equal to null and is skipped.
    /// </summary>
    void SetModel(int _modelId)
    {
        if (_modelId <= 0)
        {
            return;
        }

        if (dicModels.ContainsKey(_modelId) == false)
        {
            GameObject model = NetworkData.UserInfo.instance.CreateCharacter_View(_modelId, true);
            if (model != null)
            {
                model.layer = LayerMask.NameToLayer("Chatting");
                model.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));
                model.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                Transform tempTransform = model.transform.Find("root_bone");
                if (tempTransform != null)
                {
                    MeshRenderer tempMeshRenderer = tempTransform.GetComponent<MeshRenderer>();
                    if (tempMeshRenderer != null)
                    {
                        tempMeshRenderer.enabled = false;
                    }
                }

                dicModels.Add(_modelId, model);
            } 
            else
            {
                return;
            }
        }

        if (dicModels[_modelId] == null)
        {
            return;
        }

        dicModels[_modelId].SetActive(true);
        dicModels[_modelId].transform.localPosition = new Vector3(0.03f, -0.59f, 0.40f);

        PlayerParts playerPart = dicModels[_modelId].GetComponent<PlayerParts>();
        if (playerPart)
        {
            // Passes four zero part values along with the model id.
            playerPart.InitCharacterParts(new uint[4], _modelId);
        }
    }

    void ResetModel()
    {
        // Does nothing when no cached model matches, including after an earlier reset has set
        // curCharModelId to 0.
        if (dicModels.ContainsKey(curCharModelId) == false)
        {
            return;
        }

        dicModels[curCharModelId].transform.localPosition = new Vector3(3.03f, -0.59f, 0.40f);
        dicModels[curCharModelId].SetActive(false);

        curCharModelId = 0;
    }

    void SetNickName(string _nick)
    {
        if (lb_nickName != null)
        {
            lb_nickName.text = _nick;
        }
    }

    void SetEqiupItems()
    {
        // Clears every non-null slot by passing null to SetSlot.
        for (int i = 0; i < listEquips.Count; i++)
        {
            if (listEquips[i] == null)
            {
                continue;
            }
            listEquips[i].SetSlot(null);
        }
    }

    void SetGuildInfo()
    {

    }

    void SetPower(int _power)
    {
        if (lb_power != null)
        {
            lb_power.text = CommonMethod.GetLocalText("IDS_Status_Power") + " " + _power.ToString();
        }
    }

    void SetLevel(int _lv)
    {
        if (lb_level_value != null)
        {
            // Level 12 shows as 12. with a trailing period.
            lb_level_value.text = _lv.ToString() + ".";
        }
    }

    void SetModelName(int _charId)
    {
        TableDataBaseCharacter charBase = TableManager.instance.tableBaseCharacter.GetData(_charId);
        if (charBase == null)
        {
            return;
        }

        if (lb_modelName != null)
        {
            // Takes the name_kor column from the base character table row; an unknown id leaves
            // the label unchanged.
            lb_modelName.text = charBase.name_kor;
        }

    }

    public void OnClick_Weapon()
    {
    }
}
