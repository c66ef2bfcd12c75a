/*
 * Checks the camera components: EvilCamera2DFollow alone and through ProCamera2D, CameraPosition
 * switching, CameraLookSmartTarget, Parallax layers, PositionAttacher, ClearParent and MoveCamera.
 * MainCamera makes a camera tagged MainCamera at z -10, and Follow moves a target at a steady pace
 * one 0.02 s frame at a time. Each test then compares positions, sizes or animator triggers after
 * the frames have run.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using Xunit;

public class J8_CamerasTests : EngineTest
{
	/// <summary>
	/// The tag makes the object the main camera, and the z of -10 is the depth the follow tests
	/// expect to be kept.
	/// </summary>
	static GameObject MainCamera (System.Action<GameObject> setUp = null)
	{
		return Make ("Main Camera", g => {
			g.tag = "MainCamera";
			g.transform.position = new Vector3 (0, 0, -10);
			Add<Camera> (g);
			if (setUp != null) setUp (g);
		});
	}

	static void Follow (Transform target, float seconds)
	{
		// The target moves 0.05 units per 0.02 s frame, which is 2.5 units per second.
		for (float t = 0; t < seconds; t += 0.02f) {
			target.position += new Vector3 (0.05f, 0, 0);
			Engine.Frame (0.02f);
		}
	}

	[Fact]
	public void J8_EvilCamera2DFollow_follows_its_target_with_look_ahead ()
	{
		var target = Make ("Player").transform;
		var camera = MainCamera (g => Add<EvilCamera2DFollow> (g, f => f.target = target));
		Follow (target, 6);
		// While the target moves, the camera runs more than one unit ahead of it. After the target
		// stops, six more seconds bring it back level to one decimal place.
		Assert.True (camera.transform.position.x > target.position.x + 1);
		Assert.Equal (-10, camera.transform.position.z);
		Run (6);
		Assert.Equal (target.position.x, camera.transform.position.x, 1);
	}

	[Fact]
	public void EvilCamera2DFollow_through_ProCamera2D_off_its_parent ()
	{
		var target = Make ("Player").transform;
		var rig = Make ("Rig");
		int updates = 0;
		var camera = Make ("Camera", g => {
			g.transform.position = new Vector3 (0, 0, -10);
			// Both move-update delegates count calls, which shows the follow ran through
			// ProCamera2D.
			Add<ProCamera2D> (g, p => p.PreMoveUpdate = p.PostMoveUpdate = d => updates++);
			Add<EvilCamera2DFollow> (g, f => f.target = target);
		}, rig.transform);
		Follow (target, 2);
		// The camera was made under Rig but has no parent after following.
		Assert.Null (camera.transform.parent);
		Assert.True (camera.transform.position.x > target.position.x && updates > 0);
		Assert.Equal (-10, camera.transform.position.z);
	}

	[Fact]
	public void CameraPosition_eases_the_camera_and_turns_the_others_off ()
	{
		var camera = MainCamera ();
		var shown = Make ("Shown", g => Add<Animator> (g));
		var first = Make ("First", g => Add<CameraPosition> (g));
		var second = Make ("Second", g => {
			g.transform.position = new Vector3 (10, 5, -10);
			Add<CameraPosition> (g, c => { c.cameraSize = 3; c.activateObjects = new[] { shown }; });
		});
		// Creating the second CameraPosition turns off the first. Its animator target gets "show",
		// and "hide" when it is deactivated.
		Assert.False (first.activeSelf);
		Assert.Contains ("show", shown.GetComponent<Animator> ().triggers);
		Run (2);
		// Within 2 s the camera has eased to x 10 and size 3.
		Assert.Equal (10, camera.transform.position.x, 2);
		Assert.Equal (3, camera.GetComponent<Camera> ().orthographicSize, 2);
		second.SetActive (false);
		Assert.Contains ("hide", shown.GetComponent<Animator> ().triggers);
	}

	[Fact]
	public void CameraLookSmartTarget_leads_the_follow_target_with_the_velocity ()
	{
		var player = Make ("Player", g => {
			var input = Add<CustomInput> (g, c => c.maxSpeed = 10);
			Add<PlayerEngine> (g, e => { e.direction = input; e.xSmoothStopping = 0; });
		});
		player.GetComponent<Rigidbody2D> ().velocity = new Vector2 (5, 0);
		var camera = MainCamera (g => Add<SmoothFollow> (g, f => f.target = player.transform));
		Make ("Smart", g => Add<CameraLookSmartTarget> (g, s => {
			s.follow = camera.GetComponent<SmoothFollow> ();
			s.engine = player.GetComponent<PlayerEngine> ();
			s.sensetive = 1;
			s.maxDistance = 2;
		}));
		Run (0.04f);
		// Two frames in, the follow target sits at x 5 while the player moves at 5 units per
		// second.
		Assert.Equal (5, camera.GetComponent<SmoothFollow> ().target.position.x, 3);
	}

	[Fact]
	public void Parallax_moves_layers_by_the_camera_travel_and_size ()
	{
		var camera = MainCamera (g => Add<ParallaxCamera> (g, p => p.heightScale = 0));
		var slow = Make ("Far", g => { g.transform.position = new Vector3 (0, 0, 5); Add<Parallax> (g, p => p.offset = 2); });
		var fast = Make ("Near", g => Add<Parallax> (g, p => { p.offset = 2; p.reverse = true; }));
		var sized = Make ("Sized", g => { g.transform.position = new Vector3 (0, 10, -10); Add<Parallax> (g, p => { p.offset = 1; p.orthographicSize = true; }); });
		// The first frame records the starting camera state before the camera jumps 10 units and
		// its size changes to 10.
		Run (0.02f);
		camera.transform.position = new Vector3 (10, 0, -10);
		camera.GetComponent<Camera> ().orthographicSize = 10;
		Run (0.02f);
		// offset 2 moves the far layer half the camera's 10 units, to x 5. With reverse the near
		// layer moves twice as far, to 20.
		Assert.Equal (new Vector3 (5, 0, 5), slow.transform.position);
		Assert.Equal (20, fast.transform.position.x, 3);
		// With orthographicSize on, the layer's scale and y follow the new camera size. Here the
		// scale becomes 2 and y goes from 10 to 15.
		Assert.Equal (2, sized.transform.localScale.x, 3);
		Assert.Equal (new Vector3 (10, 15, -10), sized.transform.position);
	}

	[Fact]
	public void PositionAttacher_ClearParent_and_MoveCamera ()
	{
		var target = Make ("Target");
		var late = Make ("Late", g => Add<PositionAttacher> (g, a => { a.target = target.transform; a.globalOffset = Vector3.up; }));
		var inFixed = Make ("Fixed", g => Add<PositionAttacher> (g, a => { a.target = target.transform; a.physix = true; }));
		target.transform.position = new Vector3 (3, 0, 0);
		Engine.Frame (0.01f);
		// The follower without physix snaps in this frame with its one-unit offset. The physix one
		// stays put for this frame and catches up on the next.
		Assert.Equal (new Vector3 (3, 1, 0), late.transform.position);
		Assert.Equal (Vector3.zero, inFixed.transform.position);
		Engine.Frame (0.01f);
		Assert.Equal (new Vector3 (3, 0, 0), inFixed.transform.position);

		var child = Make ("Layer", g => { g.transform.position = new Vector3 (5, 0, 0); Add<ProCamera2DParallax> (g); Add<ClearParent> (g, c => c.cleanOffset = true); }, target.transform);
		Assert.Null (child.transform.parent);
		// cleanOffset detaches the layer and stores its position relative to the old parent: 5 - 3
		// = 2. Without it the parent stays and the root is the world 5.
		Assert.Equal (new Vector3 (2, 0, 0), child.GetComponent<ProCamera2DParallax> ().RootPosition);
		var kept = Make ("Kept", g => { g.transform.position = new Vector3 (5, 0, 0); Add<ProCamera2DParallax> (g); Add<ClearParent> (g); }, target.transform);
		Assert.Equal (target.transform, kept.transform.parent);
		Assert.Equal (new Vector3 (5, 0, 0), kept.GetComponent<ProCamera2DParallax> ().RootPosition);

		var body = Make ("Free", g => Add<MoveCamera> (Add<Rigidbody> (g).gameObject, m => m.speed = 100)).GetComponent<Rigidbody> ();
		Engine.PressKey (KeyCode.D);
		Engine.PressKey (KeyCode.W);
		Engine.Frame (0.1f);
		Assert.True (body.velocity.x > 0 && body.velocity.y > 0);
		body.velocity = Vector3.zero;
		Engine.PressKey (KeyCode.A);
		Engine.Frame (0.1f);
		// Holding A with D cancels the x movement and leaves W's upward velocity.
		Assert.True (body.velocity.x == 0 && body.velocity.y > 0);
	}
}
