/*
 * Restores the player and the level at a checkpoint. Respawn finds the Player-tagged object and
 * sends analytics outside the editor. It then moves the player onto this checkpoint's x and y,
 * refills and restarts its Life and DynamicObject, and reverts every listed Revertable. Last, it
 * snaps the camera and plays the optional animations. DiedEvent reaches this class through the
 * static lastRespawn, so after a death only the checkpoint stored there is used.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CheckPointRespawn : SuperAnalytics {
    public AnimateObjects animationObjects;

    public float timeTo = 15;

    public List<Revertable> revertables = new List<Revertable>();
    /// <summary>
    /// Shared by all checkpoints; DiedEvent.Respawn calls Respawn on it and does nothing while it
    /// is null.
    /// </summary>
    public static CheckPointRespawn lastRespawn = null;

    /// <summary>
    /// Editor-only check for checkpoints that share a name, which matters because the name is what
    /// the progression event reports. Every enabled checkpoint scans all of them, and each matching
    /// pair is found in both orders, so one duplicate logs several errors.
    /// </summary>
    void OnEnable()
    {
        if (Application.isEditor)
        {
            System.Object[] checkPoints = GameObject.FindObjectsOfType(typeof(CheckPointRespawn));
            foreach (System.Object check1 in checkPoints)
            {
                foreach (System.Object check2 in checkPoints)
                {
                    if (check1 != check2 && ((CheckPointRespawn)check2).name.Equals(((CheckPointRespawn)check1).name))
                    {
                        gameObject.LogError("Chepoints with same names: " + ((CheckPointRespawn)check2).name);
                    }
                }
            }
        }
    }

    public void Respawn ()
	{
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {

            if (!Application.isEditor)
            {
                AnalyticsLogEvent(CheckPointRespawn.ON_RESPAWN, null, ProgressSaver.current.GetProgress().countOfDeath);

                GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Fail, "level", Application.loadedLevelName, this.name, ProgressSaver.current.GetProgress().countOfDeath);
            }

            // Turned off before the teleport; Life.Respawn reruns Life.Start, which turns it back
            // on after the move.
            DontGoThroughThings dontGoThroughThings = player.GetComponent<DontGoThroughThings>();
            if(dontGoThroughThings)
            {
                dontGoThroughThings.enabled = false;
            }

            player.transform.position = new Vector3(transform.position.x, transform.position.y, player.transform.position.z);


            Life life = player.GetComponent<Life>();
            if (life != null)
            {
                life.armor = life.maxArmor;
                life.heal = life.maxHeal;
                life.Respawn ();
            }

            DynamicObject dynamicObject = player.GetComponent<DynamicObject>();
            if(dynamicObject != null)
            {
                dynamicObject.enabled = true;

                dynamicObject.Born();
            }
        }


        // Revertables are reverted even when no player is found.
        foreach (Revertable revert in revertables)
        {
            revert.Revert();
        }

        Camera.main.transform.position = new Vector3 (transform.position.x, transform.position.y, Camera.main.transform.position.z);
		SmoothFollow smoothFollow = Camera.main.GetComponent<SmoothFollow>();
		if (smoothFollow != null)
		{
			smoothFollow.target.position = new Vector3(transform.position.x, transform.position.y, Camera.main.transform.position.z);
			smoothFollow.enabled = true;

        }

        PostLoading postLoading = Camera.main.GetComponent<PostLoading>();
        if (postLoading != null)
        {
            postLoading.StartAnimation(1f, 0f);
        }

		if (animationObjects != null) {
			animationObjects.Animate ();
		}
	}
}
