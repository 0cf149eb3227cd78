/*
 * Shows one mail-box entry (a RES_PostEntity) as a row in a scrolling list and turns presses on
 * that row into Support events. Awake resolves the child widgets by name and writes localized
 * captions on the buttons. SetScrollItem then stores the entry and runs SetUIValue, which fills
 * the text, icon, expiry time and reward slot, and then SetUIPosition, which sizes, moves, shows
 * or hides widgets by postType. SetUIValue calls IconSetting and MessageSetting, and these may
 * replace the raw sender nick and message with localized text driven by tables. The click handlers
 * all read the stored entry, so they depend on SetScrollItem having run first.
 */
using UnityEngine;
using System.Text;
using System;
using System.Collections.Generic;

public class UI_MailScrollItem : UI_ScrollItem
{
    /// <summary>
    /// Child object names under this item's transform; each is passed to the container to fetch the
    /// matching NGUI widget.
    /// </summary>
    private static string TITLE = "LabelTitle";
    private static string ICON = "SpriteCharIcon";
    private static string CONTENT = "LabelContent";
    private static string GUILD_NAME = "LabelGuildName";
    private static string REMAINED_TIME = "LabelRemainedTime";
    private static string LINE = "SpriteLine";
    private static string REWARD_LINE = "SpriteRewardLine";
    private static string RECEIVE_BUTTON = "ReceiveButton";
    private static string REWARDICON1 = "SpriteRewardIcon1";
    private static string REWARDBG1 = "SpriteRewardIconBG1";
    private static string REWARDLABEL1 = "LabelReward1";
    private static string REWARDICON2 = "SpriteRewardIcon2";
    private static string REWARDBG2 = "SpriteRewardIconBG2";
    private static string REWARDLABEL2 = "LabelReward2";
    private static string REWARDICON3 = "SpriteRewardIcon3";
    private static string REWARDBG3 = "SpriteRewardIconBG3";
    private static string REWARDLABEL3 = "LabelReward3";
    private static string LABEL_CHECK = "LabelCheck";
    private static string SPRITE_CHECK = "SpriteCheck";
    private static string READ_BUTTON = "ReadButton";
    private static string DELETE_BUTTON = "DeleteButton";
    private static string ITEM_NAME = "ItemNameLabel1";

    /// <summary>
    /// Every instance shares these lists, and the first Awake fills them once. Index i in all three
    /// lists names the icon, background and count widget of reward slot i+1, so the three lists
    /// must keep the same length and order.
    /// </summary>
    private static List<string> lst_reward_icon;
    private static List<string> lst_reward_icon_bg;
    private static List<string> lst_reward_count;

    /// <summary>
    /// Fetches widgets under this item's transform by name. It is created in Awake, so no other
    /// method here can run before Awake.
    /// </summary>
    NGUIContainer ui_container;
    /// <summary>
    /// The entry last given to SetScrollItem. Every display and click method reads it, and
    /// CreateEventReadClicked changes its postRead in place.
    /// </summary>
    RES_PostEntity data;
    /// <summary>
    /// Width given to the content label in SetUIPosition: 700 when postType is 3, 470 otherwise.
    /// </summary>
    private const int mail_label_length = 700;
    private const int reward_label_length = 470;
    /// <summary>
    /// X positions for the guild-name label. Both are -18, so the label lands at the same X
    /// whichever branch SetUIPosition takes.
    /// </summary>
    private const float mail_guildname_pos = -18;
    private const float reward_guildname_pos = -18;
    private const float mail_line_pos = 304;
    private const float reward_line_pos = 75;
    private const float mail_remained_pos = 0f;
    private const float reward_remained_pos = -28f;
    /// <summary>
    /// X positions for the remaining-time label: 304 when postType is 3, 403 otherwise. Its current
    /// Y and Z are kept.
    /// </summary>
    private const float reward_remained_posX = 403f;
    private const float mail_remained_posX = 304f;

    /// <summary>
    /// Builds the shared slot lists if they are still null, resolves every named widget, hides the
    /// item-name popup until a press shows it, and writes localized captions onto the receive,
    /// delete and read buttons.
    /// </summary>
    void Awake()
    {
        // The null checks stop later instances from rebuilding the static lists, which all rows
        // share.
        if (lst_reward_icon == null)
        {
            lst_reward_icon = new List<string>();
            lst_reward_icon.Add(REWARDICON1);
            lst_reward_icon.Add(REWARDICON2);
            lst_reward_icon.Add(REWARDICON3);
        }
        if (lst_reward_icon_bg == null)
        {
            lst_reward_icon_bg = new List<string>();
            lst_reward_icon_bg.Add(REWARDBG1);
            lst_reward_icon_bg.Add(REWARDBG2);
            lst_reward_icon_bg.Add(REWARDBG3);
        }
        if (lst_reward_count == null)
        {
            lst_reward_count = new List<string>();
            lst_reward_count.Add(REWARDLABEL1);
            lst_reward_count.Add(REWARDLABEL2);
            lst_reward_count.Add(REWARDLABEL3);
        }

        // Resolves each named child up front. The rest of the class fetches widgets again by these
        // same names.
        ui_container = new NGUIContainer(transform);
        ui_container.GetNGUI<UILabel>(TITLE);
        ui_container.GetNGUI<UISprite>(ICON);
        ui_container.GetNGUI<UILabel>(CONTENT);
        ui_container.GetNGUI<UILabel>(GUILD_NAME);
        ui_container.GetNGUI<UILabel>(REMAINED_TIME);
        ui_container.GetNGUI<UISprite>(LINE);
        ui_container.GetNGUI<UISprite>(REWARD_LINE);
        ui_container.GetNGUI<UISprite>(RECEIVE_BUTTON);
        ui_container.GetNGUI<UISprite>(REWARDICON1);
        ui_container.GetNGUI<UISprite>(REWARDBG1);
        ui_container.GetNGUI<UILabel>(REWARDLABEL1);
        ui_container.GetNGUI<UISprite>(REWARDICON2);
        ui_container.GetNGUI<UISprite>(REWARDBG2);
        ui_container.GetNGUI<UILabel>(REWARDLABEL2);
        ui_container.GetNGUI<UISprite>(REWARDICON3);
        ui_container.GetNGUI<UISprite>(REWARDBG3);
        ui_container.GetNGUI<UILabel>(REWARDLABEL3);
        ui_container.GetNGUI<UILabel>(LABEL_CHECK);
        ui_container.GetNGUI<UISprite>(SPRITE_CHECK);
        ui_container.GetNGUI<UILabel>(ITEM_NAME);
        // The item-name label starts hidden. CreateEventItemClicked and CreateEventItemRelease
        // show and hide it while a press lasts.
        ui_container.GetNGUI<UILabel>(ITEM_NAME).gameObject.SetActive(false);

        // These captions use full paths under the item rather than the short names above.
        ui_container.GetNGUI<UILabel>("AboutReward/ReceiveButton/ReceiveLabel").text = CommonMethod.GetLocalText("IDS_Mail_Button_003");
        ui_container.GetNGUI<UILabel>("AboutReward/DeleteButton/DeleteLabel").text = CommonMethod.GetLocalText("IDS_Mail_Button_005");
        ui_container.GetNGUI<UILabel>("AboutReward/ReadButton/ReadLabel").text = CommonMethod.GetLocalText("IDS_Mail_Button_002");
    }

    /// <summary>
    /// Entry point for each row's data. Any object that is not a RES_PostEntity, including null, is
    /// ignored and the previous display stays.
    /// </summary>
    public override void SetScrollItem(object info_)
    {
        RES_PostEntity item = info_ as RES_PostEntity;
        if (item == null)
        {
            return;
        }

        // Values are filled before the layout step, and both steps read the stored entry.
        this.data = item;
        SetUIValue();
        SetUIPosition();
    }

    private void SetUIValue()
    {
        // Sender nick and raw message go in first. MessageSetting, called below, may then
        // overwrite TITLE and CONTENT with localized text for guild, world and plain mail.
        ui_container.GetNGUI<UILabel>(TITLE).text = data.senderNick;
        // Takes the icon from the sender's character type in the resources table and skips it when
        // the lookup returns null. IconSetting runs afterward and decides the final icon.
        ITableDataResources resource_table = TableManager.instance.tableResources.GetData(data.senderCharType);
        if (resource_table != null)
        {
            ui_container.GetNGUI<UISprite>(ICON).spriteName = resource_table.spriteName;
        }
        ui_container.GetNGUI<UILabel>(CONTENT).text = data.message;
        // A guild name of "0" is shown as an empty label.
        if (data.guildName.Equals("0"))
        {
            ui_container.GetNGUI<UILabel>(GUILD_NAME).text = string.Empty;
        }
        else
        {
            ui_container.GetNGUI<UILabel>(GUILD_NAME).text = data.guildName;
        }

        IconSetting();
        MessageSetting();

        StringBuilder sb = new StringBuilder();
        // Time left is measured from UTC now to expireDate. For 1 day, 5 hours and 30 minutes
        // left, IDS_MAIL1 gets "1", "5" and "30". After expiry the components are negative and are
        // passed on unchanged.
        TimeSpan ts = data.expireDate - DateTime.UtcNow;
        if (ts.Days > 0)
        {
            sb.Append(ts.Days + "일");
        }
        if (ts.Hours > 0)
        {
            sb.Append(ts.Hours + "시");
        }
        else
        {
            sb.Append("0시");
        }
        if (ts.Minutes > 0)
        {
            sb.Append(ts.Minutes + "분");
        }
        else
        {
            sb.Append("0분");
        }

        sb.Append(" 남음");
        // Only whole days, hours and minutes reach the label; seconds are dropped.
        ui_container.GetNGUI<UILabel>(REMAINED_TIME).text = CommonMethod.GetLocalText("IDS_MAIL1", ts.Days.ToString(), ts.Hours.ToString(), ts.Minutes.ToString());

        // Plain mail shows the read mark when postRead is anything other than eREAD.None. Every
        // other post type hides the mark and fills reward slot 1 instead.
        if (data.postType == (sbyte)eMAIL_BOX_TYPE.Mail)
        {
            if (data.postRead != (sbyte)(eREAD.None))
            {
                ui_container.GetNGUI<UISprite>(SPRITE_CHECK).gameObject.SetActive(true);
                ui_container.GetNGUI<UILabel>(LABEL_CHECK).text = CommonMethod.GetLocalText("IDS_Mail_Message_05");
            }
            else
            {
                ui_container.GetNGUI<UISprite>(SPRITE_CHECK).gameObject.SetActive(false);
            }
        }
        else
        {
            ui_container.GetNGUI<UISprite>(SPRITE_CHECK).gameObject.SetActive(false);
            
            // Reward slot 1 gets the small icon and small background sprite paths from GameItem
            // for this itemType and itemId. Its count comes from itemValue through GetCommaText.
            string icon_path = GameItem.instance.GetItemIconPath((ProductType)data.itemType, data.itemId, CommonClass.ItemInfo.IconProperty.Icon, CommonClass.ItemInfo.IconSize.Small);
            CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(lst_reward_icon[0]), icon_path);

            icon_path = GameItem.instance.GetItemIconPath((ProductType)data.itemType, data.itemId, CommonClass.ItemInfo.IconProperty.Background, CommonClass.ItemInfo.IconSize.Small);
            CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(lst_reward_icon_bg[0]), icon_path);

            ui_container.GetNGUI<UILabel>(lst_reward_count[0]).text = CommonMethod.GetCommaText(data.itemValue);

            // Each entry carries one item, so slots 2 and 3 are blanked. This keeps values from an
            // earlier entry shown in this row from staying visible.
            for(int i = 1; i < 3; ++i)
            {
                ui_container.GetNGUI<UISprite>(lst_reward_icon[i]).spriteName = string.Empty;
                ui_container.GetNGUI<UISprite>(lst_reward_icon_bg[i]).spriteName = string.Empty;
                ui_container.GetNGUI<UILabel>(lst_reward_count[i]).text = string.Empty;
            }
            
        }
    }

    /// <summary>
    /// A postTextIdx of 0 keeps the character-type icon from the resources table. Any other index
    /// takes the Content_icon path from the mail path table row with that index.
    /// </summary>
    private void IconSetting()
    {
        if (data.postTextIdx.Equals(0))
        {
            ITableDataResources resource_table = TableManager.instance.tableResources.GetData(data.senderCharType);
            if (resource_table != null)
            {
                ui_container.GetNGUI<UISprite>(ICON).spriteName = resource_table.spriteName;
            }
        }
        else
        {
            string icon_path = TableManager.instance.tableDataMailPath.GetData(data.postTextIdx).Content_icon;
            CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(ICON), icon_path);
        }
    }

    /// <summary>
    /// Replaces TITLE and CONTENT with localized strings chosen first by postType and then by
    /// postTextIdx, and stores the item name shown while the reward is pressed. Guild and world
    /// posts read their text keys from the mail path table row for postTextIdx. Plain mail uses
    /// fixed keys unless it is a notice. Any other postType keeps the raw nick and message set by
    /// SetUIValue.
    /// </summary>
    private void MessageSetting()
    {
        if (data.postType.Equals((int)eMAIL_BOX_TYPE.GuildMail) ||
               data.postType.Equals((int)eMAIL_BOX_TYPE.WorldMail))
        {
            // Most cases build the item name from itemType and itemId, pass it into the row's
            // Mail_sub text and copy it to ITEM_NAME. When the table row is null, the title and
            // content keep their earlier text, but ITEM_NAME is still set.
            switch (data.postTextIdx)
            {
                case (int)eMAIL_TEXT_INDEX_TYPE.ITEM_MALL:
                    {
                        string[] param = { GameItem.instance.GetItemName((ProductType)data.itemType, data.itemId) };
                        TableDataMailPath table = TableManager.instance.tableDataMailPath.GetData(data.postTextIdx);
                        if (table != null)
                        {
                            ui_container.GetNGUI<UILabel>(TITLE).text = CommonMethod.GetLocalText(table.Mail_title);
                            ui_container.GetNGUI<UILabel>(CONTENT).text = CommonMethod.GetLocalText(table.Mail_sub, param);
                        }
                        
                        ui_container.GetNGUI<UILabel>(ITEM_NAME).text = param[0];
                    }
                    break;
                case (int)eMAIL_TEXT_INDEX_TYPE.ITEM_TUTORIAL:
                    {
                        string[] param = { GameItem.instance.GetItemName((ProductType)data.itemType, data.itemId) };
                        TableDataMailPath table = TableManager.instance.tableDataMailPath.GetData(data.postTextIdx);
                        if (table != null)
                        {
                            ui_container.GetNGUI<UILabel>(TITLE).text = CommonMethod.GetLocalText(table.Mail_title);
                            ui_container.GetNGUI<UILabel>(CONTENT).text = CommonMethod.GetLocalText(table.Mail_sub, param);
                        }

                        ui_container.GetNGUI<UILabel>(ITEM_NAME).text = param[0];
                    }
                    break;
                case (int)eMAIL_TEXT_INDEX_TYPE.ITEM_IAP:
                    {
                        string[] param = { GameItem.instance.GetItemName((ProductType)data.itemType, data.itemId) };
                        TableDataMailPath table = TableManager.instance.tableDataMailPath.GetData(data.postTextIdx);
                        if (table != null)
                        {
                            ui_container.GetNGUI<UILabel>(TITLE).text = CommonMethod.GetLocalText(table.Mail_title);
                            ui_container.GetNGUI<UILabel>(CONTENT).text = CommonMethod.GetLocalText(table.Mail_sub, param);
                        }

                        ui_container.GetNGUI<UILabel>(ITEM_NAME).text = param[0];
                    }
                    break;
                case (int)eMAIL_TEXT_INDEX_TYPE.ITEM_ACHIEVE:
                    {
                        string[] param = { GameItem.instance.GetItemName((ProductType)data.itemType, data.itemId) };
                        // Here message must hold an integer achievement id, or int.Parse throws
                        // FormatException. The achievement's localized title fills the mail title;
                        // if no achievement row is found, an empty string is used.
                        int achieve_id = int.Parse(data.message);
                        TableDataQuestAchieve table1 = TableManager.instance.tableDataQuestAchieve.GetData(achieve_id);
                        string content_string = string.Empty;
                        if (table1 != null)
                        {
                            content_string = CommonMethod.GetQuestLocalText(table1.localize_title);
                        }
                        TableDataMailPath table2 = TableManager.instance.tableDataMailPath.GetData(data.postTextIdx);
                        if (table2 != null)
                        {
                            ui_container.GetNGUI<UILabel>(TITLE).text = CommonMethod.GetLocalText(table2.Mail_title, content_string);
                            ui_container.GetNGUI<UILabel>(CONTENT).text = CommonMethod.GetLocalText(table2.Mail_sub, param);
                        }
                        ui_container.GetNGUI<UILabel>(ITEM_NAME).text = param[0];
                    }
                    break;
                case (int)eMAIL_TEXT_INDEX_TYPE.ITEM_OPENCHAPTER:
                    {
                        string[] param = { GameItem.instance.GetItemName((ProductType)data.itemType, data.itemId) };
                        TableDataMailPath table = TableManager.instance.tableDataMailPath.GetData(data.postTextIdx);
                        if (table != null)
                        {
                            ui_container.GetNGUI<UILabel>(TITLE).text = CommonMethod.GetLocalText(table.Mail_title);
                            ui_container.GetNGUI<UILabel>(CONTENT).text = CommonMethod.GetLocalText(table.Mail_sub, param);
                        }

                        ui_container.GetNGUI<UILabel>(ITEM_NAME).text = param[0];
                    }
                    break;
                case (int)eMAIL_TEXT_INDEX_TYPE.ITEM_GUILD_ATTENDANCE:
                    {
                        // The guild cases pass two parameters, message first and item name second,
                        // so ITEM_NAME takes param[1].
                        string[] param = { data.message, GameItem.instance.GetItemName((ProductType)data.itemType, data.itemId) };
                        TableDataMailPath table = TableManager.instance.tableDataMailPath.GetData(data.postTextIdx);
                        if (table != null)
                        {
                            ui_container.GetNGUI<UILabel>(TITLE).text = CommonMethod.GetLocalText(table.Mail_title);
                            ui_container.GetNGUI<UILabel>(CONTENT).text = CommonMethod.GetLocalText(table.Mail_sub, param);
                        }

                        ui_container.GetNGUI<UILabel>(ITEM_NAME).text = param[1];
                    }
                    break;
                case (int)eMAIL_TEXT_INDEX_TYPE.ITEM_GUILD_REPLY:
                    {
                        string[] param = { data.message, GameItem.instance.GetItemName((ProductType)data.itemType, data.itemId) };
                        TableDataMailPath table = TableManager.instance.tableDataMailPath.GetData(data.postTextIdx);
                        if (table != null)
                        {
                            ui_container.GetNGUI<UILabel>(TITLE).text = CommonMethod.GetLocalText(table.Mail_title);
                            ui_container.GetNGUI<UILabel>(CONTENT).text = CommonMethod.GetLocalText(table.Mail_sub, param);
                        }

                        ui_container.GetNGUI<UILabel>(ITEM_NAME).text = param[1];
                    }
                    break;
                case (int)eMAIL_TEXT_INDEX_TYPE.ITEM_GUILD_GREETING:
                    {
                        string[] param = { data.message, GameItem.instance.GetItemName((ProductType)data.itemType, data.itemId) };
                        TableDataMailPath table = TableManager.instance.tableDataMailPath.GetData(data.postTextIdx);
                        if (table != null)
                        {
                            ui_container.GetNGUI<UILabel>(TITLE).text = CommonMethod.GetLocalText(table.Mail_title);
                            ui_container.GetNGUI<UILabel>(CONTENT).text = CommonMethod.GetLocalText(table.Mail_sub, param);
                        }

                        ui_container.GetNGUI<UILabel>(ITEM_NAME).text = param[1];
                    }
                    break;
                case (int)eMAIL_TEXT_INDEX_TYPE.ITEM_GUILD_PRESENT:
                    {
                        string[] param = { data.message, GameItem.instance.GetItemName((ProductType)data.itemType, data.itemId) };
                        TableDataMailPath table = TableManager.instance.tableDataMailPath.GetData(data.postTextIdx);
                        if (table != null)
                        {
                            ui_container.GetNGUI<UILabel>(TITLE).text = CommonMethod.GetLocalText(table.Mail_title);
                            ui_container.GetNGUI<UILabel>(CONTENT).text = CommonMethod.GetLocalText(table.Mail_sub, param);
                        }

                        ui_container.GetNGUI<UILabel>(ITEM_NAME).text = param[1];
                    }
                    break;
                case (int)eMAIL_TEXT_INDEX_TYPE.ITEM_GUILD_RECOMMENDATION:
                    {
                        // The sender nick feeds the title and the message feeds the content. No
                        // item name is set in this case.
                        string[] param = { data.senderNick };
                        string[] param2 = { data.message };
                        TableDataMailPath table = TableManager.instance.tableDataMailPath.GetData(data.postTextIdx);
                        ui_container.GetNGUI<UILabel>(TITLE).text = CommonMethod.GetLocalText(table.Mail_title, param);
                        ui_container.GetNGUI<UILabel>(CONTENT).text = CommonMethod.GetLocalText(table.Mail_sub, param2);
                    }
                    break;
                case (int)eMAIL_TEXT_INDEX_TYPE.ITEM_GIFTBOX:
                    {
                        // The content text gets no parameters here; the item name only reaches
                        // ITEM_NAME.
                        string[] param = { GameItem.instance.GetItemName((ProductType)data.itemType, data.itemId) };
                        TableDataMailPath table = TableManager.instance.tableDataMailPath.GetData(data.postTextIdx);
                        if (table != null)
                        {
                            ui_container.GetNGUI<UILabel>(TITLE).text = CommonMethod.GetLocalText(table.Mail_title);
                            ui_container.GetNGUI<UILabel>(CONTENT).text = CommonMethod.GetLocalText(table.Mail_sub);
                        }

                        ui_container.GetNGUI<UILabel>(ITEM_NAME).text = param[0];
                    }
                    break;
                case (int)eMAIL_TEXT_INDEX_TYPE.ITEM_SUPPORT_AFTER_JOIN:
                    {
                        // message is itself used as a localization key, and its localized text
                        // fills the title, while the item name fills the content.
                        string[] param = { CommonMethod.GetLocalText(data.message) };
                        string[] param2 = { GameItem.instance.GetItemName((ProductType)data.itemType, data.itemId) };
                        TableDataMailPath table = TableManager.instance.tableDataMailPath.GetData(data.postTextIdx);
                        if (table != null)
                        {
                            ui_container.GetNGUI<UILabel>(TITLE).text = CommonMethod.GetLocalText(table.Mail_title, param);
                            ui_container.GetNGUI<UILabel>(CONTENT).text = CommonMethod.GetLocalText(table.Mail_sub, param2);
                        }
                        ui_container.GetNGUI<UILabel>(ITEM_NAME).text = param2[0];
                    }
                    break;
                // These three indexes share one body: title and content without parameters, and
                // the item name kept for the press popup.
                case (int)eMAIL_TEXT_INDEX_TYPE.ITEM_EVENT:
                case (int)eMAIL_TEXT_INDEX_TYPE.ITEM_COMPENSATION:
                case (int)eMAIL_TEXT_INDEX_TYPE.ITEM_COUPON:
                    {
                        string[] param = { GameItem.instance.GetItemName((ProductType)data.itemType, data.itemId) };
                        TableDataMailPath table = TableManager.instance.tableDataMailPath.GetData(data.postTextIdx);
                        if (table != null)
                        {
                            ui_container.GetNGUI<UILabel>(TITLE).text = CommonMethod.GetLocalText(table.Mail_title);
                            ui_container.GetNGUI<UILabel>(CONTENT).text = CommonMethod.GetLocalText(table.Mail_sub);
                        }

                        ui_container.GetNGUI<UILabel>(ITEM_NAME).text = param[0];
                    }
                    break;
                // The reward indexes also show title and content without parameters; the table
                // lookup comes before the item name is built.
                case (int)eMAIL_TEXT_INDEX_TYPE.ITEM_MARBLEGIFT:
                case (int)eMAIL_TEXT_INDEX_TYPE.ITEM_RANKING_REWARD:
                case (int)eMAIL_TEXT_INDEX_TYPE.ITEM_PVP_REWARD:
                case (int)eMAIL_TEXT_INDEX_TYPE.ITEM_RAID_REWARD:
                case (int)eMAIL_TEXT_INDEX_TYPE.ITEM_GUILDWAR_REWARD:
                    {
                        TableDataMailPath table = TableManager.instance.tableDataMailPath.GetData(data.postTextIdx);
                        if (table != null)
                        {
                            ui_container.GetNGUI<UILabel>(TITLE).text = CommonMethod.GetLocalText(table.Mail_title);
                            ui_container.GetNGUI<UILabel>(CONTENT).text = CommonMethod.GetLocalText(table.Mail_sub);
                        }
                        string[] param = { GameItem.instance.GetItemName((ProductType)data.itemType, data.itemId) };
                        ui_container.GetNGUI<UILabel>(ITEM_NAME).text = param[0];
                    }
                    break;
                case (int)eMAIL_TEXT_INDEX_TYPE.STOLEN_MONEY:
                    {
                        string[] param = { GameItem.instance.GetItemName((ProductType)data.itemType, data.itemId) };
                        TableDataMailPath table = TableManager.instance.tableDataMailPath.GetData(data.postTextIdx);
                        if (table != null)
                        {
                            ui_container.GetNGUI<UILabel>(TITLE).text = CommonMethod.GetLocalText(table.Mail_title);
                            ui_container.GetNGUI<UILabel>(CONTENT).text = CommonMethod.GetLocalText(table.Mail_sub, param);
                        }

                        ui_container.GetNGUI<UILabel>(ITEM_NAME).text = param[0];
                    }
                    break;
                case (int)eMAIL_TEXT_INDEX_TYPE.PVP_CLOSING:
                    {
                        TableDataMailPath table = TableManager.instance.tableDataMailPath.GetData(data.postTextIdx);
                        if (table != null)
                        {
                            ui_container.GetNGUI<UILabel>(TITLE).text = CommonMethod.GetLocalText(table.Mail_title);
                            
							// message is used as a localization key, and the result becomes the
							// single parameter of the content text.
							string time = CommonMethod.GetLocalText(data.message); 
                            ui_container.GetNGUI<UILabel>(CONTENT).text = CommonMethod.GetLocalText(table.Mail_sub, time);
                        }
                        ui_container.GetNGUI<UILabel>(ITEM_NAME).text = GameItem.instance.GetItemName((ProductType)data.itemType, data.itemId);
                    }
                    break;
                default:
                    {
                        // Any index not listed above uses message and item name as the two content
                        // parameters, and ITEM_NAME takes the item name.
                        string[] param = { data.message, GameItem.instance.GetItemName((ProductType)data.itemType, data.itemId) };
                        TableDataMailPath table = TableManager.instance.tableDataMailPath.GetData(data.postTextIdx);
                        if (table != null)
                        {
                            ui_container.GetNGUI<UILabel>(TITLE).text = CommonMethod.GetLocalText(table.Mail_title);
                            ui_container.GetNGUI<UILabel>(CONTENT).text = CommonMethod.GetLocalText(table.Mail_sub, param);
                        }

                        ui_container.GetNGUI<UILabel>(ITEM_NAME).text = param[1];
                    }
                    break;
            }
        }
        else if (data.postType.Equals((int)eMAIL_BOX_TYPE.Mail))
        {
            switch (data.postTextIdx)
            {
                // Player-to-player mail puts the sender nick in the title and the message in the
                // content. A message longer than 20 characters is cut to its first 20 plus "...",
                // so a 25-character message shows as 23 characters.
                default:
                    {
                        string[] param = { data.senderNick };
                        string[] param2 = { data.message };
                        int msg_length;
                        msg_length = param2[0].Length;
                        if (msg_length > 20)
                        {
                            param2[0] = (param2[0].Substring(0, 20)) + "...";
                        }

                        ui_container.GetNGUI<UILabel>(TITLE).text = CommonMethod.GetLocalText("IDS_Mail_Title_10", param);
                        ui_container.GetNGUI<UILabel>(CONTENT).text = CommonMethod.GetLocalText("IDS_Mail_Sub_10", param2);
                    }
                    break;
                // Notices take both texts from the mail path table row, with no parameters. If the
                // row is null, the raw values stay.
                case (int)eMAIL_TEXT_INDEX_TYPE.NOTICE:
                    {
                        TableDataMailPath table = TableManager.instance.tableDataMailPath.GetData(data.postTextIdx);
                        if (table != null)
                        {
                            ui_container.GetNGUI<UILabel>(TITLE).text = CommonMethod.GetLocalText(table.Mail_title);
                            ui_container.GetNGUI<UILabel>(CONTENT).text = CommonMethod.GetLocalText(table.Mail_sub);
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Lays out and shows or hides widgets by postType. A postType of 3 picks the wider content
    /// label and the X for the remaining time. Plain mail shows the divider line, the read-mark
    /// label and the read and delete buttons. Guild and world posts show the reward line, the
    /// receive button and all three reward slots. World posts hide the remaining time.
    /// </summary>
    void SetUIPosition()
    {
        ui_container.GetNGUI<UILabel>(CONTENT).width = (data.postType == 3) ? mail_label_length : reward_label_length;

        // Only X changes; Y and Z come from the current local position.
        Vector3 vPos = ui_container.GetNGUI<UILabel>(GUILD_NAME).transform.localPosition;
        ui_container.GetNGUI<UILabel>(GUILD_NAME).transform.localPosition = (data.postType == 3) ? new Vector3(mail_guildname_pos, vPos.y, vPos.z) : new Vector3(reward_guildname_pos, vPos.y, vPos.z);

        ui_container.GetNGUI<UISprite>(LINE).gameObject.SetActive(data.postType == (int)(eMAIL_BOX_TYPE.Mail));

        vPos = ui_container.GetNGUI<UILabel>(REMAINED_TIME).transform.localPosition;
        // The remaining-time label is hidden only for world posts, but its X is set either way.
        ui_container.GetNGUI<UILabel>(REMAINED_TIME).gameObject.SetActive(!data.postType.Equals((int)eMAIL_BOX_TYPE.WorldMail));
        ui_container.GetNGUI<UILabel>(REMAINED_TIME).transform.localPosition = (data.postType == 3) ? new Vector3(mail_remained_posX, vPos.y, vPos.z) : new Vector3(reward_remained_posX, vPos.y, vPos.z);

        // Reward slots 2 and 3 are shown too, even though SetUIValue leaves them blank.
        ui_container.GetNGUI<UISprite>(REWARD_LINE).gameObject.SetActive(data.postType == (int)(eMAIL_BOX_TYPE.GuildMail) ||
                                                                            data.postType == (int)(eMAIL_BOX_TYPE.WorldMail));
        ui_container.GetNGUI<UISprite>(RECEIVE_BUTTON).gameObject.SetActive(data.postType == (int)(eMAIL_BOX_TYPE.GuildMail) ||
                                                                            data.postType == (int)(eMAIL_BOX_TYPE.WorldMail));
        ui_container.GetNGUI<UISprite>(REWARDICON1).gameObject.SetActive(data.postType == (int)(eMAIL_BOX_TYPE.GuildMail) ||
                                                                            data.postType == (int)(eMAIL_BOX_TYPE.WorldMail));
        ui_container.GetNGUI<UISprite>(REWARDBG1).gameObject.SetActive(data.postType == (int)(eMAIL_BOX_TYPE.GuildMail) ||
                                                                            data.postType == (int)(eMAIL_BOX_TYPE.WorldMail));
        ui_container.GetNGUI<UILabel>(REWARDLABEL1).gameObject.SetActive(data.postType == (int)(eMAIL_BOX_TYPE.GuildMail) ||
                                                                            data.postType == (int)(eMAIL_BOX_TYPE.WorldMail));
        ui_container.GetNGUI<UISprite>(REWARDICON2).gameObject.SetActive(data.postType == (int)(eMAIL_BOX_TYPE.GuildMail) ||
                                                                            data.postType == (int)(eMAIL_BOX_TYPE.WorldMail));
        ui_container.GetNGUI<UISprite>(REWARDBG2).gameObject.SetActive(data.postType == (int)(eMAIL_BOX_TYPE.GuildMail) ||
                                                                            data.postType == (int)(eMAIL_BOX_TYPE.WorldMail));
        ui_container.GetNGUI<UILabel>(REWARDLABEL2).gameObject.SetActive(data.postType == (int)(eMAIL_BOX_TYPE.GuildMail) ||
                                                                            data.postType == (int)(eMAIL_BOX_TYPE.WorldMail));
        ui_container.GetNGUI<UISprite>(REWARDICON3).gameObject.SetActive(data.postType == (int)(eMAIL_BOX_TYPE.GuildMail) ||
                                                                            data.postType == (int)(eMAIL_BOX_TYPE.WorldMail));
        ui_container.GetNGUI<UISprite>(REWARDBG3).gameObject.SetActive(data.postType == (int)(eMAIL_BOX_TYPE.GuildMail) ||
                                                                            data.postType == (int)(eMAIL_BOX_TYPE.WorldMail));
        ui_container.GetNGUI<UILabel>(REWARDLABEL3).gameObject.SetActive(data.postType == (int)(eMAIL_BOX_TYPE.GuildMail) ||
                                                                            data.postType == (int)(eMAIL_BOX_TYPE.WorldMail));
        ui_container.GetNGUI<UILabel>(LABEL_CHECK).gameObject.SetActive(data.postType == (int)(eMAIL_BOX_TYPE.Mail));
        ui_container.GetNGUI<UISprite>(READ_BUTTON).gameObject.SetActive(data.postType == (int)(eMAIL_BOX_TYPE.Mail));
        ui_container.GetNGUI<UISprite>(DELETE_BUTTON).gameObject.SetActive(data.postType == (int)(eMAIL_BOX_TYPE.Mail));
    }

    /// <summary>
    /// Reads the isNew flag from a RES_PostEntity result and passes it to
    /// SupportManager.NewMailSetting. Any other parameter type is ignored.
    /// </summary>
    void PacketResultPostRead(object param_)
    {
        RES_PostEntity res_param = param_ as RES_PostEntity;
        if (res_param == null)
        {
            return;
        }

        SupportManager.instance.NewMailSetting(res_param.isNew);
    }

    public void CreateEventClicked()
    {
    }

    /// <summary>
    /// Raises MAIL_RECEIVE_CLICKED in the Support group and attaches the stored entry, so handlers
    /// know which mail was pressed.
    /// </summary>
    public void CreateEventReceiveClicked()
    {
        EventManager.Event receive_event = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)eEVENT.Support, (int)(eSUPPORT_EVENT.MAIL_RECEIVE_CLICKED), EventManager.eEventDisseminate.None);
        receive_event.event_param.param = this.data;
    }

    public void CreateEventReadClicked()
    {
        // Guild and world posts return here, so only other post types raise MAIL_READ_CLICKED.
        if(data.postType == (int)eMAIL_BOX_TYPE.GuildMail || data.postType == (int)eMAIL_BOX_TYPE.WorldMail)
        {
            return;
        }

        EventManager.Event read_event = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)eEVENT.Support, (int)(eSUPPORT_EVENT.MAIL_READ_CLICKED), EventManager.eEventDisseminate.None);
        read_event.event_param.param = this.data;

        // An unread entry is marked read in place and gets the read mark right away, matching what
        // SetUIValue shows for read mail. Mail that is already read only raises the event.
        if (data.postRead == (int)(eREAD.None))
        {
            data.postRead = (int)(eREAD.Read);

            ui_container.GetNGUI<UISprite>(SPRITE_CHECK).gameObject.SetActive(true);
            ui_container.GetNGUI<UILabel>(LABEL_CHECK).text = CommonMethod.GetLocalText("IDS_Mail_Message_05");
        }
    }

    public void CreateEventDeleteClicked()
    {
        // Raises MAIL_DELETE_CLICKED with the stored entry, whatever the post type.
        EventManager.Event delete_event = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)eEVENT.Support, (int)(eSUPPORT_EVENT.MAIL_DELETE_CLICKED), EventManager.eEventDisseminate.None);
        delete_event.event_param.param = this.data;
    }

    public void CreateEventItemClicked()
    {
        // Shows the item-name popup only when MessageSetting stored a name. CreateEventItemRelease
        // hides it again under the same test.
        if(!ui_container.GetNGUI<UILabel>(ITEM_NAME).text.Equals(string.Empty))
            ui_container.GetNGUI<UILabel>(ITEM_NAME).gameObject.SetActive(true);
    }

    public void CreateEventItemRelease()
    {
        if (!ui_container.GetNGUI<UILabel>(ITEM_NAME).text.Equals(string.Empty))
            ui_container.GetNGUI<UILabel>(ITEM_NAME).gameObject.SetActive(false);
    }
}
