using UnityEngine;

/// <summary>
/// Animate sets triggerName on the Animator of each listed object; an object without an Animator
/// is activated instead.
/// </summary>
public class AnimateObjects : MonoBehaviour
{
	public GameObject[] objects = new GameObject[0];
	public string triggerName = "show";
	public float delay;

	protected virtual void Awake ()
	{
		foreach (var obj in objects) {
			if (obj == null) {
				gameObject.LogError ("AnimateObjects, some of objects is null");
			}
		}
	}

	public void Animate ()
	{
		if (delay > 0) {
			Invoke ("ExecuteAnimation", delay);
		} else {
			ExecuteAnimation ();
		}
	}

	protected virtual void ExecuteAnimation ()
	{
		foreach (var obj in objects) {
			if (obj) {
				var anim = obj.GetComponent<Animator> ();
				if (anim) {
					anim.SetTrigger (triggerName);
				} else {
					obj.SetActive (true);
				}
			}
		}
	}
}
