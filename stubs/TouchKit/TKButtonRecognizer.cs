// Stand-in for the TouchKit plugin: TKButtonRecognizer (selected when a touch starts in its rect, deselected when it leaves, touch up inside when released in it).
using System;
using UnityEngine;

public class TKButtonRecognizer : TKAbstractGestureRecognizer
{
	public event Action<TKButtonRecognizer> onSelectedEvent;
	public event Action<TKButtonRecognizer> onDeselectedEvent;
	public event Action<TKButtonRecognizer> onTouchUpInsideEvent;

	TKRect defaultFrame, highlightedFrame;
	bool selected;

	public TKButtonRecognizer(TKRect defaultFrame, float highlightedExpansion = 40f)
	{
		this.defaultFrame = defaultFrame;
		highlightedFrame = new TKRect(defaultFrame.x - highlightedExpansion, defaultFrame.y - highlightedExpansion,
			defaultFrame.width + 2f * highlightedExpansion, defaultFrame.height + 2f * highlightedExpansion);
	}

	internal override bool touchesBegan(Touch touch)
	{
		if (trackingTouches.Count > 0 || !defaultFrame.contains(touch.position)) {
			return false;
		}
		Select(true);
		return true;
	}

	internal override void touchesMoved(Touch touch)
	{
		Select(highlightedFrame.contains(touch.position));
	}

	internal override void touchesEnded(Touch touch)
	{
		if (selected && highlightedFrame.contains(touch.position)) {
			selected = false;
			if (onTouchUpInsideEvent != null) onTouchUpInsideEvent(this);
		} else {
			Select(false);
		}
	}

	void Select(bool value)
	{
		if (value == selected) {
			return;
		}
		selected = value;
		var handler = value ? onSelectedEvent : onDeselectedEvent;
		if (handler != null) handler(this);
	}
}
