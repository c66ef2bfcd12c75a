/*
 * Moves a layer by the camera's travel since start divided by offset, or multiplied by it when
 * reverse is set. With offset 2, a camera move of 10 moves the layer 5. With orthographicSize set,
 * the layer also scales with the camera's zoom ratio and slides along its starting direction to
 * the camera. The layer's own z is kept.
 */
using UnityEngine;

/// <summary>
/// Simple parallax implementation. Only for 2D TYPE!
/// </summary>
public class Parallax : MonoBehaviour
{
	public float offset;
	public bool reverse;
	public bool orthographicSize;
	
	private ParallaxCamera parallaxCamera;
	private Vector3 buffer;
	private Vector3 defaultPos;
	private Vector3 defaultDif;
	private Vector3 defaultScale;
	private Vector3 defaultDir;
	
	private void OnDrawGizmos ()
	{
		// Keeps offset at least 1 in the editor, so division never exaggerates motion or divides
		// by zero.
		if (offset < 1f) {
			offset = 1f;
		}
	}
	
	private void Start ()
	{
		parallaxCamera = Camera.main.GetComponent<ParallaxCamera>();
		defaultPos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
		defaultDif = parallaxCamera.transform.position - defaultPos;
		// Direction from the layer to the camera at start; zoom offsets slide the layer along it.
		defaultDir = defaultDif.normalized;
		defaultScale = transform.localScale;
	}
	
	private void LateUpdate ()
	{
		if (reverse) {
			// distanceFromStart is a Vector2 and converts with z 0; z is restored below.
			buffer = parallaxCamera.distanceFromStart * offset;
		} else {
			buffer = parallaxCamera.distanceFromStart / offset;
		}
		buffer += defaultPos;
		if (orthographicSize) {
			float ratioSize = parallaxCamera.ratioSize;
			float sizeOffset = reverse ?
				parallaxCamera.differenceFromSize * offset :
				parallaxCamera.differenceFromSize / offset;
			buffer += defaultDir * sizeOffset;
			transform.localScale = defaultScale * ratioSize;
		}
		buffer.z = transform.position.z;
		transform.position = buffer;
	}
}
