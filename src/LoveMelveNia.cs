using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Rate dialog that shows itself only after enough game starts, and only until the player either
/// rates or refuses. The answer is stored in PlayerPrefs.
/// </summary>
public class LoveMelveNia : MonoBehaviour
{
	private const string KEY = "LOVE_MELVENIA_DIALOG_RESULT";

	private const int NOTHING = 1;
	private const int LATER = 2;
	private const int NEVER = 3;
	private const int RATED = 4;

	public UnityEvent onDisable;
	public int minimalGameStartsCount = 2;

	void OnEnable ()
	{
		Refresh ();
	}

	private void Refresh ()
	{
		int countOfRun = Initializer.CountOfGameStarted ();
		// A missing key reads as NOTHING. NOTHING and LATER both let the dialog show again; NEVER
		// and RATED hide it for good.
		int stateId = PlayerPrefs.GetInt (KEY, NOTHING);

		bool show = minimalGameStartsCount <= countOfRun && stateId != NEVER && stateId != RATED;
		gameObject.Log ("COUNT: " + countOfRun);
		gameObject.SetActive (show);

		// Deactivating inside OnEnable hides the dialog right away, and onDisable lets listeners
		// react to it being skipped.
		if (!show && onDisable != null) {
			onDisable.Invoke ();
		}
	}

	public void UserDoesntLike ()
	{
		PlayerPrefs.SetInt (KEY, NEVER);
		gameObject.SetActive (false);
	}

	public void UserDoesntWantToLikeNow ()
	{
		PlayerPrefs.SetInt (KEY, LATER);
		gameObject.SetActive (false);
	}
	
	public void UserRated ()
	{
		PlayerPrefs.SetInt (KEY, RATED);
		gameObject.SetActive (false);

		Application.OpenURL ("market://details?id=YOUR_APP_ID");
	}
}
