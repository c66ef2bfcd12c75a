/*
 * Lets an object be destroyed and later restored in place instead of being recreated. Start
 * records the starting gravity settings and then calls Born. Boom hides the renderers, turns off
 * the colliders and gravity, starts the particle emitter and plays the boom animation. Born undoes
 * all of this, restoring the recorded gravity.
 */
using UnityEngine;

public class DynamicObject : MonoBehaviour
{
	public Renderer meshRenderer;
	public SpriteRenderer spriteRenderer;
	public AnimateObjects bornAnimation;
	public AnimateObjects boomAnimation;

	/// <summary>
	/// Time.time at the last Boom, kept for subclasses.
	/// </summary>
	protected float boomTime;

	/// <summary>
	/// Captured in Start before Born runs, so Born can restore the gravity values that Boom
	/// cleared.
	/// </summary>
	private float default2DGravity;
	private bool defaultUseGravity;

	protected bool isAlive = true;

	// Use this for initialization
	protected virtual void Start ()
	{
		if (GetComponent<Rigidbody2D> () != null) {
			default2DGravity = GetComponent<Rigidbody2D> ().gravityScale;
		}
		if (GetComponent<Rigidbody> () != null) {
			defaultUseGravity = GetComponent<Rigidbody> ().useGravity;
		}

		Born ();
	}

	public virtual void Born ()
	{
		isAlive = true;

		if (meshRenderer != null) {
			meshRenderer.enabled = true;
		}
		if (spriteRenderer != null) {
			spriteRenderer.enabled = true;
		}
		if (GetComponent<Collider> () != null) {
			GetComponent<Collider> ().enabled = true;
		}
		if (GetComponent<Rigidbody> () != null) {
			GetComponent<Rigidbody> ().useGravity = defaultUseGravity;
		}
		if (GetComponent<Collider2D> () != null) {
			GetComponent<Collider2D> ().enabled = true;
		}
		if (GetComponent<Rigidbody2D> () != null) {
			GetComponent<Rigidbody2D> ().gravityScale = default2DGravity;
		}
		if (GetComponent<ParticleEmitter> () != null) {
			GetComponent<ParticleEmitter> ().emit = false;
		}

		if (bornAnimation != null) {
			bornAnimation.Animate ();
		}
	}

	/// <summary>
	/// Guarded by isAlive, so a second Boom before the next Born does nothing and keeps the first
	/// boomTime.
	/// </summary>
	public void Boom ()
	{
		if (isAlive) {
			boomTime = Time.time;
			isAlive = false;

			if (GetComponent<Rigidbody> () != null) {
				GetComponent<Rigidbody> ().velocity = Vector3.zero;
			}
			if (GetComponent<ParticleEmitter> () != null) {
				GetComponent<ParticleEmitter> ().emit = true;
			}

			if (meshRenderer != null) {
				meshRenderer.enabled = false;
			}
			if (spriteRenderer != null) {
				spriteRenderer.enabled = false;
			}
			if (GetComponent<Collider> () != null) {
				GetComponent<Collider> ().enabled = false;
			}
			if (GetComponent<Rigidbody> () != null) {
				GetComponent<Rigidbody> ().useGravity = false;
			}
			if (GetComponent<Collider2D> () != null) {
				GetComponent<Collider2D> ().enabled = false;
			}
			if (GetComponent<Rigidbody2D> () != null) {
				// A gravity scale of zero keeps the hidden 2D body from falling while it is dead.
				GetComponent<Rigidbody2D> ().gravityScale = 0;
			}

			if (boomAnimation != null) {
				boomAnimation.Animate ();
			}
		}
	}
}
