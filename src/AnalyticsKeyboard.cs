/*
 * Outside the editor, logs an ON_KEY event with the characters typed this frame whenever any key
 * goes down.
 */
using UnityEngine;

public class AnalyticsKeyboard : SuperAnalytics {
	public long value;
	public string category="user";
	public string action="button";
	public string preLabel=string.Empty;
	public string postLabel=string.Empty;
	
	void Update(){
		if(!Application.isEditor){
			if(Input.anyKeyDown){
				AnalyticsLogEvent(ON_KEY,Input.inputString);
			}
		}
	}
}
