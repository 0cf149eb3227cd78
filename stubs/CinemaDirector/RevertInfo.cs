// Stand-in for Cinema Director's RevertInfo: one entry of the state that IRevertable.CacheState (src/CinemaDirector) returns; no caller reads a member.
namespace CinemaDirector
{
    public class RevertInfo
    {
    }
}
