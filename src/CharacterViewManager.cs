/*
 * Shows a 3D preview of a player character or a vehicle inside a UI popup, using a prefab subtree
 * under "Frame/Group_UserInfo" that holds a camera, a model anchor per character and a light per
 * character. Initialize links that subtree into a ViewData keyed by CharacterViewType and hides
 * it. An Open method records the view type and id, toggles the scene through SupportManager,
 * spawns the model under its anchor and lights it, and the matching Close method reverses those
 * steps. One spawned model is held at a time in curCharModel, and creating a new one destroys the
 * previous one first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class CharacterViewManager : MonoBehaviour
{
    /// <summary>
    /// Groups the scene objects for one view type: the group root, its camera, the rotate component
    /// captured by ActiveCharacterRotate, and model anchors and lights keyed by character id.
    /// </summary>
    public class ViewData
    {
        public GameObject obj_group;
        public Camera camera;
        public UI_CharacterRotate RotateCom = null;
        /// <summary>
        /// Keys are the character ids registered in InitObjectLink. dicCharacterLight uses the same
        /// keys, so one id selects both its anchor and its light.
        /// </summary>
        public Dictionary<int, GameObject> dicModelParent = new Dictionary<int, GameObject>();
        public Dictionary<int, GameObject> dicCharacterLight = new Dictionary<int, GameObject>();

        /// <summary>
        /// Re-reads the HDR option on each activation, so a change made while the view was closed
        /// reaches the camera.
        /// </summary>
        public void Activate()
        {
            if (obj_group != null)
                obj_group.SetActive(true);

            if (camera != null)
                camera.allowHDR = GameOption.instance.isHDR;
        }

        public void Deactivate()
        {
            if (obj_group != null)
                obj_group.SetActive(false);
        }

        /// <summary>
        /// Returns null for an id with no registered anchor. CreateModel uses the result directly,
        /// so it expects the id to be one of the keys registered in InitObjectLink.
        /// </summary>
        public GameObject GetModelParent(int _char_id)
        {
            if (dicModelParent == null)
                return null;

            if (dicModelParent.ContainsKey(_char_id) == false)
                return null;

            return dicModelParent[_char_id];
        }

        /// <summary>
        /// Turns every light off and then turns on the one keyed by the id, so at most one light is
        /// lit. An id of 0 or any unregistered id leaves all lights off, and the close paths rely
        /// on this to clear lighting.
        /// </summary>
        public void SetCharacterLight(int _char_id)
        {
            foreach (var light in dicCharacterLight)
            {
                if (light.Value != null)
                    light.Value.SetActive(false);
            }

            if (dicCharacterLight.ContainsKey(_char_id) == true)
                dicCharacterLight[_char_id].SetActive(true);
        }

    }

    /// <summary>
    /// Set by the first instance that runs Initialize.
    /// </summary>
    public static CharacterViewManager instance;
    /// <summary>
    /// Id of the character or vehicle shown by the last Open call. Reset to 0 on close.
    /// </summary>
    int char_id = 0;
    /// <summary>
    /// None means no view is open. Both Close methods return early on None and reset to it when
    /// done.
    /// </summary>
    CharacterViewType cur_view_type = CharacterViewType.None;

    Dictionary<CharacterViewType, ViewData> dicViewData = new Dictionary<CharacterViewType, ViewData>();
    /// <summary>
    /// The single spawned character or vehicle. DestroyModel clears it.
    /// </summary>
    GameObject curCharModel = null;


    #region ### 초기 셋팅 ###
    /// <summary>
    /// Must run before any Open call, because it fills dicViewData. The first instance becomes the
    /// singleton and a later one destroys its component. Returns false, after logging, when the
    /// scene links can't be found.
    /// </summary>
    public bool Initialize()
    {
        if (instance == null)
            instance = this;

        else if (instance != this)
            Destroy(this);

        if (ObjectSetting() == false)
        {
            LogMgr.LogError(LogEnum.Default, "CharacterViewManager - Initialize - ObjectSetting Fail");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Links the view objects and then hides every group, so nothing renders until an Open call
    /// activates one.
    /// </summary>
    public bool ObjectSetting()
    {
        if (InitObjectLink() == false)
        {
            LogMgr.LogError(LogEnum.Default, "CharacterViewManager - Initialize - InitObjectLink Fail");
            return false;
        }

        foreach (var Data in dicViewData)
        {
            if (Data.Value != null)
                Data.Value.Deactivate();
        }

        return true;
    }
    #endregion


    #region ### 캐릭터 ViewController 셋팅 ###
    /// <summary>
    /// The view type must have been linked by InitObjectLink, which adds UserInfo. The group is
    /// activated before the model is created, and the light is set last so only the new character's
    /// light stays on. This overload applies one enchant level to the whole model.
    /// </summary>
    public void OpenCharacterView(CharacterViewType _type, int _character_id, uint[] _item_ids, int _enchant_level)
    {
        char_id = _character_id;
        cur_view_type = _type;

        if (dicViewData == null)
            return;

        if (dicViewData.ContainsKey(_type) == false)
            return;

        SupportManager.instance.SceneSetting(PopupName.CharacterView, false);
        dicViewData[_type].Activate();

        CreateModel(_type, _character_id, _item_ids, _enchant_level);
        SetCharacterLight(_type, _character_id);
    }

    /// <summary>
    /// Same sequence as the array overload, but equipment comes as item records and the enchant
    /// level is read from the equipped weapon.
    /// </summary>
    public void OpenCharacterView(CharacterViewType _type, int _character_id, List<BaseEquipItem> _info)
    {
        char_id = _character_id;
        cur_view_type = _type;

        if (dicViewData == null)
            return;

        if (dicViewData.ContainsKey(_type) == false)
            return;

        SupportManager.instance.SceneSetting(PopupName.CharacterView, false);
        dicViewData[_type].Activate();

        CreateModel(_type, _character_id, _info);
        SetCharacterLight(_type, _character_id);
    }

    /// <summary>
    /// Reverses an Open. It restores the scene through SupportManager, destroys the model, passes
    /// id 0 to switch every light off and hides the group. Only then does it clear char_id and
    /// cur_view_type, because the earlier steps read cur_view_type.
    /// </summary>
    public void CloseCharacterView()
    {
        if (cur_view_type == CharacterViewType.None)
            return;

        SupportManager.instance.SceneSetting(PopupName.CharacterView, true);

        DestroyModel();
        SetCharacterLight(cur_view_type, 0);

        if (dicViewData != null)
        {
            if (dicViewData.ContainsKey(cur_view_type) == true)
                dicViewData[cur_view_type].Deactivate();
        }

        char_id = 0;
        cur_view_type = CharacterViewType.None;
    }

    /// <summary>
    /// Shows or hides the current group without touching the model or the lights. When no view is
    /// open, cur_view_type is None, which has no entry, so nothing happens.
    /// </summary>
    public void SetEnableCharacterView(bool _isEnable)
    {
        if (dicViewData == null)
            return;

        if (dicViewData.ContainsKey(cur_view_type) == false)
            return;

        if (_isEnable == true)
            dicViewData[cur_view_type].Activate();
        else
            dicViewData[cur_view_type].Deactivate();
    }

    /// <summary>
    /// Stores the model's rotate component on the current ViewData so SetIsZoom can reach it later,
    /// then starts rotation. A model without UI_CharacterRotate is left unchanged.
    /// </summary>
    public void ActiveCharacterRotate()
    {
        if (curCharModel == null)
            return;

        UI_CharacterRotate Rotate_Com = curCharModel.GetComponent<UI_CharacterRotate>();
        if (Rotate_Com != null)
        {
            if (dicViewData != null)
            {
                if (dicViewData.ContainsKey(cur_view_type) == true)
                    dicViewData[cur_view_type].RotateCom = Rotate_Com;
            }

            Rotate_Com.ActiveRotate();
        }
    }

    /// <summary>
    /// Stops rotation on the current model. The RotateCom stored on the ViewData is kept.
    /// </summary>
    public void DeactiveCharacterRotate()
    {
        if (curCharModel == null)
            return;

        UI_CharacterRotate Rotate_Com = curCharModel.GetComponent<UI_CharacterRotate>();
        if (Rotate_Com != null)
            Rotate_Com.DeactiveRotate();
    }
    #endregion


    #region ### 차량 ViewController 셋팅 ###
    /// <summary>
    /// Vehicles reuse the UserInfo anchor and lights but record VehicleInfo as the view type.
    /// Unlike OpenCharacterView, no group is activated here.
    /// </summary>
    public void OpenVehicleVeiw(VehicleInfo info)
    {
        char_id = info.id;
        cur_view_type = CharacterViewType.VehicleInfo;

        SupportManager.instance.SceneSetting(PopupName.CharacterView, false);

        CreateVehicle(info);
        SetVehicleLight(char_id);
    }

    /// <summary>
    /// Returns the spawned character or vehicle, or null when none is shown.
    /// </summary>
    public GameObject GetCurrentModel()
    {
        if (curCharModel == null)
            return null;

        return curCharModel;
    }
    /// <summary>
    /// Uses the same teardown order as CloseCharacterView and clears char_id and cur_view_type
    /// last.
    /// </summary>
    public void CloseVehicleView()
    {
        if (cur_view_type == CharacterViewType.None)
            return;

        SupportManager.instance.SceneSetting(PopupName.CharacterView, true);

        DestroyModel();
        SetCharacterLight(cur_view_type, 0);

        if (dicViewData != null)
        {
            if (dicViewData.ContainsKey(cur_view_type) == true)
                dicViewData[cur_view_type].Deactivate();
        }

        char_id = 0;
        cur_view_type = CharacterViewType.None;
    }
    #endregion


    /// <summary>
    /// RotateCom is assigned only in ActiveCharacterRotate, so that must have run for the current
    /// view before this call. The zoom is set up against that view's camera.
    /// </summary>
    public void SetIsZoom()
    {
        if (dicViewData != null)
        {
            if (dicViewData.ContainsKey(cur_view_type) == true)
                dicViewData[cur_view_type].RotateCom.CharacterZoomInit(dicViewData[cur_view_type].camera);

        }
    }



    #region ### Object 초기 설정 ###
    /// <summary>
    /// Builds the UserInfo ViewData from children of "Frame/Group_UserInfo": the camera, four model
    /// anchors and four lights, with each model and light pair sharing one id key. A missing child
    /// logs an error and returns false before the ViewData is stored, so dicViewData holds either a
    /// fully linked UserInfo entry or none.
    /// </summary>
    private bool InitObjectLink()
    {
        GameObject child = null;
        Transform child_find = null;
        // Prefix for the group path. The camera, anchors and lights below are looked up relative
        // to that group.
        const string child_path = "Frame/";



        const string UserInfo_PATH = "Group_UserInfo";
        const string UserInfo_MODEL_PARENT_WARRIOR_PATH = "Model_Parent/Model_Warrior";
        const string UserInfo_MODEL_PARENT_MACHO_PATH = "Model_Parent/Model_Macho";
        const string UserInfo_MODEL_PARENT_ARCHER_PATH = "Model_Parent/Model_Archer";
        const string UserInfo_MODEL_PARENT_SORCERER_PATH = "Model_Parent/Model_Sorcerer";
        const string UserInfo_LIGHT_WARRIOR_PATH = "Model_Light/Light_Warrior";
        const string UserInfo_LIGHT_MACHO_PATH = "Model_Light/Light_Macho";
        const string UserInfo_LIGHT_ARCHER_PATH = "Model_Light/Light_Archer";
        const string UserInfo_LIGHT_SORCERER_PATH = "Model_Light/Light_Sorcerer";
        const string UserInfo_CAMERA = "CharacterCamera";


        child = transform.Find(child_path + UserInfo_PATH).gameObject;
        if (child != null)
        {
            ViewData _info = new ViewData();

            _info.obj_group = child;

            child_find = child.transform.Find(UserInfo_CAMERA);
            if (child_find != null)
            {
                _info.camera = child_find.GetComponent<Camera>();
                child_find = null;
            }
            else
            {
                LogMgr.LogError(LogEnum.Default, "CharacterViewManager - InitObjectLink - " + UserInfo_PATH + " - " + UserInfo_CAMERA + " Fail");
                return false;
            }

            child_find = child.transform.Find(UserInfo_MODEL_PARENT_WARRIOR_PATH);
            if (child_find != null)
            {
                // This key must match the one given to Light_Warrior below, so one id selects both
                // objects.
                _info.dicModelParent.Add(10101001, child_find.gameObject);
                child_find = null;
            }
            else
            {
                LogMgr.LogError(LogEnum.Default, "CharacterViewManager - InitObjectLink - " + UserInfo_PATH + " - " + UserInfo_MODEL_PARENT_WARRIOR_PATH + " Fail");
                return false;
            }

            child_find = child.transform.Find(UserInfo_MODEL_PARENT_MACHO_PATH);
            if (child_find != null)
            {
                _info.dicModelParent.Add(10102001, child_find.gameObject);
                child_find = null;
            }
            else
            {
                LogMgr.LogError(LogEnum.Default, "CharacterViewManager - InitObjectLink - " + UserInfo_PATH + " - " + UserInfo_MODEL_PARENT_MACHO_PATH + " Fail");
                return false;
            }

            child_find = child.transform.Find(UserInfo_MODEL_PARENT_ARCHER_PATH);
            if (child_find != null)
            {
                _info.dicModelParent.Add(10103001, child_find.gameObject);
                child_find = null;
            }
            else
            {
                LogMgr.LogError(LogEnum.Default, "CharacterViewManager - InitObjectLink - " + UserInfo_PATH + " - " + UserInfo_MODEL_PARENT_ARCHER_PATH + " Fail");
                return false;
            }

            child_find = child.transform.Find(UserInfo_MODEL_PARENT_SORCERER_PATH);
            if (child_find != null)
            {
                _info.dicModelParent.Add(10104001, child_find.gameObject);
                child_find = null;
            }
            else
            {
                LogMgr.LogError(LogEnum.Default, "CharacterViewManager - InitObjectLink - " + UserInfo_PATH + " - " + UserInfo_MODEL_PARENT_SORCERER_PATH + " Fail");
                return false;
            }


            child_find = child.transform.Find(UserInfo_LIGHT_WARRIOR_PATH);
            if (child_find != null)
            {
                _info.dicCharacterLight.Add(10101001, child_find.gameObject);
                child_find = null;
            }
            else
            {
                LogMgr.LogError(LogEnum.Default, "CharacterViewManager - InitObjectLink - " + UserInfo_PATH + " - Model_Parent/Light_Warrior Fail");
                return false;
            }

            child_find = child.transform.Find(UserInfo_LIGHT_MACHO_PATH);
            if (child_find != null)
            {
                _info.dicCharacterLight.Add(10102001, child_find.gameObject);
                child_find = null;
            }
            else
            {
                LogMgr.LogError(LogEnum.Default, "CharacterViewManager - InitObjectLink - " + UserInfo_PATH + " - Model_Parent/Light_Macho Fail");
                return false;
            }

            child_find = child.transform.Find(UserInfo_LIGHT_ARCHER_PATH);
            if (child_find != null)
            {
                _info.dicCharacterLight.Add(10103001, child_find.gameObject);
                child_find = null;
            }
            else
            {
                LogMgr.LogError(LogEnum.Default, "CharacterViewManager - InitObjectLink - " + UserInfo_PATH + " - Model_Parent/Light_Archer Fail");
                return false;
            }

            child_find = child.transform.Find(UserInfo_LIGHT_SORCERER_PATH);
            if (child_find != null)
            {
                _info.dicCharacterLight.Add(10104001, child_find.gameObject);
                child_find = null;
            }
            else
            {
                LogMgr.LogError(LogEnum.Default, "CharacterViewManager - InitObjectLink - " + UserInfo_PATH + " - Model_Parent/Light_Sorcerer Fail");
                return false;
            }
            // Dictionary.Add rejects a duplicate key, which is why SetVehicleLight checks for
            // UserInfo before calling this method again.
            dicViewData.Add(CharacterViewType.UserInfo, _info);
        }
        else
        {
            LogMgr.LogError(LogEnum.Default, "CharacterViewManager - InitObjectLink - " + UserInfo_PATH + " Fail");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Spawns a character through NetworkData.UserInfo and parents it under the view's anchor for
    /// that id. It then applies equipment and, at enchant level 10 or more, a weapon effect. An id
    /// of 0 or below returns before the old model is destroyed, so the previous model stays.
    /// </summary>
    private void CreateModel(CharacterViewType _view_type, int _char_id, uint[] _item_ids, int _enchant_level)
    {
        if (_char_id <= 0)
            return;

        // Destroys the previous model so curCharModel never has to track two objects.
        if (curCharModel != null)
            DestroyModel();

        GameObject character = NetworkData.UserInfo.instance.CreateCharacter_View(_char_id, true);
        if (character != null)
        {
            // The local transform is reset after parenting. The model then sits at the anchor's
            // origin, turned 180 degrees about Y at unit scale, whatever pose the created object
            // had.
            character.transform.parent = dicViewData[_view_type].GetModelParent(_char_id).transform;
            character.transform.localPosition = Vector3.zero;
            character.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));
            character.transform.localScale = Vector3.one;

            // Hides any MeshRenderer on the root_bone child. The rest of the model still renders.
            Transform root_bone = character.transform.Find("root_bone");
            if (root_bone != null)
            {
                var mesh = root_bone.GetComponent<MeshRenderer>();
                if (mesh != null)
                    mesh.enabled = false;
            }

            curCharModel = character;
        }
        else
            return;


        if (curCharModel != null)
        {
            PlayerParts _player_parts = curCharModel.GetComponent<PlayerParts>();
            if (_player_parts)
            {
                _player_parts.InitCharacterParts(_item_ids, _char_id);

                // Level 9 shows no effect. Level 10 fetches the effect chosen by character id and
                // attaches it at the "Bip001 Prop1" transform through SetEnchantEff.
                if (_enchant_level >= 10)
                {
                    Transform tm = curCharModel.transform.Find("root_bone/Bip001/Bip001 Prop1");
                    GameObject eff = EffectManager.instance.Fetch(CommonMethod.GetEnchantType(_char_id), new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity, false);
                    if (null != eff)
                    {
                        NetworkData.UserInfo.instance.SetEnchantEff(tm, eff, _enchant_level);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Places the model with the same steps as the array overload. A null item list skips parts and
    /// the effect. The enchant level comes from the WEAPON entry found by GetEquipmentInfo, so
    /// without a weapon no effect is added.
    /// </summary>
    private void CreateModel(CharacterViewType _view_type, int _char_id, List<BaseEquipItem> _info)
    {
        if (_char_id <= 0)
            return;

        if (curCharModel != null)
            DestroyModel();

        GameObject character = NetworkData.UserInfo.instance.CreateCharacter_View(_char_id, true);
        if (character != null)
        {
            character.transform.parent = dicViewData[_view_type].GetModelParent(_char_id).transform;
            character.transform.localPosition = Vector3.zero;
            character.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));
            character.transform.localScale = Vector3.one;

            Transform root_bone = character.transform.Find("root_bone");
            if (root_bone != null)
            {
                var mesh = root_bone.GetComponent<MeshRenderer>();
                if (mesh != null)
                    mesh.enabled = false;
            }

            curCharModel = character;
        }
        else
            return;


        if (curCharModel != null)
        {
            PlayerParts _player_parts = curCharModel.GetComponent<PlayerParts>();
            if (_player_parts && _info != null)
            {
                _player_parts.InitCharacterParts(_info, _char_id);

                BaseEquipItem weapon_info = _player_parts.GetEquipmentInfo(_info, ItemPartsType.WEAPON);
                if (weapon_info != null && weapon_info.enchant_level >= 10)
                {
                    Transform tm = curCharModel.transform.Find("root_bone/Bip001/Bip001 Prop1");
                    GameObject eff = EffectManager.instance.Fetch(CommonMethod.GetEnchantType(_char_id), new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity, false);
                    if (null != eff)
                    {
                        NetworkData.UserInfo.instance.SetEnchantEff(tm, eff, weapon_info.enchant_level);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Unity destroys the object at the end of the frame, but the reference is cleared at once, so
    /// checks on curCharModel see null right away. With no model, this only leaves curCharModel
    /// null.
    /// </summary>
    private void DestroyModel()
    {
        if (curCharModel != null)
            Destroy(curCharModel);

        curCharModel = null;
    }

    /// <summary>
    /// Toggles the model's active state without destroying it.
    /// </summary>
    private void SetEnableModel(bool _isShow)
    {
        if (curCharModel == null)
            return;

        curCharModel.SetActive(_isShow);
    }

    /// <summary>
    /// Loads the vehicle prefab by name from the asset bundle manager and instantiates it. An empty
    /// name returns before anything is loaded or destroyed. The old model is destroyed only after
    /// the new object exists.
    /// </summary>
    private void CreateVehicle(VehicleInfo info)
    {
        if (string.IsNullOrEmpty(info.prefabName))
            return;

        GameObject obj = GameObject.Instantiate(RENNOTIA.AssetBundleManager.instance.Load(info.prefabName, false, false) as GameObject);

        if (obj == null)
        {
            Debug.LogWarning("Fail Prefab Load. " + info.prefabName);
            return;
        }

        // The vehicle is placed under the shared Model_Parent rather than under a per-id parent,
        // and any earlier model is destroyed first.
        if (curCharModel != null)
            DestroyModel();

        obj.transform.parent = this.transform.Find("Frame/Group_UserInfo/Model_Parent");
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));
        obj.transform.localScale = Vector3.one;

        curCharModel = obj;
    }

    /// <summary>
    /// Switches lights off in every view before lighting the chosen one, so lights from another
    /// view type never stay on. For example, (UserInfo, 10102001) leaves only Light_Macho lit, and
    /// (UserInfo, 0) leaves all lights off. A view type that was never linked returns before any
    /// light changes.
    /// </summary>
    public void SetCharacterLight(CharacterViewType _view_type, int _char_id)
    {
        if (dicViewData == null)
            return;

        if (dicViewData.ContainsKey(_view_type) == false)
            return;

        foreach (var data in dicViewData)
        {
            if (data.Value != null)
                data.Value.SetCharacterLight(0);
        }

        if (dicViewData.ContainsKey(_view_type) == true)
            dicViewData[_view_type].SetCharacterLight(_char_id);
    }


    /// <summary>
    /// Creates the dictionary and links UserInfo on demand, so this can run before Initialize has.
    /// It then switches all lights off and lights the UserInfo entry keyed 10101001.
    /// </summary>
    public void SetVehicleLight(int _vehicleID)
    {
        if (dicViewData == null)
            dicViewData = new Dictionary<CharacterViewType, ViewData>();

        if (dicViewData.ContainsKey(CharacterViewType.UserInfo) == false)
            InitObjectLink();

        foreach (var data in dicViewData)
        {
            if (data.Value != null)
                data.Value.SetCharacterLight(0);
        }

        if (dicViewData.ContainsKey(CharacterViewType.UserInfo) == true)
            dicViewData[CharacterViewType.UserInfo].SetCharacterLight(10101001);
    }

    #endregion
}
