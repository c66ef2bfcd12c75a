using UnityEngine;

/// <summary>
/// Forwards this object's 2D collision events to whatever delegate handlers are attached to it.
/// </summary>
public class CollisionDetector : MonoBehaviour
{
	public delegate void OnCollisionEnter (Collision2D coll);

	public OnCollisionEnter onCollisionEnter;

	private void OnCollisionEnter2D (Collision2D coll)
	{
		// The null check covers the case where no handler has been attached.
		if (onCollisionEnter != null) {
			onCollisionEnter (coll);
		}
	}
}
