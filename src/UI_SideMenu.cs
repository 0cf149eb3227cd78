/*
 * Holds the side menu buttons: callers can show or hide the two management buttons, and the three
 * character click handlers only write a log line.
 */
using UnityEngine;

public class UI_SideMenu : MonoBehaviour {

	public UIButton btnItemManagent;
	public UIButton btnSkillManagent;

	void Start () {}
	
	void Update () {}

	/// <summary>
	/// A button left unassigned is skipped rather than throwing.
	/// </summary>
	public void ShowBtnItemManagent(bool isShow) {
		if(btnItemManagent != null)
			btnItemManagent.gameObject.SetActive(isShow);
	}

	public void ShowBtnSkillManagent(bool isShow) {
		if(btnSkillManagent != null)
			btnSkillManagent.gameObject.SetActive(isShow);
	}

	public void OnClickChar1(){
		LogMgr.Log(LogEnum.Default, "Click 1");
	}

	public void OnClickChar2(){
		LogMgr.Log(LogEnum.Default, "Click 2");
	}

	public void OnClickChar3(){
		LogMgr.Log(LogEnum.Default, "Click 3");
	}
}
