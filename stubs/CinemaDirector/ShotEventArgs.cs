// Stand-in for Cinema Director's ShotEventArgs: the argument of the shot begin and end handlers in src/CinemaDirector (no member is read).
using System;

namespace CinemaDirector
{
    public class ShotEventArgs : EventArgs
    {
    }
}
