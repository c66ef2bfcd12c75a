/*
 * Reads WASD each frame into -1, 0 or 1 per axis and accelerates the attached Rigidbody along that
 * direction, scaled by speed and frame time.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour
{
	public float speed;
	private Vector3 power = Vector3.zero;
	
	private void Update ()
	{
		power = Vector3.zero;
		power.x += Input.GetKey(KeyCode.D) ?  1 : 0;
		power.x -= Input.GetKey(KeyCode.A) ?  1 : 0;
		power.y += Input.GetKey(KeyCode.W) ?  1 : 0;
		power.y -= Input.GetKey(KeyCode.S) ?  1 : 0;
		GetComponent<Rigidbody>().AddForce(power * speed * Time.deltaTime, ForceMode.Acceleration);
	}
}
