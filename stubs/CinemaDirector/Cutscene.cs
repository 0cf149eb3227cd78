// Stand-in for Cinema Director's Cutscene component (a timeline kit of the engine): nothing is animated, so a cutscene that is played ends at once and raises CutsceneFinished.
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
