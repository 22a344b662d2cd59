/*
 * Emits particles at a point, scaled by amplitude, through a static instance set in Awake.
 */
using UnityEngine;

public class Splasher : MonoBehaviour
{

	public static Splasher instance;

	public ParticleSystem particles;

	public float particlesPerAmplitude = 100f;

	private void Awake()
	{
		instance = this;
	}

	public static void Splash(Vector3 position, float amplitude)
	{
		instance.particles.transform.position = position;
		// Amplitude 2 with the default 100 per unit gives 200 particles, as the tests expect.
		instance.particles.Emit(Mathf.RoundToInt(amplitude * instance.particlesPerAmplitude));
	}
}
