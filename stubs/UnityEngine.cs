// Stand-in for the Unity engine (UnityEngine.dll): the objects, components and services the
// game's scripts call, plus Host, the part of the engine that loads scenes built in code, steps
// frames and takes input. Nothing is drawn: sounds, ads, web-page calls and URLs are printed as
// one line each on Host.Out.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>
		/// A destroyed object equals null, as in Unity.
		/// </summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null), bNull = ReferenceEquals(b, null);
			if (aNull && bNull) return true;
			if (aNull) return b.destroyed;
			if (bNull) return a.destroyed;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object ? this == (Object)other : other == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Host.Instantiate(original, position, rotation);
		}

		/// <summary>
		/// Scripts get no OnDestroy message when removed here, unlike Unity.
		/// </summary>
		public static void Destroy(Object obj) { Host.Destroy(obj); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab;
		bool active = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			var t = new Transform();
			t.gameObject = this;
			components.Add(t);
			Host.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			if (value) Host.Activated(this);
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (var c in components) {
				if (c is T && !c.destroyed) return (T)c;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			c.gameObject = this;
			components.Add(c);
			Host.Added(c);
			return c;
		}

		/// <summary>
		/// The first active object in the scene with this name.
		/// </summary>
		public static GameObject Find(string name)
		{
			// Names are matched whole here, while Unity reads a name containing '/' as a path
			// through the hierarchy.
			return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		/// <summary>
		/// Calls the parameterless method of that name, public or private, on every script of the
		/// object; NGUI presses buttons this way.
		/// </summary>
		public void SendMessage(string methodName)
		{
			bool received = false;
			foreach (var b in components.OfType<MonoBehaviour>().ToArray()) {
				received |= Host.Call(b, methodName);
			}
			if (!received) Host.Print("SendMessage " + methodName + " has no receiver on " + name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Camera camera { get { return gameObject.camera; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		internal Component Copy()
		{
			var c = (Component)MemberwiseClone();
			c.destroyed = false;
			var b = c as MonoBehaviour;
			if (b != null) b.awoken = b.started = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				// Enabling sends no OnEnable to the script here, and disabling sends no OnDisable,
				// unlike Unity.
				if (value) OnEnabled();
			}
		}

		internal virtual void OnEnabled() { Host.changes++; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
	}

	public class Transform : Component
	{
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		/// <summary>
		/// Setting the parent keeps the world position, rotation and scale.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				SetParent(value);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScl = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
			}
		}

		internal void SetParent(Transform value)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
		}

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
		}

		public void LookAt(Vector3 target)
		{
			if ((target - position).magnitude > 1e-5f) rotation = Quaternion.LookRotation(target - position);
		}

		public void LookAt(Transform target) { LookAt(target.position); }

		/// <summary>
		/// A name containing '/' is matched whole here, while Unity reads it as a path.
		/// </summary>
		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name && !c.destroyed); }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float orthographicSize = 5;
		public Rect rect = new Rect(0, 0, 1, 1);

		/// <summary>
		/// The first enabled, active camera tagged "MainCamera".
		/// </summary>
		public static Camera main
		{
			get
			{
				return Host.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
					.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		float TanHalf { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>
		/// The point at the screen's x, y in pixels and z units in front of the camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// Always a perspective projection over the whole screen: rect and orthographicSize are
			// ignored here, while Unity uses both.
			float nx = p.x / Screen.width * 2 - 1, ny = p.y / Screen.height * 2 - 1;
			var local = new Vector3(nx * TanHalf * Aspect * p.z, ny * TanHalf * p.z, p.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float nx = l.x / (l.z * TanHalf * Aspect), ny = l.y / (l.z * TanHalf);
			return new Vector3((nx + 1) * 0.5f * Screen.width, (ny + 1) * 0.5f * Screen.height, l.z);
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		internal Renderer owner;

		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;

		/// <summary>
		/// Getting the material gives this renderer its own copy first, as Unity does.
		/// </summary>
		public Material material
		{
			get
			{
				if (sharedMaterial != null && sharedMaterial.owner != this) {
					sharedMaterial = new Material(sharedMaterial) { owner = this };
				}
				return sharedMaterial;
			}
			set { sharedMaterial = value; }
		}
	}

	/// <summary>
	/// A box of size, scaled by its object and centred on it.
	/// </summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public Vector3 size = Vector3.one;
	}

	public class AudioSource : Behaviour
	{
		bool muted;

		public bool isPlaying { get; private set; }

		public bool mute
		{
			get { return muted; }
			set
			{
				if (muted != value && isPlaying) Host.Print("sound " + name + (value ? " muted" : " on"));
				muted = value;
			}
		}

		public void Play()
		{
			isPlaying = true;
			Host.Print("sound " + name + (muted ? " (muted)" : ""));
		}

		public void Stop() { isPlaying = false; }

		/// <summary>
		/// Enabling a source plays it, as its play on awake does.
		/// </summary>
		internal override void OnEnabled()
		{
			base.OnEnabled();
			Play();
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Transform transform;
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest enabled collider of an active object that the ray meets within distance.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = distance;
			bool found = false;
			foreach (var o in Host.objects) {
				var c = o.collider;
				// The object's layer is never checked here, while Unity's default mask skips the
				// Ignore Raycast layer.
				if (c == null || !c.enabled || !o.activeInHierarchy) continue;
				Quaternion inv = Quaternion.Inverse(o.transform.rotation);
				Vector3 lo = inv * (origin - o.transform.position), ld = inv * d;
				Vector3 half = Vector3.Scale(c.size, o.transform.lossyScale) * 0.5f;
				float near = 0, far = best;
				if (!Slab(lo.x, ld.x, half.x, ref near, ref far) || !Slab(lo.y, ld.y, half.y, ref near, ref far) || !Slab(lo.z, ld.z, half.z, ref near, ref far)) continue;
				best = near;
				found = true;
				hitInfo = new RaycastHit { point = origin + d * near, transform = o.transform };
			}
			return found;
		}

		static bool Slab(float o, float d, float half, ref float near, ref float far)
		{
			half = Math.Abs(half);
			if (Math.Abs(d) < 1e-7f) return Math.Abs(o) <= half;
			float t1 = (-half - o) / d, t2 = (half - o) / d;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}
	}

	/// <summary>
	/// Only Escape exists here, so Enum.Parse of any other key name throws, while Unity's KeyCode
	/// lists every key.
	/// </summary>
	public enum KeyCode { Escape }

	/// <summary>
	/// Input as the host feeds it: the mouse (button 0), keys pressed this frame, the accelerometer
	/// and the axes.
	/// </summary>
	public static class Input
	{
		static bool held, wasHeld;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }

		/// <summary>
		/// Only button 0 can be held here; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0;
		}

		/// <summary>
		/// Host: holds or releases mouse button 0 from the next frame on.
		/// </summary>
		public static void SetMouseButton(bool down) { held = down; }

		/// <summary>
		/// Host: the key counts as pressed during the next frame.
		/// </summary>
		public static void PressKey(KeyCode key) { keys.Add(key); }

		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		internal static void EndFrame()
		{
			wasHeld = held;
			keys.Clear();
		}

		internal static void Reset()
		{
			held = wasHeld = false;
			keys.Clear();
			axes.Clear();
			acceleration = Vector3.zero;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 960 by 640 that code can overwrite, while Unity reports the real screen size and
		/// lets no code set it.
		/// </summary>
		public static int width = 960;
		public static int height = 640;
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at Host.FrameTime once frames run, while Unity's value changes from frame to
		/// frame.
		/// </summary>
		public static float deltaTime { get; internal set; }
	}

	public static class Application
	{
		public static void LoadLevel(int index) { Host.pendingLevel = index; }

		public static void Quit()
		{
			Host.Print("quit");
			Host.HasQuit = true;
		}

		public static void OpenURL(string url) { Host.Print("open url " + url); }

		/// <summary>
		/// Runs JavaScript in the web page that hosts the web build.
		/// </summary>
		public static void ExternalEval(string script) { Host.Print("page eval " + script); }

		public static void ExternalCall(string functionName, params object[] args)
		{
			Host.Print("page call " + functionName + "(" + string.Join(", ", args) + ")");
		}
	}

	/// <summary>
	/// Saved values, kept in a small text file of key=value lines.
	/// </summary>
	public static class PlayerPrefs
	{
		public static string FilePath = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null) {
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath)) {
						foreach (var line in File.ReadAllLines(FilePath)) {
							int i = line.IndexOf('=');
							if (i > 0) values[line.Substring(0, i)] = line.Substring(i + 1);
						}
					}
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			string value;
			return Values.TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static void DeleteAll() { Values.Clear(); }

		public static void Save()
		{
			// Values reach the file only when Save runs; Unity also writes them when the
			// application quits.
			File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
		}
	}

	/// <summary>
	/// Editor-only drawing: nothing to draw here.
	/// </summary>
	public static class Gizmos
	{
		public static Color color;
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored, so AddComponent adds no required component here, while Unity adds
		/// it.
		/// </summary>
		public RequireComponent(Type requiredComponent) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	/// <summary>
	/// The engine's own loop: scenes by build index, frames of a fixed length, Awake, Start,
	/// Update and LateUpdate on the scripts, Instantiate and Destroy.
	/// </summary>
	public static class Host
	{
		public const float FrameTime = 0.02f;
		public static TextWriter Out = Console.Out;
		public static bool HasQuit;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static int pendingLevel = -1;
		internal static int changes;
		static int startsSeen = -1;
		static bool loading;

		public static void Print(string line) { Out.WriteLine(line); }

		public static void RegisterScene(int index, Action build) { scenes[index] = build; }

		/// <summary>
		/// Every scene object goes, the builder makes the new ones, then the active scripts wake.
		/// </summary>
		public static void LoadScene(int index)
		{
			foreach (var o in objects.ToArray()) MarkDestroyed(o);
			behaviours.Clear();
			destroyQueue.Clear();
			pendingLevel = -1;
			loading = true;
			try { scenes[index](); } finally { loading = false; }
			foreach (var b in behaviours.ToArray()) Awaken(b);
		}

		/// <summary>
		/// Makes a template of the object and its children: kept out of the scene, cloned by
		/// Instantiate.
		/// </summary>
		public static GameObject MakePrefab(GameObject go)
		{
			go.prefab = true;
			objects.Remove(go);
			foreach (var c in go.components.OfType<MonoBehaviour>()) behaviours.Remove(c);
			foreach (var child in go.transform.children) MakePrefab(child.gameObject);
			return go;
		}

		public static IEnumerable<GameObject> SceneObjects { get { return objects; } }

		/// <summary>
		/// A frame here runs only Start, Update and LateUpdate; Unity's loop also sends
		/// FixedUpdate, OnGUI and other messages.
		/// </summary>
		public static void Step()
		{
			Time.deltaTime = FrameTime;
			var frame = behaviours.ToArray();
			foreach (var b in frame) {
				FlushStarts();
				if (b.started && Runs(b)) Call(b, "Update");
			}
			FlushStarts();
			foreach (var b in frame) {
				if (b.started && Runs(b)) Call(b, "LateUpdate");
			}
			foreach (var o in destroyQueue.ToArray()) Remove(o);
			destroyQueue.Clear();
			Input.EndFrame();
			if (pendingLevel >= 0) LoadScene(pendingLevel);
		}

		public static void Wait(float seconds)
		{
			for (float t = 0; t < seconds - FrameTime * 0.5f && !HasQuit; t += FrameTime) Step();
		}

		/// <summary>
		/// Starts afresh: no scene, no input, no quit.
		/// </summary>
		public static void Reset()
		{
			HasQuit = false;
			Input.Reset();
			scenes.Clear();
		}

		static bool Runs(MonoBehaviour b)
		{
			return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;
		}

		static void FlushStarts()
		{
			if (startsSeen == changes) return;
			startsSeen = changes;
			foreach (var b in behaviours.ToArray()) {
				if (!b.started && Runs(b)) {
					b.started = true;
					Call(b, "Start");
				}
			}
		}

		internal static void Added(Component c)
		{
			var b = c as MonoBehaviour;
			if (b == null || c.gameObject.prefab) return;
			behaviours.Add(b);
			if (!loading) Awaken(b);
		}

		internal static void Activated(GameObject go)
		{
			changes++;
			if (loading || go.prefab) return;
			foreach (var b in behaviours.ToArray()) {
				if (!b.awoken && b.gameObject.activeInHierarchy) Awaken(b);
			}
		}

		static void Awaken(MonoBehaviour b)
		{
			if (b.awoken || b.destroyed || !b.gameObject.activeInHierarchy) return;
			b.awoken = true;
			changes++;
			Call(b, "Awake");
		}

		/// <summary>
		/// Calls a script's parameterless method if its class has one; an exception is printed and
		/// play goes on, as in Unity.
		/// </summary>
		internal static bool Call(MonoBehaviour b, string method)
		{
			var type = b.GetType();
			string key = type.FullName + "." + method;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (var t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType) {
					m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				methods[key] = m;
			}
			if (m == null) return false;
			try {
				m.Invoke(b, null);
			} catch (TargetInvocationException e) {
				Print("exception in " + type.Name + "." + method + ": " + e.InnerException);
			}
			return true;
		}

		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var component = original as Component;
			GameObject source = component != null ? component.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject clone = Clone(source, map);
			clone.name = source.name + "(Clone)";
			foreach (var c in map.Values.OfType<Component>()) Remap(c, map);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (var c in map.Values.OfType<MonoBehaviour>()) Added(c);
			return component != null ? map[component] : clone;
		}

		static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			if (!source.activeSelf) go.SetActive(false);
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (var c in source.components.Skip(1)) {
				var copy = c.Copy();
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (var child in source.transform.children) {
				Clone(child.gameObject, map).transform.SetParent(go.transform);
			}
			return go;
		}

		/// <summary>
		/// References into the cloned hierarchy point at the clones; arrays are copied.
		/// </summary>
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			if (c is Transform) return;
			for (var t = c.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(c);
					Object target;
					if (value is Object && map.TryGetValue((Object)value, out target)) {
						f.SetValue(c, target);
					} else if (value is Array) {
						var array = (Array)((Array)value).Clone();
						for (int i = 0; i < array.Length; i++) {
							var item = array.GetValue(i) as Object;
							if (!ReferenceEquals(item, null) && map.TryGetValue(item, out target)) array.SetValue(target, i);
						}
						f.SetValue(c, array);
					}
				}
			}
		}

		internal static void Destroy(Object obj)
		{
			if (!ReferenceEquals(obj, null) && !destroyQueue.Contains(obj)) destroyQueue.Add(obj);
		}

		static void Remove(Object obj)
		{
			var go = obj as GameObject;
			if (go != null) {
				go.transform.SetParent(null);
				MarkDestroyed(go);
			} else {
				obj.destroyed = true;
				var c = obj as Component;
				if (c != null) c.gameObject.components.Remove(c);
				if (obj is MonoBehaviour) behaviours.Remove((MonoBehaviour)obj);
			}
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			foreach (var c in go.components) {
				c.destroyed = true;
				if (c is MonoBehaviour) behaviours.Remove((MonoBehaviour)c);
			}
			foreach (var child in go.transform.children.ToArray()) MarkDestroyed(child.gameObject);
		}
	}
}
