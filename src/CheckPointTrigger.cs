/*
 * Makes itself the active respawn point on each contact by storing its CheckPointRespawn in the
 * static CheckPointRespawn.lastRespawn, and optionally runs a linked animation. The first contact
 * also fires onNewCheckPoint, and analytics events are sent outside the editor.
 */
using UnityEngine;

public class CheckPointTrigger : SuperAnalytics {
    public delegate void OnNewCheckPoint();

    public OnNewCheckPoint onNewCheckPoint;

    public CheckPointRespawn checkPointRespawn;
	public AnimateObjects animateObjects;

    private bool wasTriggered;
    public bool once = true;

    private void OnDetect(GameObject gObject)
    {
        // Equivalent to !(once && wasTriggered): with once set, only the first contact reaches
        // this block. The respawn and animation lines below run on every contact either way.
        if (once && !wasTriggered || !once)
        {
            if (!wasTriggered && onNewCheckPoint != null)
            {
                onNewCheckPoint();
            }
            wasTriggered = true;

            if (!Application.isEditor)
            {
                AnalyticsLogEvent(ON_CHECKPOINT, null, 0);
                GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "level", Application.loadedLevelName, gameObject.name);
            }
        }

        CheckPointRespawn.lastRespawn = checkPointRespawn;
		if (animateObjects != null) {
			animateObjects.Animate();
		}
    }

    void OnCollisionEnter(Collision collision)
    {
        OnDetect(collision.gameObject);
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        OnDetect(collision.gameObject);
    }

    void OnTriggerEnter(Collider other)
    {
        OnDetect(other.gameObject);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        OnDetect(other.gameObject);
    }
}
