using UnityEngine;

/// <summary>
/// Steers the player's body from its CustomInput: x eases toward input.x * speed, y eases toward
/// power while flying up, and the speed stays under direction.maxSpeed.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
public class PlayerEngine : MonoBehaviour
{
	public CustomInput direction;

	public float power = 10;
	public float speed = 5;

	public float xSmoothGoing = 5;
	public float xSmoothStopping = 2;
	public float ySmoothFlying = 5;
	public float ySmoothFalling = 2;

	public bool verticalPowerEnable = true;

	private bool locked;

	void FixedUpdate ()
	{
		var body = GetComponent<Rigidbody2D> ();
		// A locked engine (dead player) steers as if nothing were pressed.
		Vector2 input = locked ? Vector2.zero : direction.input;
		Vector2 velocity = body.velocity;

		velocity.x = Mathf.Lerp (velocity.x, input.x * speed, Time.deltaTime * (input.x != 0 ? xSmoothGoing : xSmoothStopping));

		if (input.y > 0 && verticalPowerEnable) {
			velocity.y = Mathf.Lerp (velocity.y, power, Time.deltaTime * ySmoothFlying);
		} else {
			velocity.y = Mathf.Lerp (velocity.y, 0, Time.deltaTime * ySmoothFalling);
		}

		if (velocity.magnitude > direction.maxSpeed) {
			velocity = velocity.normalized * direction.maxSpeed;
		}

		body.velocity = velocity;
	}

	public void Stop ()
	{
		GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
	}

	public void SetLock (bool value)
	{
		locked = value;
	}
}
