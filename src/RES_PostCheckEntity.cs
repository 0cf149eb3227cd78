/*
 * Holds one isPost flag as a short. The Receive_Post_Delete constructor reads nothing from its
 * packet, so isPost stays 0.
 */
using System;
using Newtonsoft.Json;



[Serializable]
public class RES_PostCheckEntity : RES_BASEEntity
{
    public RES_PostCheckEntity()
    {
        isPost = 0;
    }

    public RES_PostCheckEntity(MMO.Receive_Post_Delete mmo_packet_)
    {
    }

    ~RES_PostCheckEntity()
    {
        isPost = 0;
    }

    public short isPost { get; set; }
}
