/*
 * Scales the existing mass, gravity scale and both drags of the attached 2D body once, in Awake.
 */
using UnityEngine;

[RequireComponent (typeof (Rigidbody2D))]
public class Rigidbody2DMultiplayer : MonoBehaviour
{
	public float mass = 1;
	public float gravityScale = 1;
	public float linearDrag = 1;
	public float angularDrag = 1;

	void Awake ()
	{
		Rigidbody2D rigidbody = GetComponent<Rigidbody2D> ();

		// These values multiply the body's settings rather than replace them. For example, a mass
		// of 2 with a factor of 1.5 becomes 3, and a factor of 1 leaves it unchanged.
		rigidbody.mass *= mass;
		rigidbody.gravityScale *= gravityScale;
		rigidbody.drag *= linearDrag;
		rigidbody.angularDrag *= angularDrag;
	}
}
