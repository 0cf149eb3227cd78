// Stand-in for Holoville's HOTween tween engine: Init only, the one call the game makes; no tween is run, so there is nothing to set up.
namespace Holoville.HOTween
{
    public static class HOTween
    {
        public static void Init()
        {
        }
    }
}
