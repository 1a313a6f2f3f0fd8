// A stand-in of the Unity engine, not Unity: the members the scripts call and the host's frame loop.
// No rendering, physics, sound or serialization: what would reach a device prints a line instead.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		// Copies the original's object with its components; gives back the copy of what was passed.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var copy = new GameObject(source.name + "(Clone)");
			copy.SetActive(source.activeSelf);
			// Only the object's own components are copied, field by field, and its children are
			// not, unlike Unity, which clones the whole hierarchy under the original.
			foreach (var component in source.components.Skip(1))
				copy.Add((Component)component.MemberwiseClone());
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return (T)(original is GameObject ? copy : (Object)copy.components[source.components.IndexOf((Component)(Object)original)]);
		}

		public static void DestroyImmediate(Object obj) => GameObject.all.RemoveAll(g =>
		{
			for (var t = g.transform; t != null; t = t.parent)
				if (t.gameObject == obj) return true;
			return false;
		});
	}

	public class GameObject : Object
	{
		public static List<GameObject> all = new();
		public List<Component> components = new();

		public GameObject(string name)
		{
			this.name = name;
			Add(new Transform());
			all.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && transform.parent?.gameObject.activeInHierarchy != false;
		public void SetActive(bool value) => activeSelf = value;
		public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public static GameObject Find(string name) => all.Find(g => g.name == name && g.activeInHierarchy);

		internal Component Add(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; }
		protected void Say(string what) => Console.WriteLine($"{name} {GetType().Name} {what}");
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled { get => on; set { if (on != value) Say("enabled " + value); on = value; } }
	}

	public class MonoBehaviour : Behaviour { }
	public class Collider : Component { }
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) => Say("plays " + clip.name);
	}

	public class Animator : Behaviour
	{
		public void SetBool(string parameter, bool value) => Say($"{parameter} = {value}");
	}

	public class Transform : Component
	{
		Transform up;
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			// The world position is the parent's position plus localPosition, with none of the
			// parent's rotation or scale applied as in Unity.
			get => up == null ? localPosition : up.position + localPosition;
			set => localPosition = up == null ? value : value + up.position * -1;
		}

		// Keeps the world position; children follow their parent.
		public Transform parent
		{
			get => up;
			set { var world = position; up = value; position = world; }
		}

		public void Translate(Vector3 translation) => position += translation;
	}

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x}, {y}, {z})";
	}

	public record struct Quaternion(float x, float y, float z, float w)
	{
		public static Quaternion identity => new(0, 0, 0, 1);
		public override string ToString() => $"({x}, {y}, {z}, {w})";
	}

	public static class Random
	{
		static readonly System.Random random = new();
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public enum KeyCode { Return }

	public static class Input
	{
		public static HashSet<KeyCode> held = new();
		public static bool GetKey(KeyCode key) => held.Contains(key);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine("log " + message);
	}

	public static class Application
	{
		public static bool quit;
		public static void Quit() { Console.WriteLine("quit"); quit = true; }
	}

	public static class GUILayout
	{
		// The label the host clicks; the button of that label takes the click once.
		public static string clicked;
		public static bool Button(string text) => text == clicked && (clicked = null) == null;
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }

	/// <summary>The host's side: the frame loop that Unity runs, and the messages it sends by name.</summary>
	public static class Engine
	{
		static double time;
		static readonly HashSet<MonoBehaviour> started = new();
		static readonly List<(MonoBehaviour script, IEnumerator routine, double wake)> routines = new();

		public static void Reset()
		{
			GameObject.all.Clear();
			started.Clear();
			routines.Clear();
			Input.held.Clear();
			time = 0;
			Application.quit = false;
		}

		// Start once on a script's first active frame (a coroutine if it returns IEnumerator), then Update.
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			time += deltaTime;
			// Only Start and Update are called, never Awake, OnEnable or LateUpdate as in Unity.
			foreach (var script in GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToList())
			{
				if (started.Add(script) && Call(script, "Start") is IEnumerator routine)
					Resume(script, routine);
				Call(script, "Update");
			}
			var due = routines.Where(r => r.wake <= time + 1e-6).ToList();
			routines.RemoveAll(due.Contains);
			foreach (var r in due.Where(r => r.script.gameObject.activeInHierarchy))
				Resume(r.script, r.routine);
		}

		public static void Send(GameObject target, string message, object argument)
		{
			foreach (var script in target.components.OfType<MonoBehaviour>().ToList())
				Call(script, message, argument);
		}

		static void Resume(MonoBehaviour script, IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((script, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		static object Call(MonoBehaviour script, string method, params object[] arguments) =>
			script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, arguments);
	}
}

namespace UnityEditor
{
	public class Editor : UnityEngine.Object
	{
		public UnityEngine.Object target;
		public virtual void OnInspectorGUI() { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class CustomEditor : Attribute
	{
		public readonly Type type;
		public CustomEditor(Type type) => this.type = type;
	}
}
