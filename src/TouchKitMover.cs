/*
 * Scrolls this object horizontally when the player pans, using a TouchKit pan recognizer that is
 * registered while the component is enabled. OnEnable remembers the position and applies
 * AdditionalOffset, and OnDisable restores that position. While Pause is set, a pan moves nothing.
 */
using UnityEngine;

public class TouchKitMover : MonoBehaviour 
{	
	private TKPanRecognizer recognizer = new TKPanRecognizer(0.5f);

	public Transform rightBorder;

	public bool Pause { get; set; }
	private Vector3 startPosition = Vector3.zero;
	public Vector3 AdditionalOffset { get; set; }

	private void Awake()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			recognizer.minimumNumberOfTouches = 2;
		}

		recognizer.gestureRecognizedEvent += (TKPanRecognizer r) =>
		{
			if(Pause == false)
			{
				float height = Camera.main.orthographicSize * 2.0f;
				// Screen pixels become world units through the orthographic view width. Size 5 on
				// a 1920x1080 screen is 17.8 units wide, so a 192 pixel pan moves 1.78 units.
				float width = height * Screen.width / Screen.height ;

				float translation = width * recognizer.deltaTranslation.x / Screen.width;
				// The object moves opposite to the finger and never past rightBorder's x; y and z
				// are reset to 0.
				translation = Mathf.Min(transform.position.x - translation, rightBorder.position.x);

				transform.position = new Vector3(translation, 0, 0);
			}
		};
	}

	void OnEnable()
	{
		gameObject.Log ("TouchKitMover Enable " + AdditionalOffset);

		startPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z );
		transform.position += AdditionalOffset;
		TouchKit.addGestureRecognizer(recognizer);
	}
	
	void OnDisable()
	{
		gameObject.Log ("TouchKitMover Disable " + AdditionalOffset);

		TouchKit.removeGestureRecognizer(recognizer);

		transform.position = new Vector3(startPosition.x, startPosition.y, startPosition.z );
	}

	public void SetPause(bool value)
	{
		Pause = value;
	}

	public void ClearAdditionalOffset()
	{
		gameObject.Log ("TouchKitMover ClearAdditionalOffset");

		AdditionalOffset = Vector3.zero;
	}
}
