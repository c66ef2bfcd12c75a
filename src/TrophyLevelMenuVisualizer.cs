/*
 * A level-menu slot showing one trophy of the level named by a Text label. On enable it points the
 * scene change trigger at that level, loads the trophy by index from the cached map, activates the
 * icon for the trophy's type, and fades the icon when the trophy is not earned.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrophyLevelMenuVisualizer : SceneDataGetter
{
    /// <summary>
    /// Index into the scene's trophy list. The scene must have trophy data and the index must be in
    /// range.
    /// </summary>
    public int trophyIndex;

    public float visibleAlpha = 1f;
    public float invisibleAlpha = 0.2f;

    public GameObject time;
    public GameObject noDeath;
    public GameObject souls;

    public Text levelName; 
    public SceneChangeTrigger changeSceneTrigger;

	public TrophyData trophy;

	GameObject trophyObject;
	CanvasRenderer canvasRenderer;

	protected override void OnEnable()
	{
		base.OnEnable();

		string sceneName = levelName.text;
		changeSceneTrigger.sceneName = sceneName;
		// The trophy comes from the cached map, so its earned state uses the progress attached at
		// load time.
		trophy = TrophyGroupData.Load(sceneName).trophies[trophyIndex];

		// Only the icon matching the type is activated. The other icons are left as they are.
		trophyObject = TrophyGameObject(); 
        trophyObject.SetActive(true);

        // The chosen icon must carry a CanvasRenderer.
        canvasRenderer = trophyObject.GetComponent<CanvasRenderer>();

        UpdateVisibility();
	}

	public bool IsCatched()
	{
		return trophy.Catched();
	}

    public GameObject TrophyGameObject()
    {
        switch (trophy.type)
        {
            case TrophyData.Type.Time:
                return time;
            case TrophyData.Type.DontDie:
                return noDeath;
            case TrophyData.Type.Souls:
                return souls;
        }
        return null;
    }

    public void UpdateVisibility()
    {
        if (IsCatched())
        {
            Show();
        }
        else
        {
            Hide();
        }
    }

	public void Show()
    {        
        canvasRenderer.SetAlpha(visibleAlpha);
    }

    public void Hide()
    {
        // With the defaults, an earned trophy is drawn at alpha 1 and an unearned one at 0.2.
        canvasRenderer.SetAlpha(invisibleAlpha);
    }
}
