/*
 * Counts a Text's displayed number from its current value to a target over time seconds of
 * unscaled time. Animate takes the start value by parsing the current text after removing the
 * prefix, plus signs and spaces. Update lerps toward the target and writes the prefix plus the
 * TextUtils.Coins form of the truncated value.
 */
using UnityEngine;
using System;
using System.Globalization;

[RequireComponent(typeof(UnityEngine.UI.Text))]
public class TextNumberAnimator : MonoBehaviour
{
    UnityEngine.UI.Text text;
	
	string CleanCurrentText ()
	{
		var txt = text.text;
		
		if (string.IsNullOrEmpty (prefix) == false) {
			txt = txt.Replace (prefix, string.Empty);
		}
		
		txt = txt.Replace ("+", string.Empty);
		txt = txt.Replace (" ", string.Empty);

		return txt;
	}

	float from;
	float target;
	float current;
	float startTime;
	public float time = 1;
	public string prefix = string.Empty;

	public void Animate (float to)
	{
		if (text == null) {
			text = GetComponent<UnityEngine.UI.Text> ();
		}

		startTime = Time.unscaledTime;
		
		// Empty text is seeded with a zero so that the parse below has a number to read.
		if (string.IsNullOrEmpty (text.text)) {
			text.text = string.Empty + prefix + TextUtils.Coins (0);
		}

		current = float.Parse (CleanCurrentText (), CultureInfo.InvariantCulture);
		from = current;
		target = to;
	}

	void Update ()
	{
		if (current != target) {
			// Lerp clamps the fraction at 1, so after time seconds current equals target and
			// updates stop, e.g. 0 to 100 with time 1 shows 50 at 0.5 s.
			current = Mathf.Lerp (from, target, (Time.unscaledTime - startTime) / time);
			text.text = string.Empty + prefix +TextUtils.Coins ((int)(current));
		}
	}
}
