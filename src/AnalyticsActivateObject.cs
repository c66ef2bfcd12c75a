/*
 * Logs the ON_SHOW analytics event each time this object is enabled.
 */
using UnityEngine;

public class AnalyticsActivateObject : SuperAnalytics {
	virtual public void OnEnable(){
		AnalyticsLogEvent (ON_SHOW);
	}
}
