/*
 * Turns off this object's own 2D collider on its first collision, so any later contacts pass
 * through it.
 */
using UnityEngine;

[RequireComponent (typeof (Collider2D))]
public class ColliderDisabler : MonoBehaviour
{
	void OnCollisionEnter2D (Collision2D other)
	{
		GetComponent<Collider2D> ().enabled = false;
	}
}
