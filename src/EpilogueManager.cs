/*
 * Sets up and tears down one epilogue run. StartEpilogue stops the chat UI, marks the epilogue
 * popup in SupportManager, and instantiates a UI prefab under this object to find the title. It
 * then loads the epilogue prefab for the given type and passes its EpilogueController the title
 * along with EndEpilogue as the finish callback. EndEpilogue reverses these steps and destroys the
 * UI, the epilogue and this manager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EpilogueManager : MonoBehaviour
{
    public GameObject uiObj;

    public GameObject _title;

    private EpilogueController curEpilogue;

    public void StartEpilogue(EpilogueType _type)
    {
        // Only Type_1 and Type_2 set a prefab path below.
        string epilogue_str = string.Empty;

        if (UI_Chatting.instance != null)
            UI_Chatting.instance.StopChat_UI();

        SupportManager.instance.SceneSetting(PopupName.Epilogue, false);

        //UI
        uiObj = Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/Prologue/UIPrologue", true, false)) as GameObject;
        if (uiObj != null)
        {
            uiObj.transform.parent = gameObject.transform;


            // The controller's event children show and hide this title object.
            _title = uiObj.transform.Find("CommonUI/Title").gameObject;
        }

        //Animation.
        if(_type == EpilogueType.Type_1)
        {
            epilogue_str = "Prefabs/OutGame/epilogue01/epilogue01";
        }
        else if (_type == EpilogueType.Type_2)
        {
            epilogue_str = "Prefabs/OutGame/epilogue02/epilogue02";
        }

        GameObject ani_Epilogue = Instantiate(RENNOTIA.AssetBundleManager.instance.Load(epilogue_str, true, false)) as GameObject;
        if (ani_Epilogue != null)
        {
            ani_Epilogue.transform.parent = gameObject.transform;
            curEpilogue = ani_Epilogue.GetComponent<EpilogueController>();
            if(curEpilogue != null)
            {
                // The controller calls EndEpilogue after its last step, which ends the whole run.
                curEpilogue.StartEpilogue(_title, EndEpilogue);
            }
        }
    }

    public void EndEpilogue()
    {
        if (UI_Chatting.instance != null)
            UI_Chatting.instance.StartChat_UI(SceneManager.GetActiveScene().name);

        SupportManager.instance.SceneSetting(PopupName.Epilogue, true);
        SupportManager.instance.CloseEpilogue();

        if (_title != null)
        {
            _title = null;
        }

        if (uiObj != null)
        {
            Destroy(uiObj);
            uiObj = null;
        }

        if(curEpilogue != null)
        {
            Destroy(curEpilogue.gameObject);
            curEpilogue = null;
        }

        // The manager destroys itself, so each instance serves a single epilogue.
        Destroy(gameObject);
    }

    /// <summary>
    /// Forwards to NextPlay, which ignores calls once the controller has finished.
    /// </summary>
    public void OnClickSkip()
    {
        if (curEpilogue != null)
        {
            curEpilogue.NextPlay();
        }
    }

}
