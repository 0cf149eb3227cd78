/*
 * Drives a seal stone's visible side: it switches between the "Normal" and "Broken" child models,
 * flashes their emission white on a hit and moves the stone between StartPos and EndPos. Hits come
 * in through Hit, which plays feedback and passes the Hit_Data to SealStoneStateManager. The
 * manager's states call back into Init, Normal, Broken, Die and the animator getters. The public
 * state field is the shared flag that tells the manager and the flash which model is current.
 * Awake must run before any of this, since it caches the children, animators and materials.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SealStoneController : MonoBehaviour 
{
	/// <summary>
	/// Normal or Broken. SealStoneStateManager.StateHit reads it to choose Hit or BrokenHit, and
	/// _Hit reads it to choose which materials to flash.
	/// </summary>
	public eSealStoneState state;

	GameObject normal_sealstone;
	GameObject broken_sealstone;
	Animator normal_ani;
	Animator broken_ani;
	public Vector3 StartPos;
	public Vector3 EndPos;
	
	/// <summary>
	/// Lerp parameter for UpdatePos. It adds up seconds across calls, and only this class writes
	/// it.
	/// </summary>
	float factor = 0;

	SealStoneStateManager state_manager;
	public UnitData unit_data = null;

	Material normal_material = null;
	Material normal_object_material = null;
	Material broken_material = null;

	/// <summary>
	/// Emission colours captured in Awake, so that _Hit can put them back after the white flash.
	/// </summary>
	Color normal_renderer_color;
	Color normal_renderer_object_color;
	Color broken_renderer_color;

	void Awake ()
	{
		normal_sealstone = transform.Find("Normal").gameObject;
		broken_sealstone = transform.Find("Broken").gameObject;

		normal_ani = normal_sealstone.GetComponent<Animator>();
		broken_ani = broken_sealstone.GetComponent<Animator>();
		state_manager = GetComponent<SealStoneStateManager>();
		unit_data = GetComponent<UnitData>();
		
		// If a child named "probe01" or "Object001" is missing, Find returns null and calling
		// GetComponentInChildren on it throws.
		SkinnedMeshRenderer normal_renderer = normal_sealstone.transform.Find("probe01").GetComponentInChildren<SkinnedMeshRenderer>();
		SkinnedMeshRenderer normal_object = normal_sealstone.transform.Find("Object001").GetComponentInChildren<SkinnedMeshRenderer>();
		SkinnedMeshRenderer broken_renderer = broken_sealstone.transform.Find("probe01").GetComponentInChildren<SkinnedMeshRenderer>();

		if (normal_renderer != null)
		{
			// Renderer.materials returns this renderer's own material instances, so the colour
			// changes made later affect only this stone. The first material whose name contains
			// "Probe01" is kept.
			for(int i = 0; i<normal_renderer.materials.Length; ++i)
			{
				if (normal_renderer.materials[i].name.Contains("Probe01"))
				{
					normal_material = normal_renderer.materials[i];

					// If the shader has no _Emit property, the saved colour keeps its default
					// value, and _Hit later writes that default back.
					if (normal_renderer.materials[i].HasProperty("_Emit"))
					{
						normal_renderer_color = normal_renderer.materials[i].GetColor("_Emit");
					}
					break;
				}
			}
		}

		if (normal_object != null)
		{
			for(int i = 0; i<normal_object.materials.Length; ++i)
			{
				if (normal_object.materials[i].name.Contains("Probe01"))
				{
					normal_object_material = normal_object.materials[i];
					
					if (normal_object.materials[i].HasProperty("_Emit"))
					{
						normal_renderer_object_color = normal_object.materials[i].GetColor("_Emit");
					}
					break;
				}
			}
		}

		if (broken_renderer != null)
		{
			for(int i = 0; i<broken_renderer.materials.Length; ++i)
			{
				if (broken_renderer.materials[i].name.Contains("Probe01"))
				{
					broken_material = broken_renderer.materials[i];

					if (broken_renderer.materials[i].HasProperty("_Emit"))
					{
						broken_renderer_color = broken_renderer.materials[i].GetColor("_Emit");
					}
					break;
				}
			}
		}
	}

	void Start()
	{
	}

	public void Init()
	{
		// Called by the Create state. It marks the stone as Normal before the model is shown.
		state = eSealStoneState.Normal;
	}

	public void Normal()
	{
		normal_sealstone.SetActive(true);
		broken_sealstone.SetActive(false);
	}

	public void Broken()
	{
		SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.SEAL_STONE_HALF_BREAK), 0f);
		state = eSealStoneState.Broken;
		normal_sealstone.SetActive(false);
		broken_sealstone.SetActive(true);
	}

	/// <summary>
	/// Call once per frame. Lerp clamps its parameter to 1, so the stone reaches EndPos after about
	/// one second in total. For example, at a deltaTime of 0.016 it takes about 63 calls, and the
	/// method then returns true.
	/// </summary>
	public bool UpdatePos()
	{
		factor += Time.deltaTime;
		transform.position = Vector3.Lerp(StartPos, EndPos, factor);
		LogMgr.Log(LogEnum.Default, "UpdatePos : {0}, {1}, {2}", StartPos, EndPos, transform.position);
		if (transform.position == EndPos)

			return true;
		
		return false;
	}

	public Animator GetNormalSealStoneAnimator()
	{
		return normal_ani;
	}

	public Animator GetBrokenSealStoneAnimator()
	{
		return broken_ani;
	}

	/// <summary>
	/// The flash coroutine starts before the state change, so the flash reads state as it was
	/// before the state manager reacts to this hit.
	/// </summary>
	public void Hit(Hit_Data hit_data_)
	{
		StartCoroutine(_Hit());

		SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.SEAL_STONE_HIT), 0f);
		state_manager.StateHit(hit_data_);
	}

	/// <summary>
	/// Turns the current model's emission white for 0.3 seconds. The state is read again after the
	/// wait, so if Broken() ran in between, the broken material's colour is the one restored.
	/// </summary>
	IEnumerator _Hit()
	{
		if (state == eSealStoneState.Normal)
		{
			normal_material.SetColor("_Emit", Color.white);
			normal_object_material.SetColor("_Emit", Color.white);
		}
		else
		{
			broken_material.SetColor("_Emit", Color.white);
		}
		
		yield return new WaitForSeconds(0.3f);
		if (state == eSealStoneState.Normal)
		{
			normal_material.SetColor("_Emit", normal_renderer_color);
			normal_object_material.SetColor("_Emit", normal_renderer_object_color);
		}
		else
		{
			broken_material.SetColor("_Emit", broken_renderer_color);
		}
	}
	
	/// <summary>
	/// Gives this GameObject back to SpawnManager under this unit's id.
	/// </summary>
	public void Die()
	{
        SpawnManager.instance.ReleaseSealStone(unit_data.unitId, gameObject);
	}
}
