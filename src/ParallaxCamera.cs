/*
 * Publishes the camera's travel from its Awake position and its zoom relative to the authored
 * orthographic size. Parallax layers read these values in LateUpdate.
 */
using UnityEngine;

public class ParallaxCamera : MonoBehaviour {
	public Vector2 distanceFromStart = Vector2.zero; // must be only for show
	public int heightScale = 100;

	public float ratioSize;
	public float differenceFromSize;

	private Vector2 defaultPos;
	private float defaultSize;

	private Camera mainCamera;

	void Awake() {
		mainCamera = GetComponent<Camera>();
		defaultPos = new Vector2(mainCamera.transform.position.x, mainCamera.transform.position.y);
		// Read before the override below, so ratioSize compares against the size set in the scene.
		defaultSize = mainCamera.orthographicSize;
		if (heightScale > 0 && mainCamera != null) {
			// Example: screen height 1080 and heightScale 100 give size 5.4, which is 100 pixels
			// per world unit.
			mainCamera.orthographicSize = ((float)Screen.height) / (heightScale * 2);
		}
	}

	void Update() {
		distanceFromStart.Set(
			transform.position.x - defaultPos.x,
			transform.position.y - defaultPos.y
			);
		ratioSize = (mainCamera.orthographicSize / defaultSize);
		differenceFromSize = defaultSize - mainCamera.orthographicSize;
	}
}
