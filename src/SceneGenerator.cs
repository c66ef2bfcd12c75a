/*
 * Builds a level procedurally when enabled. It adds a center Curve, top and bottom TerrainCurves
 * and a KillersGenerator to its own object, configures them, enables them, grows the center curve
 * countOfIterations times, then builds the full terrain on both sides. The top curve uses heights
 * from minHeight to maxHeight and the bottom uses the negated range. The killers generator listens
 * to center growth, so obstacles spawn during the same loop. The start object is placed at the
 * beginning of the bottom terrain, and disabling destroys every added component.
 */
using UnityEngine;

public class SceneGenerator : MonoBehaviour {
	public GameObject[] terrains;
	public Material blackMaterial;
	public GameObject[] killers;
	
	[Header("Start")]
	public GameObject start;
	
	private Curve center;
	private TerrainCurve top;
	private TerrainCurve bottom;
    private KillersGenerator killersGenerator;

	[Range(3, 20)][Header("Height")]
	public float minHeight = 5f;
	[Range(3, 20)]
	public float maxHeight = 15f;
	public float heightStepMaxDiff = 0.5f;
	
	[Header("Iterations")]
	public int countOfIterations = 2000; // < 1600 Generating

	// in step
	[Range(1, 100)]
	public float iterationLength = 4;
	[Range(0, 50)]
	public float degree = 8;
	
	[Header("Terrain Parts")]
	[Range(1, 100)]
	public float minTerrainLength = 2f;
	[Range(1, 100)]
	public float maxTerrainLength = 4f;
	public float minYScale = 0.5f;
	public float maxYScale = 1.5f;
	[Range(0.1f, 1.9f)]
	public float xScaleK = 1.3f;
	
	[Header("Black Background")]
	public float blackBackgroundHeight = 80f; // in pixel
	
	[Header("Killers Parts")]
	[Range(0f, 0.5f)]
	public float killersFrequency = 0.1f; // in 100 px to 10f
	[Range(0f, 1f)]
	public float killersProbability = 0.5f; // 0.0 - 1.0
	[Range(0f, 5f)]
	public float killersHeightOffset = 1.5f; // in px
	
	private int madeSteps = 1;

	protected Quaternion perpendicular = Quaternion.Euler(new Vector3(0f, 0f, 90f));
	
	private void OnEnable ()
	{
		InitObjects();
		UpdateObjectsData();
		GenerateCurves(countOfIterations);
	}

	private void OnDrawGizmos ()
	{
		if (center != null) {
			center.Draw(Color.white, 1);
		}
		if (top != null) {
			top.Draw(Color.green, 1);
		}
		if (bottom != null) {
			bottom.Draw(Color.red, 1);
		}
	}

	/**
	 * Create components
	 */
	private void InitObjects () {
		print ("Generator: init objects");
		center = gameObject.AddComponent<Curve>();
		// AddComponent runs OnEnable at once with unset fields; disabling here lets the later
		// enable run it again after Init.
		center.enabled = false;
		top = gameObject.AddComponent<TerrainCurve>();
		top.enabled = false;
		bottom = gameObject.AddComponent<TerrainCurve>();
		bottom.enabled = false;
        killersGenerator = gameObject.AddComponent<KillersGenerator>();
        killersGenerator.enabled = false;

		top.blackMaterial = blackMaterial;
		bottom.blackMaterial = blackMaterial;
	}

	/**
	 * Update Curves: update and init
	 */
	private void UpdateObjectsData () {
		print ("Generator: update objects data");
		top.reverse = true;
		
		top.Init(center, terrains, minHeight, maxHeight, heightStepMaxDiff, minTerrainLength, maxTerrainLength, 0f);
		top.xScaleK = xScaleK;
		
		// The range is negated and swapped, so 5..15 becomes -15..-5 below the center.
		bottom.Init(center, terrains, -maxHeight, -minHeight, heightStepMaxDiff, minTerrainLength, maxTerrainLength, 0f);
		bottom.xScaleK = xScaleK;

		killersGenerator.center = center;
		killersGenerator.top = top;
		killersGenerator.bottom = bottom;
		killersGenerator.killersFrequency = killersFrequency;
		killersGenerator.killersProbability = killersProbability;
		killersGenerator.killersHeightOffset = killersHeightOffset;
		killersGenerator.killers = killers;
		
		// Equal min and max give every center step the same length; only the angle varies.
		center.Init (iterationLength, iterationLength, degree);
		
		top.enabled = true;
		bottom.enabled = true;
		center.enabled = true;
        // Enabling subscribes to center.onGrowth, which must happen before GenerateCurves so
        // spawns occur during growth.
        killersGenerator.enabled = true;

		Vector3 firstPoint = transform.position + bottom.GetFirstPoint();
		// Shifts start left by half its x scale; a scale of 4 moves it 2 units.
		firstPoint.x -= start.transform.localScale.x / 2f;
		start.transform.position = firstPoint;
	}
	
	public void GenerateCurves (int stepsCount)
	{
		print("Generator: genereting curves...");
		for (int i = 0; i < stepsCount; ++i) {
			// Each call fires onGrowth, so killers are placed during this loop.
			center.Generate();
			madeSteps++;
		}
		// Each background height is set just before its GenerateFull call.
		top.blackBackgroundHeight = blackBackgroundHeight;
		top.GenerateFull();
		bottom.blackBackgroundHeight = blackBackgroundHeight;
		bottom.GenerateFull();
	}

	private void OnDisable ()
	{
		// Destroy takes effect at the end of the frame, and each component's OnDisable cleanup
		// runs then.
		Destroy (top);
		Destroy (bottom);
		Destroy (center);
        Destroy(killersGenerator);
	}
}
