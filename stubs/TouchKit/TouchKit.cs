// Stand-in for the TouchKit plugin: the singleton that feeds the registered gesture recognizers from Input.touches each frame.
using System.Collections.Generic;
using UnityEngine;

public class TouchKit : MonoBehaviour
{
	static TouchKit _instance;
	public Vector2 runtimeScaleModifier = Vector2.one;
	readonly List<TKAbstractGestureRecognizer> recognizers = new List<TKAbstractGestureRecognizer>();

	public static TouchKit instance {
		get {
			if (_instance == null) {
				var go = new GameObject("TouchKit");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<TouchKit>();
			}
			return _instance;
		}
	}

	public static void addGestureRecognizer(TKAbstractGestureRecognizer recognizer)
	{
		instance.recognizers.Add(recognizer);
	}

	public static void removeGestureRecognizer(TKAbstractGestureRecognizer recognizer)
	{
		if (_instance != null) {
			_instance.recognizers.Remove(recognizer);
		}
	}

	void Update()
	{
		var touches = Input.touches;
		if (touches.Length == 0) {
			return;
		}
		foreach (var touch in touches) {
			var t = touch;
			t.position = new Vector2(t.position.x / runtimeScaleModifier.x, t.position.y / runtimeScaleModifier.y);
			// A copy, since recognizers may be added or removed by the events they raise.
			foreach (var recognizer in recognizers.ToArray()) {
				recognizer.Feed(t);
			}
		}
	}
}

public abstract class TKAbstractGestureRecognizer
{
	protected readonly List<int> trackingTouches = new List<int>();
	protected readonly Dictionary<int, Vector2> positions = new Dictionary<int, Vector2>();

	internal void Feed(Touch touch)
	{
		bool tracked = trackingTouches.Contains(touch.fingerId);
		if (touch.phase == TouchPhase.Began) {
			if (!tracked && touchesBegan(touch)) {
				trackingTouches.Add(touch.fingerId);
				positions[touch.fingerId] = touch.position;
			}
		} else if (tracked) {
			positions[touch.fingerId] = touch.position;
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
				trackingTouches.Remove(touch.fingerId);
				touchesEnded(touch);
				positions.Remove(touch.fingerId);
			} else if (touch.phase == TouchPhase.Moved) {
				touchesMoved(touch);
			}
		}
	}

	// Returns whether the recognizer follows this touch.
	internal abstract bool touchesBegan(Touch touch);
	internal abstract void touchesMoved(Touch touch);
	internal abstract void touchesEnded(Touch touch);
}
