/*
 * Copies the target's position plus a world-space offset, and also its rotation, onto this object
 * every frame. The offset is not rotated with the target.
 */
using UnityEngine;

public class PositionAttacher : MonoBehaviour
{
	public Transform  target;
	public Vector3 globalOffset;

	public bool physix;
	
	void LateUpdate ()
	{
		// When physix is off, the copy runs in LateUpdate, after the target's own movement for
		// that frame; when it is on, the copy runs at the physics step.
		if (!physix) {
			transform.position = target.position + globalOffset;
			transform.rotation = target.rotation;
		}
	}

	void FixedUpdate ()
	{
		if (physix) {
			transform.position = target.position + globalOffset;
			transform.rotation = target.rotation;
		}
	}
}
