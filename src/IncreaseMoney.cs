/*
 * Setting NOW adds coins to the wallet once on the next Update, which also clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class IncreaseMoney : MonoBehaviour
{
	public int coins;
	public bool NOW { get; set; }

	private void Update ()
	{
		if (NOW) {
			NOW = false;
			Wallet.AddCoins(coins);
		}
	}

	public void SetReceivedText (Text text) {
		text.text = string.Format("{0} coins received", coins);
	}
}
