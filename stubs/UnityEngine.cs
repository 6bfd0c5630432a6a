// Stand-in for the Unity engine, not a rebuild of it: only the members that src/ and example/ call.
// Engine runs the scripts' frame loop in a console, which stands in for the screen and the device.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using StbImageSharp;
using UnityEngine.UI;

namespace UnityEngine {

	public static class Engine {

		internal class Invocation {
			public MonoBehaviour target;
			public string method;
			public float time, repeat;
		}

		public static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Invocation> invokes = new List<Invocation> ();
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)> ();
		static readonly ConcurrentQueue<string> lines = new ConcurrentQueue<string> ();
		static readonly Stopwatch clock = Stopwatch.StartNew ();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		internal static int sceneToLoad = -1;
		static Action[] scenes;

		internal static float time { get { return (float)clock.Elapsed.TotalSeconds; } }

		// Forgets every object and loads scene 0 of the scenes the host registers, in build order.
		public static void Start (params Action[] sceneBuilders) {
			objects.Clear ();
			invokes.Clear ();
			routines.Clear ();
			lines.Clear ();
			scenes = sceneBuilders;
			sceneToLoad = 0;
		}

		// A key's name (A, S, D), a button click as Type.Method, or quit.
		public static void Type (string line) {
			lines.Enqueue (line.Trim ());
		}

		public static void ReadConsole () {
			new Thread (() => {
				string line;
				while ((line = Console.ReadLine ()) != null)
					Type (line);
				Type ("quit");
			}) { IsBackground = true }.Start ();
		}

		// Runs about 60 frames a second for the given seconds, or until quit is typed.
		public static void Run (float seconds) {
			for (float end = time + seconds; time < end; Thread.Sleep (16)) {
				if (sceneToLoad >= 0)
					LoadScene ();

				keys.Clear ();
				string line;
				if (lines.TryDequeue (out line)) {
					KeyCode key;
					if (line == "quit")
						return;
					else if (Enum.TryParse (line, out key))
						keys.Add (key);
					else
						Click (line);
				}

				foreach (MonoBehaviour behaviour in Active ().ToList ()) {
					if (!behaviour.started) {
						behaviour.started = true;
						Call (behaviour, "Start");
					}
					Call (behaviour, "Update");
				}

				foreach (Invocation invocation in invokes.Where (i => i.time <= time).ToList ()) {
					if (invocation.repeat > 0)
						invocation.time += invocation.repeat;
					else
						invokes.Remove (invocation);
					Call (invocation.target, invocation.method);
				}

				foreach (var running in routines.ToList ())
					if (!(running.routine.Current is WWW www) || www.isDone)
						Step (running);
			}
		}

		static IEnumerable<MonoBehaviour> Active () {
			// Only each object's own activeSelf counts here, so children of an inactive object
			// keep running; Unity goes by activeInHierarchy.
			return objects.Where (o => o.activeSelf).SelectMany (o => o.components).OfType<MonoBehaviour> ();
		}

		static void LoadScene () {
			objects.RemoveAll (o => !o.IsKept);
			invokes.RemoveAll (i => !objects.Contains (i.target.gameObject));
			routines.RemoveAll (r => !objects.Contains (r.owner.gameObject));
			int index = sceneToLoad;
			sceneToLoad = -1;
			Console.WriteLine ("Loaded scene " + index);
			scenes[index] ();
		}

		static void Click (string line) {
			string[] parts = line.Split ('.');
			MonoBehaviour target = Active ().FirstOrDefault (b => b.GetType ().Name == parts[0]);
			if (target == null || parts.Length != 2)
				Console.WriteLine ("No button for " + line);
			else
				Call (target, parts[1]);
		}

		internal static void Call (object target, string method) {
			MethodInfo info = target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info != null)
				Guard (() => info.Invoke (target, null));
		}

		internal static void Step ((MonoBehaviour owner, IEnumerator routine) running) {
			bool more = false;
			Guard (() => more = running.routine.MoveNext ());
			if (!more)
				routines.Remove (running);
		}

		// A script's exception is logged and the loop goes on, as in Unity.
		static void Guard (Action action) {
			try {
				action ();
			} catch (Exception e) {
				Console.WriteLine (e.GetBaseException ());
			}
		}
	}

	public class Object {
		/// <summary>
		/// Only a GameObject is accepted here, and a component throws InvalidCastException; Unity
		/// also takes a component and keeps its GameObject.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) {
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object {
		public string name;
		public bool activeSelf = true;
		internal bool kept;
		readonly GameObject parent;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name, GameObject parent = null) {
			this.name = name;
			this.parent = parent;
			Engine.objects.Add (this);
		}

		internal bool IsKept { get { return kept || (parent != null && parent.IsKept); } }

		public T AddComponent<T> () where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add (component);
			Engine.Call (component, "Awake");
			return component;
		}

		public void SetActive (bool value) {
			if (activeSelf == value)
				return;
			activeSelf = value;
			Image image = components.OfType<Image> ().FirstOrDefault ();
			string size = image != null && image.sprite != null ? " " + image.sprite.rect.width + "x" + image.sprite.rect.height : "";
			// Unlike Unity, each change of active state is printed, with the sprite's size when
			// the object has one.
			Console.WriteLine ((value ? "Shown " : "Hidden ") + name + size);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void Invoke (string methodName, float time) {
			InvokeRepeating (methodName, time, 0);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			Engine.invokes.Add (new Engine.Invocation { target = this, method = methodName, time = Engine.time + time, repeat = repeatRate });
		}

		/// <summary>
		/// Returns nothing, where Unity returns a Coroutine; like Unity, it runs the routine up to
		/// its first yield at once.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) {
			Engine.routines.Add ((this, routine));
			Engine.Step ((this, routine));
		}
	}

	// A real HTTP GET in the background.
	public class WWW {
		static readonly HttpClient client = new HttpClient ();
		readonly Task<byte[]> download;

		public WWW (string url) {
			download = Task.Run (() => client.GetByteArrayAsync (url));
		}

		public bool isDone { get { return download.IsCompleted; } }
		public string error { get { return download.IsFaulted ? download.Exception.GetBaseException ().Message : null; } }
		public string text { get { return download.IsCompletedSuccessfully ? Encoding.UTF8.GetString (download.Result) : ""; } }

		public Texture2D texture {
			get {
				ImageResult image = ImageResult.FromMemory (download.Result);
				return new Texture2D { width = image.Width, height = image.Height };
			}
		}
	}

	public class Texture2D : Object {
		public int width, height;
	}

	public class Sprite : Object {
		public Rect rect;

		/// <summary>
		/// Keeps only the rect and drops the texture and pivot, unlike Unity, whose sprite draws
		/// that texture.
		/// </summary>
		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot) {
			return new Sprite { rect = rect };
		}
	}

	public struct Rect {
		public float width, height;

		public Rect (float x, float y, float width, float height) {
			this.width = width;
			this.height = height;
		}
	}

	public struct Vector2 {
		public Vector2 (float x, float y) { }
	}

	public enum KeyCode { A, D, S }

	public static class Input {
		/// <summary>
		/// True only on the frame that reads a typed key's name, with no press or hold; Unity
		/// reports the frame on which a held key is released.
		/// </summary>
		public static bool GetKeyUp (KeyCode key) {
			return Engine.keys.Contains (key);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class Application {
		/// <summary>
		/// Only prints the URL, where Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL (string url) {
			Console.WriteLine ("Opening " + url);
		}
	}

	public class SpaceAttribute : Attribute {
		public SpaceAttribute (float height) { }
	}

	[AttributeUsage (AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute {
		public HeaderAttribute (string header) { }
	}

	public class HideInInspectorAttribute : Attribute { }
}

namespace UnityEngine.UI {
	public class Image : Component {
		public Sprite sprite;
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene (int sceneBuildIndex) {
			Engine.sceneToLoad = sceneBuildIndex;
		}
	}
}
