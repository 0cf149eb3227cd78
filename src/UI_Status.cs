using UnityEngine;

public class UI_Status
{
	// Flags of the hero info screen's sub-panels, passed to SetStatus/GetStatus as they are.
	public static class HeroPanelStatus { public const int State_Rune = 0, State_Skill = 1, State_Status = 2, State_Max = 3; }

	private int status = 0;

	public void SetStatus(int flag_, bool value_) {
		// Flags 0 to 31 fit the int; larger ones are ignored, though negative values are not
		// rejected.
		if(flag_ >= 32)		// 비트연산을 통하여 상태를 저장하기 때문에 32비트까지만 허용
			return;

		int mask = 1 << flag_;
		if(value_)
			status |= mask;
		else {
			// Clearing uses the inverted mask so every other bit is kept.
			mask = ~mask;
			status &= mask;
		}
	}

	public bool GetStatus(int flag_) {
		int result = status >> flag_;
		// Only the lowest bit after the shift is tested, so higher flags do not affect the result.
		return (result & 1) == 1;
	}
}
