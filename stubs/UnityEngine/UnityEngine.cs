// Stand-in for the Unity engine (namespace UnityEngine): a plain object model, frame loop, coroutines,
// IMGUI recording, pointer input, simple physics, PlayerPrefs, JsonUtility, Resources and WWW.
// Only what the game's scripts call; the host program drives it through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public enum LogType { Error, Assert, Warning, Log, Exception }
	public enum KeyCode { None, Escape }
	public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer }
	public enum SystemLanguage { English, Russian, Japanese, Unknown }
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
	public enum ApplicationInstallMode { Unknown, Store, DeveloperBuild, Adhoc, Enterprise, Editor }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	// ---- Maths ----
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static bool operator ==(Vector2 a, Vector2 b) => (a - b).x * (a - b).x + (a - b).y * (a - b).y < 1e-10f;
		public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public override bool Equals(object o) => o is Vector2 v && v == this;
		public override int GetHashCode() => x.GetHashCode() ^ y.GetHashCode();
		public override string ToString() => $"({x:F1}, {y:F1})";
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => (float)Math.Sqrt(sqrMagnitude);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDelta)
		{
			Vector3 d = target - current;
			float m = d.magnitude;
			if (m <= maxDelta || m == 0) return target;
			return current + d * (maxDelta / m);
		}
		public override bool Equals(object o) => o is Vector3 v && v == this;
		public override int GetHashCode() => x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode();
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		const float Deg = (float)(180 / Math.PI), Rad = (float)(Math.PI / 180);

		// Unity order: Z, then X, then Y
		public static Quaternion Euler(Vector3 e)
		{
			double cx = Math.Cos(e.x * Rad / 2), sx = Math.Sin(e.x * Rad / 2);
			double cy = Math.Cos(e.y * Rad / 2), sy = Math.Sin(e.y * Rad / 2);
			double cz = Math.Cos(e.z * Rad / 2), sz = Math.Sin(e.z * Rad / 2);
			return new Quaternion((float)(cy * sx * cz + sy * cx * sz), (float)(sy * cx * cz - cy * sx * sz),
				(float)(cy * cx * sz - sy * sx * cz), (float)(cy * cx * cz + sy * sx * sz));
		}

		public Vector3 eulerAngles
		{
			get
			{
				double sinx = 2 * (w * x - y * z);
				double ex = Math.Abs(sinx) >= 1 ? Math.PI / 2 * Math.Sign(sinx) : Math.Asin(sinx);
				double ey = Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
				double ez = Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
				return new Vector3(Norm((float)ex * Deg), Norm((float)ey * Deg), Norm((float)ez * Deg));
			}
		}
		static float Norm(float a) { a %= 360; return a < 0 ? a + 360 : a; }

		public static Quaternion LookRotation(Vector3 f)
		{
			if (f.sqrMagnitude < 1e-12f) return identity;
			float yaw = (float)Math.Atan2(f.x, f.z) * Deg;
			float pitch = -(float)Math.Atan2(f.y, Math.Sqrt(f.x * f.x + f.z * f.z)) * Deg;
			return Euler(new Vector3(pitch, yaw, 0));
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			// v' = v + 2w(u×v) + 2u×(u×v)
			var u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Cross(u, v) * 2;
			return v + t * q.w + Cross(u, t);
		}
		static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b) : this(r, g, b, 1) { }
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1, 1);
		public static Color black => new Color(0, 0, 0, 1);
		public static Color green => new Color(0, 1, 0, 1);
		public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
		public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1);
		public static Color operator *(Color a, Color b) => new Color(a.r * b.r, a.g * b.g, a.b * b.b, a.a * b.a);
		public static Color operator *(Color a, float d) => new Color(a.r * d, a.g * d, a.b * d, a.a * d);
		public static Color operator -(Color a, Color b) => new Color(a.r - b.r, a.g - b.g, a.b - b.b, a.a - b.a);
		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
		public override string ToString() => $"{x:F0},{y:F0} {width:F0}x{height:F0}";
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
	}

	public static class Mathf
	{
		public static float MoveTowards(float current, float target, float maxDelta) =>
			Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		public static float Floor(float f) => (float)Math.Floor(f);
		public static float Round(float f) => (float)Math.Round(f, MidpointRounding.ToEven);
		public static float Abs(float f) => Math.Abs(f);
		public static float Clamp01(float f) => f < 0 ? 0 : f > 1 ? 1 : f;
		public static float PingPong(float t, float length)
		{
			float l2 = length * 2, m = t - (float)Math.Floor(t / l2) * l2;
			return length - Math.Abs(m - length);
		}
	}

	public static class Random
	{
		internal static System.Random rng;
		// the setting UNITY_SEED makes each start draw the same numbers
		internal static void Seed() { string s = Environment.GetEnvironmentVariable("UNITY_SEED"); rng = s == null ? new System.Random() : new System.Random(int.Parse(s)); }
		public static float value => (float)rng.NextDouble();
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; } = 0.05f;
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		/// <summary>
		/// Only stored: Time.time and deltaTime ignore it here, while Unity scales both by
		/// timeScale; deltaTime is also a fixed step the host sets through Engine.Step rather than
		/// a measured frame time.
		/// </summary>
		public static float timeScale { get; set; } = 1;
	}

	// ---- Object model ----
	public class Object
	{
		static int nextId;
		internal static readonly Dictionary<int, Object> byId = new Dictionary<int, Object>();
		internal bool destroyed;
		readonly int id;
		string objName = "";
		public Object() { id = ++nextId; byId[id] = this; }
		public virtual string name { get => objName; set => objName = value ?? ""; }
		internal int GetInstanceID() => id;

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object ob ? this == ob : (o == null && IsNull(this));
		public override int GetHashCode() => id;
		public override string ToString() => name;

		public static void Destroy(Object o) { if (!IsNull(o)) Engine.destroyQueue.Add(o); }
		public static void DontDestroyOnLoad(Object o) { (o as GameObject ?? (o as Component)?.gameObject).keep = true; }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject src = original as GameObject ?? (original as Component).gameObject;
			// The copy keeps the source's name without the "(Clone)" suffix Unity adds, and Clone
			// copies only this object's own components, not its child objects as Unity does.
			GameObject copy = Engine.Clone(src);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (original is GameObject) return copy as T;
			return copy.components[src.components.IndexOf(original as Component)] as T;
		}

		public static Object FindObjectOfType(Type t) => FindObjectsOfType(t).FirstOrDefault();
		public static Object[] FindObjectsOfType(Type t)
		{
			var found = Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components)
				.Where(c => t.IsInstanceOfType(c) && !c.destroyed).ToArray();
			var arr = (Object[])Array.CreateInstance(t, found.Length);
			Array.Copy(found, arr, found.Length);
			return arr;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true, keep, prefab;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name) : this(name, null) { }
		public GameObject(string name, Transform parent)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			if (parent != null) transform.parent = parent;
			Engine.scene.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && !destroyed && !prefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		internal void Attach(Component c) { c.gameObject = this; components.Add(c); }

		public void SetActive(bool v)
		{
			if (activeSelf == v) return;
			var before = Engine.Behaviours(this).Where(b => b.isActiveAndEnabled).ToList();
			activeSelf = v;
			if (v) Engine.Activate(this);
			else foreach (var b in before) Engine.Call(b, "OnDisable");
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type t)
		{
			var c = (Component)Activator.CreateInstance(t);
			Attach(c);
			Serializer.Fill(c, 0);
			Engine.Added(c);
			return c;
		}

		public T GetComponent<T>() where T : class => GetComponent(typeof(T)) as T;
		public Component GetComponent(Type t) => components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed);
		public bool CompareTag(string t) => tag == t;
		public void SendMessage(string m) => Engine.Send(this, m, null, false);
		public void SendMessage(string m, object v) => Engine.Send(this, m, v, true);

		public static GameObject Find(string path)
		{
			string[] parts = path.Trim('/').Split('/');
			foreach (var g in Engine.scene.Where(g => g.activeInHierarchy && g.name == parts[parts.Length - 1]))
			{
				Transform t = g.transform;
				bool ok = true;
				for (int i = parts.Length - 2; i >= 0 && ok; i--) { t = t.parent; ok = t != null && t.name == parts[i]; }
				if (ok && (!path.StartsWith("/") || t.parent == null)) return g;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		/// <summary>
		/// A tag that is not defined gives an empty array here, unlike Unity, which throws for a
		/// tag missing from the project.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
		public Component GetComponent(Type t) => gameObject.GetComponent(t);
		public bool CompareTag(string t) => gameObject.tag == t;
		public void SendMessage(string m) => gameObject.SendMessage(m);
		public void SendMessage(string m, object v) => gameObject.SendMessage(m, v);
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled
		{
			get => on;
			set
			{
				if (on == value) return;
				bool was = isActiveAndEnabled;
				on = value;
				if (this is MonoBehaviour mb)
				{
					if (!was && isActiveAndEnabled) Engine.Enable(mb);
					else if (was && !isActiveAndEnabled) Engine.Call(mb, "OnDisable");
				}
			}
		}
		public bool isActiveAndEnabled => on && gameObject != null && gameObject.activeInHierarchy && !destroyed;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component
	{
		Transform parentT;
		public Vector3 localPosition, localScale = new Vector3(1, 1, 1);
		public Quaternion localRotation = Quaternion.identity;
		public Transform parent
		{
			get => parentT;
			set { var p = position; parentT = value; position = p; }
		}
		// Parents only translate their children: the room's objects are placed by position.
		public Vector3 position
		{
			get => parentT == null ? localPosition : parentT.position + localPosition;
			set => localPosition = parentT == null ? value : value - parentT.position;
		}
		public Quaternion rotation { get => localRotation; set => localRotation = value; }
		public Vector3 eulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => eulerAngles; set => eulerAngles = value; }
		public Vector3 TransformDirection(float x, float y, float z) => localRotation * new Vector3(x, y, z);
	}

	// ---- Plain components and assets ----
	public class Texture : Object { }
	public class Sprite : Object { }
	public class Font : Object { }
	public class TextAsset : Object { public string text = ""; }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset, mainTextureScale = new Vector2(1, 1);
		/// <summary>
		/// The property name is ignored and the texture always becomes mainTexture; Unity sets the
		/// named shader property.
		/// </summary>
		public void SetTexture(string prop, Texture t) { mainTexture = t; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material mat;
		/// <summary>
		/// The first read makes a new white Material named after the object, where Unity instead
		/// copies the renderer's shared material.
		/// </summary>
		public Material material { get => mat ?? (mat = new Material { name = name }); set => mat = value; }
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public int sortingOrder;
	}
	public class Light : Behaviour { public float intensity = 1; }
	public class TextMesh : Component { public string text = ""; }
	public class Camera : Behaviour
	{
		public int cullingMask = -1;
		public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
		// One fixed projection: the camera looks along +z; a world unit is a tenth of the screen's height.
		float Unit => Screen.height / 10f;
		public Vector3 WorldToScreenPoint(Vector3 p) =>
			new Vector3(Screen.width / 2f + (p.x - transform.position.x) * Unit, Screen.height / 2f + (p.y - transform.position.y) * Unit, p.z - transform.position.z);
		public Ray ScreenPointToRay(Vector3 s) =>
			new Ray(new Vector3(transform.position.x + (s.x - Screen.width / 2f) / Unit, transform.position.y + (s.y - Screen.height / 2f) / Unit, transform.position.z), new Vector3(0, 0, 1));
	}
	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// No sound plays, and isPlaying stays true until Pause, whereas Unity reports false once a
		/// non-looping clip has finished.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
	}

	public class AnimationClip : Object { public float length = 1; }
	public class AnimationState { public string name; public float length, speed = 1; }
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();
		float playingUntil = -1;
		public string current;
		public void AddClip(AnimationClip clip, string newName) { clips[newName] = new AnimationState { name = newName, length = clip.length }; }
		public AnimationState this[string n] => clips.TryGetValue(n, out var s) ? s : null;
		public bool isPlaying => Time.time < playingUntil;
		public bool Play(string n)
		{
			if (!clips.TryGetValue(n, out var s)) { Debug.LogWarning("The animation state " + n + " could not be played because it couldn't be found!"); return false; }
			current = n;
			// Wrap mode is ignored: isPlaying turns false after one clip length even for a clip
			// Unity would loop.
			playingUntil = Time.time + s.length / Math.Max(Math.Abs(s.speed), 0.0001f);
			return true;
		}
		/// <summary>
		/// Switches at once with no blend; the fade length is ignored.
		/// </summary>
		public void CrossFade(string n, float fade) { Play(n); }
		public void Stop() { playingUntil = -1; }
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;
	}
	public class BoxCollider : Collider
	{
		public Vector3 center, size = new Vector3(1, 1, 1);
		internal bool Holds(Vector3 p)
		{
			Vector3 c = transform.position + center, s = transform.localScale;
			return Math.Abs(p.x - c.x) <= Math.Abs(size.x * s.x) / 2 && Math.Abs(p.y - c.y) <= Math.Abs(size.y * s.y) / 2 && Math.Abs(p.z - c.z) <= Math.Abs(size.z * s.z) / 2;
		}
	}
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		// Hits the collider that the host points at.
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			// The ray is never examined, so its direction, distance and layers play no part,
			// unlike Unity's test of the ray against the scene's colliders.
			hit = new RaycastHit();
			Collider c = Input.pointed;
			if (c == null || !c.Live) return false;
			hit.collider = c;
			hit.point = Input.pointedPoint ?? c.transform.position;
			return true;
		}
	}

	// ---- Coroutines ----
	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction { internal float s; public WaitForSeconds(float seconds) { s = seconds; } }
	public class WaitForEndOfFrame : YieldInstruction { }
	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float resumeAt;
		internal int readyFrame, seq;
		internal bool done, endOfFrame;
	}
	public class AsyncOperation : YieldInstruction
	{
		public bool allowSceneActivation = true;
		public bool isDone { get; internal set; }
		internal int scene;
	}

	// ---- Application, scenes, logging ----
	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		public static int targetFrameRate;
		/// <summary>
		/// Fixed answers, whereas Unity reports the platform, language and install mode of the
		/// running player.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static bool isEditor => false;
		public static SystemLanguage systemLanguage => SystemLanguage.English;
		public static bool genuineCheckAvailable => false;
		public static bool genuine => false;
		public static ApplicationInstallMode installMode => ApplicationInstallMode.Unknown;
		public static string version
		{
			get
			{
				var v = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == "Game")?.GetName().Version;
				// Taken from the version of the loaded assembly named Game, as major.minor.build,
				// or 1.0 when there is none; Unity returns the version set in the player settings.
				return v == null ? "1.0" : v.Major + "." + v.Minor + "." + v.Build;
			}
		}
		/// <summary>
		/// Only prints the address; Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
		public static void Quit() { Engine.Quit(); }
		public static void LoadLevel(int index) { Engine.pendingScene = index; }
		public static void LoadLevel(string name) { Engine.pendingScene = Engine.SceneIndex(name); }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			var op = new AsyncOperation { scene = Engine.SceneIndex(name) };
			Engine.asyncLoads.Add(op);
			return op;
		}
		// handlers of objects that are gone (between tests)
		internal static void Forget()
		{
			foreach (var d in logMessageReceived?.GetInvocationList() ?? new Delegate[0])
				if (d.Target is Object o && o.destroyed) logMessageReceived -= (LogCallback)d;
		}
		internal static void Log(string message, string stack, LogType type) { logMessageReceived?.Invoke(message, stack, type); }
	}

	public static class Debug
	{
		public static bool verbose = Environment.GetEnvironmentVariable("UNITY_LOG") == "1";
		public static void Log(object m) { Write(m, LogType.Log); }
		public static void Log(object m, Object context) { Write(m, LogType.Log); }
		internal static void LogWarning(object m) { Write(m, LogType.Warning); }
		public static void LogError(object m) { Write(m, LogType.Error); }
		public static void LogError(object m, Object context) { Write(m, LogType.Error); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		static void Write(object m, LogType t)
		{
			if (verbose || t == LogType.Error) Console.Error.WriteLine("[" + t + "] " + m);
			// The stack trace passed to logMessageReceived is always empty here, and only errors
			// reach the console unless UNITY_LOG is 1; Unity can pass the caller's stack.
			Application.Log(m + "", "", t);
		}
		internal static void LogException(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			string msg = e.GetType().Name + ": " + e.Message;
			string stack = string.IsNullOrEmpty(e.StackTrace) ? "(no stack)" : e.StackTrace;
			Console.Error.WriteLine("[Exception] " + msg + "\n" + stack);
			Application.Log(msg, stack, LogType.Exception);
		}
	}

	public static class Caching { public static bool CleanCache() => true; }

	public static class QualitySettings
	{
		public static string[] names = { "Fastest", "Simple", "Good" };
		public static int level;
		/// <summary>
		/// Only stores the index; Unity applies the matching level from the project's quality
		/// settings.
		/// </summary>
		public static void SetQualityLevel(int v) { level = v; }
	}

	public static class RenderSettings { public static Color ambientLight; }

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static ScreenOrientation orientation = ScreenOrientation.AutoRotation;
	}

	// ---- Input ----
	public static class Input
	{
		internal static bool held, down, up, escape;
		internal static Collider pointed;
		internal static Vector3? pointedPoint;
		public static Vector3 mousePosition;
		/// <summary>
		/// The button index, the button name and the key are ignored: every query reads the one
		/// host pointer, and only Escape can be down, unlike Unity's separate state per button and
		/// key.
		/// </summary>
		public static bool GetMouseButton(int b) => held;
		public static bool GetButton(string n) => held;
		public static bool GetButtonUp(string n) => up;
		public static bool GetKeyDown(KeyCode k) => k == KeyCode.Escape && escape;
	}

	// ---- IMGUI: each call is recorded; the list is the screen ----
	public class GUIStyleState { public Color textColor = Color.white; }
	public class GUIStyle
	{
		public Font font;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}
	public class GUISkin : Object
	{
		public Font font;
		public GUIStyle button = new GUIStyle(), label = new GUIStyle(), box = new GUIStyle(), textField = new GUIStyle();
	}

	public class GUIRecord
	{
		public string kind, text;
		public Rect rect;
		public override string ToString() => kind + " \"" + text + "\" (" + rect + ")";
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		public static Color color = Color.white;
		public static int depth;
		internal static readonly List<GUIRecord> drawn = new List<GUIRecord>();
		internal static GUIRecord click, focus;
		internal static bool IsFocus(Rect r) => focus != null && focus.rect.x == r.x && focus.rect.y == r.y;
		internal static string typed;

		static GUIRecord Add(string kind, Rect r, string text)
		{
			var g = new GUIRecord { kind = kind, rect = r, text = text ?? "" };
			drawn.Add(g);
			return g;
		}
		static bool Same(GUIRecord a, GUIRecord b) => a != null && a.kind == b.kind && a.text == b.text && a.rect.Contains(new Vector2(b.rect.x + b.rect.width / 2, b.rect.y + b.rect.height / 2));

		/// <summary>
		/// A click comes from the host through Engine.Click as a record from an earlier frame and
		/// counts once, when this call has the same kind and text and that record's rect holds this
		/// button's centre; Unity reacts to mouse events inside the rect.
		/// </summary>
		public static bool Button(Rect r, string text)
		{
			var g = Add("button", r, text);
			if (!Same(click, g)) return false;
			click = null;
			return true;
		}
		public static bool Button(Rect r, Texture t) => Button(r, t == null ? "" : "[" + t.name + "]");
		public static void Label(Rect r, string text) { Add("label", r, text); }
		/// <summary>
		/// The style is ignored, as are GUI.skin, GUI.color and GUI.depth throughout; calls only
		/// add records and nothing is drawn.
		/// </summary>
		public static void Label(Rect r, string text, GUIStyle style) { Add("label", r, text); }
		public static void DrawTexture(Rect r, Texture t) { Add("image", r, t?.name); }
		public static void DrawTextureWithTexCoords(Rect r, Texture t, Rect coords) { Add("image", r, t?.name); }
		public static string TextField(Rect r, string text, int maxLength)
		{
			var g = Add("field", r, text);
			// With no field clicked yet, the first field drawn in the frame takes the typed text;
			// Unity gives typing only to the field that holds keyboard focus.
			bool focused = focus == null ? drawn.Count(d => d.kind == "field") == 1 : IsFocus(r);
			if (typed == null || !focused) return text;
			text = typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
			g.text = text;
			typed = null;
			return text;
		}
	}

	// ---- PlayerPrefs: a JSON file ----
	public static class PlayerPrefs
	{
		public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.json";
		static string loadedFrom;
		internal static void Reload() { data = null; }
		static Dictionary<string, JsonElement> data;

		static Dictionary<string, JsonElement> Data
		{
			get
			{
				if (data == null || loadedFrom != path)
				{
					loadedFrom = path;
					data = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)) : new Dictionary<string, JsonElement>();
				}
				return data;
			}
		}
		static void Set(string k, object v)
		{
			Data[k] = JsonSerializer.SerializeToElement(v);
			// Each change is written to the JSON file at once, while Unity keeps changes in memory
			// until PlayerPrefs.Save or a normal quit.
			File.WriteAllText(path, JsonSerializer.Serialize(Data));
		}
		public static bool HasKey(string k) => Data.ContainsKey(k);
		public static void DeleteKey(string k) { if (Data.Remove(k)) File.WriteAllText(path, JsonSerializer.Serialize(Data)); }
		public static string GetString(string k) => Data.TryGetValue(k, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : "";
		public static int GetInt(string k) => Data.TryGetValue(k, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : 0;
		public static void SetString(string k, string v) { Set(k, v); }
		public static void SetInt(string k, int v) { Set(k, v); }
	}

	// ---- Resources: files under Resources/ beside the program ----
	public static class Resources
	{
		static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");
		static TextAsset Asset(string file) => new TextAsset { name = Path.GetFileNameWithoutExtension(file), text = File.ReadAllText(file) };
		public static Object Load(string p)
		{
			string dir = Path.Combine(Root, Path.GetDirectoryName(p) ?? "");
			// Any file whose name matches, whatever its extension, is read as a TextAsset; Unity
			// returns the asset in its own type, such as a texture.
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(p)) : null;
			return file == null ? null : Asset(file);
		}
		public static Object[] LoadAll(string p, Type t)
		{
			string dir = Path.Combine(Root, p);
			// The type argument is ignored: every file in the folder comes back as a TextAsset,
			// sorted by path.
			return Directory.Exists(dir) ? Directory.GetFiles(dir).OrderBy(f => f).Select(f => (Object)Asset(f)).ToArray() : new Object[0];
		}
	}

	// ---- WWW: an HTTP GET (honours http_proxy) ----
	public class WWW : YieldInstruction, IDisposable
	{
		static System.Net.Http.HttpClient http;
		static string proxy;
		// a client for the http_proxy setting in force
		static System.Net.Http.HttpClient Client()
		{
			string p = Environment.GetEnvironmentVariable("http_proxy");
			if (http == null || p != proxy)
			{
				proxy = p;
				var handler = new System.Net.Http.HttpClientHandler { UseProxy = !string.IsNullOrEmpty(p) };
				if (handler.UseProxy) handler.Proxy = new System.Net.WebProxy(p);
				http = new System.Net.Http.HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) };
			}
			return http;
		}
		internal readonly System.Threading.Tasks.Task task;
		public string text { get; private set; } = "";
		public string error { get; private set; }
		public bool isDone => task.IsCompleted;
		public WWW(string url)
		{
			var http = Client();
			task = System.Threading.Tasks.Task.Run(async () =>
			{
				try
				{
					var r = await http.GetAsync(url);
					text = await r.Content.ReadAsStringAsync();
					if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
				catch (Exception e) { error = e.GetBaseException().Message; }
			});
		}
		public void Dispose() { }
	}

	// ---- JsonUtility: fields by Unity's rules, on System.Text.Json ----
	public static class JsonUtility
	{
		public static string ToJson(object o)
		{
			using var ms = new MemoryStream();
			using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
				Write(w, o, o.GetType());
			return Encoding.UTF8.GetString(ms.ToArray());
		}
		public static object FromJson(string json, Type t)
		{
			using var doc = JsonDocument.Parse(json);
			return Read(doc.RootElement, t);
		}
		public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

		static void Write(Utf8JsonWriter w, object v, Type t)
		{
			if (typeof(Object).IsAssignableFrom(t)) { w.WriteStartObject(); w.WriteNumber("instanceID", v is Object ob && ob != null ? ob.GetInstanceID() : 0); w.WriteEndObject(); }
			else if (t == typeof(string)) w.WriteStringValue((string)v ?? "");
			else if (t == typeof(bool)) w.WriteBooleanValue((bool)v);
			else if (t.IsEnum) w.WriteNumberValue(Convert.ToInt32(v));
			else if (t == typeof(float)) w.WriteNumberValue((float)v);
			else if (t == typeof(double)) w.WriteNumberValue((double)v);
			else if (t.IsPrimitive) w.WriteNumberValue(Convert.ToInt64(v));
			else if (t.IsArray)
			{
				w.WriteStartArray();
				if (v != null) foreach (var e in (Array)v) Write(w, e, t.GetElementType());
				w.WriteEndArray();
			}
			else
			{
				w.WriteStartObject();
				if (v == null) v = Activator.CreateInstance(t);
				foreach (var f in Serializer.Fields(t)) { w.WritePropertyName(f.Name); Write(w, f.GetValue(v), f.FieldType); }
				w.WriteEndObject();
			}
		}

		static object Read(JsonElement e, Type t, object into = null)
		{
			if (typeof(Object).IsAssignableFrom(t))
				return e.ValueKind == JsonValueKind.Object && e.TryGetProperty("instanceID", out var id) && Object.byId.TryGetValue(id.GetInt32(), out var o) ? o : null;
			if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.ToString();
			if (t == typeof(bool)) return e.ValueKind == JsonValueKind.True;
			if (t.IsEnum) return Enum.ToObject(t, e.GetInt32());
			if (t.IsPrimitive) return Convert.ChangeType(e.GetDouble(), t);
			if (t.IsArray)
			{
				if (e.ValueKind != JsonValueKind.Array) return Array.CreateInstance(t.GetElementType(), 0);
				var a = Array.CreateInstance(t.GetElementType(), e.GetArrayLength());
				int i = 0;
				foreach (var x in e.EnumerateArray()) a.SetValue(Read(x, t.GetElementType()), i++);
				return a;
			}
			object r = into ?? Activator.CreateInstance(t);
			if (e.ValueKind == JsonValueKind.Object)
				foreach (var f in Serializer.Fields(t))
					if (e.TryGetProperty(f.Name, out var p)) f.SetValue(r, Read(p, f.FieldType));
			Serializer.Fill(r, 0);
			return r;
		}
	}

	// Unity's serializer rules: which fields it keeps, and what it leaves in place of null.
	public static class Serializer
	{
		static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();
		public static FieldInfo[] Fields(Type t)
		{
			if (cache.TryGetValue(t, out var fs)) return fs;
			var list = new List<FieldInfo>();
			for (Type b = t; b != null && b != typeof(object) && b != typeof(MonoBehaviour); b = b.BaseType)
				list.InsertRange(0, b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && Serializable(f.FieldType)));
			return cache[t] = list.ToArray();
		}
		static bool Serializable(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
			|| (t.IsArray && t.GetArrayRank() == 1 && Serializable(t.GetElementType())) || Plain(t) || (t.IsValueType && t.Namespace == "UnityEngine");
		static bool Plain(Type t) => t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null && !typeof(Delegate).IsAssignableFrom(t);

		public static void Fill(object o, int depth)
		{
			if (o == null || depth > 7) return;
			foreach (var f in Fields(o.GetType()))
			{
				Type t = f.FieldType;
				object v = f.GetValue(o);
				if (t == typeof(string)) { if (v == null) f.SetValue(o, ""); }
				else if (t.IsArray)
				{
					if (v == null) f.SetValue(o, v = Array.CreateInstance(t.GetElementType(), 0));
					if (Plain(t.GetElementType()))
					{
						var a = (Array)v;
						for (int i = 0; i < a.Length; i++)
						{
							if (a.GetValue(i) == null) a.SetValue(Activator.CreateInstance(t.GetElementType()), i);
							Fill(a.GetValue(i), depth + 1);
						}
					}
				}
				else if (Plain(t))
				{
					if (v == null) f.SetValue(o, v = Activator.CreateInstance(t));
					Fill(v, depth + 1);
				}
			}
		}
	}

	// ---- The player loop; the host drives it ----
	public static class Engine
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
		static readonly Dictionary<int, (string name, System.Action build)> scenes = new Dictionary<int, (string, System.Action)>();
		static readonly List<(float at, System.Action a)> later = new List<(float, System.Action)>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		static readonly Dictionary<(Collider, Collider), bool> inside = new Dictionary<(Collider, Collider), bool>();
		static List<MonoBehaviour> deferred;
		internal static int pendingScene = -1;
		internal static bool quitting;
		static int frame, yields;
		static readonly GUISkin defaultSkin = new GUISkin();
		static bool endPhase;
		static readonly Queue<Vector3> path = new Queue<Vector3>();
		static bool release;

		public static bool Quitting => quitting;
		public static float Step { set => Time.deltaTime = value; }
		public static IReadOnlyList<GUIRecord> Screen => GUI.drawn;

		public static void RegisterScene(int index, string name, System.Action build) { scenes[index] = (name, build); }
		internal static int SceneIndex(string name) => scenes.First(s => s.Value.name == name).Key;

		/// Builds a scene as Unity loads one: Awake and OnEnable run once all its objects and values are in place.
		public static void LoadScene(int index)
		{
			deferred = new List<MonoBehaviour>();
			try { scenes[index].build(); }
			finally
			{
				var list = deferred;
				deferred = null;
				foreach (var b in list) Serializer.Fill(b, 0);
				foreach (var b in list) if (!b.destroyed && b.isActiveAndEnabled) Enable(b);
			}
			Time.timeSinceLevelLoad = 0;
		}

		/// Forgets every object and callback (between tests).
		public static void Reset()
		{
			foreach (var g in scene) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
			Application.Forget();
			scene.Clear(); behaviours.Clear(); coroutines.Clear(); destroyQueue.Clear(); asyncLoads.Clear(); later.Clear(); inside.Clear();
			Random.Seed();
			PlayerPrefs.Reload();
			pendingScene = -1; quitting = false; Time.time = 0; Time.timeSinceLevelLoad = 0;
			GUI.drawn.Clear(); GUI.click = null; GUI.focus = null; GUI.typed = null;
			Input.held = Input.down = Input.up = Input.escape = false; Input.pointed = null; path.Clear(); release = false;
		}

		/// Runs an answer on a later frame, as a store or an ad answers
		public static void Later(System.Action a, float seconds = 0) { later.Add((Time.time + seconds, a)); }

		internal static IEnumerable<MonoBehaviour> Behaviours(GameObject g) =>
			scene.Where(o => o == g || IsChild(o.transform, g.transform)).SelectMany(o => o.components.OfType<MonoBehaviour>());
		static bool IsChild(Transform t, Transform p) { for (t = t.parent; t != null; t = t.parent) if (t == p) return true; return false; }

		internal static void Added(Component c)
		{
			if (!(c is MonoBehaviour b)) return;
			behaviours.Add(b);
			if (deferred != null) deferred.Add(b);
			else if (b.isActiveAndEnabled) Enable(b);
		}
		internal static void Activate(GameObject g)
		{
			foreach (var b in Behaviours(g).ToList()) if (b.isActiveAndEnabled) Enable(b);
		}
		/// Takes an object out of the scene: a prefab that Instantiate copies.
		public static void MakePrefab(GameObject g) { g.prefab = true; scene.Remove(g); }
		internal static void Enable(MonoBehaviour b)
		{
			if (deferred != null && deferred.Contains(b)) return;
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b.isActiveAndEnabled) Call(b, "OnEnable");
		}

		static MethodInfo[] Find(Type t, string name)
		{
			if (methods.TryGetValue((t, name), out var m)) return m;
			var list = new List<MethodInfo>();
			for (Type b = t; b != null && b != typeof(MonoBehaviour); b = b.BaseType)
				list.AddRange(b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1 && !list.Any(y => y.GetBaseDefinition() == x.GetBaseDefinition())));
			return methods[(t, name)] = list.ToArray();
		}

		/// Calls a message on one behaviour; an IEnumerator result runs as a coroutine.
		internal static bool Call(MonoBehaviour b, string name, object value = null, bool withValue = false)
		{
			var ms = Find(b.GetType(), name);
			MethodInfo m = withValue ? ms.FirstOrDefault(x => x.GetParameters().Length == 1 && Fits(x.GetParameters()[0].ParameterType, value)) : null;
			m = m ?? ms.FirstOrDefault(x => x.GetParameters().Length == 0);
			if (m == null) return false;
			try
			{
				object r = m.Invoke(b, m.GetParameters().Length == 1 ? new[] { value } : null);
				if (r is IEnumerator e) StartCoroutine(b, e);
			}
			catch (Exception e) { Debug.LogException(e); }
			return true;
		}
		static bool Fits(Type p, object v) => v == null ? !p.IsValueType : p.IsInstanceOfType(v);

		internal static void Send(GameObject g, string name, object value, bool withValue, bool required = true)
		{
			bool any = false;
			foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
				if (!b.destroyed) any |= Call(b, name, value, withValue);
			if (!any && required) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator e)
		{
			var c = new Coroutine { owner = owner };
			c.stack.Push(e);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			c.wait = null;
			c.endOfFrame = false;
			while (c.stack.Count > 0)
			{
				var top = c.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); c.stack.Clear(); break; }
				if (!moved) { c.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				if (y is Coroutine other && other.done) continue;
				c.wait = y;
				c.seq = ++yields;
				c.readyFrame = frame + 1;
				if (y is WaitForSeconds ws) c.resumeAt = Time.time + ws.s;
				if (y is WaitForEndOfFrame) { c.endOfFrame = true; c.readyFrame = endPhase ? frame + 1 : frame; }
				return;
			}
			c.done = true;
			coroutines.Remove(c);
		}

		static bool Ready(Coroutine c)
		{
			switch (c.wait)
			{
				case WaitForSeconds _: return Time.time >= c.resumeAt - 1e-4f;
				case Coroutine o: return o.done;
				// Waiting on a WWW blocks the frame until the request ends, for at most 15
				// seconds, then resumes even if it has not finished; Unity keeps running frames
				// meanwhile.
				case WWW w: w.task.Wait(TimeSpan.FromSeconds(15)); return true;
				case AsyncOperation a: return a.isDone;
				default: return frame >= c.readyFrame;
			}
		}

		static void Resume(bool endOfFrame)
		{
			// in the order they yielded, as Unity resumes them
			foreach (var c in coroutines.OrderBy(x => x.seq).ToList())
			{
				if (c.done || !coroutines.Contains(c)) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; coroutines.Remove(c); continue; }
				if (c.endOfFrame == endOfFrame && (endOfFrame ? frame >= c.readyFrame : Ready(c))) Advance(c);
			}
		}

		// ---- Host input ----
		public static void Press(Collider target, Vector3? point, Vector3 screenPoint)
		{
			Input.pointed = target;
			Input.pointedPoint = point;
			path.Clear();
			path.Enqueue(screenPoint);
		}
		/// Holds the pointer down while it moves from one screen point to another over ten frames.
		public static void Drag(Vector3 from, Vector3 to)
		{
			path.Clear();
			for (int i = 0; i <= 10; i++) path.Enqueue(from + (to - from) * (i / 10f));
		}
		public static void Click(GUIRecord control) { GUI.click = control; if (control.kind == "field") GUI.focus = control; }
		public static void Type(string text)
		{
			// a field clicked earlier that is no longer shown keeps no focus
			if (GUI.focus != null && !GUI.drawn.Any(d => d.kind == "field" && GUI.IsFocus(d.rect))) GUI.focus = null;
			GUI.typed = text;
		}
		public static void Escape() { Input.escape = true; }

		public static void Pause(bool paused)
		{
			foreach (var b in behaviours.ToList()) if (!b.destroyed && b.isActiveAndEnabled) Call(b, "OnApplicationPause", paused, true);
		}
		public static void Quit()
		{
			foreach (var b in behaviours.ToList()) if (!b.destroyed && b.isActiveAndEnabled) Call(b, "OnApplicationQuit");
			quitting = true;
		}

		/// One frame: Start, Update, coroutines, physics, input, OnGUI, end of frame, destroys and scene loads.
		public static void Frame()
		{
			frame++;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (var l in later.Where(l => l.at <= Time.time).ToList()) { later.Remove(l); try { l.a(); } catch (Exception e) { Debug.LogException(e); } }

			// pointer: press for one frame, release the next
			Input.down = Input.up = false;
			if (path.Count > 0) { Input.down = !Input.held; Input.held = true; Input.mousePosition = path.Dequeue(); release = true; }
			else if (release) { Input.held = false; Input.up = true; release = false; }

			foreach (var b in behaviours.ToList())
				if (!b.started && !b.destroyed && b.isActiveAndEnabled) { b.started = true; Call(b, "Start"); }
			if (Input.down && Input.pointed != null && Input.pointed.Live) Send(Input.pointed.gameObject, "OnMouseDown", null, false, false);
			foreach (var b in behaviours.ToList())
				if (b.started && !b.destroyed && b.isActiveAndEnabled) Call(b, "Update");
			Resume(false);
			// Physics and trigger messages run after Update and coroutines here, while Unity steps
			// physics before Update; FixedUpdate and LateUpdate are never called in this loop.
			Physics();
			if (Input.up && Input.pointed != null)
			{
				// Release sends OnMouseExit, and no OnMouseUp or OnMouseEnter is ever sent; Unity
				// sends OnMouseUp on release and OnMouseExit only when the pointer leaves the
				// collider.
				if (Input.pointed.Live) Send(Input.pointed.gameObject, "OnMouseExit", null, false, false);
				Input.pointed = null;
			}

			GUI.drawn.Clear();
			GUI.skin = defaultSkin;
			GUI.color = Color.white;
			// OnGUI runs once per frame, while Unity may call it several times a frame, once for
			// each GUI event.
			foreach (var b in behaviours.ToList())
				if (b.started && !b.destroyed && b.isActiveAndEnabled) Call(b, "OnGUI");
			GUI.click = null;
			GUI.typed = null;
			Input.escape = false;

			endPhase = true;
			Resume(true);
			endPhase = false;

			foreach (var o in destroyQueue.ToList()) Remove(o);
			destroyQueue.Clear();
			foreach (var op in asyncLoads.ToList())
				if (op.allowSceneActivation) { asyncLoads.Remove(op); pendingScene = op.scene; op.isDone = true; }
			if (pendingScene >= 0)
			{
				int s = pendingScene;
				pendingScene = -1;
				foreach (var g in scene.Where(g => g.transform.parent == null && !g.keep).ToList()) Remove(g);
				asyncLoads.Clear();
				LoadScene(s);
			}
		}

		static void Remove(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				foreach (var child in scene.Where(x => x.transform.parent == g.transform).ToList()) Remove(child);
				// No OnDestroy message is sent when an object is removed, unlike Unity.
				foreach (var b in g.components.OfType<MonoBehaviour>()) if (b.isActiveAndEnabled) Call(b, "OnDisable");
				foreach (var c in g.components.ToList()) Remove(c);
				g.destroyed = true;
				scene.Remove(g);
			}
			else if (o is Component c)
			{
				if (c is MonoBehaviour b) { if (b.isActiveAndEnabled && !c.gameObject.destroyed) Call(b, "OnDisable"); behaviours.Remove(b); }
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}

		static void Physics()
		{
			foreach (var rb in scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
			{
				if (rb.useGravity) rb.velocity = rb.velocity + UnityEngine.Physics.gravity * Time.deltaTime;
				rb.transform.position = rb.transform.position + rb.velocity * Time.deltaTime;
			}
			var colliders = scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.Live).ToList();
			var now = new HashSet<(Collider, Collider)>();
			// Only trigger BoxColliders fire, and only when another collider's position point lies
			// inside the box, scaled but not rotated, with no Rigidbody needed; Unity tests
			// overlapping volumes and needs a Rigidbody on one side.
			foreach (var box in colliders.OfType<BoxCollider>().Where(b => b.isTrigger))
				foreach (var other in colliders)
					if (other.gameObject != box.gameObject && box.Holds(other.transform.position))
					{
						now.Add((box, other));
						string m = inside.ContainsKey((box, other)) ? "OnTriggerStay" : "OnTriggerEnter";
						inside[(box, other)] = true;
						Trigger(box, other, m);
					}
			foreach (var pair in inside.Keys.ToList())
				if (!now.Contains(pair)) { inside.Remove(pair); if (pair.Item1.Live && pair.Item2.Live) Trigger(pair.Item1, pair.Item2, "OnTriggerExit"); }
		}
		static void Trigger(Collider a, Collider b, string m)
		{
			// Disabled behaviours get no trigger messages here, while Unity also sends them to
			// disabled MonoBehaviours.
			foreach (var mb in a.gameObject.components.OfType<MonoBehaviour>().ToList()) if (mb.isActiveAndEnabled) Call(mb, m, b, true);
			foreach (var mb in b.gameObject.components.OfType<MonoBehaviour>().ToList()) if (mb.isActiveAndEnabled) Call(mb, m, a, true);
		}

		// ---- Instantiate: a copy whose references inside point into the copy ----
		internal static GameObject Clone(GameObject src)
		{
			var map = new Dictionary<Object, Object>();
			var copy = new GameObject(src.name) { tag = src.tag, activeSelf = src.activeSelf };
			copy.transform.localScale = src.transform.localScale;
			map[src] = copy;
			map[src.transform] = copy.transform;
			var pairs = new List<(Component, Component)>();
			foreach (var c in src.components.Where(c => !(c is Transform)))
			{
				var n = (Component)Activator.CreateInstance(c.GetType());
				map[c] = n;
				pairs.Add((c, n));
			}
			bool own = deferred == null;
			if (own) deferred = new List<MonoBehaviour>();
			var mine = deferred;
			foreach (var (c, n) in pairs)
			{
				// Every instance field is copied, private and non-serialized ones included, with
				// references to the source object or its components pointed at the copy; Unity
				// copies only serialized fields.
				for (Type t = c.GetType(); t != null && t != typeof(Object); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(c);
						f.SetValue(n, v is Object o && map.TryGetValue(o, out var m) ? m : v);
					}
				if (n is MonoBehaviour nb) nb.awoken = nb.started = false;
				copy.Attach(n);
				Added(n);
			}
			if (own) { deferred = null; foreach (var b in mine) if (b.isActiveAndEnabled) Enable(b); }
			return copy;
		}
	}
}
