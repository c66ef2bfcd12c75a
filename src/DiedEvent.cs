/*
 * Plays the death sequence when the component is enabled, which Life.Die does; Start switches it
 * off again at load. Enabling fires the callbacks and the death animation. When respawn or restart
 * is set, an optional screen fade runs through iTween, and its completion swaps the music and
 * calls Respawn; without the fade, Respawn runs at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiedEvent : AnalyticsActivateObject {

	public Button.ButtonClickedEvent onDie;

	public delegate void OnDied();
	public OnDied onDied;

	public AudioSource diedSong;
	public AudioSource normalSong;

	public bool restart;
	public bool respawn = true;

	public bool hideCamera = true;
	public float cameraHideTime = 1f;

	public AnimateObjects animationDied;

	override protected void Start()
	{
		base.Start ();

		enabled = false;
	}

	override public void OnEnable()
	{
		if (onDied != null) onDied();
		if (onDie != null) onDie.Invoke();

		if (animationDied != null) {
			animationDied.Animate ();
		}

		if (respawn || restart) {
			// Effect for camera hide
			if (hideCamera) {
				SpriteRenderer spriteRenderer = Camera.main.gameObject.GetComponent<PostLoading> ().hider;

				// The fade ignores time scale, so a lowered game speed does not stretch it.
				iTween.ValueTo (spriteRenderer.gameObject, iTween.Hash ("time", cameraHideTime, "amount", 1, "from", 0f, "to", 1f, "onupdatetarget", Camera.main.gameObject, "onupdate", "OnHiderUpdate", "oncompletetarget", gameObject, "oncomplete", "OnCompleteAnimationCameraHide", "looptype", iTween.LoopType.none, "easetype", iTween.EaseType.easeOutQuart, "ignoretimescale", true));
			} else
				Respawn ();
			if (normalSong != null)
				iTween.AudioTo (gameObject, iTween.Hash ("time", cameraHideTime, "audiosource", normalSong, "volume", 0, "ignoretimescale", true));
		}
	}

	void OnCompleteAnimationCameraHide ()
	{
		if (normalSong != null)
			normalSong.enabled = false;
		if (diedSong != null) {
			diedSong.enabled = true;
			diedSong.volume = 0;
			diedSong.Play ();
			// The died song starts silent and rises to full volume over the same cameraHideTime.
			iTween.AudioTo (gameObject, iTween.Hash ("time", cameraHideTime, "audiosource", diedSong, "volume", 1, "ignoretimescale", true));

		}
		Respawn ();
	}

	/// <summary>
	/// respawn takes precedence over restart; with both false nothing happens.
	/// </summary>
	void Respawn ()
	{
		if (respawn) {
			if (CheckPointRespawn.lastRespawn != null) {
				CheckPointRespawn.lastRespawn.Respawn ();
			}
		} else if (restart) {
			Application.LoadLevel (Application.loadedLevelName);
		}
	}
}
