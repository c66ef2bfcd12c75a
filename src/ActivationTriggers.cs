/*
 * Two trigger components, one that loads a scene and one that moves an object to a target.
 * SceneChangeTrigger can be entered by a physics trigger, by a timed auto activation, or by the
 * enterNow flag, which Update checks each frame. Every path runs Enter, which fades out the song
 * and hooks OnExit to Loading.onLoadingScene before calling Loading.LoadLevel. TeleportTrigger
 * either moves the object at once, or first tweens the camera's PostLoading hider and moves the
 * object when that tween completes.
 */
using UnityEngine;

public class SceneChangeTrigger : EvilMonoBehaviour
{
	public OnTrigger onTrigger;
	public OnTrigger onExit;
	public AudioSource song;
	/// <summary>
	/// Used both as the song fade duration and as the duration passed to Loading.LoadLevel.
	/// </summary>
	public float time = 1;
	public bool enterNow;
	public string sceneName;

	[Space]
	public bool showLoading;
	[Space]
	public bool isRestart;
	[Space]
	public bool autoActivation;
	public float autoActivationDelay = 30;
	/// <summary>
	/// Set in Start. Auto activation fires once Time.time passes startTime + autoActivationDelay,
	/// e.g. a start at 2 s with a delay of 30 fires after 32 s.
	/// </summary>
	float startTime = 0;

	public delegate void OnTrigger();

	protected virtual void Start()
	{
		startTime = Time.time;
		// A restart reloads the current scene and replaces the inspector sceneName before it is
		// validated.
		if (isRestart) {
			sceneName = Application.loadedLevelName;
		}
		
		ValidateUtils.Validate(gameObject, sceneName);
	}

	protected virtual void Update()
	{
		if (autoActivation && Time.time > startTime + autoActivationDelay) {
			// Cleared before Enter so that auto activation fires only once.
			autoActivation = false;
			Enter ();
		}

		if (enterNow) {
			// Reset at once, so one set of the flag gives exactly one Enter.
			enterNow = false;
			Enter ();
		}
	}

	void OnTriggerEnter(Collider other)
	{
		Enter();
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		Enter();
	}

	public void Enter()
	{
		if (onTrigger != null) {
			onTrigger();
		}
		
		if (song != null) {
			iTween.AudioTo (gameObject, iTween.Hash ("time", time, "audiosource", song, "volume", 0, "ignoretimescale", true));
		}
		
		// OnExit is subscribed before the load starts, so it is already in place when Loading
		// raises onLoadingScene.
		Loading.onLoadingScene += OnExit;
		Loading.LoadLevel (sceneName, time, showLoading);
	}

	void OnExit(string sceneName){
		if (onExit != null) {
			onExit ();
		}
	}
}

public class TeleportTrigger : MonoBehaviour
{
	public Transform target;
	public bool hideAndShow = true;
	public float hideTime = .2f;
	public float showTime = 1f;

	private void Teleport(GameObject gObject)
	{
		var dgtt = gObject.GetComponent<DontGoThroughThings> ();
		// The earlier enabled state is remembered so that, after the position jump,
		// DontGoThroughThings is restored to that state rather than forced on.
		var isDGTTEnable = dgtt != null && dgtt.enabled;
		
		if (dgtt != null) {
			dgtt.enabled = false;
		}
		
		gObject.transform.position = target.position;
		
		if (dgtt != null) {
			dgtt.enabled = isDGTTEnable;
		}
		
		if (hideAndShow) {
			var postLoading = Camera.main.GetComponent<PostLoading> ();
			
			// Runs after the move. In hide mode it follows the hider tween, which ran from 0 to 1.
			postLoading.StartAnimation (1, 0, showTime);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		Enter(other.gameObject);
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		Enter(other.gameObject);
	}
	
	void OnCollisionEnter(Collision collision)
	{
		Enter(collision.gameObject);
	}
	
	void OnCollisionEnter2D(Collision2D collision)
	{
		Enter(collision.gameObject);
	}
	
	public void Enter(GameObject gObject)
	{
		if (hideAndShow) {

			// Tweens from 0 to 1 over hideTime in real time, calling the camera's OnHiderUpdate on
			// each step. On completion, iTween calls OnHideComplete on this object with the
			// entering object as its parameter, and that call does the teleport.
			var args = iTween.Hash (
				"from", 0f,
				"to", 1f,
				"time", hideTime,
				"amount", 1,
				"oncompletetarget", gameObject,
				"oncompleteparams", gObject,
				"oncomplete", "OnHideComplete",
				"onupdatetarget", Camera.main.gameObject,
				"onupdate", "OnHiderUpdate",
				"ignoretimescale", true
				);
	
			var postLoading = Camera.main.GetComponent<PostLoading> ();
			
			iTween.ValueTo (postLoading.hider.gameObject, args);
			
		} else {
			Teleport (gObject);
		}
	}
	
	/// <summary>
	/// iTween finds this by the name given in "oncomplete", so renaming it breaks the
	/// hide-then-teleport path.
	/// </summary>
	private void OnHideComplete(GameObject gObject){
		Teleport (gObject);
	}
}
