/*
 * When enabled, sets a SceneChangeTrigger on the same object to the previous scene name from the
 * transfer data. The inspector's sceneName is kept when the transfer object or its key is missing.
 */
using UnityEngine;

public class SceneDataGetterPrevSceneName : SceneDataGetter {

	public string sceneName;

	protected override void OnEnable() {
		base.OnEnable();

		if (dataTransfer && dataTransfer.data.ContainsKey(SceneDataTransfer.SCENE_NAME_PREV)) {
			sceneName = dataTransfer.data[SceneDataTransfer.SCENE_NAME_PREV];
		}

		SceneChangeTrigger sceneChangeTrigger = GetComponent<SceneChangeTrigger>();
		if (sceneChangeTrigger) {
			sceneChangeTrigger.sceneName = sceneName;
		}
	}
}
