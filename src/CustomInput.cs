/*
 * Holds tuning values and the current move and jump input vectors.
 */
using UnityEngine;

public class CustomInput : MonoBehaviour
{
	public float sensetive;

	public float maxSpeed;

	public Vector2 input = Vector2.zero;

	public Vector2 jump = Vector2.zero;
}
