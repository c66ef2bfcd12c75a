/*
 * Tests death and respawn. Level plays "J2Lvl" with checkpoints at x 8 and 20, a crate that the
 * first checkpoint restores, killing spikes, and DeadAds that opens a dialog on every second
 * death. The restart flag picks a scene reload over respawn. Die hits the spikes and waits 1.1 s
 * for the fade and respawn; Life's damage and heal rules are checked on their own.
 */
using UnityEngine;
using Xunit;

public class J2_DeathTests : LevelTest
{
	GameObject cp, cp2, killer, box, dialog;

	void Level (bool restart = false)
	{
		Play ("J2Lvl", level => {
			var died = player.GetComponent<DiedEvent> ();
			died.restart = restart;
			died.respawn = !restart;
			cp = CheckPoint (8);
			cp2 = CheckPoint (20);
			var crate = Make ("Crate", c => {
				box = Make ("Box", b => b.transform.position = new Vector3 (10, 0, 0), c.transform);
				Add<RevertableTransform> (c);
			});
			// Only this crate is registered with cp, so respawning there puts the box back at (10,
			// 0, 0).
			cp.GetComponent<CheckPointRespawn> ().revertables.Add (crate.GetComponent<RevertableTransform> ());
			killer = Make ("Spikes", k => { Add<Collider2D> (k); Add<SuperKiller> (k); });
			dialog = Make ("Dialog");
			dialog.SetActive (false);
			Make ("Ads", a => Add<DeadAds> (a, d => { d.dialog = dialog; d.countOfDeath = 2; }));
		});
		Run (1.1f);
	}

	static GameObject CheckPoint (float x)
	{
		return Make ("CP" + x, c => {
			c.transform.position = new Vector3 (x, 1, 0);
			Add<Collider2D> (c);
			Add<CheckPointTrigger> (c, t => t.checkPointRespawn = Add<CheckPointRespawn> (c));
		});
	}

	void Die ()
	{
		Hit (killer, player);
		Run (1.1f);
	}

	[Fact]
	public void J2_KillerKillsAndPlayerRespawnsAtTheLastCheckPoint ()
	{
		Level ();
		// The player, box and input are moved away so the respawn must restore them.
		Hit (cp, player);
		player.transform.position = new Vector3 (12, 3, 5);
		box.transform.position = new Vector3 (14, -1, 0);
		player.GetComponent<CustomInput> ().input = new Vector2 (1, 1);
		Life life = player.GetComponent<Life> ();
		Hit (killer, player);
		// DiedEvent turns on at once on the killing hit.
		Assert.True (player.GetComponent<DiedEvent> ().enabled);
		Run (0.5f);
		float alpha = cam.GetComponent<PostLoading> ().hider.color.a;
		// Halfway through the fade the hider is partly opaque.
		Assert.True (alpha > 0 && alpha < 1);
		// While dead: heal 0, the wing under the player and not kinematic, the collider off,
		// velocity zero, and one death counted.
		Assert.Equal (new object[] { 0f, player.transform, false, false, Vector2.zero, 1 },
			new object[] { life.heal, wing.transform.parent, wing.GetComponent<Rigidbody2D> ().isKinematic, player.GetComponent<Collider2D> ().enabled, player.GetComponent<Rigidbody2D> ().velocity, Now.countOfDeath });

		Run (0.6f);
		// After respawn the player stands at the checkpoint (8, 1) keeping its z of 5, with full
		// heal and armour. The wing is back under the body, the box is reverted and the camera
		// sits over the checkpoint at z -10.
		Assert.Equal (new object[] { new Vector3 (8, 1, 5), 100f, 100f, body.transform, true, false, true, new Vector3 (10, 0, 0), new Vector3 (8, 1, -10) },
			new object[] { player.transform.position, life.heal, life.armor, wing.transform.parent, wing.GetComponent<Rigidbody2D> ().isKinematic, player.GetComponent<DiedEvent> ().enabled, player.GetComponent<Collider2D> ().enabled, box.transform.position, cam.transform.position });
		Run (0.1f);
		// Movement input acts again after the respawn.
		Assert.NotEqual (Vector2.zero, player.GetComponent<Rigidbody2D> ().velocity);
	}

	[Fact]
	public void WithRestartTheSceneReloads ()
	{
		Level (true);
		GameObject old = player;
		Die ();
		// The old player was destroyed by the reload, and the new one is alive with the death
		// count back to 0.
		Assert.True (old == null && player.GetComponent<Life> ().IsAlive ());
		Assert.Equal (0, Now.countOfDeath);
	}

	[Fact]
	public void DeadAdsOpensDialogEveryCountOfDeathSinceANewCheckPoint ()
	{
		Level ();
		Hit (cp, player);
		Die ();
		Hit (cp, player);
		// Re-entering the same checkpoint does not reset the count, so the second death opens the
		// dialog.
		Assert.False (dialog.activeSelf);
		Die ();
		Assert.True (dialog.activeSelf);
		dialog.SetActive (false);
		Die ();
		// Reaching the new checkpoint resets the count, so the dialog opens again only on the
		// second death after it.
		Hit (cp2, player);
		Die ();
		Assert.False (dialog.activeSelf);
		Die ();
		Assert.True (dialog.activeSelf);
		Assert.Equal (5, Now.countOfDeath);
	}

	[Fact]
	public void LifeArmourSoaksDamageHealOverflowsIntoArmourAndGodModeIgnoresAll ()
	{
		Life life = Add<Life> (Make ("P"), l => l.armor = 30);
		// Armour takes damage first: 50 against 30 armour leaves 80 heal and 0 armour.
		life.Damage (50);
		Assert.Equal (new[] { 80f, 0f }, new[] { life.heal, life.armor });
		life.Damage (30);
		life.AddHeal (30);
		// 30 damage leaves 50 heal, and 30 heal brings it back to 80.
		Assert.Equal (new[] { 80f, 0f }, new[] { life.heal, life.armor });
		life.AddHeal (40);
		// Heal overflows into armour: 40 on 80 fills heal to 100, and 20 goes to armour.
		Assert.Equal (new[] { 100f, 20f }, new[] { life.heal, life.armor });
		life.AddHeal (500);
		life.god = true;
		life.Damage (500);
		life.Die ();
		// A large heal caps both at 100. In god mode, damage and Die change nothing.
		Assert.Equal (new[] { 100f, 100f }, new[] { life.heal, life.armor });
		life.god = false;
		life.Damage (150);
		// 150 damage empties the 100 armour, then takes 50 from heal.
		Assert.Equal (new[] { 50f, 0f }, new[] { life.heal, life.armor });
		life.Damage (60);
		Assert.False (life.IsAlive ());
		// Damage beyond the remaining heal stops at 0 and kills.
		Assert.Equal (0f, life.heal);
	}
}
