/*
 * Holds the scale bounds that KillersGenerator reads when it spawns this prefab.
 */
using UnityEngine;

public class KillerGeneratorTransformer : MonoBehaviour {

	[Range(0.01f, 5f)]
	public float minScale;
	[Range(0.01f, 5f)]
	public float maxScale;
}
