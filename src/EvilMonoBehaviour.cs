/*
 * Forwards Unity's enable and disable events to the onEnabled and onDisabled delegates, skipping
 * either one when it is null.
 */
using UnityEngine;

public class EvilMonoBehaviour : MonoBehaviour {

	public delegate void OnEnabled();
	public delegate void OnDisabled();

	public OnEnabled onEnabled;
	public OnDisabled onDisabled;

	protected virtual void OnEnable() {
		if (onEnabled != null) {
			onEnabled();
		}
	}

	protected virtual void OnDisable() {
		if (onDisabled != null) {
			onDisabled();
		}
	}
}
