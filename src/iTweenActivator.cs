using UnityEngine;

/// <summary>
/// Enter moves target (this object when unset) to position over time.
/// </summary>
public class iTweenActivator : MonoBehaviour
{
	public GameObject target;
	public Vector3 position;
	public float time = 1;

	public void Enter (GameObject gObject)
	{
		iTween.MoveTo (target != null ? target : gameObject, iTween.Hash ("position", position, "time", time));
	}
}
