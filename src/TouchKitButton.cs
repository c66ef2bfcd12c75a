/*
 * Registers a TouchKit button recognizer for rect. A press goes to onDown, and a deselect or a
 * touch-up inside goes to onUp, but only while the object is active and this component is enabled.
 * Init runs from Update on the first frame the RectTransform has a non-zero size, so rect values
 * that subclasses set in Awake are already in place.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(RectTransform))]
public class TouchKitButton : MonoBehaviour
{
	public UnityEvent onDown;
	public UnityEvent onUp;
	
	protected TKRect rect;
	TKButtonRecognizer recognizer;

	RectTransform rectTransform;

	protected virtual void Awake ()
	{
		rectTransform = GetComponent<RectTransform> ();
	}

	void Init ()
	{
		recognizer = new TKButtonRecognizer (rect);
		
		recognizer.onSelectedEvent += (r) => {
			if(gameObject.activeInHierarchy && enabled && onDown != null){
				onDown.Invoke ();
			}
		};

		recognizer.onDeselectedEvent += (r) => {
			if(gameObject.activeInHierarchy && enabled && onUp != null){
				onUp.Invoke ();
			}
		};

		recognizer.onTouchUpInsideEvent += (r) => {
			if(gameObject.activeInHierarchy && enabled && onUp != null){
				onUp.Invoke ();
			}
		};
		
		TouchKit.addGestureRecognizer (recognizer);
	}

	void Update()
	{
		// The null check on recognizer makes Init run only once.
		if(rectTransform.sizeDelta != Vector2.zero && recognizer == null){
			Init ();
		}
	}

	void OnDestroy ()
	{
		TouchKit.removeGestureRecognizer (recognizer);
	}
}
