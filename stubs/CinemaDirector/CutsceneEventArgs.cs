// Stand-in for Cinema Director's CutsceneEventArgs: the argument of a cutscene's events (CutsceneHandler in src/CinemaDirector; its handlers read no member).
using System;

namespace CinemaDirector
{
    public class CutsceneEventArgs : EventArgs
    {
    }
}
