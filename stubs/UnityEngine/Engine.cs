// Stand-in for the Unity engine: only the members that the game's scripts call, and a plain frame
// loop (Player) that a host drives in place of the Unity player. It is not an engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		public readonly Transform transform;
		public bool activeSelf = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Player.scene.Add (this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value)
		{
			// This stub sends OnDisable to objects that leave the active hierarchy but never sends
			// OnEnable to those that enter it, unlike Unity, which calls OnEnable on activation.
			var was = Player.scene.Where (o => o.activeInHierarchy).ToList ();
			activeSelf = value;
			foreach (var o in was.Where (o => !o.activeInHierarchy))
				foreach (var c in o.components.ToArray ())
					c.Send ("OnDisable");
		}

		public T AddComponent<T> () where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add (c);
			// Awake is sent at once even on an inactive GameObject in this stub. Unity defers
			// Awake until the object first becomes active.
			c.Send ("Awake");
			return c;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;

		public T GetComponent<T> () => gameObject.GetComponent<T> ();

		internal void Send (string method) =>
			GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke (this, null);
	}

	public class Transform : Component
	{
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Transform parent;
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void Invoke (string methodName, float time) =>
			Player.timers.Add (new Player.Timer { behaviour = this, method = methodName, wait = time });

		public void StartCoroutine (IEnumerator routine) => Player.Step (routine);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
	}

	public class Sprite : Object
	{
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Component
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();

		public AnimationState this [string clip] => states.TryGetValue (clip, out var s) ? s : states [clip] = new AnimationState ();
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public enum KeyCode
	{
		Delete = 127,
		Escape = 27,
	}

	public static class Input
	{
		internal static KeyCode? released;

		public static bool GetKeyUp (KeyCode key) => released == key;
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime;
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public static class Debug
	{
		public static void Log (object message) => Console.Error.WriteLine (message);
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int> ();

		public static int GetInt (string key) => values.GetValueOrDefault (key);
		public static void SetInt (string key, int value) => values [key] = value;
		public static bool HasKey (string key) => values.ContainsKey (key);
		public static void DeleteAll () => values.Clear ();
		/// <summary>
		/// Save does nothing here and values live only in memory until the process ends, unlike
		/// Unity, which writes PlayerPrefs to disk.
		/// </summary>
		public static void Save () { }
	}

	public static class Application
	{
		public static int loadedLevel;
		public static string loadedLevelName;

		public static void LoadLevel (int index) => Player.pending = index;
		public static void OpenURL (string url) => Console.WriteLine ("open " + url);
		public static void Quit () => Player.quit = true;
	}

	/// <summary>
	/// The player's part: a scene is a list of GameObjects; each frame starts and updates the
	/// scripts of the active ones, then runs the Invokes and coroutines on scaled time. A load
	/// asked for in a frame happens at its end, through the host's scene builder.
	/// </summary>
	public static class Player
	{
		internal class Timer
		{
			public MonoBehaviour behaviour;
			public string method;
			public IEnumerator routine;
			public float wait;
		}

		public static readonly List<GameObject> scene = new List<GameObject> ();
		internal static readonly List<Timer> timers = new List<Timer> ();
		internal static int pending = -1;
		public static Func<int, string> builder;
		public static bool quit;

		internal static void Step (IEnumerator routine)
		{
			if (routine.MoveNext ())
				timers.Add (new Timer { routine = routine, wait = (routine.Current as WaitForSeconds)?.seconds ?? 0 });
		}

		public static void Load (int index)
		{
			scene.Clear ();
			timers.Clear ();
			pending = -1;
			Application.loadedLevel = index;
			Application.loadedLevelName = builder (index);
		}

		/// <summary>Runs one frame of the given seconds, with key released in it; true when it loaded a scene.</summary>
		public static bool Frame (float seconds, KeyCode? key = null)
		{
			Input.released = key;
			Time.deltaTime = seconds * Time.timeScale;
			foreach (var o in scene.ToArray ())
				foreach (var b in o.components.OfType<MonoBehaviour> ().ToArray ())
					if (o.activeInHierarchy) {
						if (!b.started) {
							b.started = true;
							b.Send ("Start");
						}
						b.Send ("Update");
					}
			foreach (var t in timers.ToArray ())
				if ((t.wait -= Time.deltaTime) <= 0.0001f) {
					timers.Remove (t);
					if (t.routine == null)
						t.behaviour.Send (t.method);
					else
						Step (t.routine);
				}
			Input.released = null;
			if (pending < 0)
				return false;
			Load (pending);
			return true;
		}
	}
}
