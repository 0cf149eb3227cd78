/*
 * World list entry with index, id, name, event-tab flag and status. The constructor leaves
 * eventTab and worldStatus at their default of 0.
 */
using System;
using MMO;

[System.Serializable]
public class RES_WorldEntity
{
    public RES_WorldEntity()
    {
        worldIdx        = 0;
        realWorldID     = 0;
        worldname       = string.Empty;
    }

    public int    worldIdx      { get; set; }
    public int    realWorldID   { get; set; }
    public string worldname     { get; set; }
    public int    eventTab      { get; set; }       // 이벤트 탭 : 0(false), 1(true)
    public int    worldStatus   { get; set; }       // 월드 상태 : WorldStatus.Ready, RUNNING.....

    ~RES_WorldEntity()
    {
        worldIdx        = 0;
        realWorldID     = 0;
        worldname       = string.Empty;
    }
}
