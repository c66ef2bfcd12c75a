/*
 * Shows the wallet's coin count in a Text. It refreshes at Start and on every Wallet.onChanged
 * while enabled. An enabled TextNumberAnimator counts up to the value; otherwise the text is set
 * directly.
 */
using UnityEngine;

[RequireComponent(typeof(UnityEngine.UI.Text))]
public class TextCoinsShower : MonoBehaviour
{
    void Start()
    {
        Refresh();
    }
    
    void OnEnable()
    {
        Wallet.onChanged += OnChanged;
    }
    
    void OnDisable()
    {
        Wallet.onChanged -= OnChanged;
    }

    void OnChanged(int coins)
    {
        Refresh();
    }
    
    public void Refresh()
    {
		var animator = GetComponent<TextNumberAnimator> ();

		if (animator && animator.enabled) {
			animator.Animate (Wallet.Coins);
		} else {
			GetComponent<UnityEngine.UI.Text>().text = TextUtils.Coins(Wallet.Coins);
		}
    }
}
