/*
 * Grows a 2D polyline one point at a time. Each Generate call keeps the last segment's direction,
 * turns it about z by a random angle within plus or minus degree, and adds a point at a random
 * length between the min and max. The length is added to fullLength, and onGrowth listeners get
 * the new point. Points are stored relative to the object, Interp evaluates a Catmull-Rom spline
 * through them for t in 0..1, and Draw traces that spline with gizmos. Enabling seeds two points
 * from the iteration lengths, so Init should run before the component is enabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class Curve : MonoBehaviour
{
	public delegate void OnGrowth(Vector3 point, Vector3 dir, float length);

	public float minIterationLength;
	public float maxIterationLength;
	public float degree;
	public OnGrowth onGrowth;

	protected LinkedList<Vector3> path = new LinkedList<Vector3>();
	
	/// <summary>
	/// Sum of the lengths passed to AddLast; the seed segment from InitFirstPoints is not counted.
	/// </summary>
	public float fullLength { get; private set; }
	
	public int vertexCount { get { return path.Count; } }
	
	public LinkedListNode<Vector3> First { get { return path.First; } }
	public LinkedListNode<Vector3> Last { get { return path.Last; } }

	/// <summary>
	/// Calls when scripts enabled
	/// </summary>
	protected virtual void OnEnable() {
		path.Clear(); // clear to pass next tests
		InitFirstPoints();
	}
	
	
	public virtual void Init(float minIterationLength, float maxIterationLength, float degree)
	{
		this.minIterationLength = minIterationLength;
		this.maxIterationLength = maxIterationLength;
		this.degree = degree;
	}

	/**
	 * Add first elements
	 */
	protected virtual void InitFirstPoints() {
		path.AddLast(Vector3.zero);
		// The second seed lies along transform.right, which gives GetDir a direction for the first
		// Generate call.
		path.AddLast(path.Last.Value + transform.right * GenerateIterationLength());
	}

	/**
	 * Generate point
	 */
	public virtual void Generate ()
	{
		// GetDir reads the last two points, which OnEnable has seeded.
		Vector3 dir = GetDir();
		// apply degree
		dir = Quaternion.Euler(new Vector3(0f, 0f, GenerateDegree())) * dir;
		// create point
		float length = GenerateIterationLength();
		Vector3 point = path.Last.Value + dir * length;
		AddLast(point, length);
		if (onGrowth != null && path.Count > 1) {
			onGrowth(point, dir, length);
		}
	}

	protected void AddLast (Vector3 point, float length)
	{
		path.AddLast(point);
		fullLength += length;
	}

	public Vector3 GetDir ()
	{
		// Needs at least two points, because Previous of a lone node is null.
		return (path.Last.Value - path.Last.Previous.Value).normalized;
	}

	public float GenerateIterationLength ()
	{
		// With equal min and max, as SceneGenerator sets them, every step has exactly that length.
		return Random.Range(minIterationLength, maxIterationLength);
	}

	private float GenerateDegree ()
	{
		// For example, degree 8 yields an angle between -8 and 8.
		return Random.Range(-degree, degree);
	}

	private void Draw (Vector3[] path, Color color, int detail)
	{
		Vector3[] pts = path;
		
		Vector3 lastPos = Interp (pts, 0);
		Gizmos.color = color;

		// Samples points × detail positions and joins each one to the previous sample with a line.
		int count = path.Length * detail;
		for (int i = 1; i <= count; ++i) {
			float t = i / (float) count;
			Vector3 thisPos = Interp (pts, t);
			Gizmos.DrawLine (thisPos, lastPos);
			lastPos = thisPos;
		}
	}

	public void Draw (Color color, int detail)
	{
		// Interp needs at least four points.
		if (path.Count > 3) {
			Vector3[] vertexes = new Vector3[path.Count];
			path.CopyTo(vertexes, 0);
			for (int i = 0; i < vertexes.Length; ++i)
			{
				vertexes[i] = ApplyTransform(transform, vertexes[i]);
			}
			Draw (vertexes, color, detail);
		}
	}

	public Vector3 Interp (float t)
	{
		// The result is relative to the object; callers add transform.position themselves, as
		// KillersGenerator does.
		Vector3[] vertexes = new Vector3[path.Count];
		path.CopyTo(vertexes, 0);
		return Interp(vertexes, t);
	}
	
	protected Vector3 Interp (Vector3[] pts, float t)
	{
		// N points give N-3 sections. With 6 points and t = 0.5: 1.5 gives currPt 1 and u 0.5.
		// With t = 1: 3 is clamped to currPt 2 and u = 1, which ends on pts[4], so the spline runs
		// from pts[1] to pts[N-2].
		int numSections = pts.Length - 3;
		int currPt = Mathf.Min(Mathf.FloorToInt (t * numSections), numSections - 1);
		float u = t * numSections - currPt;
		
		Vector3 p0 = pts [currPt];
		Vector3 p1 = pts [currPt + 1];
		Vector3 p2 = pts [currPt + 2];
		Vector3 p3 = pts [currPt + 3];
		
		return .5f * (((-p0 + 3f * p1 - 3f * p2 + p3) * (u * u * u) + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) + (-p0 + p2) * u
		               + 2f * p1));
	}

	protected Vector3 ApplyTransform (Transform transform, Vector3 point)
	{
		// Only the position is added; rotation and scale are not applied.
		point += transform.position;
		return point;
	}

	protected virtual void OnDisable() {
		// Clears points and length, so the next OnEnable starts again from fresh seeds.
		path.Clear();
		fullLength = 0f;
	}
}
