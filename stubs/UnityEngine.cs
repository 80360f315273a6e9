// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement), which no
// registry serves and which cannot run here. It holds only the members that the scripts, the other
// stand-ins and the example host call, and keeps the engine rules the scripts rely on: Awake before
// Start, Start before the first Update, time scaled by Time.timeScale, coroutines and Invoke by name,
// searches that see only active objects, and scenes that the host registers. It is no rebuild of Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool (Object obj) => obj != null && !obj.destroyed;

		/// <summary>
		/// Casts to GameObject, so destroying a component throws here, whereas Unity removes just
		/// that component.
		/// </summary>
		public static void Destroy (Object obj, float t = 0f) {
			if (t <= 0f) {
				Host.Remove ((GameObject)obj);
			} else {
				Host.Later (t, null, () => Host.Remove ((GameObject)obj));
			}
		}

		public static T FindObjectOfType<T> () where T : Object {
			return Host.Components<T> ().FirstOrDefault ();
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		bool active = true;
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			Host.objects.Add (this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		internal bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Unlike Unity, this stub never sends OnEnable or OnDisable.
		/// </summary>
		public void SetActive (bool value) {
			active = value;
			if (!value) {
				Host.Stop ();
			} else if (!Host.loading) {
				Wake ();
			}
		}

		// Awake for every component not yet awake, here and below, once the object is active.
		internal void Wake () {
			if (!activeInHierarchy) {
				return;
			}
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToArray ()) {
				if (!script.awoken) {
					script.awoken = true;
					script.Call ("Awake");
				}
			}
			foreach (Transform child in transform.children.ToArray ()) {
				child.gameObject.Wake ();
			}
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T AddComponent<T> () where T : Component, new () {
			T component = new T { gameObject = this };
			components.Add (component);
			if (!Host.loading) {
				Wake ();
			}
			return component;
		}

		public void SendMessage (string methodName, object value) {
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToArray ()) {
				// Unity also calls a receiver that takes no parameter. Here Invoke with one
				// argument throws for such a method.
				script.Call (methodName, value);
			}
		}

		public static GameObject Find (string name) => Host.Active ().FirstOrDefault (go => go.name == name);
		public static GameObject FindWithTag (string tag) => Host.Active ().FirstOrDefault (go => go.tag == tag);
		public static GameObject FindGameObjectWithTag (string tag) => FindWithTag (tag);
		public static GameObject[] FindGameObjectsWithTag (string tag) => Host.Active ().Where (go => go.tag == tag).ToArray ();
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		/// <summary>
		/// A plain field. Unlike Unity, children do not move with their parent, and there is no
		/// separate local position.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1f, 1f, 1f);

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}
		public int childCount => children.Count;
		public Transform GetChild (int index) => children[index];
		public Transform FindChild (string name) => children.FirstOrDefault (child => child.name == name);
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public static void print (object message) => Debug.Log (message);

		public void StartCoroutine (string methodName) => StartCoroutine ((IEnumerator)Call (methodName));
		public void StartCoroutine (IEnumerator routine) => Host.Step (this, routine);

		public void Invoke (string methodName, float time) {
			Host.Later (time, null, () => {
				if (this) {
					Call (methodName);
				}
			});
		}

		// Calls a method of the script by name, private ones too, as the engine's messages do.
		internal object Call (string methodName, params object[] args) {
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public class Rigidbody : Component {
		public bool isKinematic;
		public Vector3 velocity, angularVelocity;
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class Collision {
		public readonly Collider collider;
		public readonly GameObject gameObject;
		public Transform transform => gameObject.transform;

		// The struck part, and as gameObject the car it belongs to: the nearest object with a Rigidbody.
		public Collision (Collider collider) {
			this.collider = collider;
			Transform root = collider.transform;
			while (root.GetComponent<Rigidbody> () == null) {
				root = root.parent;
			}
			gameObject = root.gameObject;
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float pitch = 1f;
		public bool isPlaying;

		/// <summary>
		/// isPlaying stays true until Stop, whereas in Unity it turns false when the clip ends.
		/// </summary>
		public void Play () => isPlaying = true;
		public void Stop () => isPlaying = false;
		/// <summary>
		/// Replaces clip, whereas Unity's PlayOneShot leaves the source's clip unchanged.
		/// </summary>
		public void PlayOneShot (AudioClip clip) {
			this.clip = clip;
			Play ();
		}
	}

	public class AnimationState : Object {
		public float speed = 1f;
	}

	public class Animation : Behaviour, IEnumerable {
		readonly List<AnimationState> states = new List<AnimationState> ();
		/// <summary>
		/// No state is ever added here, so every name gives null. Unity has a state for each clip.
		/// </summary>
		public AnimationState this[string name] => states.FirstOrDefault (state => state.name == name);
		public IEnumerator GetEnumerator () => states.GetEnumerator ();
	}

	public class Camera : Behaviour {
		public static Camera main => GameObject.FindWithTag ("MainCamera")?.GetComponent<Camera> ();
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Kept only in memory, unlike Unity, which saves prefs between runs.
		/// </summary>
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		static T Get<T> (string key, T defaultValue) => values.TryGetValue (key, out object value) && value is T found ? found : defaultValue;
		public static int GetInt (string key, int defaultValue = 0) => Get (key, defaultValue);
		public static float GetFloat (string key, float defaultValue = 0f) => Get (key, defaultValue);
		public static void SetInt (string key, int value) => values[key] = value;
		public static void SetFloat (string key, float value) => values[key] = value;
	}

	public static class Time {
		public static float timeScale = 1f, deltaTime, fixedTime;
	}

	public static class Application {
		public static int loadedLevel = -1;
		public static string loadedLevelName;

		public static void LoadLevel (string name) => Host.Load (name);
		public static void LoadLevel (int index) => Host.Load (Host.scenes[index]);
	}

	public static class Input {
		public static Vector3 acceleration;
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();
		public static int Range (int min, int max) => random.Next (min, max);
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
		public static void LogError (object message) => Console.WriteLine (message);
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public float magnitude => MathF.Sqrt (x * x + y * y + z * z);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public override string ToString () => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static Quaternion identity => new Quaternion { w = 1f };
	}

	public class SpaceAttribute : Attribute {
		public SpaceAttribute (float height) {
		}
	}

	public class AddComponentMenuAttribute : Attribute {
		public AddComponentMenuAttribute (string menuName) {
		}
	}

	// Host-side part, not Unity's API: the example host registers its scene builders here and runs
	// frames; the rest of the stand-in keeps its objects and scheduled calls here.
	public static class Host {
		class Pending {
			public float at;
			public MonoBehaviour coroutineOwner;
			public Action run;
		}

		internal static readonly List<string> scenes = new List<string> ();
		static readonly List<Action> builders = new List<Action> ();
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<Pending> pending = new List<Pending> ();
		internal static bool loading;

		public static void Register (string scene, Action build) {
			scenes.Add (scene);
			builders.Add (build);
		}

		// One frame: Start where due, physics, Update, then the coroutines and calls whose time has come.
		public static void Frame (float seconds) {
			StartScripts ();
			Time.deltaTime = seconds * Time.timeScale;
			Time.fixedTime += Time.deltaTime;
			foreach (Rigidbody body in Components<Rigidbody> ()) {
				if (!body.isKinematic) {
					body.transform.position += body.velocity * Time.deltaTime;
				}
			}
			// Only Update is sent. Unlike Unity, FixedUpdate and LateUpdate are never called.
			foreach (MonoBehaviour script in Components<MonoBehaviour> ()) {
				if (script.started && script.enabled && script.gameObject.activeInHierarchy) {
					script.Call ("Update");
				}
			}
			foreach (Pending call in pending.ToArray ()) {
				if (call.at <= Time.fixedTime && pending.Remove (call)) {
					call.run ();
				}
			}
		}

		internal static void Load (string scene) {
			foreach (GameObject go in objects.ToArray ()) {
				Remove (go);
			}
			pending.Clear ();
			Application.loadedLevelName = scene;
			Application.loadedLevel = scenes.IndexOf (scene);
			if (Application.loadedLevel < 0) {
				Debug.Log ("Scene " + scene + " is not in this project: the scene is empty");
				return;
			}
			loading = true;
			builders[Application.loadedLevel] ();
			loading = false;
			foreach (GameObject go in Active ()) {
				go.Wake ();
			}
			StartScripts ();
		}

		static void StartScripts () {
			foreach (MonoBehaviour script in Components<MonoBehaviour> ()) {
				if (!script.started && script.enabled && script.gameObject.activeInHierarchy) {
					script.started = true;
					script.Call ("Start");
				}
			}
		}

		internal static GameObject[] Active () => objects.Where (go => go.activeInHierarchy).ToArray ();
		// The components of type T on objects active in the hierarchy.
		internal static T[] Components<T> () => Active ().SelectMany (go => go.components).OfType<T> ().ToArray ();

		internal static void Remove (GameObject go) {
			if (go.destroyed) {
				return;
			}
			foreach (Transform child in go.transform.children.ToArray ()) {
				Remove (child.gameObject);
			}
			go.transform.parent = null;
			go.destroyed = true;
			foreach (Component component in go.components) {
				component.destroyed = true;
			}
			objects.Remove (go);
			Stop ();
		}

		internal static void Later (float seconds, MonoBehaviour coroutineOwner, Action run) {
			pending.Add (new Pending { at = Time.fixedTime + seconds, coroutineOwner = coroutineOwner, run = run });
		}

		// Runs a coroutine to its next yield, and on after the WaitForSeconds it yields (or next frame).
		internal static void Step (MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext ()) {
				// Any yielded value other than WaitForSeconds waits one frame. Unity waits for a
				// yielded coroutine to finish, but here it is not run.
				Later ((routine.Current as WaitForSeconds)?.seconds ?? 0f, owner, () => Step (owner, routine));
			}
		}

		// Coroutines end when their object is no longer active in the hierarchy.
		internal static void Stop () {
			pending.RemoveAll (call => call.coroutineOwner != null && !call.coroutineOwner.gameObject.activeInHierarchy);
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Behaviour {
		public float fillAmount = 1f;
	}

	public class Text : Behaviour {
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement {
	// The scripts import this namespace but call none of its members.
	public static class SceneManager {
	}
}
