/*
 * Fades selected materials on this object and its children out while a collider tagged player, in
 * any letter case, is inside the trigger box, and back in after it leaves. Alpha changes by 2 per
 * second.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(BoxCollider))]
public class HideObjectNew : MonoBehaviour
{
    private bool isEnter { get; set; }

    /// <summary>
    /// Filled once in Awake. Only materials whose shader name equals the string there are
    /// collected; all others are never faded.
    /// </summary>
    List<Material> lst_material = new List<Material>();

    private void Awake()
    {
        // GetComponentsInChildren includes this object's own renderer. .materials returns
        // instances, so the fade affects only these renderers.
        MeshRenderer[] lstMeshes = transform.GetComponentsInChildren<MeshRenderer>();
        foreach (var mesh in lstMeshes)
        {
            Material[] materials = mesh.materials;
            foreach (var mat in materials)
            {
                if (mat.shader.name == "Marble/PCUnlitTexAlpha")
                {
                    lst_material.Add(mat);
                }
            }
        }
        
        BoxCollider collider = this.GetComponent<BoxCollider>();
        collider.isTrigger = true;
    }

    private void Update()
    {
        if (isEnter)
        {
            lst_material.ForEach(mat => {
                // Each material is checked on its own, so materials stop fading at different times
                // when their alphas differ.
                if (0f < mat.color.a)
                {
                    Color color = mat.color;
                    color.a -= Time.deltaTime * 2f;
                    mat.color = color;
                }
            });
        }
        else
        {
            lst_material.ForEach(mat => {
                if (1.0f > mat.color.a)
                {
                    Color color = mat.color;
                    color.a += Time.deltaTime * 2f;
                    mat.color = color;
                }
            });
        }
    }

    void OnTriggerEnter(Collider col)
    {
        // The tag check is case-insensitive and has no local-player filter, so any player-tagged
        // collider sets isEnter.
        if (col.tag.ToLower() != "player")
            return;

        isEnter = true;
    }

    void OnTriggerExit(Collider col)
    {
        if (col.tag.ToLower() != "player")
            return;

        isEnter = false;
    }
}
