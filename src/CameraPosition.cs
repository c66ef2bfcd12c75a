/*
 * Enabling one CameraPosition deactivates the objects of all the others. Each frame it eases
 * Camera.main toward its own position, rotation and orthographic size. Its ActivateObjects
 * override fires show or hide triggers on objects that have an Animator instead of toggling them.
 */
using UnityEngine;

public class CameraPosition : OnEnableTrigger {
	public bool moveCamera = true,scaleCamera = true,rotateCamera = true;
	public float smooth = 5F;
	public float cameraSize = 7.07F;
	public string showTriggerName = "show",hideTriggerName = "hide";

#region UnityMethods
	void Update () {
		// Lerping by deltaTime * smooth closes that fraction of the remaining gap each frame, for
		// example 0.016 * 5 = 0.08, so motion slows near the target.
		if(moveCamera)Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, transform.position, Time.deltaTime * smooth);
		if(scaleCamera)Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, cameraSize, Time.deltaTime * smooth);
		if(rotateCamera)Camera.main.transform.rotation = Quaternion.Lerp(Camera.main.transform.rotation, transform.rotation, Time.deltaTime * smooth);
	}
#endregion UnityMethods

	protected override void OnEnable (){
		DisableOtherCameraPositions();
		base.OnEnable ();
	}

	private void DisableOtherCameraPositions(){
		var objects = FindObjectsOfType<CameraPosition>();
		foreach (var o in objects) {
			if(o!=this)o.gameObject.SetActive(false);
		}
	}

	protected override void ActivateObjects(bool active){
		foreach (var g in activateObjects) {
			if(g){
				var anim = g.GetComponent<Animator>();
				if(anim)anim.SetTrigger(active?showTriggerName:hideTriggerName);
				else g.SetActive(active);
			}
		}
		foreach (var g in deactivateObjects) {
			if(g){
				var anim = g.GetComponent<Animator>();
				// Objects in deactivateObjects get the opposite trigger or active state to objects
				// in activateObjects.
				if(anim)anim.SetTrigger(!active?showTriggerName:hideTriggerName);
				else g.SetActive(!active);
			}
		}
	}
}
