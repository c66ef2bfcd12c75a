/*
 * Shows the current level's best score, rounded to an integer, animated when a TextNumberAnimator
 * is enabled. Refresh is not called from within this class.
 */
using UnityEngine;

[RequireComponent(typeof(UnityEngine.UI.Text))]
public class TextLevelBestScore : MonoBehaviour
{
	TextNumberAnimator animator;

	void Start ()
	{
		// Looked up in Start, so a Refresh before Start sets the text directly.
		animator = GetComponent<TextNumberAnimator> ();
	}

	public void Refresh ()
	{
		var progress = ProgressSaver.current.GetProgress ();

		var bestScore = Mathf.RoundToInt (progress.bestScore);
		
		if (animator && animator.enabled) {
			animator.Animate (bestScore);
		} else {
			GetComponent<UnityEngine.UI.Text> ().text = TextUtils.Coins (bestScore);
		}
	}
}
