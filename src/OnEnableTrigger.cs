/*
 * Mirrors this component's enabled state onto two object lists: on enable it turns activateObjects
 * on and deactivateObjects off, and on disable the reverse. The matching inspector event fires
 * after the objects are switched.
 */
using UnityEngine;

public class OnEnableTrigger : MonoBehaviour {
    public UnityEngine.Events.UnityEvent onEnable;
    public UnityEngine.Events.UnityEvent onDisable;

    public GameObject[] activateObjects;
    public GameObject[] deactivateObjects;

    protected virtual void OnEnable () {
        ActivateObjects(true);
        if (onEnable != null)
        {
            onEnable.Invoke();
        }
	}

    protected virtual void OnDisable()
    {
        ActivateObjects(false);
        if (onDisable != null)
        {
            onDisable.Invoke();
        }
    }

    protected virtual void ActivateObjects(bool active)
    {
        foreach (var obj in activateObjects)
        {
            // Null or destroyed entries test false and are skipped.
            if (obj)
            {
                obj.SetActive(active);
            }
        }
        foreach (var obj in deactivateObjects)
        {
            if (obj)
            {
                obj.SetActive(!active);
            }
        }
    }
}
