using UnityEngine;

public class VerticalEnginePowerDisabler : AdvancedTrigger
{
	public float speedMultiplier = 1;
	public float xSmoothMultiplier = 1;
	
	/// <summary>
	/// The multipliers are undone by division in OnExit, so a multiplier of zero makes that exit
	/// divide by zero.
	/// </summary>
	protected override void OnEnter (GameObject gObject)
	{
		base.OnEnter (gObject);
		
		var engine = gObject.GetComponent<PlayerEngine> ();
		
		if (engine) {
			engine.verticalPowerEnable = false;
			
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
			
			engine.speed /= speedMultiplier;
			engine.xSmoothGoing /= xSmoothMultiplier;
			engine.xSmoothStopping /= xSmoothMultiplier;
		}
	}
}
