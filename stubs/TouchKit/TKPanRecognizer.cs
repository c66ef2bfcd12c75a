// Stand-in for the TouchKit plugin: TKPanRecognizer (recognized once its touches move past a minimum distance; deltaTranslation is the move of their centre since the last event).
using System;
using UnityEngine;

public class TKPanRecognizer : TKAbstractGestureRecognizer
{
	// The stand-in screen is taken as 160 dots per inch.
	const float PIXELS_PER_CM = 160f / 2.54f;

	public event Action<TKPanRecognizer> gestureRecognizedEvent;
	public int minimumNumberOfTouches = 1;
	public Vector2 deltaTranslation;

	readonly float minPanDistance;
	float totalMovement;
	Vector2 previousLocation;

	public TKPanRecognizer(float minPanDistanceCm = 0.5f)
	{
		minPanDistance = minPanDistanceCm * PIXELS_PER_CM;
	}

	internal override bool touchesBegan(Touch touch)
	{
		positions[touch.fingerId] = touch.position;
		if (trackingTouches.Count + 1 >= minimumNumberOfTouches) {
			trackingTouches.Add(touch.fingerId);
			previousLocation = Centre();
			trackingTouches.Remove(touch.fingerId);
			totalMovement = 0f;
		}
		return true;
	}

	internal override void touchesMoved(Touch touch)
	{
		if (trackingTouches.Count < minimumNumberOfTouches) {
			return;
		}
		var location = Centre();
		deltaTranslation = location - previousLocation;
		previousLocation = location;
		totalMovement += deltaTranslation.magnitude;
		if (totalMovement >= minPanDistance && gestureRecognizedEvent != null) {
			gestureRecognizedEvent(this);
		}
	}

	internal override void touchesEnded(Touch touch)
	{
		if (trackingTouches.Count >= minimumNumberOfTouches) {
			previousLocation = Centre();
		}
	}

	Vector2 Centre()
	{
		var sum = Vector2.zero;
		foreach (var id in trackingTouches) {
			sum += positions[id];
		}
		return sum / trackingTouches.Count;
	}
}
