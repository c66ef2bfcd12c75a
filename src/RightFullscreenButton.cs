/*
 * Sets the touch area to the right half of the screen, starting at mid-width, with each size
 * divided by TouchKit's runtime scale.
 */
using UnityEngine;

public class RightFullscreenButton : TouchKitButton
{
	protected override void Awake ()
	{
		base.Awake ();
		var scale = TouchKit.instance.runtimeScaleModifier;
		rect = new TKRect (Screen.width/2f / scale.x, 0, Screen.width / 2f / scale.x, Screen.height / scale.y);
	}
}
