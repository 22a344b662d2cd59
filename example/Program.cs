/*
 * Runs a console demo: builds water, splash, win-area and duck objects, raises a wave with Boom,
 * steps and samples it four times, resets it, and lets the duck touch the win area twice. Awake
 * goes first because WaveMesh, Splasher and GameManager set their mesh or static instance there.
 */
using System;
using UnityEngine;

// Plays the engine's part: builds the objects a scene would hold, sends Awake, FixedUpdate and the collision.
public class Program
{

	private static void Main(string[] args)
	{
		// Arguments are parsed with the current culture; missing ones fall back to 1.25, 0.1 and
		// 0.5.
		float x = args.Length > 0 ? float.Parse(args[0]) : 1.25f;
		float width = args.Length > 1 ? float.Parse(args[1]) : 0.1f;
		float amplitude = args.Length > 2 ? float.Parse(args[2]) : 0.5f;
		GameObject water = new GameObject();
		Waver waver = water.AddComponent<Waver>();
		waver.line = water.AddComponent<LineRenderer>();
		waver.mesh = water.AddComponent<WaveMesh>();
		water.AddComponent<GameManager>();
		waver.boomCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));
		waver.idleWaves = new IdleWave[] { new IdleWave { amplitude = 0.01f, speed = 2f, width = 0.1f } };
		waver.autoStep = true;
		GameObject splash = new GameObject();
		Splasher splasher = splash.AddComponent<Splasher>();
		splasher.particles = splash.AddComponent<ParticleSystem>();
		GameObject area = new GameObject();
		WinArea winArea = area.AddComponent<WinArea>();
		winArea.colliderBox = area.AddComponent<Collider2D>();
		GameObject duck = new GameObject();
		duck.tag = "Duck";
		water.SendMessage("Awake");
		splash.SendMessage("Awake");
		waver.Boom(x, width, amplitude);
		Console.WriteLine("splash particles: " + splasher.particles.particleCount);
		float tangent;
		for (int frame = 1; frame <= 4; frame++)
		{
			// Time.time moves only when set here; each step adds 0.02.
			Time.time += 0.02f;
			water.SendMessage("FixedUpdate");
			Console.Write("frame " + frame + ":");
			// Samples x - 0.1, x and x + 0.1; the x + 0.15 bound leaves room for float drift.
			for (float at = x - 0.1f; at < x + 0.15f; at += 0.1f)
			{
				Console.Write($" x {at:0.00} level {waver.GetWaterLevelAt(at, out tangent):0.000} tangent {tangent:0.00}");
			}
			Console.WriteLine();
		}
		waver.ResetWater();
		Console.WriteLine($"after reset: level {waver.GetWaterLevelAt(x, out tangent):0.000}");
		for (int touch = 0; touch < 2; touch++)
		{
			// Once the duck's first touch disables the collider, the second pass sends nothing, so
			// rounds won stays at 1.
			if (winArea.colliderBox.enabled)
			{
				area.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = duck });
			}
			Console.WriteLine($"rounds won: {GameManager.manager.roundsWon}, collider enabled: {winArea.colliderBox.enabled}");
		}
	}
}
