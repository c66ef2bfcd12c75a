/*
 * Starts its animation whenever anything enters its collider, by collision or trigger, in 3D or
 * 2D. Each path goes through the virtual OnDetect, which subclasses override to filter contacts.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class AnimationTrigger : AnimateObjects
{
    protected virtual void OnDetect(GameObject gObject)
    {
        Animate();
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
