// Stand-in for the Unity engine: only the members this game calls, and Player, the host's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Removes the object at once, where Unity waits for the frame's end; a component passed
		/// here is ignored, where Unity removes it.
		/// </summary>
		public static void Destroy(Object obj) {
			Player.objects.Remove(obj as GameObject);
		}
	}

	public class GameObject : Object {
		public Transform transform = new Transform();
		internal List<Component> components = new List<Component>();

		public GameObject() {
			Player.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			Player.Call(component, "Awake");
			return component;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform {
		public Vector3 position;
		public Transform parent;
		/// <summary>
		/// Adds only the parent's position and throws when parent is null; Unity applies the
		/// parent's rotation and scale too and works without a parent.
		/// </summary>
		public Vector3 localPosition { set { position = parent.position + value; } }
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext()) {
				Player.routines.Add(Tuple.Create(this, routine));
			}
		}
	}

	public static class Player {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Tuple<MonoBehaviour, IEnumerator>> routines = new List<Tuple<MonoBehaviour, IEnumerator>>();

		public static void Frame(float deltaTime) {
			Time.deltaTime = deltaTime;
			foreach (GameObject obj in objects.ToArray()) {
				foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>()) {
					if (objects.Contains(obj)) {
						Call(behaviour, "Update");
					}
				}
			}
			routines.RemoveAll(r => !objects.Contains(r.Item1.gameObject) || !r.Item2.MoveNext());
		}

		public static void Clear() {
			objects.Clear();
			routines.Clear();
		}

		internal static void Call(object target, string method) {
			target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
		}
	}

	public static class Time {
		public static float deltaTime;
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static float Dot(Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static float Distance(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z).Length();
		}

		public Vector3 normalized {
			get {
				float length = Length();
				return length > 0 ? new Vector3(x / length, y / length, z / length) : this;
			}
		}

		float Length() {
			return MathF.Sqrt(Dot(this, this));
		}
	}

	public static class Mathf {
		public const float Rad2Deg = (float)(180 / Math.PI);

		public static float Cos(float f) { return MathF.Cos(f); }
		public static float Sin(float f) { return MathF.Sin(f); }
		public static float Acos(float f) { return MathF.Acos(f); }
		public static float Atan2(float y, float x) { return MathF.Atan2(y, x); }
		public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }
	}

	public class AudioClip : Object {
	}

	public static class Resources {
		public static T Load<T>(string path) where T : Object, new() {
			// Never null here, unlike Unity, which gives null for a missing path.
			return new T { name = path };
		}
	}

	public static class AudioSource {
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
			Console.WriteLine("sound " + clip.name);
		}
	}
}
