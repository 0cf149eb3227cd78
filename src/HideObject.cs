/*
 * Fades renderer materials out while a collider with the target tag is inside this object's
 * trigger box, and back in once it leaves. The trigger callbacks only flip isEnter, and Update
 * moves each material's alpha by 2 per second in that direction. While the world map field manager
 * exists, only a local player's controller counts.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class HideObject : MonoBehaviour
{
    /// <summary>
    /// Set by the trigger callbacks and read each frame by Update.
    /// </summary>
    private bool isEnter { get; set; }
    
    private Material[] materials;
    public E_TagDefine target = E_TagDefine.PLAYER;

    private void Awake()
    {
        // Prefers the parent's MeshRenderer, then this object's, then any Renderer on the parent.
        // .materials returns instances, so color changes affect only this renderer.
        MeshRenderer mr = this.transform.parent.GetComponent<MeshRenderer>();
        if (null == mr)
            mr = this.transform.GetComponent<MeshRenderer>();
        
        if (mr != null)
            materials = mr.materials ;
        else
            materials = this.transform.parent.GetComponent<Renderer>().materials;
		
        foreach (var material in materials)
        {
            LogMgr.Log(LogEnum.Default, material.shader.name);
        }

        BoxCollider collider = this.GetComponent<BoxCollider>();
        // Forced to a trigger so that entering it fires OnTriggerEnter instead of blocking
        // movement.
        collider.isTrigger = true;
    }

    private void Update()
    {
        if (isEnter)
        {
            // Only the first material is checked for _Color, and its alpha decides for all
            // materials. At 60 frames per second, alpha drops about 0.033 per frame, going from 1
            // to 0 in half a second.
            if (materials[0].HasProperty("_Color"))
            {
                if (0f < materials[0].color.a)
                {
                    foreach (var item in materials)
                    {
                        Color color = item.color;
                        color.a -= Time.deltaTime * 2f;
                        item.color = color;
                    }
                }
            }
        }
        else
        {
            if (materials[0].HasProperty("_Color"))
            {
                if (1.0f > materials[0].color.a)
                {
                    foreach (var item in materials)
                    {
                        Color color = item.color;
                        color.a += Time.deltaTime * 2f;
                        item.color = color;
                    }
                }
            }
        }
    }

    void OnTriggerEnter(Collider col)
    {
        // Tags are compared case-insensitively with the enum name, so PLAYER matches a tag of
        // Player.
        if (col.tag.ToLower() != target.ToString().ToLower())
            return;
        // 로컬플레이어가 아니면, 반투명 처리 안함
        if (WorldMap_FieldManager.instance != null)
        {
            WorldMap_PC_Controller controller = col.GetComponent<WorldMap_PC_Controller>();
            if (null == controller)
                return;

            if (controller.IsLocalPlayer() == false)
                return;
        }

        isEnter = true;
    }

    void OnTriggerExit(Collider col)
    {
        
        if (col.tag.ToLower() != target.ToString().ToLower())
            return;

        // Exit uses the same filter as enter, so a collider that was ignored on entry is also
        // ignored on exit.
        if (WorldMap_FieldManager.instance != null)
        {
            WorldMap_PC_Controller controller = col.GetComponent<WorldMap_PC_Controller>();
            if (null == controller)
                return;

            if (controller.IsLocalPlayer() == false)
                return;
        }

        isEnter = false;

    }
}
