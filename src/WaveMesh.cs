/*
 * Collects surface points, then Apply builds a strip of quads down to a flat bottom at -depth and
 * clears the list for the next batch. The Mesh is created in Awake, so Awake must run before
 * Apply.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaveMesh : MonoBehaviour
{

	public static WaveMesh singleton;

	public float width;

	public int topVerticeCount;

	public float depth = 1f;

	public Mesh mesh;

	private List<Vector3> points = new List<Vector3>();

	private void Awake()
	{
		singleton = this;
		mesh = new Mesh();
	}

	public void AddPoint(Vector3 point)
	{
		points.Add(point);
	}

	public void Apply()
	{
		int count = points.Count;
		Vector3[] vertices = new Vector3[count * 2];
		int[] triangles = new int[(count - 1) * 6];
		for (int i = 0; i < count; i++)
		{
			vertices[i] = points[i];
			// Bottom vertices sit width/topVerticeCount apart from x 0; for example, width 2,
			// topVerticeCount 4 and i 1 give x 0.5.
			vertices[count + i] = new Vector3(width * i / topVerticeCount, -depth);
			if (i > 0)
			{
				// Each segment adds two triangles: top-left, top-right, bottom-left, then
				// top-right, bottom-right, bottom-left.
				new int[6] { i - 1, i, count + i - 1, i, count + i, count + i - 1 }.CopyTo(triangles, (i - 1) * 6);
			}
		}
		mesh.vertices = vertices;
		mesh.triangles = triangles;
		points.Clear();
	}
}
