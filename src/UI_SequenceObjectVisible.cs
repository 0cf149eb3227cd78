/*
 * Reveals the first visibleCount objects one after another. After a one-time startVisibleTime
 * delay, each time visibleTime passes the next object is shown and the timer restarts; once all
 * are shown, currentVisibleTime runs up to completedWait and the sequence deactivates. E.g. a
 * count of 3 with visibleTime 0.2 shows objects about 0.2, 0.4 and 0.6 seconds after the delay.
 */
using UnityEngine;


public class UI_SequenceObjectVisible : UI_Sequence
{
    public GameObject[] obj_Visibles;

	public float visibleTime;
	private float currentVisibleTime;

	private int visibleCount;
	private int visibleIndex;

	public override void SetSequenceTime(float waitTime, float orderTime)
    {
        this.completedWait = waitTime;

        // A positive visibleTime from the inspector is kept; only zero or less takes the order
        // time.
        if(this.visibleTime <= 0 )
        {
            this.visibleTime = orderTime;
        }
    }

    public override void SetData(long data, bool isClear)
    {
        base.SetData(data, isClear);
        this.visibleCount = (int)data;
    }

    private void Awake()
    {
        for(int i = 0; i < obj_Visibles.Length; i++)
        {
            obj_Visibles[i].SetActive(false);
        }
    }

    public override void Activate()
	{
		// A clear grade has nothing to show on a failed stage, so the sequence ends at once.
		if(!isStageClear && sequenceType == E_Result_Sequence.CLEARGRADE)
        {
			this.Deacitvate();
			return;
        }

		if(obj_Visibles == null)
        {
			this.Deacitvate();
			return;
		}

		this.visibleIndex = 0;
	}

	public override void Skip()
	{
		base.Skip();
		for(int i = 0; i < obj_Visibles.Length && i < visibleCount; i++)
        {
			this.obj_Visibles[i].SetActive(true);
        }
	}

	public float startVisibleTime;
	bool isStart = true;
	public override void SequenceUpdate()
	{
		currentTime += Time.deltaTime;
		if(isStart)
        {
            if(currentTime < startVisibleTime)
            {
				return;
            }
            else
            {
				isStart = false;
				currentTime = 0.0f;
			}
        }

		if (currentTime > visibleTime)
		{
			if (visibleIndex >= visibleCount)
			{
				currentVisibleTime += Time.deltaTime;
				if (currentVisibleTime >= completedWait)
				{
					Deacitvate();
				}

				return;
			}

			currentTime = 0.0f;
			this.obj_Visibles[visibleIndex].SetActive(true);
			visibleIndex++;
		}
	}
}
