/*
 * Up returns the unit direction from bottomTarget to this object, or world up when there is no
 * target.
 */
using UnityEngine;

public class Stooponator : MonoBehaviour
{
	public Transform bottomTarget;

	public Vector2 Up()
	{
		if (bottomTarget)
		{
			return (transform.position-bottomTarget.position).normalized;
		}
		else
		{
			return Vector2.up;
		}
	}

	public void SetTarget(Transform value)
	{
		bottomTarget = value;
	}
}
