/*
 * Switches a list of GameObjects, and optionally all direct children, on when something enters its
 * trigger collider and off when it leaves, firing inspector events first. The 3D and 2D trigger
 * callbacks feed the same Enter and Exit, which subclasses may override. Start turns the list off
 * when activationObjectsOff is set, so the objects stay hidden until the first entry.
 */
using UnityEngine;

public class ActiveTrigger : MonoBehaviour {
    public bool deactivateChildren;

    [HeavyDutyInspector.ReorderableArray(true)]
    public GameObject[] activationObjects;

	public UnityEngine.Events.UnityEvent enter;
    public UnityEngine.Events.UnityEvent exit;
    public UnityEngine.Events.UnityEvent always;

    public bool activationObjectsOff = true;

    /// <summary>
    /// Runs in the editor while gizmos draw. It forces any non-trigger Collider or Collider2D into
    /// trigger mode, since only trigger callbacks are handled here.
    /// </summary>
    void OnDrawGizmos() {
		if (GetComponent<Collider2D>() != null && !GetComponent<Collider2D>().isTrigger) {
            Debug.LogError("ActiveTrigger is just for trigger! Collider2D trigger auto activation...");
			GetComponent<Collider2D>().isTrigger = true;
        }
		if (GetComponent<Collider>() != null && !GetComponent<Collider>().isTrigger) {
			Debug.LogError("ActiveTrigger is just for trigger! Collider2 trigger auto activation...");
			GetComponent<Collider>().isTrigger = true;
        }

	}

	void OnTriggerEnter (Collider other) {
        Enter(other.gameObject);
    }

	void OnTriggerEnter2D (Collider2D other) {
        Enter(other.gameObject);
    }

	void OnTriggerExit (Collider other) {
        Exit(other.gameObject);
    }

	void OnTriggerExit2D (Collider2D other) {
        Exit(other.gameObject);
    }

    void Start () {
        if (activationObjectsOff)
            Activate(false);
    }

    public virtual void Enter (GameObject other) {
        if (enter != null) {
            enter.Invoke();
        }
        if (always != null) {
            always.Invoke();
        }
        Activate(true);
    }

    public virtual void Exit (GameObject other) {
        if (exit != null) {
            exit.Invoke();
        }
        if (always != null) {
            always.Invoke();
        }
        Activate(false);
    }

    /// <summary>
    /// Null array entries are logged and skipped. Children are switched by index, one level deep
    /// only.
    /// </summary>
    void Activate(bool value) {
        foreach (var obj in activationObjects) {
            if (obj != null) {
                obj.SetActive(value);
            }
			else {
				gameObject.LogError("ActiveTrigger, some of objects is null");
			}
        }
        if (deactivateChildren) {
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(value);
            }
        }
    }
}
