using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Caches one camera per layer so repeated lookups skip the scene search.
/// </summary>
public static class UI_Camera
{
  private static Dictionary<int, UnityEngine.Camera> dic_camera = new Dictionary<int, UnityEngine.Camera>();
  private static UnityEngine.Camera ui_camera = (UnityEngine.Camera) null;

  /// <summary>
  /// With no transform, returns the last camera found, falling back to NGUI's current camera.
  /// </summary>
  public static UnityEngine.Camera GetCurrentCamera(Transform transform_ = null)
  {
    if ((Object) transform_ != (Object) null)
    {
      int layer = transform_.gameObject.layer;
      if (!UI_Camera.dic_camera.ContainsKey(layer))
        UI_Camera.dic_camera.Add(layer, NGUITools.FindCameraForLayer(layer));
      else if ((Object) UI_Camera.dic_camera[layer] == (Object) null)
      {
        UI_Camera.dic_camera.Remove(layer);
        UI_Camera.dic_camera.Add(layer, NGUITools.FindCameraForLayer(layer));
      }
      UI_Camera.ui_camera = UI_Camera.dic_camera[layer];
    }
    // Also covers a layer for which NGUI found no camera.
    if ((Object) UI_Camera.ui_camera == (Object) null)
      UI_Camera.ui_camera = UICamera.currentCamera;
    return UI_Camera.ui_camera;
  }
}
