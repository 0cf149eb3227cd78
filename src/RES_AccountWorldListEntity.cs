/*
 * One entry of an account's world list: a world index, the nickname used there and a 64-bit last
 * time value that stays 0 unless set.
 */
using System;

[Serializable]
public class RES_AccountWorldListEntity
{
    public int worldIdx { get; set; }
    public string nickname { get; set; }
    public Int64 lastTime { get; set; }

    public RES_AccountWorldListEntity()
    {
        worldIdx = 0;
        nickname = string.Empty;
    }

    ~RES_AccountWorldListEntity()
    {
        worldIdx = 0;
        nickname = string.Empty;
    }
}
