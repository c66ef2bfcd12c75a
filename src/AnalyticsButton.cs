/*
 * A Button that validates its click listeners on start and, during play, logs an error when no
 * Google Analytics instance exists. It logs OnClick and OnSubmit events for this object unless
 * analytics is turned off.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AnalyticsButton : Button {
	public bool analytics=true;
	
	protected override void Start (){
		base.Start ();
		ValidateUtils.Validate(gameObject, onClick);

		if(GoogleAnalyticsV3.instance == null && Application.isPlaying)gameObject.LogError("googleAnalytics is null");
	}
	
	public override void OnPointerClick (PointerEventData eventData){
		base.OnPointerClick (eventData);
		if(analytics)SuperAnalytics.AnalyticsLogEvent (gameObject,"OnClick");
	}
	
	public override void OnSubmit (BaseEventData eventData){
		base.OnSubmit (eventData);
		if(analytics)SuperAnalytics.AnalyticsLogEvent (gameObject,"OnSubmit");
	}
}
