using UnityEngine;

/// <summary>
/// Revert puts the child back at revertTransform's position, rotation and scale.
/// </summary>
public class RevertableTransform : Revertable
{
	public override void Revert ()
	{
		Transform child = GetRevertableTransform ();
		child.position = revertTransform.position;
		child.rotation = revertTransform.rotation;
		child.localScale = revertTransform.localScale;
	}
}
