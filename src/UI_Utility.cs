/*
 * Static helpers that find a child by path under a transform and return its component or
 * components of type T, logging an error and pausing the editor when the path is missing.
 */
using UnityEngine;

public class UI_Utility<T>
{
	public static T GetUIComponent(Transform t, string path)
	{
		Transform temp = t.Find(path);

		if (temp == null){
			LogMgr.LogError(LogEnum.Default, path + " Is NONE...CHECK PATH");
			Debug.Break ();
		}
		return temp.GetComponent<T>();
	}

	public static T[] GetUIComponents(Transform t, int max, string path)
	{
		T[] resultArray = new T[max];
		for (int i = 0; i < max; i++) 
		{
			// path is a format string given the 1-based index: max 3 with "Slot{0}" fills slots 0
			// to 2 from Slot1 to Slot3.
			Transform temp = t.Find(string.Format(path, i + 1));

			if (temp == null) {
				LogMgr.LogError(LogEnum.Default, path + " Is NONE...CHECK PATH");
				Debug.Break ();
			}
			
			resultArray[i] = temp.GetComponent<T>();
		}
		
		return resultArray;
	}

	public static T[] GetUIComponents(Transform t, string path)
	{
		Transform temp = t.Find(path);

		if (temp == null) {
			LogMgr.LogError(LogEnum.Default, path + " Is NONE...CHECK PATH");
			Debug.Break ();
		}
		return temp.GetComponents<T>();
	}
}
