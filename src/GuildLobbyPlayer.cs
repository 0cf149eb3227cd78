/*
 * Attaches a floating nickname label to a lobby character and keeps it over the character's
 * "NickName" child each frame. Awake caches that child. SetName must be called afterwards: it
 * creates the label under the scene's "NickNames" object, fills it with this GameObject's name and
 * a random title, and sets IsSet. From then on Update follows the anchor, and Destroy removes the
 * label if one was created.
 */
using UnityEngine;
using RENNOTIA;

/// <summary>
/// 닉네임
/// </summary>
public class GuildLobbyPlayer : MonoBehaviour
{
    private UILabel nickNameLabel;
    /// <summary>
    /// Child transform named "NickName", found once in Awake; its world position is the anchor the
    /// label follows.
    /// </summary>
    private Transform nickNameT;    // base에도 있지만 특별한 이유가 없다면 캐싱 가능하면 캐싱하도록 하자.
    /// <summary>
    /// Stays false until SetName has created nickNameLabel, so Update never touches the label
    /// before it exists.
    /// </summary>
    private bool IsSet;
    
    void Awake()
    {
        nickNameT = transform.Find("NickName"); // 캐싱.
    }

    void Start ()
    {

    }
    
    void Update ()
    {
        if (IsSet)
        {
            char.GetUnicodeCategory('a');
            var BaseScreenPos = Camera.main.WorldToScreenPoint(nickNameT.position);
            // A negative z means the anchor is behind the main camera; the label is then left
            // where it was rather than projected.
            if (BaseScreenPos.z >= 0)
            {
                // The main camera's screen point, depth included, is turned back into a world
                // position through the UI camera so the label overlays the character.
                nickNameLabel.transform.position = UICamera.mainCamera.ScreenToWorldPoint(BaseScreenPos);
            }
        }
    }

    public void SetName()
    {
        GameObject parent = GameObject.Find("NickNames");
        // Spawned at the origin; the prefab is reparented and repositioned right after, so the
        // spawn position does not matter.
        GameObject obj = Instantiate(AssetBundleManager.instance.Load("Prefabs/OutGame/CommonLobby/NickName", false, false), Vector3.zero, Quaternion.identity) as GameObject;
        obj.transform.parent = parent.transform;
        nickNameLabel = obj.GetComponent<UILabel>();
        nickNameLabel.text = base.gameObject.name;
        nickNameLabel.transform.localScale = Vector3.one;
        nickNameLabel.transform.localPosition = Vector3.one;
        nickNameLabel.AssumeNaturalSize();

        // 기존에는 x,y,z 값을 바로 셋팅하였는데 NickName UI 할때 보이지 않아서, nicknameT.position.y 값으로 계산하도록 한다.
        nickNameT.position = new Vector3(nickNameT.position.x, nickNameT.position.y - 0.2f, nickNameT.position.z);

        // 가운데 정렬에서 좌측 정렬로 수정 기존 player의 레이블 우측 하단의 두줄을 붙이지 않고 새로운 레이블을 생성하여 연결
        UI_WorldMapNickName nick = obj.GetComponent<UI_WorldMapNickName>();
        if (nick)
        {
            UI_WorldMapNickName.LobbyInfo info = new UI_WorldMapNickName.LobbyInfo();
            info.nick_name = base.gameObject.name;

            // The integer overload excludes the max, so randNum is 0..59. The first bound reached
            // wins, so the bands hold 6, 5, 10, 10, 10, 10 and 9 values; for example 17 falls in
            // the third band.
            int randNum = Random.Range(0,60);
            if(randNum <=5)
                info.title = "신출내기";
            else if (randNum <=10)
                info.title = "강호초출";
            else if (randNum <=20)
                info.title = "백대고수";
            else if (randNum <=30)
                info.title = "십대고수";
            else if (randNum <=40)
                info.title = "무림사황";
            else if (randNum <=50)
                info.title = "천하제일";
            else
                info.title = "만인지하";

            nick.SetInfo(info);
        }

        // Set last, so Update only starts projecting once the label and its info are complete.
        IsSet = true;
    }

    /// <summary>
    /// Removes only the label object; the player GameObject itself stays. The inner call with an
    /// argument resolves to Object.Destroy.
    /// </summary>
    public void Destroy()
    {
        if (nickNameLabel == null)
        {
            return;
        }

        Destroy(nickNameLabel.gameObject);
    }
}
