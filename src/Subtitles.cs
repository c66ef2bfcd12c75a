/*
 * Plays a list of localized lines into a Text field, each held for its own time, then disables
 * itself. Update shows the next entry once Time.time passes triggerTime. After the last entry,
 * Refresh sets enabled to false. OnDisable then resets the index, clears the text, raises onDone
 * and tells onStateChanched listeners the subtitles are inactive, while OnEnable tells them they
 * are active.
 */
using UnityEngine;
using UnityEngine.UI;
using HeavyDutyInspector;
using SmartLocalization;
using System.Collections.Generic;
using System;
using UnityEngine.Events;

[ExecuteInEditMode]
public class Subtitles : MonoBehaviour
{
	public delegate void OnStateChanged (bool active, Text text);

	public static OnStateChanged onStateChanched;

	public Text textField;

	public UnityEvent onDone;

	[ReorderableList(true)]
	public List<Subtitle> subtitles = new List<Subtitle> ();
	int index = 0;
	/// <summary>
	/// Starts at 0, so the first line appears on the first Update.
	/// </summary>
	float triggerTime = 0;

	void Awake ()
	{
		if (textField == null) {
			gameObject.LogError ("Subtitles.textField == null");
		}
	}

	void OnEnable ()
	{
		if (onStateChanched != null) {
			onStateChanched (true, textField);
		}
	}

	void Update ()
	{
		if (IsNeedToShowNext()) {
			ShowNext();
		}
	}

	bool IsNeedToShowNext()
	{
		return Time.time > triggerTime;
	}

	void ShowNext() {

		var isNextExist = index < subtitles.Count;

		if (isNextExist) {
			var subtitle = subtitles[index++];
			// An entry with time 3 shown at 10 s is replaced on the first frame after 13 s. The
			// last entry also stays up for its time before the component disables.
			triggerTime = Time.time + subtitle.time;
			
			textField.text = subtitle.localizedString.Text;

			if(textField.text == null){
				gameObject.LogError("Subtitles[" + (index-1) + "] has wrong key");
			}
		} else {
			Refresh();
		}
	}

	void Refresh()
	{
		enabled = false;
	}

	void OnDisable ()
	{
		index = 0;

		if (textField) {
			textField.text = string.Empty;
		}

		if (onDone != null) {
			onDone.Invoke ();
		}
		
		if (onStateChanched != null) {
			onStateChanched (false, textField);
		}
	}
}

[System.Serializable]
public class Subtitle
{
	public LocalizedString localizedString;
	public float time = 0;
}

[System.Serializable]
public class LocalizedString
{
    [SerializeField]
    private string _KEY;
    
    public string Text
    {
        get {
            return LanguageManager.Instance.GetTextValue(_KEY);
        }
    }

	public override string ToString ()
	{
		return Text;
	}
}
