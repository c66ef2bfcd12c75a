/*
 * Finds a SceneDataTransfer when enabled and looks up its string values by key, returning null
 * when either the object or the key is missing.
 */
using UnityEngine;

public class SceneDataGetter : MonoBehaviour {

	protected SceneDataTransfer dataTransfer;

	protected virtual void OnEnable() {
		dataTransfer = FindObjectOfType<SceneDataTransfer>();
	}

	public string GetData(string key) {
		if (dataTransfer && dataTransfer.data.ContainsKey(key)) {
			return dataTransfer.data[key];
		}

		return null;
	}

}
