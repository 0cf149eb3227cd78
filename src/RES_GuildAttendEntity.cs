/*
 * Guild attendance state: the member count, the visit count, accumulated visit points and whether
 * attending is still possible. Two constructors copy the same four fields from either an
 * attendance info packet or a member attendance packet, and each logs the attend flag.
 */
using System;
using MMO;

[Serializable]
public class RES_GuildAttendEntity
{
    public int memberCnt { get; set; }
    public int memberVisitCnt { get; set; }
    public int memberVisitPoint { get; set; }
    public bool isAttend { get; set; }

    public RES_GuildAttendEntity()
    {
        memberCnt = 0;
        memberVisitCnt = 0;
        memberVisitPoint = 0;
        isAttend = false;
    }

    public RES_GuildAttendEntity(Receive_Guild_Attendance_Info info_)
    {
        // memberCnt comes from nMaxCount and memberVisitCnt from nCurCount, so 30 and 12 read as
        // 12 visits out of a maximum of 30.
        memberCnt = (int)info_.nMaxCount;
        memberVisitCnt = (int)info_.nCurCount;
        memberVisitPoint = (int)info_.nCurPoint;
        isAttend = info_.bAttendanceAble;

        LogMgr.Log(LogEnum.MMOPacket, "isAttend : " + isAttend);
    }

    public RES_GuildAttendEntity(Receive_Guild_Member_Attendance info_)
    {
        memberCnt = (int)info_.nMaxCount;
        memberVisitCnt = (int)info_.nCurCount;
        memberVisitPoint = (int)info_.nCurPoint;
        isAttend = info_.bAttendanceAble;

        LogMgr.Log(LogEnum.MMOPacket, "isAttend : " + isAttend);
    }

    ~RES_GuildAttendEntity()
    {
        memberCnt = 0;
        memberVisitCnt = 0;
        memberVisitPoint = 0;
        isAttend = false;
    }
}
