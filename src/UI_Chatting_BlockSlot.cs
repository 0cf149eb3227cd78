/*
 * Displays one blocked chat user as a face sprite and name, and asks the chat server to unblock
 * that user on click. Child widgets are linked once, in Awake or in the first InitBlockList call,
 * whichever comes first.
 */
using UnityEngine;
using CHAT;

public class UI_Chatting_BlockSlot : MonoBehaviour
{
    UISprite icon_face = null;
    UILabel lb_name = null;

    bool isInit = false;
    /// <summary>
    /// Stored for the unblock request; stays empty until InitBlockList runs.
    /// </summary>
    string nick = "";

    private void Awake()
    {
        if (isInit == false)
            InitObjectLink();
    }

    public void InitBlockList(string _nick, int _char_type)
    {
        if (isInit == false)
            InitObjectLink();

        nick = _nick;

        SetFace(_char_type);
        SetName(_nick);
    }

    void InitObjectLink()
    {
        icon_face = transform.Find("CharIcon/img_char_face").GetComponent<UISprite>();
        lb_name = transform.Find("lb_chat_name").GetComponent<UILabel>();
        isInit = true;
    }

    void SetFace(int _id)
    {
        ITableDataResources table = TableManager.instance.tableResources.GetData(_id);
        // An id with no resource row leaves the current sprite unchanged.
        if (table == null)
            return;

        if (icon_face != null)
            icon_face.spriteName = table.sprite_square;
    }

    void SetName(string _name)
    {
        if (lb_name != null)
            lb_name.text = _name;
    }

    public void OnClick_DelectBlock()
    {
        // No request is sent while the packet manager is missing.
        if (Chat_PacketManager.instance != null)
            Chat_PacketManager.instance.SendPacket(new CHAT.Request_ChatBlockUserDelete(CHAT.Chat_CM_Protocol.CM_CHAT_BLOCK_USER_DELETE, nick));
    }
}
