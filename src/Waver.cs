/*
 * Simulates a one-dimensional water surface as a row of segments, each carrying a left-moving and
 * a right-moving amplitude. Step shifts each direction by one segment and then smooths with the
 * blur kernel. FixedUpdate runs Step stepsPerFrame times when autoStep is set, then UpdateLine
 * adds the idle sine waves and writes heights to waterLevelOutPut, the line and the WaveMesh
 * singleton. Boom injects a pulse. GetWaterLevelAt reads heights from the last UpdateLine, so
 * arrays and transformCache from Awake must exist first.
 */
using System;
using UnityEngine;

/// <summary>
/// The drawn height of a segment is the sum of these two components.
/// </summary>
public struct WaveSegment
{
	public float amplitudeLeft;
	public float amplitudeRight;
}

[Serializable]
public struct IdleWave
{
	public float amplitude;

	public float speed;

	public float phaseAngle;

	public float width;
}

public class Waver : MonoBehaviour
{

	public WaveSegment[] segments;

	public WaveSegment[] segmentsTemp;

	public int segmentCount = 250;

	public float segmentW = 0.01f;

	public LineRenderer line;

	public AnimationCurve boomCurve;

	[Header("BOOM")]
	public int hitPosition = 500;

	public int hitW = 20;

	public float boomAmplitude;

	[Header("idle aalto")]
	public IdleWave[] idleWaves;

	[Header("Stepping")]
	public int stepsPerFrame = 5;

	public float[] waterLevelOutPut;

	public float baseLevel;

	/// <summary>
	/// This is a centred smoothing kernel, so its length should be odd. Its weights sum to 1, so a
	/// flat stretch keeps its height.
	/// </summary>
	public float[] blur = new float[5]
	{
		0.1f,
		0.1f,
		0.6f,
		0.1f,
		0.1f
	};

	public bool autoStep = false;

	private Transform transformCache;

	public WaveMesh mesh;

	private void InitSegments()
	{
		segments = new WaveSegment[segmentCount];
		segmentsTemp = new WaveSegment[segmentCount];
		line.numPositions = segmentCount;
		waterLevelOutPut = new float[segmentCount];
	}

	private void Awake()
	{
		InitSegments();
		transformCache = transform;
		mesh.width = segmentCount * segmentW;
		mesh.topVerticeCount = segmentCount;
	}

	private void FixedUpdate()
	{
		if (autoStep)
		{
			for (int i = 0; i < stepsPerFrame; i++)
			{
				Step();
			}
		}
		UpdateLine();
	}

	public void Step()
	{
		// The snapshot lets every shift read pre-step values. The end segments are not shifted.
		Array.Copy(segments, segmentsTemp, segmentCount);
		for (int i = 1; i < segmentCount - 1; i++)
		{
			segments[i].amplitudeLeft = segmentsTemp[i + 1].amplitudeLeft;
			segments[i].amplitudeRight = segmentsTemp[i - 1].amplitudeRight;
		}
		Array.Copy(segments, segmentsTemp, segmentCount);
		// With 5 weights, the radius is 2, so j runs from 2 to segmentCount-3. Each j becomes
		// 0.1·(j-2) + 0.1·(j-1) + 0.6·j + 0.1·(j+1) + 0.1·(j+2).
		int radius = (blur.Length - 1) / 2;
		for (int j = radius; j < segmentCount - radius; j++)
		{
			segments[j].amplitudeLeft = 0f;
			segments[j].amplitudeRight = 0f;
			int sampleIndex = j - radius;
			int blurIndex = 0;
			while (sampleIndex < j + radius + 1)
			{
				segments[j].amplitudeLeft += segmentsTemp[sampleIndex].amplitudeLeft * blur[blurIndex];
				segments[j].amplitudeRight += segmentsTemp[sampleIndex].amplitudeRight * blur[blurIndex];
				sampleIndex++;
				blurIndex++;
			}
		}
	}

	private void UpdateLine()
	{
		for (int i = 0; i < segmentCount; i++)
		{
			// Idle waves only enter the output, not segments, so Step never propagates them.
			float level = segments[i].amplitudeLeft + segments[i].amplitudeRight;
			for (int j = 0; j < idleWaves.Length; j++)
			{
				level += GetAmplitude(Time.time, i, idleWaves[j]);
			}
			waterLevelOutPut[i] = level;
			WaveMesh.singleton.AddPoint(new Vector3(segmentW * i, level));
			line.SetPosition(i, new Vector3(segmentW * i, level));
		}
		// waterLevelOutPut stays relative to the transform; baseLevel is added back in
		// GetWaterLevelAt.
		baseLevel = transform.position.y;
		WaveMesh.singleton.Apply();
	}

	private static float GetAmplitude(float time, float x, IdleWave wave)
	{
		return wave.amplitude * Mathf.Sin(time * wave.speed + wave.phaseAngle + x * wave.width);
	}

	public void Boom()
	{
		Boom(hitPosition, hitW, boomAmplitude);
	}

	public void Boom(float posX, float width, float amplitude)
	{
		// For example, center 100 and halfWidth 10 give start 90 and end 110, so t runs from 0 to
		// 0.95. The right component reads the curve mirrored.
		int center = Mathf.RoundToInt((posX - transformCache.position.x) / (segmentW * transformCache.localScale.x));
		int halfWidth = Mathf.RoundToInt(width / (segmentW * transformCache.localScale.x));
		int start = Mathf.Max(center - halfWidth, 0);
		int end = Mathf.Min(segmentCount, center + halfWidth);
		for (int i = start; i < end; i++)
		{
			float t = (float)(i - start) / (end - start);
			segments[i].amplitudeLeft += amplitude * boomCurve.Evaluate(t);
			segments[i].amplitudeRight += amplitude * boomCurve.Evaluate(1f - t);
		}
		UpdateLine();
		Splasher.Splash(new Vector3(posX, GetWaterLevelAt(posX, out _), 0f), amplitude);
	}

	public float GetWaterLevelAt(float x, out float tangent)
	{
		int index = Mathf.RoundToInt((x - transformCache.position.x) / (segmentW * transformCache.localScale.x));
		// -999 flags indices where a central difference has no neighbour.
		if (index < 1 || index > waterLevelOutPut.Length - 2)
		{
			tangent = 0f;
			return -999f;
		}
		tangent = (waterLevelOutPut[index + 1] - waterLevelOutPut[index - 1]) / (segmentW * 2f);
		return waterLevelOutPut[index] + baseLevel;
	}

	public float GetTangent(int i)
	{
		if (i < 1 || i > waterLevelOutPut.Length - 2)
		{
			return 0f;
		}
		return (waterLevelOutPut[i + 1] - waterLevelOutPut[i - 1]) / (segmentW * 2f);
	}

	public void ResetWater()
	{
		for (int i = 0; i < segmentCount; i++)
		{
			segments[i] = default(WaveSegment);
		}
		UpdateLine();
	}
}
