/*
 * Runs one digit reel: SetNumber stores the target digit and resets the timer, SpinStart shows the
 * reel, and each UpdateUI call shows the next digit from 0 to 9 until playTime has passed, then
 * shows the target and sets isEnd.
 */
using UnityEngine;
using UnityEngine.UI;


public class UI_TextNumberSpin : MonoBehaviour
{
	public UILabel lbl_NumberText;
	public float playTime;

	public bool isEnd;
	
	private float currentTime;

	private int number;
	private long spinNumber;

	private void Awake()
    {
		if(lbl_NumberText == null)
        {
			lbl_NumberText = this.gameObject.GetComponent<UILabel>();
		}
		this.gameObject.SetActive(false);
	}
	public void SetNumber(long number)
	{
		if (lbl_NumberText == null)
		{
			return;
		}
        
		// -1 marks an unused reel; the component is disabled and the target left unchanged.
		if(number == -1)
        {
			this.enabled = false;
			return;
        }

		spinNumber	= number;
		currentTime = 0.0f;
		isEnd		= false;
	}

	public void SkipSetNumber(long number)
	{
		this.gameObject.SetActive(true);
		if(number == -1) { return; }
		lbl_NumberText.text = number.ToString();
		isEnd = true;
	}

	public void SpinStart()
	{
		this.gameObject.SetActive(true);
	}

	public void UpdateUI()
	{
		if (isEnd) { return; }
		lbl_NumberText.text = number.ToString();
		number++;
		if(number >= 10)
        {
			number = 0;
		}
		
		currentTime += Time.deltaTime;
		if(currentTime >= playTime)
		{
			this.lbl_NumberText.text = this.spinNumber.ToString();
			isEnd = true;
		}
	}
}
