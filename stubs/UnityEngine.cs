// Stand-in for the UnityEngine API, which is not here: only the members that the scripts call, and
// what a host needs to play the engine's part (GameObject.AddComponent, SendMessage).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{

		public float x;

		public float y;

		public float z;

		public Vector3(float x, float y, float z = 0f)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public static class Mathf
	{

		public static float Sin(float f)
		{
			return (float)Math.Sin(f);
		}

		public static int RoundToInt(float f)
		{
			return (int)Math.Round(f);
		}

		public static int Max(int a, int b)
		{
			return Math.Max(a, b);
		}

		public static int Min(int a, int b)
		{
			return Math.Min(a, b);
		}
	}

	public static class Time
	{

		/// <summary>
		/// A writable field here, whereas Unity's Time.time is read-only.
		/// </summary>
		public static float time;
	}

	public class HeaderAttribute : Attribute
	{

		public HeaderAttribute(string header)
		{
		}
	}

	public class GameObject
	{

		public string tag = "Untagged";

		public Transform transform = new Transform();

		private List<Component> components = new List<Component>();

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		/// <summary>
		/// When no component has the method, this stub silently skips it, whereas Unity logs an
		/// error by default.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component component in components)
			{
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null)
				{
					method.Invoke(component, method.GetParameters().Length == 0 ? null : new object[] { value });
				}
			}
		}
	}

	public class Component
	{

		public GameObject gameObject;

		public Transform transform => gameObject.transform;
	}

	public class Behaviour : Component
	{

		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Transform
	{

		public Vector3 position;

		public Vector3 localScale = new Vector3(1f, 1f, 1f);
	}

	public class LineRenderer : Component
	{

		public Vector3[] positions;

		public int numPositions
		{
			set { positions = new Vector3[value]; }
		}

		public void SetPosition(int index, Vector3 position)
		{
			positions[index] = position;
		}
	}

	public struct Keyframe
	{

		public float time;

		public float value;

		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
		}
	}

	public class AnimationCurve
	{

		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}

		/// <summary>
		/// Interpolates linearly and extrapolates past the end keys, whereas Unity eases between
		/// keys by their tangents and clamps outside them.
		/// </summary>
		public float Evaluate(float time)
		{
			int i = 1;
			while (i < keys.Length - 1 && time > keys[i].time)
			{
				i++;
			}
			float t = (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time);
			return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * t;
		}
	}

	public class Collider2D : Behaviour
	{
	}

	public class Collision2D
	{

		public GameObject gameObject;
	}

	public class Mesh
	{

		public Vector3[] vertices;

		public int[] triangles;
	}

	public class ParticleSystem : Component
	{

		public int particleCount;

		public void Emit(int count)
		{
			particleCount += count;
		}
	}
}
