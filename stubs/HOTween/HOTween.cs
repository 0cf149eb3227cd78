// Stand-in for Holoville's HOTween tween engine: Init only, the one call the game makes; no tween is run.
namespace Holoville.HOTween
{
    public static class HOTween
    {
        public static bool IsInitialized { get; private set; }

        public static void Init()
        {
            IsInitialized = true;
        }
    }
}
