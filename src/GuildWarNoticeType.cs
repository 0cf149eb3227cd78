/// <summary>
/// Guild war notice kinds CommonMethod.CreateEventOpenGuildWarNotice takes (an int, read as
/// UI_PanelGuildWarNotice.GuildWarNotice): PK_DEATH_MEMBER is MemberKilled (10), a guild member killed.
/// </summary>
public static class GuildWarNoticeType
{
    public const int PK_DEATH_MEMBER = 10;
}
