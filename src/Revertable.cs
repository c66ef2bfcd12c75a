/*
 * Base for objects that can be put back to a stored pose. It expects exactly one child, whose
 * position, rotation and scale are the pose to restore. Subclasses do the actual restoring in
 * Revert.
 */
using UnityEngine;

public abstract class Revertable : MonoBehaviour
{
	public Transform revertTransform; 

	public abstract void Revert ();

	/// <summary>
	/// Subclasses that override Start should call this base version, so the pose is recorded.
	/// </summary>
	protected virtual void Start ()
	{
		if (transform.childCount > 1) {
			gameObject.LogError ("Could be just 1 child");
		}
		if (transform.childCount == 0) {
			gameObject.LogError ("No child");
		}
		// With no transform assigned, a new scene object records the child's starting pose.
		if (revertTransform == null) {
			revertTransform = new GameObject ("Temp. RevertableTrasnform").transform;

			revertTransform.position = GetRevertableTransform ().position;
			revertTransform.rotation = GetRevertableTransform ().rotation;
			revertTransform.localScale = GetRevertableTransform ().localScale;
		}
	}

	protected virtual Transform GetRevertableTransform ()
	{
		return transform.GetChild (0);
	}

	/// <summary>
	/// Reparents the given transform under this object, so it can become the child that is
	/// reverted.
	/// </summary>
	public void SetChild (Transform child)
	{
		child.parent = transform;
	}
}
