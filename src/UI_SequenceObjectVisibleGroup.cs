/*
 * Shows one object from obj_Text, chosen by the data value as an index, and completes after the
 * waitTime field has passed; completedWait is set but not used for completion.
 */
using UnityEngine;


public class UI_SequenceObjectVisibleGroup : UI_Sequence
{
	public float waitTime = 0.0f;

	public GameObject[] obj_Text;
	private int textType;

	public override void SetSequenceTime(float waitTime, float orderTime)
    {
		// The parameter hides the field, so the inspector waitTime stays as set.
		this.completedWait = waitTime;
    }

    public override void SetData(long data, bool isClear)
    {
		this.textType = (int)data;
	}

	private void Awake()
    {
		for(int i = 0; i < obj_Text.Length; i++)
        {
			this.obj_Text[i].SetActive(false);
        }
    }

    public override void Activate()
	{
		base.Activate();

		obj_Text[textType].SetActive(true);
	}

    public override void Skip()
	{
		base.Skip();
	}

	public override void SequenceUpdate()
	{
		currentTime += Time.deltaTime;
		if(currentTime >= waitTime)
        {
			this.currentSequenceComplete = true;
		}
	}
}
