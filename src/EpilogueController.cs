/*
 * Plays an epilogue as a series of animation steps, one per AnimationObj entry, with a single
 * camera moved under the matching CameraObj entry at each step. StartEpilogue must be called
 * first: it finds or loads the camera, stores the title object and finish callback, starts the
 * music and binds the first Animator. Update then advances through NextPlay whenever the current
 * clip finishes, and a skip click advances the same way. After the last step, loginst latches to
 * true, that step's event component is reset and the finish callback runs once.
 */
using UnityEngine;


public class EpilogueController : MonoBehaviour
{
    /// <summary>
    /// AnimationObj and CameraObj are read with the same index, so their entries must line up step
    /// by step.
    /// </summary>
    public GameObject[] AnimationObj;
    public GameObject[] CameraObj;

    public GameObject _title;

    public string _bgmsound;

    private GameObject _maincamera;
    private int stepnumber;
    private Animator modelanimator;
    private bool loginst;

    private EndEpilogue end_event;

    public void StartEpilogue(GameObject _title_obj, EndEpilogue _end_event)
    {
        // The camera is looked up in the scene by name first, and the prefab is loaded only if
        // none is found.
        if (_maincamera == null)
        {
            _maincamera = GameObject.Find("epilogue01Camera");
        }

        if(_maincamera == null)
        {
            GameObject asset_UIPropPrefab = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/epilogue01/epilogue01Camera", false, false) as GameObject;
            if (asset_UIPropPrefab != null)
            {
                _maincamera = (GameObject)Instantiate(asset_UIPropPrefab);
            }
        }

        if (_maincamera != null)
        {
            // CameraObj needs at least one entry here; the camera sits at the origin of the first
            // step's camera point.
            _maincamera.transform.parent = CameraObj[0].transform;
            _maincamera.transform.localPosition = Vector3.zero;
        }

        end_event = null;
        end_event = _end_event;
        _title = _title_obj;

        stepnumber = 0;

        if (SoundManager.instance && _bgmsound != null)
            SoundManager.instance.PlayConnection(_bgmsound, true, false);

        // Update reads this Animator every frame, so StartEpilogue has to run before the first
        // Update.
        modelanimator = AnimationObj[0].GetComponent<Animator>();
	    // While false, NextPlay may advance; it only becomes true once the last step has finished.
	    loginst = false;
	}

    /// <summary>
    /// Hides step _num - 1 and shows step _num. For _num = 2, step 1's sound and title are reset,
    /// its animation and camera rig are deactivated, and then step 2's are activated. Step 0 has no
    /// previous step to hide.
    /// </summary>
    void SetPlay(int _num)
    {
        if (_num != 0)
        {
            Epilogue_AniEvent obEpilogue = AnimationObj[_num - 1].GetComponent<Epilogue_AniEvent>();
            obEpilogue.ReSetData();

            AnimationObj[_num - 1].SetActive(false);
            CameraObj[_num - 1].transform.parent.gameObject.SetActive(false);
        }

        AnimationObj[_num].SetActive(true);
        modelanimator = AnimationObj[_num].GetComponent<Animator>();
        CameraObj[_num].transform.parent.gameObject.SetActive(true);


        _maincamera.transform.parent = CameraObj[_num].transform;
        _maincamera.transform.localPosition = Vector3.zero;
    }


    // Update is called once per frame
    void Update()
    {

        // A normalized time of 1 or more on layer 0 means the current state has played through at
        // least once.
        if (modelanimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
        {
            if(loginst == false)
                NextPlay();
        }
    }

    // Go to Next Scene
    public void OnClickSkip()
    {
        NextPlay();
    }


    public void NextPlay()
    {
        if (loginst == false)
        {
            // With 3 steps and stepnumber 2, 3 < 3 fails, so the end branch runs.
            if (stepnumber + 1 < AnimationObj.Length)
            {
                stepnumber++;
                SetPlay(stepnumber);
            }
            else
            {
                // Set first, so neither Update nor a later skip can advance again or call
                // end_event a second time.
                loginst = true;

                Epilogue_AniEvent obEpilogue = AnimationObj[stepnumber].GetComponent<Epilogue_AniEvent>();
                obEpilogue.ReSetData();

                if (end_event != null)
                {
                    end_event();
                }

            }

        }

    }
}
