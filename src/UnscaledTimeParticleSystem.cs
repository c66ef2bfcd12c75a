/*
 * Keeps a particle system moving while the time scale is near zero, by simulating it manually with
 * unscaled delta time.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class UnscaledTimeParticleSystem : MonoBehaviour
{
	ParticleSystem particle;

	void Start ()
	{
		particle = GetComponent<ParticleSystem> ();
	}

	void Update ()
	{
		// Only below 0.01; at higher time scales the system runs normally.
		if (Time.timeScale < 0.01f) {
			particle.Simulate (Time.unscaledDeltaTime, true, false);
		}
	}
}
