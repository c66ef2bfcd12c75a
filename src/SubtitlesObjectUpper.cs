/*
 * Moves a UI element up by bottomOffset while any Subtitles component is active, and eases it back
 * when none is. It counts Subtitles.onStateChanched notifications, subscribing only while enabled.
 * Each frame it lerps the anchored y toward the start y plus bottomOffset.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class SubtitlesObjectUpper : MonoBehaviour
{
	Vector2 offsetMin = Vector2.zero;
	Vector2 offsetMax = Vector2.zero;
	Vector2 anchoredPosition = Vector2.zero;
	public float bottomOffset;
	float targetBottom;

	RectTransform rectTransform;

	public float speed = 1;

	/// <summary>
	/// Active notifications minus inactive ones. Notifications sent while this component is
	/// disabled are not counted.
	/// </summary>
	int activeCount = 0;

	Vector2 startAnchoredPosition;
	float startTop;
	float startBottom;

	void Awake ()
	{
		rectTransform = GetComponent<RectTransform> ();
		
		startTop = -rectTransform.offsetMax.y;
		startBottom = rectTransform.offsetMin.y;
		
		startAnchoredPosition = anchoredPosition = rectTransform.anchoredPosition;
	}

	void OnEnable ()
	{
		Subtitles.onStateChanched += OnStateChanched;
	}

	void Update ()
	{
		// This is the fraction of the remaining distance covered each frame, e.g. speed 1 at 60
		// fps closes about 1/60 of the gap per frame.
		var t = Time.deltaTime*speed;

		var targetAnchoredY = startAnchoredPosition.y + (activeCount > 0 ? bottomOffset : 0);

		// Only the y value is eased, from the start position; x keeps its start value when it is written back.
		anchoredPosition.y = Mathf.Lerp (anchoredPosition.y, targetAnchoredY, t);

		// Skips the assignment when y already matches.
		if (anchoredPosition.y != rectTransform.anchoredPosition.y) {
			rectTransform.anchoredPosition = anchoredPosition;
		}
	}

	void OnStateChanched (bool active, UnityEngine.UI.Text text)
	{
		if (active) {
			activeCount++;
		} else {
			activeCount--;
		}
	}

	void OnDisable ()
	{
		Subtitles.onStateChanched -= OnStateChanched;
	}
}
