/*
 * Runs its animation on each light catch after which the saved caught-light count has reached the
 * total. It subscribes to the scene's SoulCatcher in Start and unsubscribes in OnDestroy.
 */
using UnityEngine;

public class AllLightsCachedTrigger : AnimateObjects {
    private SoulCatcher soulCatcher;

    protected void Start () {
		soulCatcher = FindObjectOfType<SoulCatcher>();
        soulCatcher.onLightCatched += OnLightCatched;
	}

    void OnLightCatched()
    {
        Progress progress = ProgressSaver.current.GetProgress();
        bool all = progress.countOfCatchedLights >= progress.totalCountOfLights;
        if (all)
        {
            Animate();
        }
    }

    void OnDestroy()
    {
        soulCatcher.onLightCatched -= OnLightCatched;
    }
}
