/*
 * Stores an ambient light colour and an intensity value for a scene.
 */
using UnityEngine;

public class SceneLightInfo
{
    public Color SceneLightAmbi;
    public float SceneIntensity;
}
