using UnityEngine;

/// <summary>
/// Plays and stops the particle effect of a pooled object.
/// </summary>
public class PoolParticleHelper : MonoBehaviour {

	public ParticleSystem effect;

	public void Play() {
		effect.Play();
	}

	public void Stop() {
		effect.Stop();
	}
}
