// Stand-in for Unity's object model (UnityEngine 4.x): objects, components, messages and the scene.
// Unity is not on these machines; this holds only what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }

		// Unity destroys at the end of the frame.
		public static void Destroy(Object obj)
		{
			if (obj != null) Host.destroyQueue.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component).gameObject;
			go.keep = true;
		}

		public static Object Instantiate(Object original)
		{
			Transform t = original is GameObject ? ((GameObject)original).transform : ((Component)original).transform;
			return Instantiate(original, t.position, t.rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var go = original as GameObject;
			if (go != null) return go.Clone(position, rotation);
			var c = (Component)original;
			return c.gameObject.Clone(position, rotation).components[c.gameObject.components.IndexOf(c)];
		}

		// Active objects only, as an array of the asked type.
		public static Object[] FindObjectsOfType(Type type)
		{
			IEnumerable<Object> found = type == typeof(GameObject)
				? GameObject.Active().Cast<Object>()
				: GameObject.ActiveComponents().Where(type.IsInstanceOfType);
			Object[] list = found.ToArray();
			var array = (Object[])Array.CreateInstance(type, list.Length);
			list.CopyTo(array, 0);
			return array;
		}

		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
	}

	public sealed class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool active = true, keep;
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			scene.Add(this);
		}

		internal static IEnumerable<GameObject> Active() { return scene.Where(g => g.activeInHierarchy).ToList(); }
		internal static IEnumerable<Component> ActiveComponents() { return Active().SelectMany(g => g.components); }

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && scene.Contains(this) && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// A name containing '/' is compared whole in this stub, while Unity's GameObject.Find
		/// reads it as a path down the hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Active().FirstOrDefault(g => g.name == name); }
		/// <summary>
		/// A tag that is not defined simply matches nothing in this stub, unlike Unity, which
		/// throws for a tag missing from its tag list.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Active().Where(g => g.tag == tag).ToArray(); }

		/// <summary>
		/// Only Awake runs here, while Unity also runs OnEnable after Awake for an enabled script
		/// on an active object.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() { return (T)Attach(new T()); }

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy) Wake();
			return c;
		}

		// Awake runs once, when the component is on an active object.
		internal void Wake()
		{
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
				if (!mb.awoken) { mb.awoken = true; mb.Call("Awake", null); }
			foreach (Transform child in transform.children.ToList())
				if (child.gameObject.active) child.gameObject.Wake();
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public NetworkView networkView { get { return GetComponent<NetworkView>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		/// <summary>
		/// Only Awake runs here, while Unity also calls OnEnable or OnDisable on the object's
		/// scripts when the active state changes.
		/// </summary>
		public void SetActive(bool value)
		{
			active = value;
			if (activeInHierarchy) Wake();
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (Transform child in transform.children) child.gameObject.SetActiveRecursively(state);
			SetActive(state);
		}

		// Every component that has the method gets it, private ones too; inactive objects get nothing.
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (activeInHierarchy) Deliver(new[] { this }, "SendMessage", methodName, value, options);
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			var all = new List<GameObject>();
			Collect(all);
			Deliver(all.Where(g => g.activeInHierarchy), "BroadcastMessage", methodName, value, options);
		}

		static void Deliver(IEnumerable<GameObject> targets, string kind, string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (MonoBehaviour mb in targets.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
				received |= mb.Call(methodName, value == null ? null : new[] { value });
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError(kind + " " + methodName + " has no receiver!");
		}

		internal void Collect(List<GameObject> into)
		{
			into.Add(this);
			foreach (Transform child in transform.children) child.gameObject.Collect(into);
		}

		// Clones the object with its components and children. Serialized (public) fields are copied,
		// and references into the cloned hierarchy point at the clone, as Unity does.
		internal GameObject Clone(Vector3 position, Quaternion rotation)
		{
			var originals = new List<GameObject>();
			Collect(originals);
			var map = new Dictionary<Object, Object>();
			foreach (GameObject o in originals)
			{
				var copy = new GameObject(o == this ? o.name + "(Clone)" : o.name) { tag = o.tag, active = o.active };
				scene.Remove(copy);
				map[o] = copy;
				map[o.transform] = copy.transform;
				foreach (Component c in o.components.Skip(1))
				{
					var cc = (Component)Activator.CreateInstance(c.GetType(), true);
					cc.gameObject = copy;
					copy.components.Add(cc);
					map[c] = cc;
				}
			}
			foreach (GameObject o in originals)
			{
				var copy = (GameObject)map[o];
				if (o != this) copy.transform.parent = (Transform)map[o.transform.parent];
				copy.transform.localPosition = o.transform.localPosition;
				copy.transform.localRotation = o.transform.localRotation;
				copy.transform.localScale = o.transform.localScale;
				for (int i = 1; i < o.components.Count; i++)
					CopyFields(o.components[i], copy.components[i], map);
			}
			var root = (GameObject)map[this];
			root.transform.position = position;
			root.transform.rotation = rotation;
			foreach (GameObject o in originals) scene.Add((GameObject)map[o]);
			if (root.activeInHierarchy) root.Wake();
			return root;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				bool stubType = t.Assembly == typeof(Object).Assembly;
				if (t == typeof(MonoBehaviour)) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Private fields of game scripts are skipped here even when marked
					// [SerializeField], which Unity copies when it instantiates.
					if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || (!stubType && !f.IsPublic)) continue;
					object value = f.GetValue(from);
					Object mapped;
					if (value is Object && map.TryGetValue((Object)value, out mapped)) value = mapped;
					f.SetValue(to, value);
				}
			}
		}

		internal void Kill()
		{
			destroyed = true;
			scene.Remove(this);
			if (transform.parent != null) transform.parent.children.Remove(transform);
			foreach (Component c in components) c.destroyed = true;
			foreach (Transform child in transform.children.ToList()) child.gameObject.Kill();
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } internal set { go = value; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public Component GetComponent(string type) { return go.GetComponent(type); }

		public GUIText guiText { get { return go.guiText; } }
		public GUITexture guiTexture { get { return go.guiTexture; } }
		public Renderer renderer { get { return go.renderer; } }
		public NetworkView networkView { get { return go.networkView; } }
		public Animation animation { get { return go.animation; } }
		public AudioSource audio { get { return go.audio; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.BroadcastMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field in this stub, so setting it calls no OnEnable or OnDisable, unlike
		/// Unity's enabled property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		public void Invoke(string methodName, float time)
		{
			Host.invokes.Add((this, methodName, Time.time + time));
		}

		// Calls the named method, private ones too; an exception is logged, as Unity does.
		internal bool Call(string methodName, object[] args, Func<MethodInfo, bool> filter = null)
		{
			int count = args == null ? 0 : args.Length;
			MethodInfo method = null;
			for (Type t = GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
				method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == methodName && (filter == null || filter(m)))
					.OrderBy(m => m.GetParameters().Length == count ? 0 : 1)
					.FirstOrDefault(m => m.GetParameters().Length <= count);
			if (method == null) return false;
			try { method.Invoke(this, method.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); }
			catch (ArgumentException e) { Debug.LogError(e.ToString()); }
			return true;
		}
	}
}
