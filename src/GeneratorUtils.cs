/*
 * Range clamps value into [min, max]; when min exceeds max, it returns max.
 */
using UnityEngine;

public class GeneratorUtils
{
	public static float Range (float min, float max, float value) {
		return Mathf.Min(max, Mathf.Max(min, value));
	}
}
