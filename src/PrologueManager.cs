/*
 * Plays the prologue as a series of animation steps, driving itself through Unity callbacks. Awake
 * finds the camera, loads the narration table for the nation code and starts the prologue music.
 * Start binds the first Animator and attaches the camera. NextPlay sets loginst before each step
 * change, and the SkipSet coroutine clears it one second later, so clip ends and skip clicks
 * within that second are ignored. After the last step loginst stays true, the background texture
 * is shown, and when CheckAssetBundle returns false, tutorial single mode starts and chat
 * connects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RENNOTIA;

public class PrologueManager : MonoBehaviour
{
    public GameObject[] AnimationObj;
    public GameObject[] CameraObj;

    public GameObject _title;

    private GameObject _maincamera;
    private int stepnumber;
    private Animator modelanimator;
    private bool loginst;

    public EntryManager entry_manager;

    public TableParserTwokey<int, TableDataConversation<int>> tableConversation = null;


    void Awake()
    {
        _maincamera = GameObject.Find("PrologueCamera");

        stepnumber = 0;

        string nationcode = GameOption.instance.GetNationCode();
        // The table file name is Narration_ followed by the nation code.
        string filePath = string.Format("NotBundle/Data/Table/GameData/Narration_{0}", nationcode);

        // Prologue_AniEvent children read this public table for their subtitles.
        if (tableConversation == null)
        {
            tableConversation = new TableParserTwokey<int, TableDataConversation<int>>(filePath, E_TABLE_EXTENSION.CSV, true);
        }

        if (SoundManager.instance)
            SoundManager.instance.PlayConnection(SoundDefine.ConnectionName.PROLOGUE, true, true);
    }

    void Start()
    {

        // Start runs after every Awake, so the camera found in Awake is available here.
        modelanimator = AnimationObj[0].GetComponent<Animator>();

        _maincamera.transform.parent = CameraObj[0].transform;
        _maincamera.transform.localPosition = Vector3.zero;

        loginst = false;
    }


    void SetPlay(int _num)
    {
        if (_num != 0)
        {
            Prologue_AniEvent obPrologue = AnimationObj[_num - 1].GetComponent<Prologue_AniEvent>();
            obPrologue.ReSetData();

            AnimationObj[_num - 1].SetActive(false);
            CameraObj[_num - 1].transform.parent.gameObject.SetActive(false);
        }

        AnimationObj[_num].SetActive(true);
        modelanimator = AnimationObj[_num].GetComponent<Animator>();
        CameraObj[_num].transform.parent.gameObject.SetActive(true);


        _maincamera.transform.parent = CameraObj[_num].transform;
        _maincamera.transform.localPosition = Vector3.zero;

        // The coroutine is started by name and reopens NextPlay one second later.
        StartCoroutine("SkipSet");
    }

    // Update is called once per frame
    void Update()
    {

        if (modelanimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
        {
            if (loginst == false)
                NextPlay();
        }
    }

    // Go to Next Scene
    public void OnClickSkip()
    {
        NextPlay();
    }


    void NextPlay()
    {
        if (loginst == false)
        {
            if (stepnumber + 1 < AnimationObj.Length)
            {
                // Locks advancing until SkipSet clears the flag.
                loginst = true;
                stepnumber++;
                SetPlay(stepnumber);
            }
            else
            {
                // No coroutine is started on this branch, so the lock stays and the prologue ends
                // only once.
                loginst = true;

                Prologue_AniEvent obPrologue = AnimationObj[stepnumber].GetComponent<Prologue_AniEvent>();
                obPrologue.ReSetData();

                if(entry_manager)
                {
                    entry_manager.ui_container.GetNGUI<UITexture>("TextureBG").gameObject.SetActive(true);
                }

                // The tutorial switch and chat connection run only when CheckAssetBundle returns
                // false.
                if (!GameSetting.GetInstance().CheckAssetBundle())
                {
                    if (WorldMap_PacketManager.instance != null)
                        WorldMap_PacketManager.instance.ChangeSingleMode(SingleDungeonType.TUTORIAL, false);
                    if (UI_Chatting.instance != null)
                        UI_Chatting.instance.StartConnect();
                }
            }

        }
    }

    // Stop Sound before moving on next Animation because user may not press skip button to explictly stop sound
    public void StopSound()
    {
        // Stops the current step's sound without resetting its title.
        Prologue_AniEvent obPrologue = AnimationObj[stepnumber].GetComponent<Prologue_AniEvent>();
        if(obPrologue != null)
            obPrologue.StopSound();
    }

    /// <summary>
    /// WaitForSeconds counts scaled game time.
    /// </summary>
    IEnumerator SkipSet()
    {
        yield return new WaitForSeconds(1);
        loginst = false;
    }
}
