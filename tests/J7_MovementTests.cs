/*
 * Checks the movement components: PlayerEngine steering, locking and stopping, the vertical power
 * zone, CharacterBalancer's righting torque, gravity inversion and custom gravity through
 * GravityUtils and GravityUtilsComponent, the mass multiplier, ColliderDisabler, and the
 * Stooponator lean. Messages such as trigger and collision callbacks are sent by hand with
 * SendMessage, and time is stepped with Run. Most assertions are bounds or signs, not exact
 * values.
 */
using UnityEngine;
using Xunit;

public class J7_MovementTests : EngineTest
{
	/// <summary>
	/// Builds a player whose input is capped at speed 10 and which has a collider, so the trigger
	/// messages below have something to pass.
	/// </summary>
	static PlayerEngine Player ()
	{
		var go = Make ("Player", g => {
			var input = Add<CustomInput> (g, c => c.maxSpeed = 10);
			Add<PlayerEngine> (g, e => e.direction = input);
			Add<Collider2D> (g);
		});
		return go.GetComponent<PlayerEngine> ();
	}

	[Fact]
	public void J7_PlayerEngine_steers_the_body_from_its_input ()
	{
		var engine = Player ();
		var body = engine.GetComponent<Rigidbody2D> ();
		engine.direction.input = new Vector2 (1, 1);
		Run (3);
		// Input (1,1) held for 3 s gives a velocity that is positive on both axes and no longer
		// than the maxSpeed of 10.
		Assert.True (body.velocity.x > 4 && body.velocity.y > 8 && body.velocity.magnitude <= 10.001f);
		engine.direction.input = Vector2.zero;
		Run (3);
		Assert.True (body.velocity.magnitude < 0.1f);
	}

	[Fact]
	public void Stop_lock_and_power_disabler_act_on_the_engine ()
	{
		var engine = Player ();
		var body = engine.GetComponent<Rigidbody2D> ();
		engine.direction.input = new Vector2 (1, 1);
		engine.SetLock (true);
		Run (1);
		// While locked, the body stays at rest even with input held.
		Assert.Equal (Vector2.zero, body.velocity);
		engine.SetLock (false);
		Run (1);
		Assert.True (body.velocity.y > 5);
		engine.Stop ();
		// Stop zeroes the velocity at once, without a frame.
		Assert.Equal (Vector2.zero, body.velocity);

		var zone = Make ("Zone", g => Add<VerticalEnginePowerDisabler> (g, z => z.speedMultiplier = 2));
		zone.SendMessage ("OnTriggerEnter2D", engine.GetComponent<Collider2D> ());
		Run (3);
		// Inside the zone the vertical drive stops while the horizontal speed passes 9.
		Assert.True (body.velocity.y < 0.01f && body.velocity.x > 9);
		zone.SendMessage ("OnTriggerExit2D", engine.GetComponent<Collider2D> ());
		Assert.True (engine.verticalPowerEnable && engine.speed == 5);
		zone.GetComponent<VerticalEnginePowerDisabler> ().speedMultiplier = 0;
		zone.SendMessage ("OnTriggerEnter2D", engine.GetComponent<Collider2D> ());
		zone.SendMessage ("OnTriggerExit2D", engine.GetComponent<Collider2D> ());
		// A multiplier of 0 leaves speed at 5 after a full enter and exit.
		Assert.Equal (5, engine.speed);
	}

	[Fact]
	public void CharacterBalancer_turns_the_body_back_only_without_contact ()
	{
		var go = Make ("Body", g => { g.transform.rotation = Quaternion.Euler (0, 0, 30); Add<CharacterBalancer> (g); });
		var body = go.GetComponent<Rigidbody2D> ();
		Run (0.2f);
		// Nothing turns during the first 0.2 s; after that the torque pushes back toward upright,
		// negative for +30° and positive for -30°.
		Assert.Equal (0, body.angularVelocity);
		Run (0.2f);
		Assert.True (body.angularVelocity < 0);
		go.transform.rotation = Quaternion.Euler (0, 0, -30);
		body.angularVelocity = 0;
		Run (0.1f);
		Assert.True (body.angularVelocity > 0);
		body.angularVelocity = 0;
		// A contact reported in this step keeps the body from being turned.
		go.SendMessage ("OnCollisionStay2D", new Collision2D (go.GetComponent<Collider2D> ()));
		Run (0.2f);
		Assert.Equal (0, body.angularVelocity);
	}

	[Fact]
	public void Gravity_multiplier_lean_and_collider_disabler ()
	{
		var world = Make ("World", g => Add<GravityUtils> (g)).GetComponent<GravityUtils> ();
		var go = Make ("Body", g => {
			Add<Rigidbody2D> (g, b => { b.gravityScale = 2; b.mass = 3; });
			Add<Rigidbody2DMultiplayer> (g, m => m.mass = 2);
			Add<GravityUtilsComponent> (g);
			Add<ColliderDisabler> (g);
		});
		var body = go.GetComponent<Rigidbody2D> ();
		// The multiplier 2 times the body mass 3 gives 6 as soon as the object is made.
		Assert.Equal (6, body.mass);
		Run (0.02f);
		Assert.Equal (2, body.gravityScale);
		world.SetGravityInvert (true);
		go.GetComponent<GravityUtilsComponent> ().SetGravityInvert (true);
		Run (0.02f);
		// With the world inverted, gravity points up and the body's scale of 2 becomes -2.
		Assert.Equal (new Vector2 (0, 9.81f), Physics2D.gravity);
		Assert.Equal (-2, body.gravityScale);
		world.customGravity = new Vector3 (1, -5, 0);
		go.GetComponent<GravityUtilsComponent> ().customGravity = 3;
		Run (0.02f);
		// Custom gravity (1,-5) is mirrored to (-1,5) while inverted, and the component's 3
		// becomes -3.
		Assert.Equal (new Vector2 (-1, 5), Physics2D.gravity);
		Assert.Equal (-3, body.gravityScale);

		var collider = go.GetComponent<Collider2D> ();
		go.SendMessage ("OnCollisionEnter2D", new Collision2D (collider));
		Assert.False (collider.enabled);

		var bottom = Make ("Bottom");
		var lean = Make ("Lean", g => { g.transform.position = new Vector3 (1, 1, 0); Add<Stooponator> (g); }).GetComponent<Stooponator> ();
		var sprite = Make ("Sprite", g => Add<StooponatorRotation> (g, r => r.stooponator = lean));
		Run (0.02f);
		// Without a target the sprite stays level. Once it aims from (1,1) at the origin, the
		// sprite reads 315°, which is -45°.
		Assert.Equal (0, sprite.transform.eulerAngles.z, 2);
		lean.SetTarget (bottom.transform);
		Run (0.02f);
		Assert.Equal (315, sprite.transform.eulerAngles.z, 2);
	}
}
