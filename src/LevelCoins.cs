/*
 * Rounds the coins computed from the current progress and adds them to the wallet.
 */
using UnityEngine;

public class LevelCoins : MonoBehaviour
{
	public void Increase()
	{

		Progress progress = ProgressSaver.current.GetProgress();
		int coins = Mathf.RoundToInt(progress.CalculateCoins());

		Wallet.AddCoins(coins);
	}
}
