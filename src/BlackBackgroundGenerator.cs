/*
 * Builds flat black quad meshes, one for each call to Generate. Each quad spans the segment
 * between the first two path points and extends a fixed height to one side. The segment's end
 * becomes the new child object's origin, and its local x axis points back toward the start, so
 * vertices are built in that local frame. From the second call on, a fifth vertex is taken from a
 * corner of the previous quad, and an extra triangle stitches the gap at the join. Join points are
 * kept and drawn as debug crosses every frame.
 */
using UnityEngine;
using System.Collections.Generic;

class BlackBackgroundGenerator : MonoBehaviour
{
	public bool reverse;
	public float height; // px
	public Material blackMaterial;
	/// <summary>
	/// Mesh filter from the previous Generate call; one of its top corners becomes the fifth vertex
	/// of the next quad.
	/// </summary>
	private MeshFilter last;

	/// <summary>
	/// World-space join points, one added for each stitched quad; they are drawn in Update and
	/// never cleared here.
	/// </summary>
	private LinkedList<Vector3> startVertexes = new LinkedList<Vector3>();
	private LinkedList<Vector3> endVertexes = new LinkedList<Vector3>();
	
	public void Generate (Vector2[] path)
	{
		MeshRenderer meshRederer = new GameObject ("Black Background").AddComponent<MeshRenderer> ();
		meshRederer.useLightProbes = false;
		meshRederer.receiveShadows = false;
		meshRederer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		meshRederer.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
		meshRederer.sharedMaterial = blackMaterial;
		meshRederer.sharedMaterials = new Material[] { blackMaterial };

		// Only path[0] and path[1] are read, so path needs at least two entries; reverse swaps
		// which of them counts as the start.
		Vector2 start = path [reverse ? 1 : 0];
		Vector2 end = path [reverse ? 0 : 1];
		MeshFilter meshFilter = meshRederer.gameObject.AddComponent<MeshFilter> ();
		meshFilter.mesh = new Mesh ();
		// With the origin at end and right pointing at start, local x runs from 0 at end to width
		// at start.
		meshRederer.transform.position = new Vector3 (end.x, end.y, transform.position.z);
		meshRederer.transform.right = (start - end).normalized;
		GenerateMesh (meshFilter, Vector2.Distance (start, end));
		meshRederer.transform.parent = transform;
		last = meshFilter;
	}
	
	private void GenerateMesh (MeshFilter meshFilter, float width)
	{
		// A Unity object tests false when null or destroyed, so the first quad takes the plain
		// four-vertex branch.
		if (last) {
			// Vertex 2 is (0, height) and vertex 3 is (width, height) of the previous quad;
			// reverse picks the (width, height) corner instead of the (0, height) one.
			Vector3 global = last.transform.TransformPoint(reverse ? last.mesh.vertices [3] : last.mesh.vertices [2]);
			Vector3 local = meshFilter.transform.InverseTransformPoint (global);

			startVertexes.AddLast(global);
			// InverseTransformPoint followed by TransformPoint gives back the same world point, so
			// endVertexes mirrors startVertexes up to float rounding.
			endVertexes.AddLast(meshFilter.transform.TransformPoint(local));
			meshFilter.mesh.vertices = new Vector3[] {
				new Vector3 (0f, 0f),
				new Vector3 (width, 0f),
				new Vector3 (0f, height),
				new Vector3 (width, height),
				local
			};
			if (reverse) {
				// The first two triangles form the quad; 2, 0, 4 joins the quad's x = 0 edge to
				// the previous corner.
				meshFilter.mesh.triangles = new int[] { 2, 3, 1, 1, 0, 2, 2, 0, 4 };
			} else {
				// The first two triangles form the quad; 3, 4, 1 joins the quad's x = width edge
				// to the previous corner.
				meshFilter.mesh.triangles = new int[] { 0, 2, 1, 1, 2, 3, 3, 4, 1};
			}
		} else {
			meshFilter.mesh.vertices = new Vector3[] {
				new Vector3 (0f, 0f),
				new Vector3 (width, 0f),
				new Vector3 (0f, height),
				new Vector3 (width, height)
			};
			meshFilter.mesh.triangles = new int[] { 0, 2, 1, 1, 2, 3 };
		}
	}

	void Update() {
		foreach (Vector3 c in startVertexes) {
			DrawUtils.DrawPlus(new Vector2(c.x, c.y), Color.magenta, 3f);            
		}
		foreach (Vector3 c in endVertexes) {
			DrawUtils.DrawPlus(new Vector2(c.x, c.y), Color.green, 2f);
		}
	}
}
