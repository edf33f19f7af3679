// Stand-in for the game engine (UnityEngine), which no registry serves and this machine lacks:
// the frame loop, input, cameras, raycasts and scene loading, as far as the game's scripts call
// them, plus what the example needs to host them (Boot, Step, setting the input).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>Everything alive, and one frame: Awake and OnEnable, Start, mouse messages, Update,
	/// Invoke, agents, then destroys and a scene load.</summary>
	internal static class World
	{
		internal struct Call { public MonoBehaviour target; public string method; public double at; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly List<Call> invokes = new List<Call>();
		internal static int pendingLoad = -1;
		static GameObject hovered;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static void Clear()
		{
			objects.Clear(); doomed.Clear(); invokes.Clear();
			pendingLoad = -1; hovered = null; Time.frameCount = 0;
		}

		internal static void Send(MonoBehaviour target, string message)
		{
			if (!methods.TryGetValue((target.GetType(), message), out MethodInfo m))
			{
				m = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				methods[(target.GetType(), message)] = m;
			}
			try { m?.Invoke(target, null); }
			catch (TargetInvocationException e) { Console.WriteLine("exception in " + target.GetType().Name + "." + message + ": " + e.InnerException); }
		}

		static bool Live(MonoBehaviour b) { return b.gameObject.activeInHierarchy && b.enabled; }

		static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> from) { return from.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList(); }

		internal static void Frame()
		{
			Time.frameCount++;
			List<MonoBehaviour> all = Behaviours(objects);
			foreach (MonoBehaviour b in all)
			{
				// Unlike Unity, deactivating an object here only marks its scripts not live; no
				// OnDisable is sent, and a destroy sends no OnDestroy.
				if (!b.gameObject.activeInHierarchy) { b.live = false; continue; }
				// Awake comes at the start of the next Step, not when the component is added as in
				// Unity, so fields set after AddComponent are already in place.
				if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
				if (b.enabled && !b.live) Send(b, "OnEnable");
				b.live = b.enabled;
			}
			foreach (MonoBehaviour b in all)
			{
				if (b.live && !b.started && Live(b)) { b.started = true; Send(b, "Start"); }
			}
			Mouse();
			foreach (MonoBehaviour b in all)
			{
				if (b.started && Live(b)) Send(b, "Update");
			}
			// Invoke delays are counted in frames at 60 a second, with a small tolerance, not in
			// scaled real time as in Unity.
			double now = Time.frameCount / 60.0 + 1e-6;
			List<Call> due = invokes.Where(c => c.at <= now).OrderBy(c => c.at).ToList();
			invokes.RemoveAll(c => c.at <= now);
			foreach (Call c in due)
			{
				if (!c.target.destroyed && !c.target.gameObject.destroyed) Send(c.target, c.method);
			}
			foreach (GameObject o in objects.Where(o => o.activeInHierarchy).ToList())
			{
				o.GetComponent<NavMeshAgent>()?.Move();
			}
			foreach (Object o in doomed.ToList()) Remove(o);
			doomed.Clear();
			Input.EndFrame();
			if (pendingLoad >= 0) Load(pendingLoad);
		}

		/// <summary>OnMouseOver goes to what the highest-depth camera that hits something hits.</summary>
		static void Mouse()
		{
			GameObject hit = null;
			foreach (Camera cam in objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).Where(c => c != null && c.enabled).OrderByDescending(c => c.depth))
			{
				if (Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit h, float.MaxValue, ~0))
				{
					hit = h.transform.gameObject;
					break;
				}
			}
			if (hovered != null && hovered != hit)
			{
				foreach (MonoBehaviour b in Behaviours(new[] { hovered }).Where(Live)) Send(b, "OnMouseExit");
			}
			hovered = hit;
			if (hit != null)
			{
				foreach (MonoBehaviour b in Behaviours(new[] { hit }).Where(Live)) Send(b, "OnMouseOver");
			}
		}

		static void Remove(Object o)
		{
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToList()) Remove(child.gameObject);
				go.destroyed = true;
				go.transform.parent?.children.Remove(go.transform);
				objects.Remove(go);
			}
			else if (o is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		internal static void Load(int index)
		{
			pendingLoad = -1;
			foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) Remove(o);
			invokes.RemoveAll(c => c.target.gameObject.destroyed);
			hovered = null;
			Application.loadedLevel = index;
			SceneManager.scenes[index].build();
		}
	}

	/// <summary>
	/// Each Step advances time by exactly 1/60 s whatever the wall clock does, whereas Unity
	/// measures each frame's real duration.
	/// </summary>
	public static class Time
	{
		/// <summary>A frame is 1/60 s.</summary>
		public const float deltaTime = 1f / 60f;
		internal static int frameCount;
		public static float time { get { return frameCount / 60f; } }
	}

	/// <summary>The host sets the pointer, the buttons and the keys; Down and Up hold for the frame
	/// they change in, a key for one frame.</summary>
	public static class Input
	{
		static readonly bool[] held = new bool[3], was = new bool[3];
		static readonly HashSet<string> keys = new HashSet<string>();

		public static Vector3 mousePosition { get; set; }
		public static bool GetMouseButton(int button) { return held[button]; }
		public static bool GetMouseButtonDown(int button) { return held[button] && !was[button]; }
		public static bool GetMouseButtonUp(int button) { return !held[button] && was[button]; }
		public static bool GetKeyDown(string name) { return keys.Contains(name); }
		public static bool anyKeyDown { get { return keys.Count > 0 || GetMouseButtonDown(0) || GetMouseButtonDown(1) || GetMouseButtonDown(2); } }

		public static void SetMouseButton(int button, bool down) { held[button] = down; }
		public static void PressKey(string name) { keys.Add(name); }

		internal static void EndFrame()
		{
			Array.Copy(held, was, 3);
			keys.Clear();
		}

		internal static void Clear()
		{
			Array.Clear(held); Array.Clear(was); keys.Clear();
			mousePosition = Vector3.zero;
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get { return SceneManager.scenes[loadedLevel].name; } }
		public static bool hasQuit { get; private set; }

		/// <summary>At the end of the frame every object not kept by DontDestroyOnLoad goes and the
		/// scene is built.</summary>
		public static void LoadLevel(int index) { World.pendingLoad = index; }
		/// <summary>
		/// An unknown name gives index -1, which leaves no load pending, so nothing happens; Unity
		/// reports an error for a level that is not in the build.
		/// </summary>
		public static void LoadLevel(string name) { LoadLevel(SceneManager.scenes.FindIndex(s => s.name == name)); }
		public static void Quit() { hasQuit = true; }

		/// <summary>Runs one frame.</summary>
		public static void Step() { World.Frame(); }

		internal static void Reset() { hasQuit = false; }
	}

	public static class Physics
	{
		/// <summary>The nearest active collider on a layer in the mask.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = default(RaycastHit);
			float best = maxDistance;
			foreach (GameObject o in World.objects)
			{
				if (((1 << o.layer) & layerMask) == 0 || !o.activeInHierarchy) continue;
				foreach (Collider c in o.components.OfType<Collider>())
				{
					if (c.enabled && c.Intersect(ray, out float d) && d < best)
					{
						best = d;
						hit = new RaycastHit { point = ray.origin + ray.direction * d, transform = o.transform };
					}
				}
			}
			return hit.transform != null;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		internal virtual bool Intersect(Ray ray, out float distance) { distance = 0f; return false; }
	}

	/// <summary>A box around the object, turned with it.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1f, 1f, 1f);

		internal override bool Intersect(Ray ray, out float distance)
		{
			Quaternion back = Quaternion.Inverse(transform.rotation);
			Vector3 o = back * (ray.origin - transform.position) - center, d = back * ray.direction;
			float near = 0f, far = float.MaxValue;
			float[] origin = { o.x, o.y, o.z }, dir = { d.x, d.y, d.z }, half = { size.x / 2, size.y / 2, size.z / 2 };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(dir[i]) < 1e-7f)
				{
					if (Math.Abs(origin[i]) > half[i]) { distance = 0f; return false; }
					continue;
				}
				float t1 = (-half[i] - origin[i]) / dir[i], t2 = (half[i] - origin[i]) / dir[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return near > 0f && near <= far;
		}
	}

	/// <summary>An orthographic camera on a screen of pixelWidth by pixelHeight; orthographicSize is
	/// half the height it sees.</summary>
	public class Camera : Behaviour
	{
		public float depth;
		public float orthographicSize = 5f;
		/// <summary>
		/// The screen here is always 800 by 600; in Unity these follow the real target size.
		/// </summary>
		public int pixelWidth { get { return 800; } }
		public int pixelHeight { get { return 600; } }

		public static Camera main
		{
			get { return World.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}

		float Scale { get { return 2f * orthographicSize / pixelHeight; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			return transform.position + transform.rotation * new Vector3((p.x - pixelWidth / 2) * Scale, (p.y - pixelHeight / 2) * Scale, p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3(local.x / Scale + pixelWidth / 2, local.y / Scale + pixelHeight / 2, local.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0f)), transform.rotation * new Vector3(0f, 0f, 1f));
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		internal static List<(string name, Action build)> scenes = new List<(string, Action)>();

		/// <summary>Clears everything, registers the scenes by build index and loads the first.</summary>
		public static void Boot(params (string name, Action build)[] list)
		{
			World.Clear();
			Input.Clear();
			Random.Seed();
			Application.Reset();
			scenes = list.ToList();
			World.Load(0);
		}
	}
}
