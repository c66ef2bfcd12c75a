// Stand-in for the Unity engine: rigidbodies, colliders, collisions and joints (state only; forces change velocity, nothing simulates).
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		public bool useGravity = true, isKinematic;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (mode == ForceMode.Force || mode == ForceMode.Impulse) force /= mass;
			if (mode == ForceMode.Force || mode == ForceMode.Acceleration) force *= Time.fixedDeltaTime;
			velocity += force;
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity, mass = 1f, gravityScale = 1f, drag, angularDrag = 0.05f;
		public bool isKinematic;

		// Force mode: the change of one fixed step, force / mass * fixedDeltaTime.
		public void AddForce(Vector2 force)
		{
			velocity += force / mass * Time.fixedDeltaTime;
		}

		// Torque / mass * fixedDeltaTime (the stand-in has no shapes, so mass stands for inertia).
		public void AddTorque(float torque)
		{
			angularVelocity += torque / mass * Time.fixedDeltaTime;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class EdgeCollider2D : Collider2D
	{
		public Vector2[] points = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };
		public int edgeCount { get { return points.Length - 1; } }
	}

	// A contact as the host delivers it: new Collision(otherCollider), sent with SendMessage("OnCollisionEnter", ...).
	public class Collision
	{
		public Collider collider;
		public Collision(Collider collider) { this.collider = collider; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class Collision2D
	{
		public Collider2D collider;
		public Collision2D(Collider2D collider) { this.collider = collider; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class Joint : Component
	{
		public float breakForce = float.PositiveInfinity, breakTorque = float.PositiveInfinity;
	}

	public class HingeJoint : Joint
	{
	}
}
