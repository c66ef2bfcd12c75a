/*
 * Shows the coins earned in the current level, rounded, on every enable. Set directly, the text
 * gets a "+ " prefix; with an enabled TextNumberAnimator, the number is animated instead.
 */
using UnityEngine;

[RequireComponent(typeof(UnityEngine.UI.Text))]
public class TextLevelCoins : MonoBehaviour
{
    void OnEnable()
    {
        Refresh();
    }
    
    public void Refresh()
    {
        var progress = ProgressSaver.current.GetProgress();
		var animator = GetComponent<TextNumberAnimator> ();
		
		var coins = Mathf.RoundToInt (progress.CalculateCoins());

		if (animator && animator.enabled) {
			animator.Animate (coins);
		} else {
			GetComponent<UnityEngine.UI.Text> ().text = "+ " + TextUtils.Coins (coins);
		}
    }
}
