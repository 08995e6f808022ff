// Stand-in for the Unity engine: only what the scripts, the example and the tests call. Not the engine.
// Engine holds the scene, sends the engine's messages and runs its loop a frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
#pragma warning disable CS0660, CS0661

namespace UnityEngine {
	public class SerializeField : Attribute {}

	public class Object {
		internal bool destroyed;
		/// <summary>
		/// Destruction takes effect at once here; in Unity, Object.Destroy waits until after the
		/// current frame's Update loop.
		/// </summary>
		public static void Destroy (Object obj) {
			obj.destroyed = true;
			if (obj is GameObject go) { Engine.objects.Remove (go); go.components.ForEach (c => c.destroyed = true); }
		}
		/// <summary>
		/// Does nothing here, unlike Unity, where the target survives the next scene load.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) {}
		// As in the engine, a destroyed object compares equal to null.
		public static bool operator == (Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals (a, b);
		public static bool operator != (Object a, Object b) => !(a == b);
	}

	public class GameObject : Object {
		/// <summary>
		/// Any string is accepted as a tag here; Unity throws when a tag is not defined in the
		/// project.
		/// </summary>
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform;
		internal List<Component> components = new ();
		public GameObject () { Engine.objects.Add (this); transform = AddComponent<Transform> (); }
		public T AddComponent<T> () where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add (c);
			if (activeSelf && !Engine.loading) Engine.Wake (c);
			return c;
		}
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		/// <summary>
		/// Deactivating calls no OnDisable here, unlike Unity.
		/// </summary>
		public void SetActive (bool value) {
			if (value == activeSelf) return;
			activeSelf = value;
			if (value && !Engine.loading) foreach (var c in components.ToList ()) Engine.Wake (c);
		}
		public void SendMessage (string methodName, object value = null) {
			bool received = false;
			foreach (var c in components.ToList ()) received |= c.Call (methodName, value);
			if (!received) Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}
		public static GameObject FindWithTag (string tag) => Engine.objects.FirstOrDefault (o => o.activeSelf && o.tag == tag);
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool awake, started;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Collider collider => GetComponent<Collider> ();
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public void SendMessage (string methodName, object value = null) => gameObject.SendMessage (methodName, value);
		// Calls the named method, whatever its access, with no argument or one; false where there is none.
		internal bool Call (string methodName, object value = null) {
			var m = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return false;
			m.Invoke (this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length == 0 ? null : new[] { value }, null);
			return true;
		}
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine (IEnumerator routine) => Engine.Step (this, routine);
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component {
		public Vector3 eulerAngles;
		public Transform parent;
		public Transform root => parent == null ? this : parent.root;
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public class Camera : Behaviour {
		public static Camera main => GameObject.FindWithTag ("MainCamera")?.GetComponent<Camera> ();
	}

	public class Collider : Component { public bool enabled = true; }
	public class BoxCollider : Collider {}

	public class AnimationClip : Object {}

	public class AnimationState {
		public float speed = 1f, normalizedTime, time;
		public int layer;
	}

	public class Animation : Behaviour {
		Dictionary<string, AnimationState> states = new ();
		string playing;
		public AnimationState this[string name] => states.GetValueOrDefault (name);
		public void AddClip (AnimationClip clip, string newName) => states[newName] = new AnimationState ();
		public bool Play (string animation) {
			if (!states.ContainsKey (animation)) return false;
			playing = animation;
			return true;
		}
		/// <summary>
		/// A played clip counts as playing until another clip is played, since there is no clip
		/// length; in Unity, IsPlaying turns false when the clip ends.
		/// </summary>
		public bool IsPlaying (string name) => playing == name;
	}

	public class AudioClip : Object {}

	public class AudioSource : Behaviour {
		public bool mute, isPlaying;
		public void PlayOneShot (AudioClip clip) => isPlaying = true;
	}

	public static class PlayerPrefs {
		static Dictionary<string, object> prefs = new ();
		public static int GetInt (string key) => prefs.GetValueOrDefault (key) is int i ? i : 0;
		public static string GetString (string key) => prefs.GetValueOrDefault (key) as string ?? "";
		public static void SetInt (string key, int value) => prefs[key] = value;
		public static void SetString (string key, string value) => prefs[key] = value;
		public static bool HasKey (string key) => prefs.ContainsKey (key);
		public static void DeleteAll () => prefs.Clear ();
	}

	public static class Time { public static float time, deltaTime; }

	public static class Random {
		public static float Range (float min, float max) => min + (float)System.Random.Shared.NextDouble () * (max - min);
	}

	public static class Mathf { public static float Floor (float f) => MathF.Floor (f); }

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
		public static void LogError (object message) => Console.WriteLine ("Error: " + message);
	}

	public static class Application {
		public static bool isPlaying = true;
		/// <summary>
		/// Here Quit sets isPlaying false, which makes Engine.Frame stop; in Unity, isPlaying is
		/// read-only and Quit closes the player.
		/// </summary>
		public static void Quit () => isPlaying = false;
	}

	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public static class QualitySettings { public static QualityLevel currentLevel; }

	public static class Engine {
		internal static List<GameObject> objects = new ();
		internal static bool loading;
		static List<(MonoBehaviour owner, IEnumerator routine, float until)> routines = new ();

		// Loads a scene: build makes the objects and sets their inspector values; then Awake and OnEnable.
		public static void Load (Action build) {
			loading = true;
			build ();
			loading = false;
			foreach (var go in objects.ToList ()) if (go.activeSelf) foreach (var c in go.components.ToList ()) Wake (c);
		}

		internal static void Wake (Component c) {
			if (!c.awake) { c.awake = true; c.Call ("Awake"); }
			if (c.gameObject.activeSelf) c.Call ("OnEnable");
		}

		// Runs the coroutine to its next yield; it resumes once its wait is over.
		internal static void Step (MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext ()) routines.Add ((owner, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
		}

		// One frame: Start, FixedUpdate, Update, then the coroutines whose wait is over.
		public static void Frame (float seconds) {
			if (!Application.isPlaying) return;
			Time.deltaTime = seconds;
			Time.time += seconds;
			var live = objects.SelectMany (o => o.components).OfType<MonoBehaviour> ().ToList ();
			// FixedUpdate runs once per frame here, whereas Unity runs it on its own fixed
			// timestep, zero or more times a frame.
			foreach (var message in new[] { "Start", "FixedUpdate", "Update" })
				foreach (var b in live.Where (b => !b.destroyed && b.gameObject.activeSelf && b.enabled))
					if (message != "Start" || !b.started) { b.started = true; b.Call (message); }
			var due = routines.FindAll (r => r.until <= Time.time + 0.0001f);
			routines.RemoveAll (due.Contains);
			foreach (var r in due) if (!r.owner.destroyed && r.owner.gameObject.activeSelf) Step (r.owner, r.routine);
		}

		public static void Run (float seconds, float frame = 0.02f) {
			for (float t = 0; t < seconds - 0.0001f; t += frame) Frame (frame);
		}

		// Empties the scene and its clock.
		public static void Clear () {
			objects.Clear ();
			routines.Clear ();
			Time.time = 0;
			Application.isPlaying = true;
		}
	}
}
