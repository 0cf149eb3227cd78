/*
 * Plays background music on one AudioSource and short effects on a fixed pool of AudioSources, run
 * by a single instance that survives scene loads. Callers pass either a music key, which
 * ChoiceName turns into a clip name, or an effect group, which LoadFromGroup turns into one
 * randomly chosen clip name. Both paths end in Load, which fetches the clip through the asset
 * bundle manager and caches it by name. PlaySFX gives a clip to the first idle pooled source and
 * names that source after the clip, which is the name StopSFX later matches. Volumes come from
 * GameOption when it exists, otherwise 0.5.
 */
using UnityEngine;
using UnityEngine.Audio;
using System;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour
{
	/// <summary>
	/// Set by the first Awake and reached by other scripts through this field; no code in this
	/// class clears it.
	/// </summary>
	public static SoundManager instance = null;
    /// <summary>
    /// Pool of effect sources. Only the array length set in the inspector matters, because
    /// CreatAudioSource overwrites every slot in Awake.
    /// </summary>
    public AudioSource[] fxSounds;
    public AudioSource musicSound;

	public GameObject effectSoundParent;
    /// <summary>
    /// Clip cache keyed by the bare clip name. Entries are only added, never removed, in this
    /// class.
    /// </summary>
    Dictionary<string, AudioClip> dicSoundPools = new Dictionary<string, AudioClip>();

	/// <summary>
	/// No code in this class sets this to false. Each public entry point checks it before touching
	/// any AudioSource.
	/// </summary>
	bool useSound = true;
 
	/// <summary>
	/// The first SoundManager to wake becomes instance, builds the effect pool and is kept across
	/// scene loads. Any later copy destroys its whole GameObject, so only one pool and one music
	/// source exist.
	/// </summary>
	private void Awake()
	{
		if (instance == null)
		{
			instance = this;
			// This runs only in the surviving instance, and it must finish before any PlaySFX
			// call, because PlaySFX reads every slot of fxSounds.
			CreatAudioSource();
			DontDestroyOnLoad(gameObject);
		}
		else if (instance != this)
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Replaces every slot of fxSounds with a new AudioSource on its own new GameObject. Each
	/// source plays once, doesn't start by itself and fades linearly to silence at 80 units. An
	/// array of length 0 gives an empty pool, and PlaySFX then drops every effect.
	/// </summary>
	void CreatAudioSource()
    {
		if (useSound)
		{
			for (int i = 0; i < fxSounds.Length; i++)
			{
				GameObject empty = new GameObject();
				fxSounds[i] = empty.AddComponent<AudioSource>();
				fxSounds[i].rolloffMode = AudioRolloffMode.Linear;
				fxSounds[i].loop = false;
				fxSounds[i].playOnAwake = false;
				fxSounds[i].maxDistance = 80f;
				// effectSoundParent must be assigned in the inspector, or this line throws on the
				// first slot and the pool stays partly built.
				empty.transform.parent = effectSoundParent.transform;
			}
		}
    }

	/// <summary>
	/// Applies the new volumes only to sources that already hold a clip. For example, if effects
	/// have played on slots 0–2 of a five-slot pool, only those three change. The untouched slots
	/// still get the right volume, because PlaySFX sets it again on every play.
	/// </summary>
	public void UpdateVolume(float bgmVolume, float sfxVolume)
	{
		if (useSound)
		{
			if (musicSound.clip != null)
			{
				musicSound.volume = bgmVolume;
			}

			for (int i = 0; i < fxSounds.Length; i++)
			{
				if (fxSounds[i].clip != null)
					fxSounds[i].volume = sfxVolume;
			}
		}
	}
 
	/// <summary>
	/// groupName may be a music key or a raw clip name, since ChoiceName returns unknown names
	/// unchanged. If the resolved clip is already on musicSound, the call does nothing. Asking
	/// again for the same music therefore neither restarts it nor applies a new isLoop or volume.
	/// </summary>
	public void PlayConnection(string groupName, bool isLoop = true, bool loadFromResourceFolder = false)
	{
		if (useSound)
		{
			AudioClip clip = Load(ChoiceName(groupName), loadFromResourceFolder);
			// A missing clip returns early, so whatever music is already playing keeps playing.
			if (clip == null) { return; }
			
			// Fallback volume used when no GameOption instance exists.
			float bgmVolume = 0.5f;
			if (GameOption.instance != null)
				bgmVolume = GameOption.instance.GetBGMVolume();

			//음악 플레이
			if (musicSound.clip != clip)
			{
				// The old track is stopped and playback is rewound before the new clip is
				// assigned, so the new clip starts from its beginning.
				musicSound.Stop();
				musicSound.clip = clip;
				musicSound.time = 0;

				musicSound.volume = bgmVolume;
				musicSound.loop = isLoop;
				musicSound.Play();
			}
		}
	}
 
	/// <summary>
	/// A sfxVolume of 0 means "use the option volume", so a caller can't force silence by passing
	/// 0. Any other value is used as given. For example, PlaySFX(clip) with no GameOption plays at
	/// 0.5, and PlaySFX(clip, 0.8f) plays at 0.8.
	/// </summary>
	public void PlaySFX(AudioClip audioClip, float sfxVolume = 0)
	{
		if (useSound)
		{
			if (audioClip == null) { return; }

			float sfxAudioVolume = 0.5f;

			if (sfxVolume == 0)
			{
				if (GameOption.instance != null)
					sfxAudioVolume = GameOption.instance.GetSFXVolume();
			}
			else
				sfxAudioVolume = sfxVolume;

			//빈 AudioSource를 찾아 재생
			for (int i = 0; i < fxSounds.Length; i++)
			{
				// Takes the lowest-index idle source. If every source is playing, the effect is
				// dropped without any notice.
				if (!fxSounds[i].isPlaying)
				{
					fxSounds[i].time = 0;
					fxSounds[i].volume = sfxAudioVolume;

					// Component.name is the GameObject's name, so this renames the source's object
					// to the clip name that StopSFX searches for.
					fxSounds[i].name = audioClip.name;
					// PlayOneShot plays the clip passed to it. Setting clip as well makes
					// UpdateVolume treat this source as in use.
					fxSounds[i].clip = audioClip;
					fxSounds[i].PlayOneShot(audioClip);

					break;
				}
			}
		}
	}

	/// <summary>
	/// Returns the cached clip for the name, or loads it through the asset bundle manager. The path
	/// is Sound/Impact/ plus the name, or NotBundle/Sound/Impact/ plus the name when
	/// loadFromResourceFolder is set. The cache key is the bare name, so once a name is cached the
	/// flag no longer matters. A failed load isn't cached, so the next call tries the load again.
	/// </summary>
	public AudioClip Load(string name, bool loadFromResourceFolder = false)
	{
		if (!useSound) { return null; }

		//딕셔너리가 없으면 새로 생성해준다.
		if (dicSoundPools == null) { dicSoundPools = new Dictionary<string, AudioClip>(); }
		// Dictionary keys can't be null, so a null name is replaced before the lookup.
		if (name == null) { name = string.Empty; }

		AudioClip clip;
		if (dicSoundPools.ContainsKey(name))
		{
			clip = dicSoundPools[name];
			return clip;
		}
		else
		{
			string path = "Sound/Impact/" + name;
			if (loadFromResourceFolder)
				path = "NotBundle/Sound/Impact/" + name;

			clip = RENNOTIA.AssetBundleManager.instance.Load(path, true, loadFromResourceFolder) as AudioClip;

			if (clip != null)
			{
				// Renames the loaded clip to the requested name, so clip.name matches its cache
				// key and the name PlaySFX later gives its source.
				clip.name = name;
				dicSoundPools.Add(name, clip);
				return clip;
			}
		}

		return null;
	}

	/// <summary>
	/// Picks one clip name from the group's list with the int form of UnityEngine.Random.Range,
	/// whose upper bound is exclusive. Every entry is therefore equally likely; for HIT the index
	/// runs from 0 to 5 over six names. An unknown group leaves name null, which Load replaces
	/// before the lookup. The clip always loads from the bundle path, because Load gets the default
	/// flag.
	/// </summary>
	public AudioClip LoadFromGroup(string groupName)
	{
		if (!useSound) { return null; }

		string name = null;

		if (groupName == SoundDefine.FX_GROUP.HIT)
		{
			string[] arrayAudioClipName = { "Impact_Beshot_Hard1", "Impact_Beshot_Hard2", "Impact_Beshot_Normal1", "Impact_Beshot_Normal2", "Impact_Beshot_Soft1", "Impact_Beshot_Soft2" };
			// Range(0, 6) returns 0 through 5, so all six hit names can be chosen and the index
			// never runs past the array.
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.DIE)
		{
			string[] arrayAudioClipName = { "mon_ghostwarrior_die_voice_01", "mon_ghostwarrior_die_voice_02", "mon_ghostwarrior_die_voice_03", "mon_ghostwarrior_die_voice_04" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.WARRIOR_HIT_VOICE)
		{
			string[] arrayAudioClipName = { "Voice_Warrior_Beshot1", "Voice_Warrior_Beshot2" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MACHO_HIT_VOICE)
		{
			string[] arrayAudioClipName = { "Voice_Macho_Beshot1", "Voice_Macho_Beshot2" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.BOW_HIT_VOICE)
		{
			string[] arrayAudioClipName = { "Voice_Archer_Beshot1", "Damage_Voice_2" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.SORCERER_HIT_VOICE)
		{
			string[] arrayAudioClipName = { "Voice_Sorcerer_Beshot1", "Voice_Sorcerer_Beshot2" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_SMALL1_CASTING)
		{
			string[] arrayAudioClipName = { "Voice_Mon_Small1_Casting_a", "Voice_Mon_Small1_Casting_b"};
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_SMALL1_DIE)
		{
			string[] arrayAudioClipName = { "Voice_Mon_Small1_Die_a", "Voice_Mon_Small1_Die_b"};
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_SMALL2_CASTING)
		{
			string[] arrayAudioClipName = { "Voice_Mon_Small2_Casting_a", "Voice_Mon_Small2_Casting_b" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_SMALL2_DIE)
		{
			string[] arrayAudioClipName = { "Voice_Mon_Small2_Die_a", "Voice_Mon_Small2_Die_b" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_SMALL3_CASTING)
		{
			string[] arrayAudioClipName = { "Voice_Mon_Small3_Casting_a", "Voice_Mon_Small3_Casting_b" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_SMALL3_DIE)
		{
			string[] arrayAudioClipName = { "Voice_Mon_Small3_Die_a", "Voice_Mon_Small3_Die_b" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_LARGE1_CASTING)
		{
			string[] arrayAudioClipName = { "Voice_Mon_Large1_Casting_a", "Voice_Mon_Large1_Casting_b" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_LARGE1_DIE)
		{
			string[] arrayAudioClipName = { "Voice_Mon_Large1_Die_a", "Voice_Mon_Large1_Die_b" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_LARGE2_CASTING)
		{
			string[] arrayAudioClipName = { "Voice_Mon_Large2_Casting_a", "Voice_Mon_Large2_Casting_b" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_LARGE2_DIE)
		{
			string[] arrayAudioClipName = { "Voice_Mon_Large2_Die_a", "Voice_Mon_Large2_Die_b" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_LARGE3_CASTING)
		{
			string[] arrayAudioClipName = { "Voice_Mon_Large3_Casting_a", "Voice_Mon_Large3_Casting_b" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_LARGE3_DIE)
		{
			string[] arrayAudioClipName = { "Voice_Mon_Large3_Die_a", "Voice_Mon_Large3_Die_b" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_BIG1_CASTING)
		{
			string[] arrayAudioClipName = { "Voice_Mon_Big1_Casting_a", "Voice_Mon_Big1_Casting_b" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_BIG1_DIE)
		{
			string[] arrayAudioClipName = { "Voice_Mon_Big1_Die_a", "Voice_Mon_Big1_Die_b" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_BIG2_CASTING)
		{
			string[] arrayAudioClipName = { "Voice_Mon_Big2_Casting_a", "Voice_Mon_Big2_Casting_b" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_BIG2_DIE)
		{
			string[] arrayAudioClipName = { "Voice_Mon_Big2_Die_a", "Voice_Mon_Big2_Die_b" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_BIG3_CASTING)
		{
			string[] arrayAudioClipName = { "Voice_Mon_Big3_Casting_a", "Voice_Mon_Big3_Casting_b" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_BIG3_DIE)
		{
			string[] arrayAudioClipName = { "Voice_Mon_Big3_Die_a", "Voice_Mon_Big3_Die_b" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_MAGICIAN1_CASTING)
		{
			string[] arrayAudioClipName = { "Voice_Mon_Magician1_Casting_a", "Voice_Mon_Magician1_Casting_b" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_MAGICIAN1_DIE)
		{
			string[] arrayAudioClipName = { "Voice_Mon_Magician1_Die_a", "Voice_Mon_Magician1_Die_b" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_MAGICIAN2_CASTING)
		{
			string[] arrayAudioClipName = { "Voice_Mon_Magician2_Casting_a", "Voice_Mon_Magician2_Casting_b" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_MAGICIAN2_DIE)
		{
			string[] arrayAudioClipName = { "Voice_Mon_Magician2_Die", "Voice_Mon_Magician2_Die_b" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_MAGICIAN3_CASTING)
		{
			string[] arrayAudioClipName = { "Voice_Mon_Magician3_Casting_a", "Voice_Mon_Magician3_Casting_b" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_MAGICIAN3_DIE)
		{
			string[] arrayAudioClipName = { "Voice_Mon_Magician3_Die_a", "Voice_Mon_Magician3_Die_b" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_HUMANMALE1_CASTING)
		{
			string[] arrayAudioClipName = { "Voice_Mon_HumanMale1_Casting_a", "Voice_Mon_HumanMale1_Casting_b" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_HUMANMALE1_DIE)
		{
			string[] arrayAudioClipName = { "Voice_Mon_HumanMale1_Die_a", "Voice_Mon_HumanMale1_Die_b" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_HUMANMALE2_CASTING)
		{
			string[] arrayAudioClipName = { "Voice_Mon_HumanMale2_Casting_a", "Voice_Mon_HumanMale2_Casting_b" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_HUMANMALE2_DIE)
		{
			string[] arrayAudioClipName = { "Voice_Mon_HumanMale2_Die_a", "Voice_Mon_HumanMale2_Die_b" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_HUMANMALE3_CASTING)
		{
			string[] arrayAudioClipName = { "Voice_Mon_HumanMale3_Casting_a", "Voice_Mon_HumanMale3_Casting_b" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_HUMANMALE3_DIE)
		{
			string[] arrayAudioClipName = { "Voice_Mon_HumanMale3_Die_a", "Voice_Mon_HumanMale3_Die_b" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_HUMANFEMALE1_CASTING)
		{
			string[] arrayAudioClipName = { "Voice_Mon_HumanFemale1_Casting_a", "Voice_Mon_HumanFemale1_Casting_b" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_HUMANFEMALE1_DIE)
		{
			string[] arrayAudioClipName = { "Voice_Mon_HumanFemale1_Die_a", "Voice_Mon_HumanFemale1_Die_b" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_HUMANFEMALE2_CASTING)
		{
			string[] arrayAudioClipName = { "Voice_Mon_HumanFemale2_Casting_a", "Voice_Mon_HumanFemale2_Casting_b" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_HUMANFEMALE2_DIE)
		{
			string[] arrayAudioClipName = { "Voice_Mon_HumanFemale2_Die_a", "Voice_Mon_HumanFemale2_Die_b" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_HUMANFEMALE3_CASTING)
		{
			string[] arrayAudioClipName = { "Voice_Mon_HumanFemale3_Casting_a", "Voice_Mon_HumanFemale3_Casting_b" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_HUMANFEMALE3_DIE)
		{
			string[] arrayAudioClipName = { "Voice_Mon_HumanFemale3_Die_a", "Voice_Mon_HumanFemale3_Die_b" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_MONKEY1_A_CASTING)
		{
			string[] arrayAudioClipName = { "Voice_Mon_Monkey1_Casting_a", "Voice_Mon_Monkey1_Casting_a-01" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_MONKEY1_A_DIE)
		{
			string[] arrayAudioClipName = { "Voice_Mon_Monkey1_Die_a", "Voice_Mon_Monkey1_Die_a-01" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_MONKEY1_B_CASTING)
		{
			string[] arrayAudioClipName = { "Voice_Mon_Monkey1_Casting_b", "Voice_Mon_Monkey1_Casting_b-01" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_MONKEY1_B_DIE)
		{
			string[] arrayAudioClipName = { "Voice_Mon_Monkey1_Die_b", "Voice_Mon_Monkey1_Die_b-01" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_MONKEY2_CASTING)
		{
			string[] arrayAudioClipName = { "Voice_Mon_Monkey2_Casting_a", "Voice_Mon_Monkey2_Casting_b" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_MONKEY2_DIE)
		{
			string[] arrayAudioClipName = { "Voice_Mon_Monkey2_Die_a", "Voice_Mon_Monkey2_Die_b" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_ATTACK_SWORD_1)
		{
			string[] arrayAudioClipName = { "Impact_Sword_Swing9", "Impact_Sword_Swing10", "Impact_Sword_Swing11" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_ATTACK_LANDSTOMP)
		{
			string[] arrayAudioClipName = { "Impact_Land_Stomp1", "Impact_Land_Stomp2" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.MON_ATTACK_BOW)
		{
			string[] arrayAudioClipName = { "Impact_Mon_Bow_Shooting1", "Impact_Mon_Bow_Shooting2" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}
		else if (groupName == SoundDefine.FX_GROUP.TICK)
		{
			// Both entries are the same, so TICK always resolves to one clip while using the same
			// picking code as the other groups.
			string[] arrayAudioClipName = { "Tick", "Tick" };
			name = arrayAudioClipName[UnityEngine.Random.Range(0, arrayAudioClipName.Length)];
		}

		// Every branch ends here, so a group clip is cached under its own name and later picks of
		// the same name skip the asset load.
		return Load(name);
	}

	/// <summary>
	/// Maps a music key to a clip name by case-insensitive ordinal comparison, and the first match
	/// wins. An unmatched key is returned unchanged. groupName must not be null, because Equals is
	/// called on it. Several keys share one clip: BGM, INGAME, BGM_InGamePlay and EPILOGUE_1 all
	/// give BGM_Common_GamePlay. Switching between those keys therefore doesn't restart the music,
	/// because of the same-clip check in PlayConnection.
	/// </summary>
	public string ChoiceName(string groupName)
	{
		string name = groupName;

		// OrdinalIgnoreCase makes "bgm" and "BGM" select the same track, so callers don't need to
		// match the case of the SoundDefine constants.
		if (groupName.Equals(SoundDefine.ConnectionName.BGM, StringComparison.OrdinalIgnoreCase))
		{
			name = "BGM_Common_GamePlay";
		}
		else if (groupName.Equals(SoundDefine.ConnectionName.BOSS, StringComparison.OrdinalIgnoreCase))
		{
			name = "BGM_FightBoss";
		}
		else if (groupName.Equals(SoundDefine.ConnectionName.INGAME, StringComparison.OrdinalIgnoreCase))
		{
			name = "BGM_Common_GamePlay";
		}
		else if (groupName.Equals(SoundDefine.ConnectionName.LOBBY_BGM, StringComparison.OrdinalIgnoreCase))
		{
			name = "BGM_MMOLobby1_BlossomTown";
		}
		else if (groupName.Equals(SoundDefine.ConnectionName.MISSION_CLEAR, StringComparison.OrdinalIgnoreCase))
		{
			name = "BGM_Impact_StageClear";
		}
		else if (groupName.Equals(SoundDefine.ConnectionName.MISSION_FAIL, StringComparison.OrdinalIgnoreCase))
		{
			name = "BGM_Impact_MissionFail";
		}
		else if (groupName.Equals(SoundDefine.ConnectionName.LOGIN, StringComparison.OrdinalIgnoreCase))
		{
			name = "BGM_Login";
		}
		else if (groupName.Equals(SoundDefine.ConnectionName.BGM_BaseCamp, StringComparison.OrdinalIgnoreCase))
		{
			name = "BGM_Common_Lobby";
		}
		else if (groupName.Equals(SoundDefine.ConnectionName.BGM_MMOLobby_BlossomTown, StringComparison.OrdinalIgnoreCase))
		{
			name = "BGM_MMOLobby1_BlossomTown";
		}
		else if (groupName.Equals(SoundDefine.ConnectionName.BGM_GuildLobby, StringComparison.OrdinalIgnoreCase))
		{
			name = "BGM_Guild_Lobby";
		}
		else if (groupName.Equals(SoundDefine.ConnectionName.BGM_InGamePlay, StringComparison.OrdinalIgnoreCase))
		{
			name = "BGM_Common_GamePlay";
		}
		else if (groupName.Equals(SoundDefine.ConnectionName.BGM_MMOField_Mountain, StringComparison.OrdinalIgnoreCase))
		{
			name = "BGM_MMOField1_Mountain";
		}
		else if (groupName.Equals(SoundDefine.ConnectionName.BGM_MMOField_Desert, StringComparison.OrdinalIgnoreCase))
		{
			name = "BGM_MMOField2_Desert";
		}
		else if (groupName.Equals(SoundDefine.ConnectionName.BGM_MMOField_Hell, StringComparison.OrdinalIgnoreCase))
		{
			name = "BGM_MMOField3_Hell";
		}
		else if (groupName.Equals(SoundDefine.ConnectionName.BGM_BossRaid_1, StringComparison.OrdinalIgnoreCase))
		{
			name = "BGM_Single_PVE";
		}
		else if (groupName.Equals(SoundDefine.ConnectionName.BGM_CharacterSelect, StringComparison.OrdinalIgnoreCase))
		{
			name = "BGM_CharacterSelect";
		}
		else if (groupName.Equals(SoundDefine.ConnectionName.BGM_Tutorial, StringComparison.OrdinalIgnoreCase))
		{
			name = "BGM_Tutorial";
		}
		else if (groupName.Equals(SoundDefine.ConnectionName.PROLOGUE, StringComparison.OrdinalIgnoreCase))
		{
			// PROLOGUE reuses the guild lobby track and EPILOGUE_2 reuses the hell field track, so
			// these keys have no clips of their own.
			name = "BGM_Guild_Lobby";
		}
		else if (groupName.Equals(SoundDefine.ConnectionName.EPILOGUE_1, StringComparison.OrdinalIgnoreCase))
		{
			name = "BGM_Common_GamePlay";
		}
		else if (groupName.Equals(SoundDefine.ConnectionName.EPILOGUE_2, StringComparison.OrdinalIgnoreCase))
		{
			name = "BGM_MMOField3_Hell";
		}

		return name;
	}
	
	/// <summary>
	/// Stops every pooled source but leaves their names and clips in place. UpdateVolume still
	/// treats them as in use, and StopSFX won't match them because it also requires isPlaying.
	/// </summary>
	public void AllStopSFX()
    {
		if (useSound)
		{
			for (int i = 0; i < fxSounds.Length; i++)
			{
				// Runs over the whole pool, including sources that never played. Stop on an idle
				// source changes nothing.
				fxSounds[i].Stop();
			}
		}
    }
	
	/// <summary>
	/// A null name does nothing. Only the first playing source with that name is stopped, so if one
	/// clip is playing on two sources, one call stops one of them.
	/// </summary>
	public void StopSFX(string name = null)
	{
		if (useSound)
		{
			if (name != null)
			{
				for (int i = 0; i < fxSounds.Length; i++)
				{
					// The source's object name is compared against the plain name set in PlaySFX.
					if (fxSounds[i].name == name && fxSounds[i].isPlaying)
					{
						// Reset before stopping, so this source no longer carries the clip name
						// once it is idle and is only renamed again when PlaySFX reuses it.
						fxSounds[i].name = "SoundManager";
						fxSounds[i].Stop();
						break;
					}
				}
			}
		}
	}
}
