/*
 * Outside the editor, logs the action and a GameAnalytics level-complete progression named after
 * this object. This happens when a Player-tagged collider enters in 3D or 2D, or when Enter is
 * called. With once set, it fires only the first time.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class AnalyticsTrigger : SuperAnalytics {
	public bool once;
	public string action;

	private bool wasTriggered;
		
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.CompareTag ("Player")){
			Enter();
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		if(other.gameObject.CompareTag ("Player")){
			Enter();
		}
	}

	public void Enter(){
		if(!Application.isEditor){
			if((!once)||(once&&!wasTriggered)){
				wasTriggered = true;
				AnalyticsLogEvent ( ON_TRIGGER,action );
				GameAnalytics.NewProgressionEvent ( GAProgressionStatus.Complete,"level",Application.loadedLevelName ,name);
			}
		}
	}
}
