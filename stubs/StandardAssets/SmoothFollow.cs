// Stand-in for the Unity standard asset SmoothFollow: moves its object smoothly toward its target in LateUpdate.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public float damping = 3f;

	void LateUpdate()
	{
		if (target != null) {
			transform.position = Vector3.Lerp(transform.position, target.position, damping * Time.deltaTime);
		}
	}
}
