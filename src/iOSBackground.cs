/*
 * Each frame, once the scene named Title has loaded, shows activeCheckObject only while the
 * camera's viewport spans the full height or the full width; if either reference is missing, it
 * does nothing.
 */
using UnityEngine;

public class iOSBackground : MonoBehaviour {
	[SerializeField]
	private Camera activeCheckCamera;

	[SerializeField]
	private GameObject activeCheckObject;

	bool titleOkFlag = false;
	
	// Update is called once per frame
	void Update () {
		if(activeCheckCamera == null || activeCheckObject == null) {
			return;
		}

		if(!titleOkFlag && Application.loadedLevelName == "Title") {
			titleOkFlag = true;
		}
		if (!titleOkFlag) {
			return;
		}
		activeCheckObject.SetActive (
			 activeCheckCamera.rect.y == 0
			 && activeCheckCamera.rect.height == 1
			 || activeCheckCamera.rect.x == 0
			 && activeCheckCamera.rect.width == 1
		);
	}
}
