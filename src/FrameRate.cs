/*
 * Counts frames in one-second windows and draws two on-screen figures: the frame count of the last
 * full second and the whole-number average of up to the last 60 such counts.
 */
using System.Collections.Generic;
using UnityEngine;

public class FrameRate : MonoBehaviour
{
	private float deltaTime;

	private int frame;

	private int frame_per_second;

	private int frame_per_minute;

	private List<int> lst_frame = new List<int>();

	private void Update()
	{
		deltaTime += Time.deltaTime;
		frame++;
		// Subtracting one second instead of zeroing keeps the overshoot, e.g. 1.02 leaves 0.02
		// toward the next window.
		if (deltaTime >= 1f)
		{
			frame_per_second = frame;
			lst_frame.Add(frame);
			// Caps the history at 60 one-second samples by dropping the oldest.
			if (lst_frame.Count > 60)
			{
				lst_frame.RemoveAt(0);
			}
			frame_per_minute = 0;
			for (int i = 0; i < lst_frame.Count; i++)
			{
				frame_per_minute += lst_frame[i];
			}
			// Integer division over at least one sample, so counts 59, 60, 61 give 60; despite its
			// name this is an average per second.
			frame_per_minute /= lst_frame.Count;
			deltaTime -= 1f;
			frame = 0;
		}
	}

	private void OnGUI()
	{
		int width = Screen.width;
		int height = Screen.height;
		GUIStyle style = new GUIStyle();
		Rect position = new Rect(10f, (float)height * 0.6f, width, height * 2 / 100);
		style.alignment = TextAnchor.UpperLeft;
		// Label size tracks screen height, e.g. 1080 gives a font size of 43 (integer math).
		style.fontSize = height * 2 / 50;
		style.normal.textColor = Color.white;
		string fpsText = string.Format("frame/second : {0:0.}, frame/minute : {1:0.}", frame_per_second, frame_per_minute);
		GUI.Label(position, fpsText, style);
	}
}
