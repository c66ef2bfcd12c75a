/*
 * Overwrites this body's gravity scale every frame, using either its starting scale or a custom
 * scale, negated when inversion is on.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class GravityUtilsComponent : MonoBehaviour
{
	public bool gravityInvert;
	public float customGravity;

	private float startGravity;

	private Rigidbody2D rigidbody;

	void Start ()
	{
		rigidbody = GetComponent<Rigidbody2D>();
		startGravity = rigidbody.gravityScale;
	}

	void Update ()
	{
		// Zero means no custom scale. For example, a start scale of 1 with inversion on gives -1.
		if (customGravity == 0) {
			rigidbody.gravityScale = gravityInvert ? startGravity * -1 : startGravity;
		} else {
			rigidbody.gravityScale = gravityInvert ? customGravity * -1 : customGravity;
		}
	}

	public void SetGravityInvert (bool value)
	{
		gravityInvert = value;
	}
}
