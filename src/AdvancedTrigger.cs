/*
 * Turns collision and trigger enter and exit events, for both 3D and 2D physics, into the onEnter
 * and onExit inspector events. All eight callbacks go through the virtual OnEnter and OnExit, so a
 * subclass can filter or extend by overriding those two methods. The colliding object is passed
 * along but not used here.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class AdvancedTrigger : MonoBehaviour {
    public UnityEngine.Events.UnityEvent onEnter;
    public UnityEngine.Events.UnityEvent onExit;

	/// <summary>
	/// Both events are passed to ValidateUtils.Validate once on wake, before any contact can fire.
	/// </summary>
	void Awake () {
		ValidateUtils.Validate(gameObject, onEnter);
		ValidateUtils.Validate(gameObject, onExit);
	}

    protected virtual void OnEnter(GameObject gObject)
    {
        if (onEnter != null)
            onEnter.Invoke();
    }

    protected virtual void OnExit(GameObject gObject)
    {
        if (onExit != null)
            onExit.Invoke();
    }

    void OnCollisionEnter(Collision collision) {
        OnEnter(collision.gameObject);
    }

    void OnCollisionEnter2D(Collision2D collision) {
        OnEnter(collision.gameObject);
    }

    void OnTriggerEnter(Collider other) {
        OnEnter(other.gameObject);
    }

    void OnTriggerEnter2D(Collider2D other) {
        OnEnter(other.gameObject);
    }

    void OnCollisionExit(Collision collision)
    {
        OnExit(collision.gameObject);
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        OnExit(collision.gameObject);
    }

    void OnTriggerExit(Collider other)
    {
        OnExit(other.gameObject);
    }

    void OnTriggerExit2D(Collider2D other)
    {
        OnExit(other.gameObject);
    }
}
