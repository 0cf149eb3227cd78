/*
 * Scrolls a mesh's _NormalTex and _MaskTex textures by writing growing UV offsets to its material
 * every frame. Awake caches the MeshRenderer and applies the inspector scale (x, y) and base
 * offset (z, w) from NORMAL_VALUE and MASK_VALUE, and Init reapplies them. Update adds
 * speed-driven distances to or from those base offsets according to each direction setting.
 */
using UnityEngine;

public class MeshAnimation : MonoBehaviour
{
	/// <summary>
	/// Scale is packed in x and y and the starting offset in z and w; MASK_VALUE uses the same
	/// layout.
	/// </summary>
	public Vector4 NORMAL_VALUE;
	public Vector4 MASK_VALUE;

	[Space(10)]
	public OFFSET_DIRECTION Normal_OffsetX_Direction;
	public float Normal_OffsetX_Speed;
	public OFFSET_DIRECTION Normal_OffsetY_Direction;
	public float Normal_OffsetY_Speed;

	[Space(10)]
	public OFFSET_DIRECTION Mask_OffsetX_Direction;
	public float Mask_OffsetX_Speed;
	public OFFSET_DIRECTION Mask_OffsetY_Direction;
	public float Mask_OffsetY_Speed;


	/// <summary>
	/// Reading .material gives this renderer its own material instance, so other objects sharing
	/// the material do not scroll.
	/// </summary>
	private MeshRenderer transformMesh;

	private MeshAnimationData _CurrData;

	/// <summary>
	/// Accumulated scroll distances that grow every frame; Init does not reset them, so scrolling
	/// continues from the new base.
	/// </summary>
	private float Normal_valueX;
	private float Normal_valueY;
	private float Mask_valueX;
	private float Mask_valueY;

	private Vector4 tmpNormal;
	private Vector4 tmpMask;
	/// <summary>
	/// Speeds are scaled per frame, not per second: speed 2 moves the offset by 0.02 each frame, so
	/// a full tile of 1.0 takes 50 frames.
	/// </summary>
	private float pivot = 0.01f;

	// Use this for initialization
	public void Init()
	{
		_CurrData = new MeshAnimationData();
		_CurrData.Normal = NORMAL_VALUE;
		_CurrData.Mask = MASK_VALUE;

		transformMesh.material.SetTextureScale("_NormalTex", new Vector2(_CurrData.Normal.x, _CurrData.Normal.y));
		transformMesh.material.SetTextureOffset("_NormalTex", new Vector2(_CurrData.Normal.z, _CurrData.Normal.w));
		transformMesh.material.SetTextureScale("_MaskTex", new Vector2(_CurrData.Mask.x, _CurrData.Mask.y));
		transformMesh.material.SetTextureOffset("_MaskTex", new Vector2(_CurrData.Mask.z, _CurrData.Mask.w));
	}

	private void Awake()
	{
		transformMesh = transform.GetComponent<MeshRenderer>();
		_CurrData = new MeshAnimationData();
		_CurrData.Normal = NORMAL_VALUE;
		_CurrData.Mask = MASK_VALUE;

		transformMesh.material.SetTextureScale("_NormalTex", new Vector2(_CurrData.Normal.x, _CurrData.Normal.y));
		transformMesh.material.SetTextureOffset("_NormalTex", new Vector2(_CurrData.Normal.z, _CurrData.Normal.w));
		transformMesh.material.SetTextureScale("_MaskTex", new Vector2(_CurrData.Mask.x, _CurrData.Mask.y));
		transformMesh.material.SetTextureOffset("_MaskTex", new Vector2(_CurrData.Mask.z, _CurrData.Mask.w));
	}

	/* Update Animation to Use Offset */
	// Update is called once per frame
	void Update()
	{
		// Skips scrolling when Awake found no MeshRenderer.
		if (transformMesh == null) return;

		Normal_valueX += Normal_OffsetX_Speed * pivot;
		Normal_valueY += Normal_OffsetY_Speed * pivot;

		// The four branches only choose signs: MINUS subtracts the distance, PLUS adds it. For
		// example, base z 0.5 with distance 0.2 gives 0.3 under MINUS.
		if (Normal_OffsetX_Direction.Equals(OFFSET_DIRECTION.MINUS))
		{
			if (Normal_OffsetY_Direction.Equals(OFFSET_DIRECTION.MINUS))
			{

				tmpNormal = new Vector4(
					_CurrData.Normal.x,
					_CurrData.Normal.y,
					_CurrData.Normal.z - Normal_valueX,
					_CurrData.Normal.w - Normal_valueY
				);
			}
			else
			{
				tmpNormal = new Vector4(
					_CurrData.Normal.x,
					_CurrData.Normal.y,
					_CurrData.Normal.z - Normal_valueX,
					_CurrData.Normal.w + Normal_valueY
				);
			}
		}
		else
		{
			if (Normal_OffsetY_Direction.Equals(OFFSET_DIRECTION.MINUS))
			{

				tmpNormal = new Vector4(
					_CurrData.Normal.x,
					_CurrData.Normal.y,
					_CurrData.Normal.z + Normal_valueX,
					_CurrData.Normal.w - Normal_valueY
				);
			}
			else
			{
				tmpNormal = new Vector4(
					_CurrData.Normal.x,
					_CurrData.Normal.y,
					_CurrData.Normal.z + Normal_valueX,
					_CurrData.Normal.w + Normal_valueY
				);
			}
		}

		// Only z and w are written; scale stays as set at startup.
		transformMesh.material.SetTextureOffset("_NormalTex", new Vector2(tmpNormal.z, tmpNormal.w));


		// The mask scrolls by the same scheme, with its own speeds and directions.
		Mask_valueX += Mask_OffsetX_Speed * pivot;
		Mask_valueY += Mask_OffsetY_Speed * pivot;

		if (Mask_OffsetX_Direction.Equals(OFFSET_DIRECTION.MINUS))
		{
			if (Mask_OffsetY_Direction.Equals(OFFSET_DIRECTION.MINUS))
			{

				tmpMask = new Vector4(
					_CurrData.Mask.x,
					_CurrData.Mask.y,
					_CurrData.Mask.z - Mask_valueX,
					_CurrData.Mask.w - Mask_valueY
				);
			}
			else
			{
				tmpMask = new Vector4(
					_CurrData.Mask.x,
					_CurrData.Mask.y,
					_CurrData.Mask.z - Mask_valueX,
					_CurrData.Mask.w + Mask_valueY
				);
			}
		}
		else
		{
			if (Mask_OffsetY_Direction.Equals(OFFSET_DIRECTION.MINUS))
			{

				tmpMask = new Vector4(
					_CurrData.Mask.x,
					_CurrData.Mask.y,
					_CurrData.Mask.z + Mask_valueX,
					_CurrData.Mask.w - Mask_valueY
				);
			}
			else
			{

				tmpMask = new Vector4(
					_CurrData.Mask.x,
					_CurrData.Mask.y,
					_CurrData.Mask.z + Mask_valueX,
					_CurrData.Mask.w + Mask_valueY
				);
			}
		}

		transformMesh.material.SetTextureOffset("_MaskTex", new Vector2(tmpMask.z, tmpMask.w));
	}

	/// <summary>
	/// Holds the base values; Update reads them but never changes them.
	/// </summary>
	public class MeshAnimationData
	{
		public Vector4 Normal;
		public Vector4 Mask;
	}

	public enum OFFSET_DIRECTION
	{
		MINUS,
		PLUS
	}
}
