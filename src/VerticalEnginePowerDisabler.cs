/*
 * While a PlayerEngine is inside this trigger, its vertical power is off and its speed and x
 * smoothing are multiplied by the multipliers.
 */
using UnityEngine;

public class VerticalEnginePowerDisabler : AdvancedTrigger
{
	public float speedMultiplier = 1;
	public float xSmoothMultiplier = 1;
	/// <summary>
	/// One set of saved values, written on each enter and read back on each exit.
	/// </summary>
	float speed, xSmoothGoing, xSmoothStopping;
	
	/// <summary>
	/// OnExit gives the engine back the values it had before OnEnter.
	/// </summary>
	protected override void OnEnter (GameObject gObject)
	{
		base.OnEnter (gObject);
		
		var engine = gObject.GetComponent<PlayerEngine> ();
		
		if (engine) {
			engine.verticalPowerEnable = false;
			// Saved before scaling, so speed 10 with speedMultiplier 0.5 runs at 5 inside and
			// returns to 10 on exit.
			speed = engine.speed;
			xSmoothGoing = engine.xSmoothGoing;
			xSmoothStopping = engine.xSmoothStopping;
			
			engine.speed *= speedMultiplier;
			engine.xSmoothGoing *= xSmoothMultiplier;
			engine.xSmoothStopping *= xSmoothMultiplier;
		}
	}
	
	protected override void OnExit (GameObject gObject)
	{
		base.OnExit (gObject);
		
		var engine = gObject.GetComponent<PlayerEngine> ();
		
		if (engine) {
			engine.verticalPowerEnable = true;
			
			engine.speed = speed;
			engine.xSmoothGoing = xSmoothGoing;
			engine.xSmoothStopping = xSmoothStopping;
		}
	}
}
