/*
 * Opens and closes a panel through Animator triggers, tracks its state, and raises onOpen and
 * onClose. Open always activates the object, but sets the open trigger only if the object was
 * already active. Close acts only when the state is not CLOSED.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(Animator))]
public class Dialog : MonoBehaviour
{
	const string OPEN_TRIGGER = "open";
	const string CLOSE_TRIGGER = "close";
	
	public enum State
	{
		CLOSED,
		OPEN,
		HIDDEN,
	}
    
    public UnityEvent onOpen;
    public UnityEvent onClose;

    State state;

	Animator animator;

	void Awake ()
	{
		animator = GetComponent<Animator> ();

		ValidateUtils.Validate (gameObject, onOpen);
		ValidateUtils.Validate (gameObject, onClose);
	}
    
    public void Open()
    {
		// An inactive object is only activated. Resetting the opposite trigger keeps a pending
		// close from firing after this open.
		if (gameObject.activeSelf) {
            animator.SetTrigger(OPEN_TRIGGER);
			animator.ResetTrigger (CLOSE_TRIGGER);
		}

		gameObject.SetActive (true);
        
        state = State.OPEN;
        
        if (onOpen != null)
        {
            onOpen.Invoke();
        }
    }
    
    public void Close()
    {
        // The state starts as CLOSED, the enum's first value, so Close before any Open does
        // nothing, and repeated Close calls raise onClose once.
        if(state != State.CLOSED)
        {
            animator.SetTrigger(CLOSE_TRIGGER);
			animator.ResetTrigger (OPEN_TRIGGER);

			state = State.CLOSED;

            if (onClose != null)
            {
                onClose.Invoke();
            }
        }
    }

	void OnDestroy ()
	{
		animator.ResetTrigger (OPEN_TRIGGER);
		animator.ResetTrigger (CLOSE_TRIGGER);
	}
}
