// Stand-in for NGUI's UIInput: a text field that keeps its value and runs onChange and onSubmit.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;
	public int characterLimit;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] string mValue = "";
	[SerializeField] string mDefaultText = "";

	// Shown by the label while the value is empty.
	public string defaultText
	{
		get { return mDefaultText; }
		set
		{
			mDefaultText = value ?? "";
			UpdateLabel();
		}
	}

	public string value
	{
		get { return mValue; }
		set
		{
			string v = value ?? "";
			if (characterLimit > 0 && v.Length > characterLimit)
				v = v.Substring(0, characterLimit);
			if (mValue == v)
				return;
			mValue = v;
			UpdateLabel();
			Run(onChange);
		}
	}

	// Sent when the user confirms the text (Enter).
	public void Submit()
	{
		Run(onSubmit);
	}

	void UpdateLabel()
	{
		if ((object)label != null)
			label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
	}

	void Run(List<EventDelegate> list)
	{
		EventDelegate.Execute(list);
	}
}
