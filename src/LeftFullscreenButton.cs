/*
 * Sets the touch area to the left half of the screen, with each size divided by TouchKit's runtime
 * scale.
 */
using UnityEngine;

public class LeftFullscreenButton : TouchKitButton
{
	protected override void Awake ()
	{
		base.Awake ();
		var scale = TouchKit.instance.runtimeScaleModifier;
		rect = new TKRect (0, 0, Screen.width / 2f / scale.x, Screen.height / scale.y);
	}
}
