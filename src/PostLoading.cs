/*
 * Fades the hider sprite from opaque to clear when a scene starts. It can freeze time during the
 * fade and fades music in alongside it. The tweens ignore time scale, so they still advance when
 * timeScale is zero, and OnComplete restores it. Loading reuses the same hider for the fade-out.
 */
using UnityEngine;

/// <summary>
/// If need disable in loading scene after load to show only time. Or
/// what ever you must do, when load new scene.
/// </summary>
public class PostLoading : MonoBehaviour
{
	public bool isStopTime;
	public AudioSource song;
	public SpriteRenderer hider;
	public float time = 1f;
	
	private void Awake ()
	{
		// timeScale is global, so this keeps a freeze from a previous scene from carrying over.
		Time.timeScale = 1f;
		if (!hider) {
			Debug.LogError("Hider is null");
		}
	}
	
	private void Start ()
	{
		StartAnimation(1f, 0f, time);
	}

	public void StartAnimation (float from, float to)
	{
		StartAnimation(from, to, time);
	}

	public void StartAnimation (float from, float to, float time)
	{
		if (isStopTime) {
			Time.timeScale = 0f;
		}
		iTween.ValueTo(hider.gameObject, iTween.Hash(
            "from", from,
            "to", to,
            "time", time,
            "amount", 0,
            "oncompletetarget", gameObject,
            "oncomplete", "OnComplete",
            "onupdate", "OnHiderUpdate",
            "onupdatetarget", gameObject,
            "looptype", iTween.LoopType.none,
            "ignoretimescale", true
        ));
		if (song != null) {
			song.volume = 0f;
			song.enabled = true;
			// The audio fades in over the same duration as the hider.
			iTween.AudioTo(gameObject, iTween.Hash (
				"time", time,
				"audiosource", song,
				"volume", 1,
				"ignoretimescale", true
			));
		}
	}

	private void OnHiderUpdate (float alpha)
	{
		// Keeps the sprite's colour and changes only alpha.
		hider.color = new Color(hider.color.r, hider.color.g, hider.color.b, alpha);
	}

	private void OnComplete ()
	{
		if (isStopTime) {
			Time.timeScale = 1f;
		}
	}
}
