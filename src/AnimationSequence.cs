/*
 * After DelayBeforeStart seconds, invokes each event in sequence in order, waiting Duration[i]
 * seconds after each one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class AnimationSequence : MonoBehaviour {
	public Button.ButtonClickedEvent[] sequence;
	public float DelayBeforeStart = 1;
	public List<float> Duration = new List<float>();

	IEnumerator Start () {
		yield return new WaitForSeconds(DelayBeforeStart);
		// Duration needs at least as many entries as sequence, or indexing Duration throws.
		for (int i = 0; i < sequence.Length; i++) {
			sequence[i].Invoke();
			yield return new WaitForSeconds(Duration[i]);
		}
	}

	void Update () {
	
	}
}
