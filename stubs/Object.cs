// Stand-in for the Unity engine (not Unity's code): objects, components and behaviours.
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

		/// <summary>
		/// Only a null reference gives false here, while Unity's check also gives false for an
		/// object that has been destroyed.
		/// </summary>
		public static implicit operator bool(Object exists) => !ReferenceEquals(exists, null);

		public static Object Instantiate(Object original)
		{
			Component c = original as Component;
			GameObject o = c != null ? c.gameObject : (GameObject)original;
			GameObject clone = Clone(o, o.transform.position, o.transform.rotation);
			return c != null ? clone.components[o.components.IndexOf(c)] : clone;
		}

		/// <summary>
		/// A component passed as original fails this cast, while Unity clones its object and
		/// returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone((GameObject)original, position, rotation);
		}

		// Copies the components and their public and [SerializeField] fields, as Unity's serializer does.
		static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
		{
			bool building = Engine.building;
			Engine.building = true;
			GameObject clone = new GameObject(original.name + "(Clone)") { tag = original.tag, activeSelf = original.activeSelf };
			clone.transform.localPosition = position;
			clone.transform.localRotation = rotation;
			clone.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components) {
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
							f.SetValue(copy, Copy(f.GetValue(c)));
				clone.Add(copy);
			}
			Engine.building = building;
			if (!building)
				foreach (Component c in clone.components.ToArray())
					Engine.Wake(c);
			return clone;
		}

		static object Copy(object value)
		{
			if (value is Array)
				return ((Array)value).Clone();
			return value is IList && value.GetType().IsGenericType ? Activator.CreateInstance(value.GetType(), value) : value;
		}

		/// <summary>
		/// Only a GameObject can be passed, since a component fails the cast, while Unity's Destroy
		/// also removes a single component.
		/// </summary>
		public static void Destroy(Object obj, float t)
		{
			Engine.doomed[(GameObject)obj] = Engine.clock + t;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform = new Transform();
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene = true;

		public GameObject(string name)
		{
			this.name = name;
			transform.gameObject = this;
			Engine.Scene.Add(this);
		}

		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Renderer renderer => GetComponent<Renderer>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();
		public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

		// A component's public arrays and lists start empty, as Unity's serializer leaves them.
		internal Component Add(Component c)
		{
			c.gameObject = this;
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (f.GetValue(c) == null && (f.FieldType.IsArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
					f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
			components.Add(c);
			if (!Engine.building)
				Engine.Wake(c);
			return c;
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!inScene || was == activeInHierarchy)
				return;
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
				if (!value) {
					if (b.awoken && b.enabled)
						b.Send("OnDisable");
					b.StopAllCoroutines();
				} else if (!b.awoken)
					Engine.Wake(b);
				else if (b.enabled)
					b.Send("OnEnable");
		}

		/// <summary>
		/// A name that no behaviour defines is silently ignored here, while Unity by default logs
		/// an error that the message has no receiver.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
				b.Send(methodName);
		}

		/// <summary>
		/// A tag that was never defined just gives null in this stub, while Unity throws for it.
		/// </summary>
		public static GameObject FindWithTag(string tag) => Engine.Scene.Find(g => g.tag == tag && g.activeInHierarchy);
		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Collider collider => gameObject.collider;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		// Calls a message method found by name, private ones too; what it throws is logged, as Unity does.
		internal void Send(string message)
		{
			MethodInfo m;
			if (!messages.TryGetValue((GetType(), message), out m))
				messages[(GetType(), message)] = m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			try {
				m?.Invoke(this, null);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Engine.routines.Add(c);
			c.Next();
			return c;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Engine.routines)
				if (c.owner == this)
					c.done = true;
		}

		public void CancelInvoke(string methodName)
		{
			// Nothing here is ever invoked, so there is nothing to cancel.
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double wake;
		internal int frame;
		internal bool done;

		internal void Next()
		{
			bool more = false;
			try {
				more = routine.MoveNext();
			} catch (Exception e) {
				Debug.LogException(e);
			}
			WaitForSeconds wait = more ? routine.Current as WaitForSeconds : null;
			done |= !more;
			wake = Engine.clock + (wait != null ? wait.seconds : 0);
			frame = Engine.frame;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class SerializeField : Attribute
	{
	}

	public sealed class HideInInspector : Attribute
	{
	}
}
