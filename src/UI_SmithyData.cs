/*
 * Keeps the state behind a crafting screen: the recipe lists, the selected recipe, the owned
 * materials, the speech-bubble text and the last crafting result. Owned materials are stored as
 * shared MaterialInfo records. Main materials are keyed by unique id and option materials by item
 * id. ItemSlotParam wraps a record so a slot's count reads it live, and deductions after crafting
 * write back into it. ProductionItem wraps one recipe row, builds its slots, and passes display
 * text and success rate to a helper chosen by output kind. Methods that read the selected recipe
 * expect SetSelectedProductionItem to have been called first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UI_SmithyData
{
    /// <summary>
    /// Slot keys for a recipe: the crafted product, one main-material slot and four option-material
    /// slots. Every ProductionItem dictionary holds all six keys, even when a slot is unused.
    /// </summary>
    public enum MaterialType
    {
        Product = 0,
        MainMaterial,
        OpationMaterial1,
        OpationMaterial2,
        OpationMaterial3,
        OpationMaterial4
    }

    /// <summary>
    /// Category filter remembered for the list view. It starts at ENTIRE, which
    /// GetProductionItemList treats as no filter.
    /// </summary>
    private UI_SmithyManager.ItemType selected_item_type_list = UI_SmithyManager.ItemType.ENTIRE;

    /// <summary>
    /// Special recipe list. GetSpecialProductionItemList returns this list object itself unless the
    /// unlocked-only filter is on.
    /// </summary>
    private List<ProductionItem> lst_special_production_item;
    /// <summary>
    /// Regular recipe list. GetProductionItemList always returns a new list built from it, so
    /// callers can change the result without touching this one.
    /// </summary>
    private List<ProductionItem> lst_production_item;
    /// <summary>
    /// Null until SetSelectedProductionItem is called. Several methods below dereference it without
    /// a null check.
    /// </summary>
    private ProductionItem selected_production_item;
    /// <summary>
    /// Product doubles as "no material slot selected", which is how IsSelectedMaterial reads it.
    /// Being an enum field, it starts as Product.
    /// </summary>
    private MaterialType Selected_Material;
    /// <summary>
    /// When true, GetProductionItemList drops locked recipes. The special flag below does the same
    /// for the special list.
    /// </summary>
    private bool is_checked_enable;
    private bool is_checked_enable_special;
    /// <summary>
    /// Only the month and day of these two dates are shown, by GetSpecialItemTerm.
    /// </summary>
    private DateTime special_start_date;
    private DateTime special_end_date;
    private string special_logo_title;
    private int special_item_jod_id;
    private string special_logo_sprite_path;

    /// <summary>
    /// Owned main-material instances keyed by unique id, so two copies of the same item id stay
    /// separate entries, each with its own level.
    /// </summary>
    private Dictionary<long, MaterialInfo> dic_main_material = new Dictionary<long, MaterialInfo>();
    /// <summary>
    /// Owned option materials keyed by item id. Recipe option slots hold references to these
    /// records, so a count change here shows in every slot built from it.
    /// </summary>
    private Dictionary<int, MaterialInfo> dic_option_material = new Dictionary<int, MaterialInfo>();
    /// <summary>
    /// Candidate main materials for the selected recipe. InitSelectedProductionMainMaterial
    /// rebuilds it, and GetSelectedProductionMainMaterial returns it by reference.
    /// </summary>
    private List<ItemSlotParam> lst_main_material = new List<ItemSlotParam>();
    /// <summary>
    /// Built together with this object, so the localized lines are fetched once at that time.
    /// </summary>
    private BubbleSpeech bubble_speech = new BubbleSpeech();
    /// <summary>
    /// A single result object that is overwritten on each crafting result. GetItemResult hands out
    /// this same instance.
    /// </summary>
    private ProducedResult produced_result = new ProducedResult();

    /// <summary>
    /// Records an owned main material and returns whether anything changed. A new guid adds an
    /// entry. A known guid of MaterialItem type stacks the count, so value 3 plus count 2 becomes
    /// 5. A known guid of any other type leaves the entry as it was, and its level and lock flag
    /// are never updated.
    /// </summary>
    public bool AddMainMaterial(long guid_, int item_id_, ProductType product_type_, int count_, int level_, bool locked_ = false)
    {
        LogMgr.Log(LogEnum.Default, "UI_SmithyData AddMainMaterial guild : {0}, item_id : {1}, product_type : {2}, locked : {3}", guid_, item_id_, product_type_, locked_);
        MaterialInfo info;
        // TryGetValue leaves info null on a miss, so the new record must be built before it is
        // stored.
        if(dic_main_material.TryGetValue(guid_, out info) == false)
        {
            info = new MaterialInfo(item_id_, product_type_, count_, level_, locked_);
            dic_main_material.Add(guid_, info);
            return true;
        }
        else
        {
            // Only stackable material items merge counts. Equipment and other instance items
            // already stored under this guid are not changed.
            if(product_type_ == ProductType.MaterialItem)
            {
                info.value += count_;
                return true;
            }
        }
        // Reached only for a duplicate guid that is not MaterialItem.
        return false;
    }

    /// <summary>
    /// Chooses the crafting NPC's current line. The type is set by SetCurrentSpeech, and the text
    /// is read through the GetBubbleSpeech overloads.
    /// </summary>
    public class BubbleSpeech
    {
        public enum BubbleSpeechType
        {
            BubbleSpeechEnter = 0,
            BubbleSpeechLocked,
            BubbleSpeechUnlockedPossible,
            BubbleSpeechUnlockedImpossible,
            BubbleSpeechSuccess,
            BubbleSpeechFail,
        }
        /// <summary>
        /// Defaults to BubbleSpeechEnter, the zero value, until SetCurrentSpeech is called.
        /// </summary>
        private BubbleSpeechType curr_type;
        private Dictionary<BubbleSpeechType, string> dic_bubble = new Dictionary<BubbleSpeechType, string>();

        /// <summary>
        /// Adds one localized line for every enum value, so the dictionary indexer in
        /// GetBubbleSpeech finds any defined type.
        /// </summary>
        public BubbleSpeech()
        {
            dic_bubble.Add(BubbleSpeechType.BubbleSpeechEnter, CommonMethod.GetLocalText("IDS_MakeItem_NPCScript_Enter"));      // enter
            dic_bubble.Add(BubbleSpeechType.BubbleSpeechLocked, CommonMethod.GetLocalText("IDS_MakeItem_NPCScript_locked"));   // lock
            dic_bubble.Add(BubbleSpeechType.BubbleSpeechUnlockedImpossible, CommonMethod.GetLocalText("IDS_MakeItem_NPCScript_MakeUnava"));    // unlock impossible
            dic_bubble.Add(BubbleSpeechType.BubbleSpeechUnlockedPossible, CommonMethod.GetLocalText("IDS_MakeItem_NPCScript_MakeAva"));     // unclock possible
            dic_bubble.Add(BubbleSpeechType.BubbleSpeechSuccess, CommonMethod.GetLocalText("IDS_MakeItem_NPCScript_MakeSuccess"));        // success
            dic_bubble.Add(BubbleSpeechType.BubbleSpeechFail, CommonMethod.GetLocalText("IDS_MakeItem_NPCScript_JobDiff"));       // fail
        }

        public void SetCurrentSpeech(BubbleSpeechType type_)
        {
            curr_type = type_;
        }

        public BubbleSpeechType GetCurrentSpeech()
        {
            return curr_type;
        }

        public string GetBubbleSpeech()
        {
            return dic_bubble[curr_type];
        }

        public string GetBubbleSpeech(string replace_)
        {
            // Puts the caller's text in place of the "[n1]" placeholder. The outer class uses this
            // to insert the unlock level into the locked line.
            return dic_bubble[curr_type].Replace("[n1]", replace_);
        }
    }

    /// <summary>
    /// A reference type, so each ItemSlotParam built with it shares one record with the
    /// dictionaries. Changes through any of them show everywhere.
    /// </summary>
    public class MaterialInfo
    {
        public int item_id;
        public ProductType product_type;
        /// <summary>
        /// The owned count. ItemSlotParam reads it as the current count and lowers it after
        /// crafting.
        /// </summary>
        public int value;
        public int level;
        public bool locked;  // 잠금 해제여부
        public MaterialInfo(int item_id_, ProductType product_type_, int value_, int level_, bool locked_ = false)
        {
            item_id = item_id_;
            product_type = product_type_;
            value = value_;
            level = level_;
            locked = locked_;
        }
    }

    /// <summary>
    /// One displayable slot: an item identity plus a needed count and a held count. The icon and
    /// name getters all pass product_type and item_id to GameItem, and the count getters compare
    /// current against needed.
    /// </summary>
    public class ItemSlotParam
    {
        private ProductType product_type;
        private long guid;
        private int item_id;
        private int make_item_colum_id;
        private int need_count;
        /// <summary>
        /// A cached count. When material_info is set it is replaced by the shared record's value on
        /// every read, so the constructor argument only matters when no record is attached.
        /// </summary>
        private int curr_count;
        private int level;

        /// <summary>
        /// An optional shared record. When present it drives the current count, the lock flag and
        /// the deduction after crafting.
        /// </summary>
        private MaterialInfo material_info;


        /// <summary>
        /// The argument order is guid then item id, and current count before needed count. Callers
        /// with no instance id pass the item id as guid.
        /// </summary>
        public ItemSlotParam(ProductType product_type_, long guid_, int item_id_, int curr_count_, int need_count_, int level_ = 1, MaterialInfo info_ = null, int make_item_colum_id_ = 0)
        {
            product_type = product_type_;
            guid = guid_;
            item_id = item_id_;
            make_item_colum_id = make_item_colum_id_;
            need_count = need_count_;
            curr_count = curr_count_;
            level = level_;
            material_info = info_;
        }

        /// <summary>
        /// Passes the ItemName property through the icon-path lookup, so the returned string is
        /// whatever GameItem resolves for that property.
        /// </summary>
        public string GetItemName()
        {
            return GameItem.instance.GetItemIconPath(product_type, item_id, CommonClass.ItemInfo.IconProperty.ItemName , CommonClass.ItemInfo.IconSize.Small);
        }

        public string GetSmallItemIconPath()
        {
            var path = GameItem.instance.GetItemIconPath(product_type, item_id, CommonClass.ItemInfo.IconProperty.Icon, CommonClass.ItemInfo.IconSize.Small);
            return path;
        }

        public string GetSmallItemIconBGPath()
        {
            return GameItem.instance.GetItemIconPath(product_type, item_id, CommonClass.ItemInfo.IconProperty.Background, CommonClass.ItemInfo.IconSize.Small);
        }

        public string GetLargeItemIconPath()
        {
            return GameItem.instance.GetItemIconPath(product_type, item_id, CommonClass.ItemInfo.IconProperty.Icon, CommonClass.ItemInfo.IconSize.Big);
        }

        public string GetLargeItemIconBGPath()
        {
            return GameItem.instance.GetItemIconPath(product_type, item_id, CommonClass.ItemInfo.IconProperty.Background, CommonClass.ItemInfo.IconSize.Big);
        }

        /// <summary>
        /// Gives the same grade color as GetItemGradeLabelColor below, because both call
        /// GetItemGradeColor with the same arguments.
        /// </summary>
        public Color GetItemNameColor()
        {
            return GameItem.instance.GetItemGradeColor(product_type, item_id);
        }

        public string GetDecoSpriteName()
        {
            return GameItem.instance.GetItemIconPath(product_type, item_id, CommonClass.ItemInfo.IconProperty.Deco, CommonClass.ItemInfo.IconSize.Small);
        }

        public string GetItemGradeSmallBGSpriteName()
        {
            return GameItem.instance.GetItemIconPath(product_type, item_id, CommonClass.ItemInfo.IconProperty.GradeBGPath, CommonClass.ItemInfo.IconSize.Small);
        }

        public string GetItemGradeLargeBGSpriteName()
        {
            return GameItem.instance.GetItemIconPath(product_type, item_id, CommonClass.ItemInfo.IconProperty.GradeBGPath, CommonClass.ItemInfo.IconSize.Big);
        }

        public Color GetItemGradeLabelColor()
        {
            return GameItem.instance.GetItemGradeColor(product_type, item_id);
        }

        public string GetItemGradeName()
        {
            return GameItem.instance.GetItemIconPath(product_type, item_id, CommonClass.ItemInfo.IconProperty.GradeName, CommonClass.ItemInfo.IconSize.Small);
        }

        public int GetNeedCount()
        {
            return need_count;
        }

        public int GetProductTypeToInt()
        {
            return (int)product_type;
        }

        public long GetID()
        {
            return guid;
        }

        public int GetItemID()
        {
            return item_id;
        }

        public int GetItemColumID()
        {
            return make_item_colum_id;
        }

        public int GetLevel()
        {
            return level;
        }

        /// <summary>
        /// Refreshes curr_count from the shared record before returning it. Checks made after the
        /// record changes elsewhere therefore see the new count.
        /// </summary>
        public int GetCurrCount()
        {
            if(material_info != null)
            {
                curr_count = material_info.value;
            }
            return curr_count;
        }

        /// <summary>
        /// True when the held count meets the needed count. For example, 3 held and 2 needed is
        /// full, and 1 held is not.
        /// </summary>
        public bool IsFull()
        {
            return GetCurrCount() >= GetNeedCount();
        }

        /// <summary>
        /// A count of zero or less counts as empty. Subtracting after crafting can leave the count
        /// at exactly zero.
        /// </summary>
        public bool IsEmpty()
        {
            return GetCurrCount() <= 0;
        }

        /// <summary>
        /// A slot without a shared record is never reported as locked.
        /// </summary>
        public bool IsLock()
        {
            return material_info == null ? false : material_info.locked;
        }

        /// <summary>
        /// Subtracts one crafting's use: held 5 and need 2 leaves 3. The result is not clamped, so
        /// a held count below need gives a negative value. When a record is attached, the
        /// subtraction is written into it so the material dictionaries match.
        /// </summary>
        public void InitializeAfterProduce()
        {
            int new_curr_count = GetCurrCount() - GetNeedCount();
            if (material_info != null)
            {
                material_info.value = new_curr_count;
            }
            curr_count = new_curr_count;
        }

        /// <summary>
        /// Looks up the material table by item id and returns its get_type field. Returns an empty
        /// string when no row exists.
        /// </summary>
        public string GetStageType()
        {
            TableDataMaterialItem data = TableManager.instance.tableMaterialItem.GetData(item_id);
            if(data == null)
            {
                return string.Empty;
            }
            return data.get_type;
        }

        public int GetStageID()
        {
            TableDataMaterialItem data = TableManager.instance.tableMaterialItem.GetData(item_id);
            if (data == null)
            {
                return 0;
            }
            return data.get_id;
        }

        /// <summary>
        /// Splits the stage id into hundreds and remainder. For example, 305 becomes "3-5" and 1203
        /// becomes "12-3". A missing row gives 0, shown as "0-0".
        /// </summary>
        public string GetStageIDToString()
        {
            int result = GetStageID();
            if(result == 0)
            {
                return "0-0";
            }
            return (result / 100) + "-" + (result % 100);
        }
    }

    /// <summary>
    /// Wraps one recipe row. It holds the six material slots, and it forwards display text and
    /// success rate to an output-specific helper chosen in the constructor.
    /// </summary>
    public class ProductionItem
    {
        /// <summary>
        /// A strategy object picked from the output product type. Display getters on ProductionItem
        /// pass through to it.
        /// </summary>
        private ProductionItemInternal production_item_internal;

        private TableDataMakeItem table_make_item;
        /// <summary>
        /// All six MaterialType keys are always present. Unused slots and the main slot before
        /// selection hold null, so GetItem never throws for a defined key.
        /// </summary>
        private Dictionary<MaterialType, ItemSlotParam> dic_item;
        private bool is_locked;

        /// <summary>
        /// table_make_item must be assigned before the switch and the slot setup, because
        /// GetItemType and IsSetting both read it.
        /// </summary>
        public ProductionItem(TableDataMakeItem item_, bool is_locked_, UI_SmithyData data_)
        {
            table_make_item = item_;
            // Unknown output types fall back to the equipment helper, so display calls still
            // resolve.
            switch ((ProductType)(table_make_item.output_product_type))
            {
                case ProductType.Equip:
                    production_item_internal = new ProductionItemEquip(this);
                    break;
                case ProductType.SecretBook:
                    production_item_internal = new ProductionItemSkillBook(this);
                    break;
                case ProductType.UpgradeItem:
                    // UpgradeItem outputs share one product type and are told apart by the row's
                    // output type: STONE gets the stone helper and everything else the gem helper.
                    if (GetItemType() == UI_SmithyManager.ItemType.STONE)
                    {
                        production_item_internal = new ProductionItemStone(this);
                    }
                    else
                    {
                        production_item_internal = new ProductionItemGem(this);
                    }
                    break;
                case ProductType.MaterialItem:
                    production_item_internal = new ProductionItemPotion(this);
                    break;
                default:
                    production_item_internal = new ProductionItemEquip(this);
                    break;
            }
            dic_item = new Dictionary<MaterialType, ItemSlotParam>();
            // The product slot uses the output id as both guid and item id, with counts 1 of 1, so
            // it always reports as full.
            dic_item.Add(MaterialType.Product, new ItemSlotParam((ProductType)item_.output_product_type, table_make_item.output_id, table_make_item.output_id, 1, 1));
            // The main material is an owned instance picked later through SetItem, so it starts
            // empty.
            dic_item.Add(MaterialType.MainMaterial, null);
            // An option slot is built only when its material column is non-zero. It is linked to
            // the owner's shared record, so its held count follows the inventory. A material not
            // owned gets count 0 and no record, which GetMaterial returns as null.
            dic_item.Add(MaterialType.OpationMaterial1, IsSetting(MaterialType.OpationMaterial1) ? new ItemSlotParam((ProductType)table_make_item.material_product_type_1, table_make_item.material_id_1, table_make_item.material_id_1, data_.GetMaterialCount(table_make_item.material_id_1), table_make_item.material_value_1, 1, data_.GetMaterial(table_make_item.material_id_1)) : null);
            dic_item.Add(MaterialType.OpationMaterial2, IsSetting(MaterialType.OpationMaterial2) ? new ItemSlotParam((ProductType)table_make_item.material_product_type_2, table_make_item.material_id_2, table_make_item.material_id_2, data_.GetMaterialCount(table_make_item.material_id_2), table_make_item.material_value_2, 1, data_.GetMaterial(table_make_item.material_id_2)) : null);
            dic_item.Add(MaterialType.OpationMaterial3, IsSetting(MaterialType.OpationMaterial3) ? new ItemSlotParam((ProductType)table_make_item.material_product_type_3, table_make_item.material_id_3, table_make_item.material_id_3, data_.GetMaterialCount(table_make_item.material_id_3), table_make_item.material_value_3, 1, data_.GetMaterial(table_make_item.material_id_3)) : null);
            dic_item.Add(MaterialType.OpationMaterial4, IsSetting(MaterialType.OpationMaterial4) ? new ItemSlotParam((ProductType)table_make_item.material_product_type_4, table_make_item.material_id_4, table_make_item.material_id_4, data_.GetMaterialCount(table_make_item.material_id_4), table_make_item.material_value_4, 1, data_.GetMaterial(table_make_item.material_id_4)) : null);
            is_locked = is_locked_;
        }

        public TableDataMakeItem GetMakeItemTable()
        {
            return table_make_item;
        }

        public bool IsLocked()
        {
            return is_locked;
        }

        public void SetItem(MaterialType type_, ItemSlotParam param_)
        {
            dic_item[type_] = param_;
        }

        public ItemSlotParam GetItem(MaterialType type_ = MaterialType.Product)
        {
            return dic_item[type_];
        }

        /// <summary>
        /// Reports whether the recipe uses a slot. Product, and any value not listed, falls through
        /// as false.
        /// </summary>
        public bool IsSetting(MaterialType type_)
        {
            bool is_setting = false;
            switch(type_)
            {
                case MaterialType.MainMaterial:
                    // The main slot is used if any of the seven base item columns is non-zero.
                    is_setting = (table_make_item.base_item_id_1 != 0
                                || table_make_item.base_item_id_2 != 0
                                || table_make_item.base_item_id_3 != 0
                                || table_make_item.base_item_id_4 != 0
                                || table_make_item.base_item_id_5 != 0
                                || table_make_item.base_item_id_6 != 0
                                || table_make_item.base_item_id_7 != 0);
                    break;
                case MaterialType.OpationMaterial1:
                    is_setting = (table_make_item.material_id_1 != 0);
                    break;
                case MaterialType.OpationMaterial2:
                    is_setting = (table_make_item.material_id_2 != 0);
                    break;
                case MaterialType.OpationMaterial3:
                    is_setting = (table_make_item.material_id_3 != 0);
                    break;
                case MaterialType.OpationMaterial4:
                    is_setting = (table_make_item.material_id_4 != 0);
                    break;
            }
            return is_setting;
        }

        /// <summary>
        /// Reinterprets the row's numeric output_type as the manager's category enum, so table
        /// values must match that enum's numbering.
        /// </summary>
        public UI_SmithyManager.ItemType GetItemType()
        {
           return (UI_SmithyManager.ItemType)table_make_item.output_type;
        }

        public string GetPanelTitle()
        {
            return production_item_internal.GetPanelTitle();
        }

        public int GetMainValue()
        {
            return production_item_internal.GetMainValue();
        }

        public string GetMainValueToString()
        {
            return production_item_internal.GetMainValueToString();
        }

        public string GetMainType()
        {
            return production_item_internal.GetMainType();
        }
     
        /// <summary>
        /// The helpers treat option_index_ as starting at 1. Equipment and skill books clamp it
        /// into the first three options.
        /// </summary>
        public string GetOptionToString(int option_index_)
        {
            return production_item_internal.GetOptionToString(option_index_);
        }

        public string GetElementIconPath()
        {
            return production_item_internal.GetElementIconPath();
        }

        public string GetElementToString()
        {
            return production_item_internal.GetElementToString();
        }

        public string GetElementAltToString()
        {
            return production_item_internal.GetElementAltToString();
        }
        
        public int GetProbability()
        {
            return production_item_internal.GetProbability();
        }

        /// <summary>
        /// Formats the rate itself instead of asking the helper. The stored value is divided by 100
        /// with integer division, so 3550 shows as "35%".
        /// </summary>
        public string GetProbabilityToString()
        {
            return (GetProbability() / 100).ToString() + "%";
        }

        public int GetCostValue()
        {
            return table_make_item.cost_value;
        }

        /// <summary>
        /// The cost currency icon is always looked up as Goods, using the row's cost_id.
        /// </summary>
        public string GetCostIconPath()
        {
            return GameItem.instance.GetItemIconPath(ProductType.Goods, table_make_item.cost_id, CommonClass.ItemInfo.IconProperty.Icon, CommonClass.ItemInfo.IconSize.Small);
        }

        /// <summary>
        /// Default helper behaviour: empty strings and zero. A subclass overrides only what its
        /// output kind can show.
        /// </summary>
        private class ProductionItemInternal
        {
            protected ProductionItem production_item;

            public ProductionItemInternal(ProductionItem production_item_)
            {
                production_item = production_item_;
            }

            public virtual string GetPanelTitle()
            {
                return string.Empty;
            }

            public virtual int GetMainValue()
            {
                return 0;
            }

            public virtual string GetMainValueToString()
            {
                return string.Empty;
            }

            public virtual string GetMainType()
            {
                return string.Empty;
            }

            public virtual string GetOptionToString(int option_index_)
            {
                return string.Empty;
            }

            public virtual string GetElementIconPath()
            {
                return string.Empty;
            }

            public virtual string GetElementToString()
            {
                return string.Empty;
            }

            public virtual string GetElementAltToString()
            {
                return string.Empty;
            }

            public virtual int GetProbability()
            {
                return 0;
            }

            public virtual string GetProbabilityToString()
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Equipment output. It reads the base item table and the status table for the main stat,
        /// sub-options and element, and computes a rate boosted by the chosen main material.
        /// </summary>
        private class ProductionItemEquip : ProductionItemInternal
        {
            public ProductionItemEquip(ProductionItem production_item_) : base(production_item_){}

            public override string GetPanelTitle()
            {
                return CommonMethod.GetLocalText("IDS_MakeDetail_Title");
            }

            /// <summary>
            /// Shows the main stat of the output at level 1. Returns 0 when the item is not in the
            /// base table.
            /// </summary>
            public override int GetMainValue()
            {
                TableDataBaseItem data = TableManager.instance.tableBaseItemInfo.GetData(production_item.GetMakeItemTable().output_id);
                if (data == null)
                {
                    return 0;
                }
                return (int)CommonMethod.GetItemMainValue(data , 1);
            }

            public override string GetMainValueToString()
            {
                return GetMainValue().ToString();
            }

            public override string GetMainType()
            {
                TableDataBaseItem data = TableManager.instance.tableBaseItemInfo.GetData(production_item.GetMakeItemTable().output_id);
                if (data == null)
                {
                    return string.Empty;
                }
                // The status lookup result is used without a null check, so this needs a status
                // row for option_main_type.
                TableDataStatusID status = TableManager.instance.tableDataStatusID.GetData(data.option_main_type);
                return CommonMethod.GetLocalText(status.name_kor);
            }

            public override string GetOptionToString(int option_index_)
            {
                // Converts the 1-based index to 0-based and clamps it to 0..2. For example, 0 and
                // 1 both read option 0, and 5 reads option 2.
                option_index_--;
                if(option_index_ < 0)
                {
                    option_index_ = 0;
                }

                if(option_index_ > 2)
                {
                    option_index_ = 2;
                }

                TableDataBaseItem data = TableManager.instance.tableBaseItemInfo.GetData(production_item.GetMakeItemTable().output_id);
                TableDataItemLevelUpInfo additional_data = TableManager.instance.tableDataItemLevelUpInfo.GetData(production_item.GetMakeItemTable().output_id);
                if (data == null || additional_data == null)
                {
                    return string.Empty;
                }
                TableDataStatusID status = TableManager.instance.tableDataStatusID.GetData(data.option_sub_type[option_index_]);
                // The sub-option value is the base item's value plus the level-up table's value
                // for the same output id.
                int value = data.option_sub_value[option_index_] + (int)additional_data.option_sub_value[option_index_];
                // A "rate" status is shown scaled by 0.01 with a percent sign, so 1250 becomes
                // "12.5%". Other types show the raw integer. A missing status gives an empty
                // string.
                return (status == null) ? string.Empty : CommonMethod.GetLocalText(status.name_kor) + " " + (status.type == "rate" ? value * 0.01f + "%" : value.ToString());
            }

            public override string GetElementIconPath()
            {
                if (production_item.GetMakeItemTable() == null)
                {
                    return string.Empty;
                }
                // The element comes from the recipe row's attribute_id, not from the output item,
                // and its sprite name is returned as stored.
                TableDataStatusID data = TableManager.instance.tableDataStatusID.GetData(production_item.GetMakeItemTable().attribute_id);
                if (data == null)
                {
                    return string.Empty;
                }
                return data.sprite_name;
            }

            public override string GetElementToString()
            {
                if (production_item.GetMakeItemTable() == null)
                {
                    return string.Empty;
                }
                TableDataStatusID data = TableManager.instance.tableDataStatusID.GetData(production_item.GetMakeItemTable().attribute_id);
                if (data == null)
                {
                    return string.Empty;
                }
                return CommonMethod.GetLocalText(data.name_kor);
            }

            public override string GetElementAltToString()
            {
                if (production_item.GetMakeItemTable() == null)
                {
                    return string.Empty;
                }
                TableDataStatusID data = TableManager.instance.tableDataStatusID.GetData(production_item.GetMakeItemTable().attribute_id);
                if (data == null)
                {
                    return string.Empty;
                }
                return CommonMethod.GetLocalText(data.name_alt);
            }
            
            /// <summary>
            /// Starts from the recipe's base rate. When a main material is placed, it adds that
            /// material's crafting bonus, looked up by its exp_id plus its level. For example, base
            /// 3000, exp_id 100 and level 3 read row 103; a bonus of 500 gives 3500.
            /// </summary>
            public override int GetProbability()
            {
                ItemSlotParam param = production_item.GetItem(MaterialType.MainMaterial);
                int result = production_item.GetMakeItemTable().base_prob;
                if (param != null)
                {
                    TableDataBaseItem data = TableManager.instance.tableBaseItemInfo.GetData(param.GetItemID());
                    if (data != null)
                    {
                        TableDataLevelUpExpItem additional_data = TableManager.instance.tableDataLevelUpExpItem.GetData(data.exp_id + param.GetLevel());
                        if(additional_data != null)
                        {
                            result += additional_data.add_make_rate;
                        }
                    }
                }
                // Caps the sum at 10000, which the "/100" formatting shows as "100%".
                if(result > 10000)
                {
                    result = 10000;
                }
                return result;
            }

            public override string GetProbabilityToString()
            {
                return (GetProbability() / 100).ToString() + "%";
            }
        }

        /// <summary>
        /// Skill-book output. Its options come from the secret book table as localized ranges, and
        /// its rate depends on a main material being placed.
        /// </summary>
        private class ProductionItemSkillBook : ProductionItemInternal
        {
            public ProductionItemSkillBook(ProductionItem production_item_) : base(production_item_) {}

            public override string GetPanelTitle()
            {
                return CommonMethod.GetLocalText("IDS_MakeDetail_Title_SKILLBOOK");
            }

            public override int GetMainValue()
            {
                TableDataBaseItem data = TableManager.instance.tableBaseItemInfo.GetData(production_item.GetMakeItemTable().output_id);
                if (data == null)
                {
                    return 0;
                }
                return (int)CommonMethod.GetItemMainValue(data, 1);
            }

            public override string GetMainType()
            {
                TableDataSkillSecretBook data = TableManager.instance.tableDataSkillSecretBook.GetData(production_item.GetMakeItemTable().output_id);
                if (data == null)
                {
                    return string.Empty;
                }
                TableDataStatusID status = TableManager.instance.tableDataStatusID.GetData(data.status_id);
                return CommonMethod.GetLocalText(status.name_kor);
            }

            public override string GetOptionToString(int option_index_)
            {
                option_index_--;
                if (option_index_ < 0)
                {
                    option_index_ = 0;
                }

                if (option_index_ > 2)
                {
                    option_index_ = 2;
                }

                TableDataSkillSecretBook data = TableManager.instance.tableDataSkillSecretBook.GetData(production_item.GetMakeItemTable().output_id);
                TableDataStatusID status = null;
                string ret = string.Empty;
                string temp_min = string.Empty;
                string temp_max = string.Empty;

                // After clamping, index 0 reads the per fields, 1 the lifeTime fields and 2 the
                // value fields. Each case looks up its own status row to decide the scaling.
                switch (option_index_)
                {
                    case 0:
                        status = TableManager.instance.tableDataStatusID.GetData(data.status_per_id);
                        ret = CommonMethod.GetLocalText(data.local_status_per_makeItem);
                        // The conditional widens both branches to float, so a non-rate minimum of
                        // 20 still prints as "20" and a rate of 150 prints as "1.5".
                        temp_min = (status.type == "rate" ? data.status_per_min * 0.01f : data.status_per_min).ToString();
                        temp_max = (status.type == "rate" ? data.status_per_max * 0.01f : data.status_per_max).ToString();
                        break;
                    case 1:
                        status = TableManager.instance.tableDataStatusID.GetData(data.status_lifeTime_id);
                        ret = CommonMethod.GetLocalText(data.local_status_lifeTime_makeItem);
                        temp_min = (status.type == "rate" ? data.status_lifeTime_min * 0.01f : data.status_lifeTime_min).ToString();
                        temp_max = (status.type == "rate" ? data.status_lifeTime_max * 0.01f : data.status_lifeTime_max).ToString();
                        break;
                    case 2:
                        status = TableManager.instance.tableDataStatusID.GetData(data.status_value_id);
                        ret = CommonMethod.GetLocalText(data.local_status_value_makeItem);
                        temp_min = (status.type == "rate" ? data.status_value_min * 0.01f : data.status_value_min).ToString();
                        temp_max = (status.type == "rate" ? data.status_value_max * 0.01f : data.status_value_max).ToString();
                        break;
                }

                // The localized template carries "[n1]" and "[n2]" for the minimum and maximum.
                // Placeholders that do not appear are left unchanged.
                ret = ret.Replace("[n1]", temp_min);
                ret = ret.Replace("[n2]", temp_max);
                return ret;
            }

            public override string GetElementIconPath()
            {
                return base.GetElementIconPath();
            }

            /// <summary>
            /// Stays 0 until a main material is placed and found in the secret book table. After
            /// that it is the base rate plus that book's add_rate_make, capped at 10000.
            /// </summary>
            public override int GetProbability()
            {
                ItemSlotParam param = production_item.GetItem(MaterialType.MainMaterial);
                int result = 0;
                if (param != null)
                {
                    TableDataSkillSecretBook data = TableManager.instance.tableDataSkillSecretBook.GetData(param.GetItemID());
                    if(data != null)
                    {
                        result = production_item.GetMakeItemTable().base_prob + data.add_rate_make;
                        if (result > 10000)
                        {
                            result = 10000;
                        }
                    }
                }
                return result;
            }

            public override string GetProbabilityToString()
            {
                return (GetProbability() / 100).ToString() + "%";
            }
        }

        /// <summary>
        /// Upgrade-stone output. It has a fixed title, shows the upgrade item's description as its
        /// option text, and uses the base rate.
        /// </summary>
        private class ProductionItemStone : ProductionItemInternal
        {
            public ProductionItemStone(ProductionItem production_item_) : base(production_item_) { }

            public override string GetPanelTitle()
            {
                return CommonMethod.GetLocalText("IDS_Inventory_Tab_SoulStone");
            }

            public override int GetMainValue()
            {
                return base.GetMainValue();
            }

            public override string GetMainType()
            {
                return base.GetMainType();
            }

            /// <summary>
            /// Ignores the index and always returns the single description. When the upgrade row is
            /// missing it returns the base class's empty string.
            /// </summary>
            public override string GetOptionToString(int option_index_)
            {
                TableDataUpgradeItem data = TableManager.instance.tableDataUpgradeItem.GetData(production_item.GetMakeItemTable().output_id);
                if (data == null)
                {
                    return base.GetOptionToString(option_index_);
                }
                return CommonMethod.GetLocalText(data.item_desc);
            }

            public override string GetElementIconPath()
            {
                return base.GetElementIconPath();
            }

            /// <summary>
            /// Uses the recipe's base rate with no material bonus and no 10000 cap.
            /// </summary>
            public override int GetProbability()
            {
                return production_item.GetMakeItemTable().base_prob;
            }

            public override string GetProbabilityToString()
            {
                return (GetProbability() / 100).ToString() + "%";
            }
        }

        /// <summary>
        /// Gem output, covering every UpgradeItem recipe not categorised as STONE. Its main stat
        /// and type come from the upgrade item table.
        /// </summary>
        private class ProductionItemGem : ProductionItemInternal
        {
            public ProductionItemGem(ProductionItem production_item_) : base(production_item_) { }

            public override string GetPanelTitle()
            {
                return CommonMethod.GetLocalText("IDS_Inventory_Tab_Gem");
            }

            /// <summary>
            /// Returns the upgrade row's option_value, or 0 when the output has no row.
            /// </summary>
            public override int GetMainValue()
            {
                TableDataUpgradeItem data = TableManager.instance.tableDataUpgradeItem.GetData(production_item.GetMakeItemTable().output_id);
                if (data == null)
                {
                    return 0;
                }
                return data.option_value;
            }

            public override string GetMainValueToString()
            {
                return GetMainValue().ToString();
            }

            public override string GetMainType()
            {
                TableDataUpgradeItem data = TableManager.instance.tableDataUpgradeItem.GetData(production_item.GetMakeItemTable().output_id);
                if (data == null)
                {
                    return string.Empty;
                }
                TableDataStatusID status = TableManager.instance.tableDataStatusID.GetData(data.option_type);
                // A missing status row gives a single space rather than an empty string.
                return (status != null) ? CommonMethod.GetLocalText(status.name_kor): " ";
            }

            public override string GetOptionToString(int option_index_)
            {
                return base.GetOptionToString(option_index_);
            }

            public override string GetElementIconPath()
            {
                return base.GetElementIconPath();
            }

            public override int GetProbability()
            {
                return production_item.GetMakeItemTable().base_prob;
            }

            public override string GetProbabilityToString()
            {
                return (GetProbability() / 100).ToString() + "%";
            }
        }

        /// <summary>
        /// Consumable output, used for MaterialItem recipes. The option text is the description of
        /// the item the material row refers to.
        /// </summary>
        private class ProductionItemPotion : ProductionItemInternal
        {
            public ProductionItemPotion(ProductionItem production_item_) : base(production_item_) { }

            public override string GetPanelTitle()
            {
                return CommonMethod.GetLocalText("IDS_Inventory_Tab_Consum");
            }

            public override int GetMainValue()
            {
                return base.GetMainValue();
            }

            public override string GetMainType()
            {
                return base.GetMainType();
            }

            /// <summary>
            /// Reads the description through reference_id, not the output id itself. A missing row
            /// gives an empty string.
            /// </summary>
            public override string GetOptionToString(int option_index_)
            {
                TableDataMaterialItem data = TableManager.instance.tableMaterialItem.GetData(production_item.GetMakeItemTable().output_id);
                if(data == null)
                {
                    return base.GetOptionToString(option_index_);
                }
                return GameItem.instance.GetItemDesc(data.reference_id);
            }

            public override string GetElementIconPath()
            {
                return base.GetElementIconPath();
            }

            public override int GetProbability()
            {
                return production_item.GetMakeItemTable().base_prob;
            }

            public override string GetProbabilityToString()
            {
                return (GetProbability() / 100).ToString() + "%";
            }
        }
    }

    /// <summary>
    /// The last crafting outcome. At most one of the three item fields is set, and the one set
    /// tells which kind was produced.
    /// </summary>
    public class ProducedResult
    {
        public bool is_success;
        public bool is_great;
        public BaseEquipItem equip_item;
        public SecretBook book_item;
        public BaseItem cost_item;

        /// <summary>
        /// Fills the result from a code plus an item bundle. 0 means failure and sets no item. 1
        /// takes the equipment, 7 takes the skill book, and any other non-zero code takes the base
        /// item.
        /// </summary>
        public void SetByResult(int success_, CommonClass.ItemInfo result_, bool is_great_ = false)
        {
            // All three item fields are cleared first, so nothing from the previous result is left
            // behind.
            equip_item = null;
            book_item = null;
            cost_item = null;
            is_success = (success_ == 0 ) ? false : true;
            is_great = is_great_;
            if (is_success == true)
            {
                if (success_ == 1)
                {
                    equip_item = result_.equip_item;
                }
                else if (success_ == 7)
                {
                    book_item = result_.skill_book;
                }
                else
                {
                    cost_item = result_.base_item;
                }
            }
        }

        /// <summary>
        /// The typed overloads take the success flag and item from the response and clear the other
        /// two kinds. Unlike SetByResult, they do not reset is_great.
        /// </summary>
        public void SetByEquipResult(RES_MAKE_ITEM_EQUIP result_)
        {
            is_success = result_.IsSuccess;
            equip_item = result_.ItemInfo;
            book_item = null;
            cost_item = null;
        }

        public void SetBySecretBookResult(RES_MAKE_ITEM_SECRETBOOK result_)
        {
            is_success = result_.IsSuccess;
            book_item = result_.ItemInfo;
            equip_item = null;
            cost_item = null;
        }

        public void SetByCostResult(RES_MAKE_ITEM_COST result_)
        {
            is_success = result_.IsSuccess;
            cost_item = result_.ItemInfo;
            equip_item = null;
            book_item = null;
        }       
    }

    /// <summary>
    /// Scans every owned main material for a matching item id and returns one slot per instance.
    /// Each slot needs 1, carries the instance's level and shared record, and is tagged with the
    /// list column id. The order follows dictionary enumeration.
    /// </summary>
    public List<ItemSlotParam> GetMainMaterial(ProductType type_, int main_material_id_, int make_item_colum_id_)
    {
        List<ItemSlotParam> result = new List<ItemSlotParam>();
        var iter = dic_main_material.GetEnumerator();
        while(iter.MoveNext())
        {
            if (iter.Current.Value.item_id == main_material_id_)
            {
                // Passing the record lets the slot follow later count changes and lets
                // InitializeAfterProduce deduct from it directly.
                result.Add(new ItemSlotParam(type_, iter.Current.Key, iter.Current.Value.item_id, iter.Current.Value.value, 1, iter.Current.Value.level, iter.Current.Value, make_item_colum_id_));
            }
        }
        return result;
    }

    /// <summary>
    /// Resolves a base-item list row into owned candidates by reading its first ten type and id
    /// entries and appending the matches in entry order. Returns an empty list when the row does
    /// not exist.
    /// </summary>
    public List<ItemSlotParam> GetMainMaterial(int make_item_colum_id_)
    {
        TableDataMakeItemListBaseItem data = TableManager.instance.tableDataMakeItemListBaseItem.GetData(make_item_colum_id_);
        List<ItemSlotParam> result = new List<ItemSlotParam>();
        if (data != null)
        {
            // The loop indexes type and id up to ten entries, so both arrays in the row must hold
            // at least ten.
            for (int i = 0; i < 10; ++i)
            {
                result.InsertRange(result.Count, GetMainMaterial((ProductType)data.type[i], data.id[i], make_item_colum_id_));
            }
        }
        return result;
    }

    /// <summary>
    /// Adds with an unlocked default and drops AddMainMaterial's changed flag.
    /// </summary>
    public void InsertMainMaterial(long guid_, int item_id_, ProductType product_type_, int count_, int level_)
    {
        AddMainMaterial(guid_, item_id_, product_type_, count_, level_);
    }

    /// <summary>
    /// Removes by unique id. Slots already built on that record keep their reference but are no
    /// longer listed as candidates.
    /// </summary>
    public void RemoveMainMaterial(long main_material_id_)
    {
        dic_main_material.Remove(main_material_id_);
    }

    /// <summary>
    /// Rebuilds the candidate list for the selected recipe from its seven base item columns. It
    /// needs a selected recipe and dereferences it directly. A column of 0 adds entries only if
    /// list row 0 exists.
    /// </summary>
    public void InitSelectedProductionMainMaterial()
    {
        TableDataMakeItem item = GetSelectedProductionItem().GetMakeItemTable();
        lst_main_material.Clear();
        lst_main_material.InsertRange(lst_main_material.Count, GetMainMaterial(item.base_item_id_1));
        lst_main_material.InsertRange(lst_main_material.Count, GetMainMaterial(item.base_item_id_2));
        lst_main_material.InsertRange(lst_main_material.Count, GetMainMaterial(item.base_item_id_3));
        lst_main_material.InsertRange(lst_main_material.Count, GetMainMaterial(item.base_item_id_4));
        lst_main_material.InsertRange(lst_main_material.Count, GetMainMaterial(item.base_item_id_5));
        lst_main_material.InsertRange(lst_main_material.Count, GetMainMaterial(item.base_item_id_6));
        lst_main_material.InsertRange(lst_main_material.Count, GetMainMaterial(item.base_item_id_7));
    }

    public List<ItemSlotParam> GetSelectedProductionMainMaterial()
    {
        return lst_main_material;
    }

    /// <summary>
    /// After crafting, subtracts each placed slot's needed count from its held count, option slots
    /// first and the main slot last. Does nothing when no recipe is selected.
    /// </summary>
    public void InitializeAfterProduce()
    {
        ProductionItem item = GetSelectedProductionItem();
        if(item == null)
        {
            return;
        }

        if(item.GetItem(MaterialType.OpationMaterial1) != null)
        {
            item.GetItem(MaterialType.OpationMaterial1).InitializeAfterProduce();
        }
        if (item.GetItem(MaterialType.OpationMaterial2) != null)
        {
            item.GetItem(MaterialType.OpationMaterial2).InitializeAfterProduce();
        }
        if (item.GetItem(MaterialType.OpationMaterial3) != null)
        {
            item.GetItem(MaterialType.OpationMaterial3).InitializeAfterProduce();
        }
        if (item.GetItem(MaterialType.OpationMaterial4) != null)
        {
            item.GetItem(MaterialType.OpationMaterial4).InitializeAfterProduce();
        }
        // Only the main slot is freed when it runs out. Option slots stay in place at their new
        // count because they point at shared inventory records.
        if (item.GetItem(MaterialType.MainMaterial) != null)
        {
            item.GetItem(MaterialType.MainMaterial).InitializeAfterProduce();
            // An emptied main instance is dropped from the owned dictionary and from the slot, so
            // the recipe needs a new main material before IsProduce can pass again.
            if (item.GetItem(MaterialType.MainMaterial).IsEmpty())
            {
                RemoveMainMaterial(item.GetItem(MaterialType.MainMaterial).GetID());
                item.SetItem(MaterialType.MainMaterial, null);
            }
        }
    }

    /// <summary>
    /// When the unlocked-only filter is off, this returns the stored special list itself. Only the
    /// filtered path builds a new list.
    /// </summary>
    public List<ProductionItem> GetSpecialProductionItemList(UI_SmithyManager.ItemType item_type_ = UI_SmithyManager.ItemType.ENTIRE)
    {
        List<ProductionItem> ret_value = lst_special_production_item;
        if(is_checked_enable_special == true)
        {
            List<ProductionItem> temp_list = new List<ProductionItem>();
            for(int i = 0; i < ret_value.Count; ++i)
            {
                if(ret_value[i].IsLocked() == false)
                {
                    temp_list.Add(ret_value[i]);
                }
            }
            ret_value = temp_list;
        }
        return ret_value;
    }

    /// <summary>
    /// Copies the regular list filtered by category, with ENTIRE taking all of it, then drops
    /// locked recipes when is_checked_enable is set. For example, WEAPON with the filter on keeps
    /// only unlocked weapon recipes.
    /// </summary>
    public List<ProductionItem> GetProductionItemList(UI_SmithyManager.ItemType item_type_ = UI_SmithyManager.ItemType.ENTIRE)
    {
        List<ProductionItem> ret_value = new List<ProductionItem>();
        if(item_type_ == UI_SmithyManager.ItemType.ENTIRE)
        {
            ret_value.InsertRange(0, lst_production_item);
        }
        else
        {
            for(int i = 0; i < lst_production_item.Count; ++i)
            {
                if(lst_production_item[i].GetItemType() == item_type_)
                {
                    ret_value.Add(lst_production_item[i]);
                }
            }
        }
        
        // This filter runs after the category filter and builds another new list, so the order of
        // the two filters does not change the result.
        if ( is_checked_enable == true )
        {
            List<ProductionItem> temp_list = new List<ProductionItem>();
            for( int i = 0; i < ret_value.Count; ++i )
            {
                if( ret_value[i].IsLocked() == false )
                {
                    temp_list.Add( ret_value[i] );
                }
            }
            ret_value = temp_list;
        }
        return ret_value;
    }

    public UI_SmithyManager.ItemType GetSelectedItemTypeList()
    {
        return selected_item_type_list;
    }

    public string GetSelectedTiemTypeListToString()
    {
        return ItemTypeToString(GetSelectedItemTypeList());
    }

    public void SetSelectedItemTypeList(UI_SmithyManager.ItemType item_type_)
    {
        selected_item_type_list = item_type_;
    }

    public void SetSelectedProductionItem(ProductionItem item_)
    {
        selected_production_item = item_;
    }

    public ProductionItem GetSelectedProductionItem()
    {
        return selected_production_item;
    }

    /// <summary>
    /// Maps each listed category to a fixed label. Any other value returns an empty string.
    /// </summary>
    public static string ItemTypeToString(UI_SmithyManager.ItemType item_type_)
    {
        string ret = string.Empty;
        switch(item_type_)
        {
            case UI_SmithyManager.ItemType.ENTIRE:
                ret = "전체";
                break;
            case UI_SmithyManager.ItemType.WEAPON:
                ret = "무기";
                break;
            case UI_SmithyManager.ItemType.HEAD:
                ret = "투구";
                break;
            case UI_SmithyManager.ItemType.ARMOR:
                ret = "갑옷";
                break;
            case UI_SmithyManager.ItemType.CLOAK:
                ret = "망토";
                break;
            case UI_SmithyManager.ItemType.HANDS:
                ret = "토시";
                break;
            case UI_SmithyManager.ItemType.BOOTS:
                ret = "부츠";
                break;
            case UI_SmithyManager.ItemType.NECKLACE:
                ret = "목걸이";
                break;
            case UI_SmithyManager.ItemType.RING:
                ret = "반지";
                break;
            case UI_SmithyManager.ItemType.SKILLBOOK:
                ret = "무공비서";
                break;
            case UI_SmithyManager.ItemType.GEM:
                ret = "보석";
                break;
            case UI_SmithyManager.ItemType.STONE:
                ret = "승급석";
                break;
            case UI_SmithyManager.ItemType.CONSUM:
                ret = "소모품";
                break;
        }
        return ret;
    }

    /// <summary>
    /// Any slot type other than Product counts as a material selection.
    /// </summary>
    public bool IsSelectedMaterial()
    {
        return Selected_Material == MaterialType.Product ? false : true;
    }

    public void SetSelectedMaterialType(MaterialType type_)
    {
        Selected_Material = type_;
    }

    public MaterialType GetSelectedMaterialType()
    {
        return Selected_Material;
    }

    /// <summary>
    /// A slot counts as full when the recipe does not use it, so unused slots never block crafting.
    /// A used slot with nothing placed is not full, and otherwise the held count is compared with
    /// the needed count. With no recipe selected, every slot reports not full.
    /// </summary>
    public bool IsMaterialFull(MaterialType type_)
    {
        if(GetSelectedProductionItem() == null)
        {
            return false;
        }

        if(GetSelectedProductionItem().IsSetting(type_) == false)
        {
            return true;
        }

        if(GetSelectedProductionItem().GetItem(type_) == null)
        {
            return false;
        }
        return GetSelectedProductionItem().GetItem(type_).GetCurrCount() >= GetSelectedProductionItem().GetItem(type_).GetNeedCount();
    }

    /// <summary>
    /// True when the recipe has no main material, or when at least one candidate main material
    /// exists and all four option slots are full. It only checks that a main material could be
    /// chosen, not that one is placed. It dereferences the selected recipe without a null check.
    /// </summary>
    public bool CheckProduceMaterial()
    {
        if( GetSelectedProductionItem().IsSetting(MaterialType.MainMaterial) == false ||
            (GetSelectedProductionMainMaterial().Count > 0 &&
            IsMaterialFull(MaterialType.OpationMaterial1) &&
            IsMaterialFull(MaterialType.OpationMaterial2) &&
            IsMaterialFull(MaterialType.OpationMaterial3) &&
            IsMaterialFull(MaterialType.OpationMaterial4)) )
            return true;

        return false;
    }

    /// <summary>
    /// Stricter than CheckProduceMaterial: a used main slot must actually be filled, and all five
    /// material slots must pass IsMaterialFull.
    /// </summary>
    public bool IsProduce()
    {
        if(IsMaterialFull(MaterialType.MainMaterial) &&
            IsMaterialFull(MaterialType.OpationMaterial1) &&
            IsMaterialFull(MaterialType.OpationMaterial2) &&
            IsMaterialFull(MaterialType.OpationMaterial3) &&
            IsMaterialFull(MaterialType.OpationMaterial4))
            return true;

        return false;
    }

    /// <summary>
    /// Returns null when the material is not owned. ProductionItem passes that to option slots,
    /// which then keep their constructor count.
    /// </summary>
    public MaterialInfo GetMaterial(int material_id_)
    {
        MaterialInfo info;
        dic_option_material.TryGetValue(material_id_, out info);
        return info;
    }

    /// <summary>
    /// An absent material counts as 0 instead of raising a key error.
    /// </summary>
    public int GetMaterialCount(int material_id_)
    {
        if (dic_option_material.ContainsKey(material_id_) == false)
            return 0;

        return dic_option_material[material_id_].value;
    }

    public void SetCheckEnable(bool enable_)
    {
        is_checked_enable = enable_;
    }

    public bool GetCheckEnable()
    {
        return is_checked_enable;
    }

    public void SetCheckEnableSpecial( bool enable_ )
    {
        is_checked_enable_special = enable_;
    }

    public bool GetCheckEnableSpecial()
    {
        return is_checked_enable_special;
    }

    /// <summary>
    /// Builds the event period from the start and end month and day, each followed by localized
    /// unit and from/to words. The year and time of day are not shown.
    /// </summary>
    public string GetSpecialItemTerm()
    {
        return special_start_date.Month + CommonMethod.GetLocalText("IDS_Make_Period_Month") + " " + special_start_date.Day + CommonMethod.GetLocalText("IDS_Guild_Main_Day") + " " + CommonMethod.GetLocalText("IDS_Make_Period_From") + " "
            + special_end_date.Month + CommonMethod.GetLocalText("IDS_Make_Period_Month") + " " + special_end_date.Day + CommonMethod.GetLocalText("IDS_Guild_Main_Day") + " " + CommonMethod.GetLocalText("IDS_Make_Period_To");
    }

    public string GetSpecialLogoTitle()
    {
        return CommonMethod.GetLocalText(special_logo_title);
    }

    public string GetSpecialLogoSpritePath()
    {
        return special_logo_sprite_path;
    }

    /// <summary>
    /// Combines the localized job name with a localized suffix. Returns an empty string when the
    /// job id has no character row.
    /// </summary>
    public string GetSpecialItemJob()
    {
        TableDataBaseCharacter data = TableManager.instance.tableBaseCharacter.GetData(special_item_jod_id);
        if(data == null)
        {
            return string.Empty;
        }
        return CommonMethod.GetLocalText(data.name_kor) + CommonMethod.GetLocalText("IDS_Make_JobSuffix");
    }

    public void SetCurrentSpeech(BubbleSpeech.BubbleSpeechType type_)
    {
        bubble_speech.SetCurrentSpeech(type_);
    }

    /// <summary>
    /// Returns the current NPC line split into segments, each as a char array for the caller to
    /// display. Every "[c]" marker becomes a split point. For example, "Hello[c]World" gives two
    /// segments.
    /// </summary>
    public List<char[]> GetBubbleSpeech()
    {
        List<char[]> lst_text = new List<char[]>();

        string[] text;
        // Only the locked line fills in "[n1]", using the selected recipe's unlock level, so a
        // recipe must be selected when that line is current.
        if(bubble_speech.GetCurrentSpeech() == BubbleSpeech.BubbleSpeechType.BubbleSpeechLocked)
        {
            text = bubble_speech.GetBubbleSpeech(selected_production_item.GetMakeItemTable().unclock_level.ToString()).Replace("[c]","#").Split('#');
        }
        else
        {
            // Markers are turned into '#' before splitting, so a literal '#' already in the
            // localized text also splits the line.
            text = bubble_speech.GetBubbleSpeech().Replace("[c]","#").Split('#');
        }
        

        for(int i = 0; i < text.Length; ++i)
        {
            lst_text.Add(text[i].ToCharArray());
        }

        return lst_text;
    }

    public ProducedResult GetItemResult()
    {
        return produced_result;
    }

    /// <summary>
    /// Turns the last result into a display slot with counts 1 of 1. Equipment is checked first,
    /// then the book, then the base item. Returns null when the last attempt produced nothing.
    /// </summary>
    public ItemSlotParam GetProducedItemToSlotParam()
    {
        if(produced_result.equip_item != null)
        {
            return new ItemSlotParam(ProductType.Equip, produced_result.equip_item.ID, produced_result.equip_item.ItemID, 1, 1, produced_result.equip_item.ItemLevel);
        }

        if (produced_result.book_item != null)
        {
            return new ItemSlotParam(ProductType.SecretBook, produced_result.book_item.UniqueID, produced_result.book_item.ID, 1, 1);
        }

        if (produced_result.cost_item != null)
        {
            return new ItemSlotParam((ProductType)produced_result.cost_item.Type, produced_result.cost_item.ID, produced_result.cost_item.ID, 1, 1);
        }

        return null;
    }
}
