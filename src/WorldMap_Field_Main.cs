/*
 * Sets itself as the static instance when the scene object wakes, starts a coroutine that makes
 * sure a sound manager exists and plays the scene's music, and instantiates each non-null prefab
 * in lst_prefab, keeping the copies in tempinsobj. OnDestroy destroys those copies and clears the
 * static reference.
 */
using RENNOTIA;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class WorldMap_Field_Main : MonoBehaviour
{
    #region SingleTon
    public static WorldMap_Field_Main instance = null;
    #endregion

    public List<GameObject> lst_prefab;
    public List<GameObject> tempinsobj;
    #region
    private void Awake()
    {
        instance = this;

        StartCoroutine("LoadSoundManager");

        for (int i = 0; i < lst_prefab.Count; i++)
        {
            LogMgr.Log(LogEnum.Default, "{0}, lst_prefab i : {1}, value : {2}", name, i, lst_prefab[i]);
            if (lst_prefab[i] == null)
                continue;

            GameObject obj = Instantiate<GameObject>(lst_prefab[i]);
            if (obj == null)
                continue;

            // Copies take the prefab's name, dropping the "(Clone)" suffix Unity adds, and are
            // tracked so OnDestroy can remove them.
            obj.name = lst_prefab[i].name;
            tempinsobj.Add(obj);
        }
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    public string Bgm_Name;
	private IEnumerator LoadSoundManager()
	{
		Bgm_Name = GlobalUtil.GetApplicationLoaded_SceneBgmName();

		// Null 체크
		if (SoundManager.instance == null)
		{
			Instantiate(AssetBundleManager.instance.Load("Prefabs/ETC/SoundManager", false, false));
		}

		// Waits one frame after creating the sound manager before calling into
		// SoundManager.instance.
		yield return null;        

		if(null != Bgm_Name)
		{
			SoundManager.instance.PlayConnection(Bgm_Name, true, false);
		}
		else
		{
			LogMgr.LogWarning(LogEnum.Default, "No BGMSOUND..... Table no setting bgmname : {0}", Bgm_Name);			
		}
	}
    private void OnDestroy()
    {
        for (int i = 0; i < tempinsobj.Count; i++)
        {
            Destroy(tempinsobj[i]);
            tempinsobj[i] = null;
            lst_prefab[i] = null;
        }
        instance = null;
    }

    #endregion
}
