/*
 * Shows the current level's score, rounded, on every enable. The number is animated through an
 * enabled TextNumberAnimator, or formatted with TextUtils.Score otherwise.
 */
using UnityEngine;

[RequireComponent(typeof(UnityEngine.UI.Text))]
public class TextLevelScore : MonoBehaviour
{
    void OnEnable()
    {
        Refresh();
    }
    
    public void Refresh()
    {
        var progress = ProgressSaver.current.GetProgress();
		var animator = GetComponent<TextNumberAnimator> ();
		
		var score = Mathf.RoundToInt (progress.score);
		
		if (animator && animator.enabled) {
			animator.Animate (score);
		} else {
			GetComponent<UnityEngine.UI.Text> ().text = TextUtils.Score (score);
		}
    }
}
