/*
 * A UI Graphic that draws nothing: it fills an empty mesh and ignores calls that mark its material
 * or vertices dirty.
 */
using UnityEngine;
using UnityEngine.UI;

public class NonDrawingGraphic : Graphic 
{
	public override void SetMaterialDirty ()
	{}

	public override void SetVerticesDirty ()
	{}

	protected override void OnPopulateMesh (VertexHelper vh)
	{
		vh.Clear ();
	}
}
