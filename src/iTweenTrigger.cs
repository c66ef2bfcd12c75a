/*
 * Calls the inherited Enter with any object that enters its required 2D trigger collider.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class iTweenTrigger : iTweenActivator
{
    void OnTriggerEnter2D(Collider2D other)
    {
        Enter(other.gameObject);
    }
}
