/*
 * Xunit tests on a water object at (1, 0.5) with 100 segments, a boom curve rising to 1 at its
 * middle and ending at 0.5, and a splash object. The constructor runs for each test, but static
 * fields such as Time.time, Splasher.instance and GameManager.manager carry over between tests.
 */
using UnityEngine;
using Xunit;

public class ScriptTests
{

	private GameObject water = new GameObject();

	private Waver waver;

	private ParticleSystem particles;

	public ScriptTests()
	{
		water.transform.position = new Vector3(1f, 0.5f);
		waver = water.AddComponent<Waver>();
		waver.line = water.AddComponent<LineRenderer>();
		waver.mesh = water.AddComponent<WaveMesh>();
		waver.segmentCount = 100;
		waver.boomCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0.5f));
		waver.idleWaves = new IdleWave[0];
		GameObject splash = new GameObject();
		// The chained assignment keeps the particle system in a field, so the tests can read its
		// count and position.
		splash.AddComponent<Splasher>().particles = particles = splash.AddComponent<ParticleSystem>();
		// WaveMesh creates its Mesh and Splasher sets its instance only in Awake, so both objects
		// get Awake here before any test body runs.
		water.SendMessage("Awake");
		splash.SendMessage("Awake");
	}

	[Fact]
	public void FixedUpdateSplitsHumpAndDrawsIdleWave()
	{
		waver.autoStep = true;
		waver.stepsPerFrame = 1;
		waver.idleWaves = new IdleWave[] { new IdleWave { amplitude = 0.1f, speed = 2f } };
		Time.time = 1f;
		// Only segment 50 starts with a hump; after one step the test expects 0.6 of it in segment
		// 49's left amplitude.
		waver.segments[50] = new WaveSegment { amplitudeLeft = 1f, amplitudeRight = 1f };
		water.SendMessage("FixedUpdate");
		// The expected idle offset is 0.1 × sin(2 × 1), about 0.091, added to each checked level.
		float idle = 0.1f * Mathf.Sin(2f);
		Assert.Equal(0.6f, waver.segments[49].amplitudeLeft, 4);
		Assert.Equal(0.7f + idle, waver.waterLevelOutPut[49], 4);
		Assert.Equal(0.2f + idle, waver.waterLevelOutPut[50], 4);
		Assert.Equal(0.7f + idle, waver.line.positions[51].y, 4);
		Assert.Equal(0.7f + idle, waver.mesh.mesh.vertices[51].y, 4);
		Assert.Equal(0.5f, waver.mesh.mesh.vertices[150].x, 4);
	}

	[Fact]
	public void BoomRaisesBothCurveHalvesAndSplashes()
	{
		waver.Boom(1.5f, 0.1f, 2f);
		// The splash is expected at 4.5, which is the peak level of 4 plus the water's y of 0.5.
		Assert.Equal(4f, waver.waterLevelOutPut[50], 4);
		Assert.Equal(2.5f, waver.waterLevelOutPut[45], 4);
		Assert.Equal(4f, waver.mesh.mesh.vertices[50].y, 4);
		Assert.Equal(4.5f, particles.transform.position.y, 4);
		Assert.Equal(200, particles.particleCount);
	}

	[Fact]
	public void WaterLevelAndTangentFollowTheSlope()
	{
		waver.Boom(1.5f, 0.1f, 2f);
		float tangent;
		Assert.Equal(3f, waver.GetWaterLevelAt(1.45f, out tangent), 4);
		Assert.Equal(30f, tangent, 3);
		Assert.Equal(30f, waver.GetTangent(45), 3);
		// A point past the water's end is expected to give -999 with tangent 0, and the last
		// segment a tangent of 0.
		Assert.Equal(-999f, waver.GetWaterLevelAt(5f, out tangent));
		Assert.Equal(0f, tangent);
		Assert.Equal(0f, waver.GetTangent(99));
	}

	[Fact]
	public void ResetWaterCalmsTheWater()
	{
		waver.Boom(1.5f, 0.1f, 2f);
		waver.ResetWater();
		Assert.Equal(0f, waver.segments[50].amplitudeLeft);
		Assert.Equal(0f, waver.waterLevelOutPut[50]);
	}

	/// <summary>
	/// A Duck should win once and turn the collider off, while a Rock changes nothing.
	/// </summary>
	[Theory]
	[InlineData("Duck", 1, false)]
	[InlineData("Rock", 0, true)]
	public void WinAreaWinsOnceForTheDuck(string tag, int rounds, bool enabled)
	{
		GameObject manager = new GameObject();
		manager.AddComponent<GameManager>();
		// Awake repoints GameManager.manager at this fresh instance, whose count starts at 0.
		// Without it, the static could still hold a manager from an earlier test.
		manager.SendMessage("Awake");
		GameObject area = new GameObject();
		WinArea winArea = area.AddComponent<WinArea>();
		winArea.colliderBox = area.AddComponent<Collider2D>();
		GameObject other = new GameObject();
		other.tag = tag;
		area.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other });
		Assert.Equal(rounds, GameManager.manager.roundsWon);
		Assert.Equal(enabled, winArea.colliderBox.enabled);
	}
}
