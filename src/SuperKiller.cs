/*
 * Kills whatever touches it: a DynamicObject on the other object is told to Boom and a Life is
 * told to Die. Then onKill fires, and a death sound plays with rate limiting and a random pitch.
 */
using UnityEngine;

public class SuperKiller : MonoBehaviour
{
    public UnityEngine.UI.Button.ButtonClickedEvent onKill;
    public AudioSource diedAudio;
    private float originalPitch;

    private float lastPlayTime;

    public float playDelay = 0.2f;
    public float randomPitchOffset = 0.5f;

    void Start()
    {
        if (diedAudio != null)
            originalPitch = diedAudio.pitch;
    }

    private void OnCollisionEnter(Collision collision)
    {
        OnDetect(collision.gameObject);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        OnDetect(collision.gameObject);
    }

    private void OnTriggerEnter(Collider other)
    {
        OnDetect(other.gameObject);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        OnDetect(other.gameObject);
    }

    private void OnDetect(GameObject gObject)
    {
        DynamicObject dynamicObject = gObject.GetComponent<DynamicObject>();
        if (dynamicObject != null)
        {
            dynamicObject.Boom();
        }
        Life life = gObject.GetComponent<Life>();
        if (life != null)
        {
            life.Die();
        }

        if (onKill != null)
            onKill.Invoke();
        
        PlayAudio();
    }

    private void PlayAudio()
    {
        // Plays at most once per playDelay seconds. Since lastPlayTime starts at 0, the first
        // sound needs Time.time above playDelay.
        if (diedAudio != null && lastPlayTime + playDelay < Time.time)
        {
            lastPlayTime = Time.time;
            // With a pitch of 1 and an offset of 0.5, the new pitch falls between 0.75 and 1.25,
            // always relative to the pitch read in Start.
            diedAudio.pitch = originalPitch + originalPitch * Random.Range(randomPitchOffset / -2, randomPitchOffset / 2);
            diedAudio.Play();
        }
    }
}
