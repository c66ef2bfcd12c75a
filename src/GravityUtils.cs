/*
 * Overwrites the global 2D gravity every frame, using either the starting gravity or a custom
 * vector, negated when inversion is on.
 */
using UnityEngine;

public class GravityUtils : MonoBehaviour
{
	private Vector3 startGravity;

	public bool gravityInvert;

	public Vector3 customGravity = Vector3.zero;

	void Start ()
	{
		startGravity = Physics2D.gravity;
	}

	void Update ()
	{
		// A zero custom vector means no custom gravity, so the value captured in Start is used.
		if (customGravity == Vector3.zero) {
			Physics2D.gravity = gravityInvert ? startGravity * -1 : startGravity;
		} else {
			Physics2D.gravity = gravityInvert ? customGravity * -1 : customGravity;
		}
	}

	public void SetGravityInvert (bool value)
	{
		gravityInvert = value;
	}
}
