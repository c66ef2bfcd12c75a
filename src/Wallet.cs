/*
 * Holds the coin balance in a static field that is loaded lazily from PlayerPrefs on first read,
 * with -1 marking it as not yet loaded. Every change is saved at once, and onChanged fires only
 * when the value actually differs.
 */
using UnityEngine;

public class Wallet 
{
	public delegate void OnChanged(int coins);
	public static OnChanged onChanged;

	private const string KEY = "adjwiruajwheisasw";
	private const int NOT_LOADED = -1;

	private static int coins = NOT_LOADED;
	public static int Coins {
		get
		{
			if (coins == NOT_LOADED) {
				coins = PlayerPrefs.GetInt(KEY, 0);
			}
			return coins;
		}
		private set {
			int oldCoins = coins;
			coins = value;
			PlayerPrefs.SetInt(KEY, coins);

			if (oldCoins != value && onChanged != null) {
				onChanged(value);
			}
		}
	}
	
	public static void AddCoins (int value) {
		Coins += value;
	}
	public static void RemoveCoins (int value) {
		Coins -= value;
	}
}
