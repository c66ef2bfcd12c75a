/*
 * Tests for the cave generator and the Bezier path nodes. Cave seeds Random with 7 so that runs
 * repeat. It builds a terrain template whose edge collider has three points, a killer whose child
 * tip carries a KillerGeneratorTransformer, and a start object two units wide, then enables a
 * SceneGenerator over them and runs one frame. The tests read back the generated Curve and
 * TerrainCurve components and the child folders by name, compare positions with Near, and sample
 * curves through Interp. Bezier links two nodes, A at the origin and B at (20, 10).
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class J13_CaveAndBezierTests : EngineTest
{
	/// <summary>
	/// Searches depth first below t by name, without checking t itself; the first match in child
	/// order wins.
	/// </summary>
	static Transform Find (Transform t, string name)
	{
		foreach (Transform c in t) {
			Transform f = c.name == name ? c : Find (c, name);
			if (f) return f;
		}
		return null;
	}

	/// <summary>
	/// Fails when the points are eps or more apart; the message shows only x and y.
	/// </summary>
	static void Near (Vector3 a, Vector3 b, float eps = 0.01f)
	{
		Assert.True (Vector3.Distance (a, b) < eps, a.x + "," + a.y + " != " + b.x + "," + b.y);
	}

	/// <summary>
	/// Looks only at direct children, in child order.
	/// </summary>
	static Transform[] Kids (Component c, string name)
	{
		return c.transform.Cast<Transform> ().Where (t => t.name == name).ToArray ();
	}

	/// <summary>
	/// Walks the curve's linked nodes from First to collect its points in order.
	/// </summary>
	static List<Vector3> Points (Curve c)
	{
		var list = new List<Vector3> ();
		for (var n = c.First; n != null; n = n.Next) list.Add (n.Value);
		return list;
	}

	SceneGenerator Cave (float probability, Vector3 at = default)
	{
		Random.InitState (7);
		var terrain = Make ("terrain", g => Add<EdgeCollider2D> (g, c => c.points = new[] { Vector2.zero, new Vector2 (1, 0.5f), new Vector2 (3, 0) }));
		var killer = Make ("killer");
		Make ("tip", g => { g.transform.localPosition = Vector3.up; Add<KillerGeneratorTransformer> (g, k => k.minScale = k.maxScale = 1); }, killer.transform);
		var start = Make ("start");
		start.transform.localScale = new Vector3 (2, 1, 1);
		SceneGenerator gen = null;
		Make ("cave", g => { g.transform.position = at; gen = Add<SceneGenerator> (g, s => {
			s.terrains = new[] { terrain };
			s.killers = new[] { killer };
			s.blackMaterial = new Material ();
			s.start = start;
			s.countOfIterations = 40;
			s.xScaleK = 1;
			s.killersProbability = probability;
		}); });
		Engine.Frame (0.02f);
		return gen;
	}

	[Fact]
	public void J13_EnablingBuildsTheCaveAlongTheCurvesAndDisablingRemovesIt ()
	{
		// The generator is placed away from the origin, and the checks below add or subtract its
		// position, because the curve points are in its local space.
		var gen = Cave (0.5f, new Vector3 (50, 20));
		Curve center = gen.GetComponents<Curve> ().Single (c => c.GetType () == typeof(Curve));
		TerrainCurve[] sides = gen.GetComponents<TerrainCurve> ();
		Assert.Equal (2, sides.Length);
		// With 40 iterations, the center curve is expected to hold 42 points.
		Assert.Equal (42, center.vertexCount);
		// The first point of the second side is expected one unit to the right of the start
		// object.
		Vector3 first = sides [1].First.Value + gen.transform.position;
		Near (gen.start.transform.position + Vector3.right, first);
		for (int s = 0; s < 2; s++) {
			TerrainCurve side = sides [s];
			// The s-th "Terrain Dummy" and "BlackBackgroundGnerator" children pair with the s-th
			// side, and each terrain piece needs a matching black piece with the shared material.
			Transform pieces = Kids (gen, "Terrain Dummy") [s], black = Kids (gen, "BlackBackgroundGnerator") [s];
			Assert.True (pieces.childCount > 20);
			Assert.InRange (Points (side) [3].x, -0.001f, 0.001f);
			Assert.Equal (pieces.childCount, black.childCount);
			Assert.All (black.Cast<Transform> (), b => Assert.Same (gen.blackMaterial, b.GetComponent<MeshRenderer> ().sharedMaterial));
			// Consecutive pieces must join: the end of each piece's edge collider (point 2, or
			// point 0 on a reversed side) lands on the position of the next piece.
			for (int i = 0; i + 1 < pieces.childCount; i++) {
				Transform piece = pieces.GetChild (i).GetChild (0);
				Vector2[] p = piece.GetComponent<EdgeCollider2D> ().points;
				Near (piece.TransformPoint (p [side.reverse ? 0 : 2]), pieces.GetChild (i + 1).position);
			}
		}
		int killers = Find (gen.transform, "Killers Dummy").childCount;
		Assert.InRange (killers, 3, 12);
		foreach (Transform k in Find (gen.transform, "Killers Dummy"))
			Assert.Contains (sides, s => Enumerable.Range (0, 4001).Min (i => Vector3.Distance (k.position - gen.transform.position, s.Interp (i / 4000f))) < 0.05f);
		// Disabling is expected to remove the generated objects within two frames, and re-enabling
		// rebuilds them at once. The second disable also removes the curve and killer components,
		// leaving only the template terrain's collider and the template tip's transformer.
		gen.enabled = false;
		Run (0.04f);
		Assert.Empty (Object.FindObjectsOfType<MeshRenderer> ());
		gen.enabled = true;
		Assert.Equal (2, Kids (gen, "BlackBackgroundGnerator").Length);
		gen.enabled = false;
		Run (0.04f);
		Assert.Empty (gen.GetComponents<Curve> ());
		Assert.Null (gen.GetComponent<KillersGenerator> ());
		Assert.Single (Object.FindObjectsOfType<EdgeCollider2D> ());
		Assert.Single (Object.FindObjectsOfType<KillerGeneratorTransformer> ());
	}

	[Fact]
	public void CurvePassesThroughItsPointsAndHeightsStayInRange ()
	{
		var gen = Cave (0);
		// With probability 0, no killers are placed.
		Assert.Equal (0, Find (gen.transform, "Killers Dummy").childCount);
		Curve center = gen.GetComponents<Curve> ().Single (c => c.GetType () == typeof(Curve));
		TerrainCurve[] sides = gen.GetComponents<TerrainCurve> ();
		List<Vector3> pts = Points (center);
		// Interp is checked to pass through points 1 to n-2 of the center curve, with point k+1 at
		// k/(n-3); so Interp(0) gives point 1 and Interp(1) gives point n-2.
		for (int k = 0; k <= pts.Count - 3; k++) {
			Near (center.Interp (k / (float)(pts.Count - 3)), pts [k + 1]);
		}
		float[] last = { sides [0].GetLastHeight (), sides [1].GetLastHeight () };
		// Over 200 more Generate calls, each side's last height stays 5 to 15 units from the
		// center (positive on side 0, negative on side 1) and moves at most 0.5 per step. Its last
		// point lies that far along the center direction turned by 90 degrees.
		for (int i = 0; i < 200; i++) {
			center.Generate ();
			for (int s = 0; s < 2; s++) {
				float h = sides [s].GetLastHeight ();
				Assert.InRange (s == 0 ? h : -h, 5f, 15f);
				Assert.InRange (h - last [s], -0.5f, 0.5f);
				Near (sides [s].Last.Value, center.Last.Value + Quaternion.Euler (0, 0, 90) * center.GetDir () * h);
				last [s] = h;
			}
		}
	}

	[Fact]
	public void KillersTakeEverySlotOnTheWalls ()
	{
		var gen = Cave (1);
		Curve center = gen.GetComponents<Curve> ().Single (c => c.GetType () == typeof(Curve));
		TerrainCurve[] sides = gen.GetComponents<TerrainCurve> ();
		Transform killers = Find (gen.transform, "Killers Dummy");
		// With probability 1, all 15 slots are expected to be filled, and each killer's tip lies
		// within 0.05 of a wall.
		Assert.Equal (15, killers.childCount);
		for (int k = 0; k < 15; k++) {
			Vector3 tip = Find (killers.GetChild (k), "tip").position;
			Assert.True (sides.Any (s => Enumerable.Range (0, 4001).Min (i => Vector3.Distance (tip, s.Interp (i / 4000f))) < 0.05f), "killer " + k);
		}
	}

	BezierCurve Bezier (out BezierCurve b)
	{
		var point = Make ("point");
		BezierCurve a = null, bb = null;
		Make ("B", g => { g.transform.position = new Vector3 (20, 10); bb = Add<BezierCurve> (g); });
		// A links to B through next, and B links back through previous; A lays copies of point
		// along the path, while A itself stays at the origin.
		Make ("A", g => a = Add<BezierCurve> (g, c => { c.next = new[] { bb }; c.pointObject = point; c.generatePoint = true; bb.previous = c; }));
		Engine.Frame (0.02f);
		b = bb;
		return a;
	}

	static Transform[] Laid (BezierCurve a)
	{
		// The laid copies are the children of the first "PathFrom" object under A.
		return Find (a.transform, "PathFrom").Cast<Transform> ().ToArray ();
	}

	static void CheckWalk (BezierCurve a, Vector3 end)
	{
		Transform[] p = Laid (a);
		// The first point is expected 5 units along x. Each later point is 2 units from the one
		// before it, and points two steps apart are more than 2.5 apart, which limits how sharply
		// the walk turns. The last point is within 2 of end.
		Near (p [0].position, new Vector3 (5, 0));
		for (int i = 1; i < p.Length; i++) {
			Assert.InRange (Vector3.Distance (p [i - 1].position, p [i].position), 1.99f, 2.01f);
			Assert.True (i < 2 || Vector3.Distance (p [i - 2].position, p [i].position) > 2.5f);
		}
		Assert.InRange (Vector3.Distance (p [p.Length - 1].position, end), 0f, 2f);
	}

	[Fact]
	public void J14_PointsFollowTheCubicPathToTheNextNodeAndGoWhenTurnedOff ()
	{
		var a = Bezier (out BezierCurve b);
		// The end is 5 units short of B along the line from A, that is (20, 10) minus 5 times its
		// unit direction; 7 points are expected.
		CheckWalk (a, new Vector3 (20, 10) - new Vector3 (20, 10).normalized * 5);
		Assert.Equal (7, Laid (a).Length);
		// Moving B and running a frame lays the path again, now ending 5 units short of B's new
		// spot, at (0, -25).
		b.transform.position = new Vector3 (0, -30);
		Engine.Frame (0.02f);
		CheckWalk (a, new Vector3 (0, -25));
		// Turning generatePoint off removes the laid points on the next frame.
		a.generatePoint = false;
		Engine.Frame (0.02f);
		Assert.Empty (Laid (a));
	}

	[Fact]
	public void HandlesAreKeptAcrossEnablesUntilDefaultMagnet ()
	{
		var a = Bezier (out BezierCurve b);
		Transform start = Find (a.transform, "StartMagnet"), end = Find (a.transform, "EndMagnet");
		// The default handles sit 10 units out: the start handle at (10, 0) along x, and the end
		// handle 10 back from B along the line towards A.
		Vector3 endHandle = new Vector3 (20, 10) - new Vector3 (20, 10).normalized * 10;
		Near (start.position, new Vector3 (10, 0));
		Near (end.position, endHandle);
		// Moved handles must survive a disable and enable, and a spacing of 100 leaves a single
		// laid point; DefaultMagnet then puts both handles back in their default spots.
		start.position = new Vector3 (0, 10);
		end.position = new Vector3 (30, 0);
		Engine.Frame (0.02f);
		a.enabled = false;
		a.enabled = true;
		a.distanceBetweenPoints = 100;
		Engine.Frame (0.02f);
		Assert.Single (Laid (a));
		Near (Find (a.transform, "StartMagnet").position, new Vector3 (0, 10));
		Near (Find (a.transform, "EndMagnet").position, new Vector3 (30, 0));
		a.DefaultMagnet ();
		Near (Find (a.transform, "StartMagnet").position, new Vector3 (10, 0));
		Near (Find (a.transform, "EndMagnet").position, endHandle);
	}
}
