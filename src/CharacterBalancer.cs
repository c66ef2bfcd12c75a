/*
 * Pushes a 2D body back toward an upright angle with torque, but only after it has touched nothing
 * for delay seconds. Every collision enter, stay or exit resets that timer.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(Collider2D))]
public class CharacterBalancer : MonoBehaviour
{
    public float delay = 0.3f;
    public float smooth = 1;
    
    [Range(0f, 360f)]
    public float offset = 0;

    float lastDetectTime;

    Rigidbody2D rigidbody2D;
    Collider2D collider;

    float angle;
    bool negativeAngle = false;

    Vector3 axis = new Vector3(0, 0, 1);

    void Start()
    {
        rigidbody2D = GetComponent<Rigidbody2D>();
        collider = GetComponent<Collider2D>();
    }

    void FixedUpdate()
    {        
        if (Time.time > lastDetectTime + delay)
        {
            angle = transform.rotation.eulerAngles.z;
            // The angle is shifted by offset and wrapped into the range -180 to 180, so with offset
            // 0 the body rests upright.
            angle += offset;
            angle %= 360;

            if (angle > 180)
            {
                angle -= 360;
            }

            // Torque opposes the tilt: a z rotation of 350 with offset 0 becomes -10, giving +10 /
            // smooth * fixedDeltaTime, so a larger smooth gives a weaker push.
            rigidbody2D.AddTorque(-angle / smooth * Time.fixedDeltaTime);
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        lastDetectTime = Time.time;
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        lastDetectTime = Time.time;
    }

    void OnCollisionStay2D(Collision2D collision)
    {
        lastDetectTime = Time.time;
    }
}
