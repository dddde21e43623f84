// A plain stand-in for the Unity engine: only the types and members that src/ calls, plus Engine,
// which plays the engine's part (LoadScene wakes a scene built in code, Frame runs one frame).
// There is no device and no renderer: touches are what the caller hands to Frame, and a texture
// is a name with no pixels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public float magnitude => (float)Math.Sqrt(x * x + y * y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 Normalize(Vector3 v) => v.magnitude > 1e-5f ? v * (1 / v.magnitude) : new Vector3(0, 0, 0);
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value, float inTangent, float outTangent)
		{ this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	public class AnimationCurve
	{
		Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		// Cubic Hermite between the two keys around t, from the left key's out tangent to the right
		// key's in tangent; before the first key and after the last the curve holds their values.
		public float Evaluate(float t)
		{
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				if (t > keys[i].time) continue;
				Keyframe a = keys[i - 1], b = keys[i];
				float dt = b.time - a.time, s = (t - a.time) / dt, s2 = s * s, s3 = s2 * s;
				return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent
					+ (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * dt * b.inTangent;
			}
			return keys[keys.Length - 1].value;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position, deltaPosition;
	}

	public static class Input
	{
		internal static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Debug
	{
		public static void LogError(object message) => Console.Error.WriteLine(message);
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool Alive(Object o) => !(o is null) && !o.destroyed;
		// As in Unity, a destroyed object equals null.
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !Alive(a) && !Alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other && this == other;
		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object obj)
		{
			if (obj is GameObject go)
			{
				go.SetActive(false);
				foreach (Component c in go.components) c.destroyed = true;
				Engine.objects.Remove(go);
			}
			obj.destroyed = true;
			if (obj is Component component)
			{
				component.Refresh();
				component.gameObject.components.Remove(component);
			}
		}
	}

	public class Texture2D : Object { }

	public static class Resources
	{
		// Looks for Resources/<path>.png beside the program.
		public static Object Load(string path) =>
			File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png"))
				? new Texture2D { name = Path.GetFileName(path) } : null;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform?.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			c.Refresh();
			return c;
		}

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			activeSelf = value;
			GameObject[] tree = Engine.objects.Where(o => o.IsUnder(this)).Prepend(this).ToArray();
			if (!value) Engine.routines.ForEach(r => { if (tree.Contains(r.owner.gameObject)) r.dead = true; });
			foreach (Component c in tree.SelectMany(o => o.components).ToArray())
			{
				if (activeSelf != value) break;
				c.Refresh();
			}
		}

		bool IsUnder(GameObject root) => transform.parent != null && (transform.parent.gameObject == root || transform.parent.gameObject.IsUnder(root));
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		internal bool woke, on, started;
		internal virtual bool isEnabled => true;

		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

		// Brings Awake, OnEnable and OnDisable in line with the object's state, once each change.
		internal void Refresh()
		{
			if (Engine.loading) return;
			bool active = gameObject.activeInHierarchy && !destroyed;
			if (active && !woke)
			{
				woke = true;
				Send("Awake");
				active = gameObject.activeInHierarchy && !destroyed;
			}
			bool should = active && woke && isEnabled;
			if (should == on) return;
			on = should;
			Send(should ? "OnEnable" : "OnDisable");
		}

		internal void Send(string message) =>
			GetType().GetMethod(message, Engine.flags, null, Type.EmptyTypes, null)?.Invoke(this, null);
	}

	public class Transform : Component
	{
		public Vector3 position, localScale = new Vector3(1, 1, 1), eulerAngles;
		// Setting it wakes and enables nothing, so it is set only under an active parent. A child's
		// position is its own, not relative to its parent's, so its local position is its position.
		public Transform parent;
		public Vector3 localPosition { get => position; set => position = value; }

		public void Rotate(Vector3 axis, float angle) => eulerAngles = eulerAngles + axis * angle;

		// Moves along the object's own axes; Rotate only turns objects about z.
		public void Translate(Vector3 v)
		{
			double a = eulerAngles.z * Math.PI / 180;
			position = position + new Vector3((float)(v.x * Math.Cos(a) - v.y * Math.Sin(a)), (float)(v.x * Math.Sin(a) + v.y * Math.Cos(a)), v.z);
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		internal override bool isEnabled => _enabled;
		public bool enabled { get => _enabled; set { _enabled = value; Refresh(); } }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5.0f;
		public static Camera main => Engine.objects
			.Where(o => o.activeInHierarchy && o.tag == "MainCamera")
			.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(string methodName) => StartCoroutine(methodName, null);

		// Finds the method by name and runs it at once up to its first yield.
		public void StartCoroutine(string methodName, object value)
		{
			MethodInfo m = GetType().GetMethod(methodName, Engine.flags);
			object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
			Engine.Routine r = new Engine.Routine { owner = this, name = methodName, body = (IEnumerator)m.Invoke(this, args) };
			Engine.routines.Add(r);
			r.Step();
		}

		public void StopCoroutine(string methodName) =>
			Engine.routines.ForEach(r => { if (ReferenceEquals(r.owner, this) && r.name == methodName) r.dead = true; });
	}

	/// <summary>The engine's part: loads a scene built in code, and runs frames.</summary>
	public static class Engine
	{
		internal const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static bool loading;
		static long frame, micros;

		internal class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public bool dead;
			long askedFrame, askedMicros, wait;

			public void Step()
			{
				if (!body.MoveNext()) { dead = true; return; }
				askedFrame = frame;
				askedMicros = micros;
				wait = body.Current is WaitForSeconds w ? Micros(w.seconds) : 0;
			}

			// Never in the frame that asked, then once the time asked for has passed.
			public bool Due => !dead && frame > askedFrame && micros - askedMicros >= wait;
		}

		static long Micros(float seconds) => (long)Math.Round(seconds * 1e6);

		/// <summary>
		/// Destroys the objects of the last scene, runs build with every object's waking held back
		/// (so inspector fields are set first), then wakes the new scene's active objects in order.
		/// </summary>
		public static void LoadScene(Action build)
		{
			foreach (GameObject go in objects.ToArray()) Object.Destroy(go);
			routines.Clear();
			loading = true;
			try { build(); }
			finally { loading = false; }
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray()) c.Refresh();
		}

		/// <summary>
		/// One frame of the given length with these touches: Start where due, Update on enabled
		/// behaviours of active objects, then the coroutines that are due.
		/// </summary>
		public static void Frame(float deltaTime, params Touch[] touches)
		{
			frame++;
			micros += Micros(deltaTime);
			Time.deltaTime = deltaTime;
			Input.touches = touches;
			MonoBehaviour[] live = objects.ToArray().SelectMany(o => o.components.ToArray()).OfType<MonoBehaviour>().ToArray();
			foreach (MonoBehaviour b in live)
				if (b.on && !b.started) { b.started = true; b.Send("Start"); }
			foreach (MonoBehaviour b in live)
				if (b.on) b.Send("Update");
			foreach (Routine r in routines.ToArray())
				if (r.Due) r.Step();
			routines.RemoveAll(r => r.dead);
		}
	}
}
