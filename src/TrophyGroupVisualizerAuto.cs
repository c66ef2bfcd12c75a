/*
 * Takes the scene name from a Text label and gives it to the scene change trigger before the base
 * enable logic runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrophyGroupVisualizerAuto : TrophyGroupVisualizer
{
    public Text levelName;
    public SceneChangeTrigger changeSceneTrigger;

    protected override void OnEnable()
    {
        sceneName = levelName.text;
        changeSceneTrigger.sceneName = sceneName;

        base.OnEnable();
    }
}
