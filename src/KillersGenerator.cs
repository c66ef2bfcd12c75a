/*
 * Spawns obstacle prefabs along the terrain while the center curve grows. It subscribes to the
 * curve's onGrowth, and each time the curve's length passes another step of 1 / killersFrequency,
 * it rolls killersProbability. On success it places a random prefab on the top or bottom terrain
 * curve at the same fraction of length. Each instance is wrapped in a dummy parented under one
 * holder, which is turned along the growth direction and flipped for the bottom side. Disabling
 * destroys the instances and the holder and unsubscribes.
 */
using UnityEngine;
using System.Collections.Generic;

public class KillersGenerator : MonoBehaviour {

	private LinkedList<GameObject> currentKillers = new LinkedList<GameObject>();
	
	public Curve center;
	public TerrainCurve top;
	public TerrainCurve bottom;
	public GameObject[] killers;
	public float killersFrequency; // in 100px
	public float killersProbability; // 0.0 - 1.0
	public float killersHeightOffset; // px
	
	/// <summary>
	/// Center-curve length at which the last spawn check ran; it grows by one step per check that
	/// passes.
	/// </summary>
	private float lastLength;

	LinkedList<Vector3> vertexes = new LinkedList<Vector3>();
	private GameObject killersDummy;
	
	/**
	 * Clear all killers
	 */
	private void Clear () {
		foreach (var e in currentKillers) {
			Destroy (e);
		}
		currentKillers.Clear ();
	}
		
	protected void OnEnable() {
		Clear ();
		
		if (center != null) {
			center.onGrowth += OnGrowth;
		}

		killersDummy = new GameObject("Killers Dummy");
		killersDummy.transform.parent = transform;
	}
	
	private void OnGrowth (Vector3 point, Vector3 dir, float length) {
		float step = 1f / killersFrequency;
		
		// Only one step is used per growth call. Example: frequency 0.1 gives step 10; with
		// fullLength 25 and lastLength 10, 25 - 10 - 10 > 0, so lastLength becomes 20. vertexCount
		// > 3 is required because Interp needs four points.
		if (center.fullLength - lastLength - step > 0f && top.vertexCount > 3) {
			lastLength += step;
			
			bool needCreateKiller = Random.Range(0f, 1f) < killersProbability && killers.Length > 0;

			if (needCreateKiller) {
				currentKillers.AddLast(GenerateKiller(lastLength, dir));
			}
		}
	}

	private GameObject GenerateKiller (float lastLength, Vector3 dir) {
		bool fromTop = Random.Range(0, 2) == 0;
		
		// lastLength / fullLength maps center distance to the terrain spline's 0..1 parameter.
		Vector3 point = fromTop ?
			top.Interp(lastLength / center.fullLength) :
				bottom.Interp(lastLength / center.fullLength);
		// The curve points are local to the generator, so its position is added as the terrain does.
		point += transform.position;
		
		vertexes.AddLast(point);
		
		GameObject dummy = new GameObject("Killer Dummy");
		GameObject origin = killers[Random.Range(0, killers.Length)];
		GameObject go = Instantiate(origin, point, Quaternion.identity);
		KillerGeneratorTransformer transformer = go.GetComponentInChildren<KillerGeneratorTransformer>();
		// Shifts the root by the marker child's local offset, so that child rather than the root
		// sits at point before scaling.
		go.transform.position -= transformer.transform.localPosition;
		go.transform.localScale *= Random.Range(transformer.minScale, transformer.maxScale);
		// Putting the dummy at the marker makes later moves and rotations pivot around the marker.
		dummy.transform.position = transformer.transform.position;
		go.transform.parent = dummy.transform;
		
		dummy.transform.position = point;
		// A reversed right axis turns bottom killers 180 degrees relative to the top ones.
		dummy.transform.right = fromTop ? dir : -dir;
		dummy.transform.parent = killersDummy.transform;

		// Returns the instance, so Clear destroys instances; the dummies go with killersDummy in
		// OnDisable.
		return go;
	}

	void Update() {
		foreach (Vector3 c in vertexes) {
			DrawUtils.DrawPlus(new Vector2(c.x, c.y), Color.blue, 2f);            
		}
	}
	
	protected void OnDisable() {
		Clear ();
		
		if (center != null) {
			center.onGrowth -= OnGrowth;
		}

		Destroy (killersDummy);
	}
}
