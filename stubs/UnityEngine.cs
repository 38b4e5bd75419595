// Stand-in for the Unity engine: what src/ calls, and the host's frame loop (Engine).
using System;
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine {
	public class Object {
		/// <summary>
		/// This stub tests only for null, whereas Unity's operator also gives false for a destroyed
		/// object.
		/// </summary>
		public static implicit operator bool (Object o) {
			return o != null;
		}
	}

	public class GameObject:Object {
		public string name;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T> () where T:Component, new() {
			var component = new T();
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour script) {
				Engine.scripts.Add(script);
			}
			return component;
		}

		public Component GetComponent (Type type) {
			return components.Find(type.IsInstanceOfType);
		}

		public GUITexture guiTexture => GetComponent(typeof(GUITexture)) as GUITexture;
	}

	public class Component:Object {
		public GameObject gameObject;
		public string name => gameObject.name;
		public Transform transform => gameObject.transform;
		public Animation animation => gameObject.GetComponent(typeof(Animation)) as Animation;
		public AudioSource audio => gameObject.GetComponent(typeof(AudioSource)) as AudioSource;
		public Component[] GetComponentsInChildren (Type type) {
			return gameObject.components.Where(type.IsInstanceOfType).Concat(transform.children.SelectMany(child => child.GetComponentsInChildren(type))).ToArray();
		}
	}

	public class Transform:Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.LookRotation(new Vector3(0, 0, 1));
		internal List<Transform> children = new List<Transform>();
		public Vector3 forward => rotation.forward;
		/// <summary>
		/// This stub only appends to the new parent's children: there is no getter, the old parent
		/// keeps the child, and null throws, whereas Unity moves the child and detaches it on null.
		/// </summary>
		public Transform parent { set { value.children.Add(this); } }
	}

	public class MonoBehaviour:Component {
		internal bool started;
		public void Invoke (string methodName, float time) {
			InvokeRepeating(methodName, time, 0);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			Engine.timers.Add(new Engine.Timer {script = this, methodName = methodName, due = Engine.time + time, repeatRate = repeatRate});
		}
	}

	public static class Engine {
		internal class Timer {
			public MonoBehaviour script;
			public string methodName;
			public float due, repeatRate;
		}

		internal static List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		internal static List<Timer> timers = new List<Timer>();
		internal static float time;
		public static void Clear () {
			scripts.Clear();
			timers.Clear();
			time = 0;
		}

		public static void Frame (float deltaTime) {
			Time.deltaTime = deltaTime;
			time += deltaTime;
			foreach (var script in scripts.Where(script => !script.started).ToArray()) {
				script.started = true;
				Call(script, "Start");
			}
			foreach (var script in scripts.ToArray()) {
				Call(script, "Update");
			}
			foreach (var timer in timers.Where(timer => timer.due <= time).ToArray()) {
				if (timer.repeatRate > 0) {
					timer.due += timer.repeatRate;
				}
				else {
					timers.Remove(timer);
				}
				Call(timer.script, timer.methodName);
			}
		}

		static void Call (MonoBehaviour script, string methodName) {
			// Type.GetMethod(string) finds only public methods, so a private Start or Update is
			// skipped here, though Unity calls it.
			script.GetType().GetMethod(methodName)?.Invoke(script, null);
		}
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine(message);
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		// a + b * scale
		static Vector3 Add (Vector3 a, Vector3 b, float scale) {
			return new Vector3(a.x + b.x * scale, a.y + b.y * scale, a.z + b.z * scale);
		}

		static float Dot (Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		static float Length (Vector3 a) {
			return (float)Math.Sqrt(Dot(a, a));
		}

		public static float Distance (Vector3 a, Vector3 b) {
			return Length(a - b);
		}

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			float distance = Distance(current, target);
			return distance <= maxDistanceDelta ? target : Add(current, target - current, maxDistanceDelta / distance);
		}

		public static Vector3 RotateTowards (Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta) {
			float length = Length(current), targetLength = Length(target);
			if (length == 0 || targetLength == 0) {
				return current;
			}
			Vector3 from = Add(new Vector3(), current, 1 / length);
			// side: at right angles to from, toward target (around Y when opposite)
			float cos = Dot(from, target);
			Vector3 side = Add(target, from, -cos);
			float sin = Length(side), turn = Math.Min((float)Math.Atan2(sin, cos), maxRadiansDelta);
			side = sin > 1e-6F * targetLength ? Add(new Vector3(), side, 1 / sin) : new Vector3(from.z, 0, -from.x);
			length += Math.Clamp(targetLength - length, -maxMagnitudeDelta, maxMagnitudeDelta);
			return Add(Add(new Vector3(), from, (float)Math.Cos(turn) * length), side, (float)Math.Sin(turn) * length);
		}
	}

	// Keeps the direction it looks in.
	public struct Quaternion {
		internal Vector3 forward;
		/// <summary>
		/// This stub stores the vector as given, so forward keeps the input's length, whereas
		/// Unity's forward is always a unit vector.
		/// </summary>
		public static Quaternion LookRotation (Vector3 forward) {
			return new Quaternion {forward = forward};
		}
	}

	public enum WrapMode {Loop}

	public class Animation:Component {
		public string playing;
		public WrapMode wrapMode;
		/// <summary>
		/// This stub records any name, whereas Unity plays only a clip the component holds.
		/// </summary>
		public void Play (string animation) {
			playing = animation;
		}
	}

	public class Animator:Component {
		public string playing;
		public void Play (string stateName) {
			playing = stateName;
		}
	}

	public class SkinnedMeshRenderer:Component {
		public bool enabled = true;
	}

	public struct Color {
		public float a;
	}

	public class Material {
		public Color color;
	}

	public class GUIText:Component {
		public Material material = new Material();
	}

	public class GUITexture:Component {
		public Color color;
	}

	public class AudioClip:Object {
	}

	public class AudioSource:Component {
		public AudioClip clip, played;
		public void Play () {
			played = clip;
		}
	}
}
