/*
 * Fills a Text with an optional localized label followed by the player's value for one trophy type
 * in a scene, such as best time against the target. On enable it refreshes the language, finds the
 * trophy of that type and loads the scene's progress. The text is written only when such a trophy
 * exists.
 */
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class TrophyText : SceneDataGetterPrevSceneName {
	public string localizedKey;
	public TrophyData.Type type;

	public TextNumberAnimator scoreText;

	public string divider = " / ";

	public bool showValue = true;

	Text text;
	Progress progress;

	TrophyGroupData trophyGroupData;
	TrophyData trophyData;

	protected override void OnEnable() {
		base.OnEnable();

        AutoLanguageSelector.UpdateCurrentLanguage();

		trophyGroupData = TrophyGroupData.Load(sceneName);
		trophyData = trophyGroupData != null ? trophyGroupData.GetTrophy(type) : null;

		// Progress is loaded fresh here, separate from any progress attached to the trophy.
		progress = ProgressSaver.Load(sceneName);

		text = GetComponent<Text>();

		if(trophyData != null)
        {
			text.text = GetText();
		}
	}

	private string GetText()
    {
		string valueText = string.Empty;
        if(showValue)
        {
            switch (type)
            {
                // DontDie shows only the death count, with no divider.
                case TrophyData.Type.DontDie:
                    valueText = progress.bestCountOfDeath.ToString();
                    break;
                case TrophyData.Type.Souls:
                    if (showValue)
                    {
                        // For example, 7 lights collected out of 10 gives "7 / 10".
                        valueText = progress.totalCountOfCachedLights.ToString() + divider + progress.totalCountOfLights;
                    }
                    break;
                case TrophyData.Type.Time:
                    // For example, a best time of 45.4 with a target of 60 gives "45 / 60".
                    valueText = Mathf.RoundToInt(progress.bestTime).ToString() + divider + trophyData.value;
                    break;
            }
        }

		string localized = string.Empty;
		// An empty key means no label. The label and value are joined with no separator.
		if (localizedKey.Length > 0)
        {
			localized = LanguageManager.Instance.GetTextValue(localizedKey);
		}

		return localized + valueText;
	}
}
