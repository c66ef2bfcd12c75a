/*
 * Destroys the found transfer object when this component is destroyed, which ends its persistence
 * across scenes.
 */
using UnityEngine;

public class SceneDataCollector : SceneDataGetter {
	void OnDestroy() {
		if (dataTransfer) Destroy(dataTransfer.gameObject);
	}
}
