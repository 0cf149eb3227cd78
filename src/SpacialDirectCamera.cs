/*
 * Loads one of three camera prefabs chosen by SpecialCameraType and places the copy under
 * cameraParent at zero local position, -90 degrees of yaw and unit scale, then hides
 * spacialCamera. ShowCamera and EndCamera later switch spacialCamera on and off.
 */
using UnityEngine;

public class SpacialDirectCamera : MonoBehaviour {

	public GameObject spacialCamera;

	public GameObject cameraParent;

	// Use this for initialization
	void Start () {
	}

	public void InitCamera (SpecialCameraType _type) {

		GameObject _cameraOj = null;
		// Any other enum value leaves the prefab null, so nothing happens.
		if (_type == SpecialCameraType.SKILL)
		{
			_cameraOj = RENNOTIA.AssetBundleManager.instance.Load("Model/DirectCamera/DirectRootCamera/SpecialSkill_Camera", false) as GameObject;
		}else if (_type == SpecialCameraType.BOSS)
		{
			_cameraOj = RENNOTIA.AssetBundleManager.instance.Load("Model/DirectCamera/DirectRootCamera/AppearBoss_Camera", false) as GameObject;
		}else if (_type == SpecialCameraType.VICTORY)
		{
			_cameraOj = RENNOTIA.AssetBundleManager.instance.Load ("Model/DirectCamera/DirectRootCamera/Victory_Camera", false) as GameObject;
		}


		if (_cameraOj == null) {
			return;
		}

		// The copy is made before cameraParent is checked, so a missing parent leaves it at the
		// scene root with spacialCamera still active.
		GameObject _instCamera = Instantiate (_cameraOj);
		if (_instCamera == null) {
			return;
		}

		if (cameraParent == null) {
			return;
		}

		Transform _tr = cameraParent.transform;
		if (_tr == null) {
			return;
		}

		_instCamera.transform.parent = _tr;
		_instCamera.transform.localPosition = Vector3.zero;
		_instCamera.transform.localRotation = Quaternion.Euler(new Vector3(0,-90,0));
		_instCamera.transform.localScale = Vector3.one;

		//メイン写出しを切る
		if (spacialCamera != null) {
			// Stays off until ShowCamera is called.
			spacialCamera.SetActive (false);
		}

	}

	public void ShowCamera () {
		if (spacialCamera != null) {
			spacialCamera.SetActive (true);
		}
	}

	public void EndCamera () {

		//存在したカメラを写出しから外す
		if (spacialCamera != null) {
			spacialCamera.SetActive (false);
		}

	}

}
