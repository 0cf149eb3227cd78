/*
 * Receives animation events for a tutorial scene. It plays the login connection sound on start and
 * shows or hides a title label filled from the conversation table for GroupID. On the end event it
 * waits half a second and then returns to the lobby.
 */
using UnityEngine;
using System.Collections;

public class TutorialDirect_AniEvent : MonoBehaviour
{
    public Transform title;
    public int GroupID;

    void Awake()
    {

    }

    void Start()
    {
        AniEventPlaySound(string.Empty);
    }


    public void AniEventPlaySound(string soundName)
    {
        if (SoundManager.instance != null)
        {
            // "LOGIN"
            SoundManager.instance.PlayConnection(SoundDefine.ConnectionName.LOGIN, true, false);
        }
	}

	public void AniEventPlayTitle(int num)
	{
		if (title == null)
			return;

		// When the table is missing or the GroupID check returns false, the conversation popup is
		// closed and no title is shown.
		if((TableManager.instance.tableConversation == null) ||
			!TableManager.instance.tableConversation.CheckEmptyTableData(GroupID))
		{
			// 테이블 데이터 없는 경우 타이틀은 실행 하지 않음
			CommonMethod.CreateEventClosePopupConversation();
			return;
		}

        string _text = string.Empty;

        _text = TableManager.instance.tableConversation.GetData(GroupID, num).text;
		
		UILabel label = title.GetComponentInChildren<UILabel>();

		label.text = _text;
		title.gameObject.SetActive(true);
	}

	public void AniEventStopTitle()
	{
		UILabel label = title.GetComponentInChildren<UILabel>();

		label.text = string.Empty;
		title.gameObject.SetActive(false);
	}

    public void AniEventEndScene()
    {
        StartCoroutine("EndScene");
    }

    IEnumerator EndScene()
    {
        yield return new WaitForSeconds(0.5f);
        CommonMethod.GotoLobby();
    }
}
