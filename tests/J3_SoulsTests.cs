/*
 * Tests soul catching in "J3Lvl": hitting the same soul again or touching the wing adds nothing,
 * and AllLightsCachedTrigger sets "show" on its objects' Animators once both souls are caught.
 */
using UnityEngine;
using Xunit;

public class J3_SoulsTests : LevelTest
{
	[Fact]
	public void J3_EachSoulCountsOnceAndAllCaughtAnimates ()
	{
		Animator lamp = null;
		Play ("J3Lvl", level => Make ("AllLights", a => Add<AllLightsCachedTrigger> (a, t => t.objects = new[] { (lamp = Add<Animator> (Make ("Lamp"))).gameObject })));
		Run (0.1f);
		Hit (player, soul);
		Hit (player, soul);
		Hit (player, wing);
		Assert.Equal (1, Now.countOfCatchedLights);
		Assert.Empty (lamp.triggers);
		Hit (player, soul2);
		Assert.Equal (2, Now.countOfCatchedLights);
		Assert.Contains ("show", lamp.triggers);
	}
}
