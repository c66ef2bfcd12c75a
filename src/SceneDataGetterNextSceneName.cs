/*
 * When enabled, copies the next scene name from the transfer data into a SceneChangeTrigger on the
 * same object.
 */
using UnityEngine;

public class SceneDataGetterNextSceneName : SceneDataGetter {

	protected override void OnEnable() {
		base.OnEnable();

		string nextSceneName = dataTransfer.data[SceneDataTransfer.SCENE_NAME_NEXT];
		SceneChangeTrigger sceneChangeTrigger = GetComponent<SceneChangeTrigger>();
		sceneChangeTrigger.sceneName = nextSceneName;
	}
}
