// Stand-in for Cinema Director's Cutscene component (a timeline kit of the engine): nothing is animated, so a cutscene that is played ends at once and raises CutsceneFinished. It is compiled into the game's assembly (src/Game.csproj) because its event is src/CinemaDirector's CutsceneHandler.
using UnityEngine;

namespace CinemaDirector
{
	public class Cutscene : MonoBehaviour
	{
		public event CutsceneHandler CutsceneFinished;

		public void Play()
		{
			if (CutsceneFinished != null)
			{
				CutsceneFinished(this, new CutsceneEventArgs());
			}
		}
	}
}
