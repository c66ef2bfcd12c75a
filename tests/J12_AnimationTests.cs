/*
 * Tests for the animation helpers: AnimationExtensions.Play, animator state behaviours that pick
 * random values, a particle system stepped in unscaled time, and a graphic that draws nothing.
 * Clip gives an Animation with a 2 s one-shot clip named fly. Time.timeScale is varied to show
 * which code steps time itself and which leaves it to the engine.
 */
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J12_AnimationTests : EngineTest
{
	static Animation Clip ()
	{
		var animation = Add<Animation> (Make ("Anim"));
		animation.AddClip (new AnimationClip { length = 2, wrapMode = WrapMode.Once }, "fly");
		return animation;
	}

	[Fact]
	public void J12_PlayStepsTheClipInRealTimeAndCallsBackAtItsEnd ()
	{
		int done = 0;
		var animation = Clip ();
		// With timeScale at 0 the clip still advances: after 1 s of its 2 s, the normalized time
		// is 0.5, and by 3 s the callback has fired once and timeScale is expected to be 1.
		Time.timeScale = 0;
		Add<AnimationExtensions> (animation.gameObject).Play (animation, "fly", false, () => done++);
		Run (1, 0.5f);
		Assert.Equal (0.5f, animation ["fly"].normalizedTime, 3);
		Assert.Equal (0, done);
		Run (2, 0.5f);
		Assert.Equal (1, done);
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void PlayWithTimeScaleLeavesTheClipToTheEngine ()
	{
		int done = 0;
		var animation = Clip ();
		Time.timeScale = 0.5f;
		// With the scale flag set to true, the clip is expected to stay enabled at time 0, to fire
		// no callback, and to leave timeScale at 0.5.
		Add<AnimationExtensions> (animation.gameObject).Play (animation, "fly", true, () => done++);
		Run (3, 0.5f);
		Assert.True (animation ["fly"].enabled);
		Assert.Equal (0f, animation ["fly"].time);
		Assert.Equal (0, done);
		Assert.Equal (0.5f, Time.timeScale);
	}

	[Fact]
	public void StateBehavioursSetARandomParamAndTrigger ()
	{
		var animator = Add<Animator> (Make ("Anim"));
		var setter = ScriptableObject.CreateInstance<AnimatorRandomParamSetter> ();
		setter.param = "speed";
		setter.min = 1;
		setter.max = 2;
		setter.OnStateEnter (animator, new AnimatorStateInfo (), 0);
		// InRange includes both ends, so any value from min to max passes.
		Assert.InRange (animator.GetFloat ("speed"), 1f, 2f);

		var trigger = ScriptableObject.CreateInstance<AnimatorRandomTrigger> ();
		trigger.triggers = new string[0];
		// An empty trigger list sets no trigger; with two names, exactly one of them is set.
		trigger.OnStateEnter (animator, new AnimatorStateInfo (), 0);
		Assert.Empty (animator.triggers);
		trigger.triggers = new[] { "a", "b" };
		trigger.OnStateEnter (animator, new AnimatorStateInfo (), 0);
		Assert.Single (animator.triggers);
		Assert.Subset (new System.Collections.Generic.HashSet<string> { "a", "b" }, animator.triggers);
	}

	[Fact]
	public void UnscaledParticlesSimulateOnlyWhileTimeIsAlmostStopped ()
	{
		var particles = Make ("Sparks", g => Add<UnscaledTimeParticleSystem> (g)).GetComponent<ParticleSystem> ();
		// At timeScale 0.01 the system is expected not to advance; at 0.005 it advances by the
		// whole unscaled second.
		Time.timeScale = 0.01f;
		Run (1, 0.25f);
		Assert.Equal (0f, particles.time);
		Time.timeScale = 0.005f;
		Run (1, 0.25f);
		Assert.Equal (1f, particles.time, 3);
	}

	[Fact]
	public void NonDrawingGraphicBuildsAnEmptyMeshAndIsAGraphic ()
	{
		var graphic = Add<NonDrawingGraphic> (Make ("Hit area", g => g.AddComponent<RectTransform> ()));
		var mesh = new VertexHelper ();
		mesh.AddVert (Vector3.one, Color.white, Vector2.zero);
		// OnPopulateMesh is non-public, so it is called by reflection; the vertex added beforehand
		// must be gone afterwards.
		typeof(NonDrawingGraphic).GetMethod ("OnPopulateMesh", BindingFlags.NonPublic | BindingFlags.Instance).Invoke (graphic, new object[] { mesh });
		Assert.Equal (0, mesh.currentVertCount);
		Assert.True (graphic.IsSameOrSubclassOf<Graphic> ());
		Assert.True (graphic.IsSameOrSubclassOf<NonDrawingGraphic> ());
		Assert.False (graphic.IsSameOrSubclassOf<Text> ());
	}
}
