/// <summary>
/// Callback signature that takes one received MMO packet and returns nothing.
/// </summary>
public delegate void PacketProcessUpdateFunc(MMO.ReceivePacket _packet);
