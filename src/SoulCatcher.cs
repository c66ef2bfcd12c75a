/*
 * Counts Soul-tagged objects that touch it, by collision or trigger, in 3D or 2D, and calls
 * onLightCatched once per distinct object.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoulCatcher : MonoBehaviour
{

    public delegate void OnSoulCatched();

    public SoulCatcher.OnSoulCatched onLightCatched;

    private List<GameObject> catched = new List<GameObject>();

    private void OnCollisionEnter(Collision collision)
    {
        OnEnter(collision.gameObject);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        OnEnter(collision.gameObject);
    }

    private void OnTriggerEnter(Collider other)
    {
        OnEnter(other.gameObject);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        OnEnter(other.gameObject);
    }

    public void OnEnter(GameObject gObject)
    {
        // The object is recorded only when a listener exists, so a Soul that touches before anyone
        // subscribes is not marked and can be counted on a later touch.
        if (gObject.CompareTag("Soul") && onLightCatched != null && !catched.Contains(gObject))
        {
            catched.Add(gObject);
            onLightCatched();
        }
    }
}
