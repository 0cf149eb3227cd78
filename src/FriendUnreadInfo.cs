/// <summary>
/// Friend alarm flags handed to SupportManager.AlarmDataStting: 0x8000 a received friend request
/// (lights the friend dot). An accepted request lights nothing there and takes the next free bit.
/// </summary>
public enum FriendUnreadInfo
{
    UNREAD_RECEIVED_FRIEND_REQ = 0x8000,
    UNREAD_APPROVE_FRIEND_REQ = 0x2000,
}
