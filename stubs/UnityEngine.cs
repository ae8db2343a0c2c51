// Stand-in for the Unity engine: only what src/ calls, plus the host's calls GameObject.Step and GameObject.NewScene.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	public class Transform : Component
	{
		/// <summary>
		/// A field here, so position.z can be changed in place; in Unity position is a property,
		/// and that assignment does not compile.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;
	}

	public class GameObject : Object
	{
		private static List<GameObject> scene = new();
		private List<Component> components = new();
		public Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			scene.Add(this);
		}

		private bool Active()
		{
			return activeSelf && (transform.parent == null || transform.parent.gameObject.Active());
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			if(Active())
			{
				Send(component, "Awake");
				Send(component, "OnEnable");
			}
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return components.OfType<T>().Concat(scene.Where(g => g.transform.parent == transform && g.activeSelf).SelectMany(g => g.GetComponentsInChildren<T>())).ToArray();
		}

		public void SetActive(bool value)
		{
			if(activeSelf == value) return;
			activeSelf = value;
			// Unlike Unity, activating sends no Awake to components that were added while
			// inactive.
			foreach(Component component in GetComponentsInChildren<Component>()) Send(component, value ? "OnEnable" : "OnDisable");
		}

		private static void Send(Component component, string message)
		{
			component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
		}

		public static GameObject Find(string name)
		{
			return scene.FirstOrDefault(g => g.name == name && g.Active());
		}

		// The host's calls, which Unity has no name for.
		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			foreach(MonoBehaviour behaviour in scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray())
			{
				if(!behaviour.gameObject.Active()) continue;
				if(!behaviour.started)
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}
				Send(behaviour, "Update");
			}
		}

		public static void NewScene()
		{
			foreach(Component component in scene.Where(g => g.Active()).SelectMany(g => g.components)) Send(component, "OnDisable");
			scene.Clear();
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public static float Distance(Vector3 a, Vector3 b)
		{
			return MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}
	}

	public struct Quaternion
	{
		private const float degrees = 180f / MathF.PI;
		private System.Numerics.Quaternion value;

		public static Quaternion identity = new Quaternion { value = System.Numerics.Quaternion.Identity };

		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion { value = System.Numerics.Quaternion.CreateFromYawPitchRoll(y / degrees, x / degrees, z / degrees) };
		}

		public static float Angle(Quaternion a, Quaternion b)
		{
			float dot = MathF.Min(MathF.Abs(System.Numerics.Quaternion.Dot(a.value, b.value)), 1f);
			return dot > 1f - 1e-6f ? 0f : 2f * MathF.Acos(dot) * degrees;
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	public static class Input
	{
		public static Dictionary<string, float> axes = new();
		/// <summary>
		/// Returns the stored value with no smoothing or clamping, and 0 for an unknown axis; Unity
		/// throws for an unknown axis.
		/// </summary>
		public static float GetAxis(string axisName) { return axes.GetValueOrDefault(axisName); }
	}

	public static class PlayerPrefs
	{
		private static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		private static Dictionary<string, int> values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new();

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return values.GetValueOrDefault(key); }

		/// <summary>
		/// Writes the file on every call; Unity writes PlayerPrefs on PlayerPrefs.Save or on quit.
		/// </summary>
		public static void SetInt(string key, int value) { values[key] = value; Save(); }
		public static void DeleteAll() { values.Clear(); Save(); }
		private static void Save() { File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value)); }
	}

	public class WheelCollider : Component
	{
		/// <summary>
		/// Settable here; in Unity isGrounded is read-only and comes from physics.
		/// </summary>
		public bool isGrounded;
	}

	public class Animator : Behaviour
	{
		public string state;
		public float normalizedTime;

		/// <summary>
		/// Only records the state and time: it ignores the layer and plays nothing.
		/// </summary>
		public void Play(string stateName, int layer, float normalizedTime)
		{
			state = stateName;
			this.normalizedTime = normalizedTime;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
	}
}
