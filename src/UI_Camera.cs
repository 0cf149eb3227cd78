/*
 * Finds the NGUI camera that renders a given transform's layer and caches it per layer. A cached
 * camera that has been destroyed is looked up again. The last result is stored in ui_camera, so a
 * call with no transform returns the camera from the previous lookup, or UICamera.currentCamera
 * when there is none.
 */
using System.Collections.Generic;
using UnityEngine;

public static class UI_Camera
{
  /// <summary>
  /// Per-layer cache; an entry stays in it even when the camera it holds is later destroyed.
  /// </summary>
  private static Dictionary<int, UnityEngine.Camera> dic_camera = new Dictionary<int, UnityEngine.Camera>();
  private static UnityEngine.Camera ui_camera = null;

  public static UnityEngine.Camera GetCurrentCamera(Transform transform_ = null)
  {
    if (transform_ != null)
    {
      int layer = transform_.gameObject.layer;
      if (!UI_Camera.dic_camera.ContainsKey(layer))
        UI_Camera.dic_camera.Add(layer, NGUITools.FindCameraForLayer(layer));
      else if (UI_Camera.dic_camera[layer] == null)
      {
        UI_Camera.dic_camera.Remove(layer);
        UI_Camera.dic_camera.Add(layer, NGUITools.FindCameraForLayer(layer));
      }
      UI_Camera.ui_camera = UI_Camera.dic_camera[layer];
    }
    // Runs both when no transform is given and when no camera renders the layer.
    if (UI_Camera.ui_camera == null)
      UI_Camera.ui_camera = UICamera.currentCamera;
    return UI_Camera.ui_camera;
  }
}
