using UnityEngine;
using RENNOTIA;

/// <summary>
/// Makes the objects that live across scenes once the entry's asset step is done: the tables, the
/// common UI's managers, the sound and the quest managers; and the MMO HUD's joystick, which the
/// single-player contents drop and the MMO scenes load again (the world map's UI is hidden with it; the
/// MMO scene's Initialize shows it again). Each is made once; what comes from a prefab is made only
/// when its asset exists.
/// </summary>
public static class CreateDontDestroy
{
	public static GameObject joystick_mmo;

	public static void CreateDontDestroyObjects_Table()
	{
		Object.DontDestroyOnLoad(TableManager.instance.gameObject);
	}

	public static void CreateDontDestroyObjects_UI()
	{
		if (EventSystemObject.instance == null)
		{
			new GameObject("EventSystemObject").AddComponent<EventSystemObject>();
		}
		Object.DontDestroyOnLoad(AlarmMessageManager.instance.gameObject);
		Object.DontDestroyOnLoad(NoticeManager.instance.gameObject);
	}

	public static void CreateDontDestroyObjects_Sound()
	{
		if (SoundManager.instance == null)
		{
			CreateFromPrefab("Prefabs/ETC/SoundManager");
		}
	}

	public static void CreateDontDestroyObjects_Quest()
	{
		Object.DontDestroyOnLoad(QuestGuideManager.instance.gameObject);
		Object.DontDestroyOnLoad(PathGuideManager.instance.gameObject);
	}

	public static void Load_MMOUI()
	{
		if (joystick_mmo != null)
		{
			return;
		}
		joystick_mmo = CreateFromPrefab("Prefabs/ETC/UI_Joystick");
		if (joystick_mmo != null)
		{
			joystick_mmo.name = "UI_Joystick";
			Object.DontDestroyOnLoad(joystick_mmo);
		}
	}

	public static void Destroy_MMOUI()
	{
		if (joystick_mmo != null)
		{
			Object.Destroy(joystick_mmo);
			joystick_mmo = null;
		}
		if (UI_WorldMap.instance != null)
		{
			UI_WorldMap.instance.VisibleOff();
		}
	}

	static GameObject CreateFromPrefab(string _path)
	{
		Object prefab = AssetBundleManager.instance.Load(_path, false, false);
		return prefab != null ? Object.Instantiate(prefab) as GameObject : null;
	}
}
