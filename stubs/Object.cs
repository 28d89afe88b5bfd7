// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour): plain C# doing the engine's work for the game's scripts. Not Unity itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		public static void Destroy(Object o)
		{
			// Marks the object destroyed and detaches a component at once, whereas Unity destroys
			// at the end of the current frame; destroying a GameObject here does not mark its
			// components or children.
			o.destroyed = true;
			if (o is Component c) c.gameObject.components.Remove(c);
		}

		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Light light { get { return GetComponent<Light>(); } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) { activeSelf = value; }

		public void SetActiveRecursively(bool value)
		{
			SetActive(value);
			foreach (GameObject g in Engine.objects.ToArray())
				if (g.transform.parent == transform) g.SetActiveRecursively(value);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string type) { return AddComponent(Engine.TypeNamed(type)); }

		Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour m) Engine.Added(m);
			return c;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		/// <summary>
		/// An undefined tag gives an empty array here, whereas Unity throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }

		/// Calls the method on every script of this object, with the value as its argument if it takes one.
		public void SendMessage(string method, object value = null)
		{
			// A method no script has is skipped silently here, whereas Unity's default SendMessage
			// logs an error for a missing receiver.
			foreach (MonoBehaviour m in GetComponents<MonoBehaviour>()) m.Call(method, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		// Unity 4 shortcuts.
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Light light { get { return GetComponent<Light>(); } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// Runs the routine up to its first yield now, the rest as its waits come due.
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				Engine.Later(this, routine.Current is WaitForSeconds w ? w.seconds : 0f, () => StartCoroutine(routine), true);
		}

		/// Drops this behaviour's waiting coroutines; Invokes stay.
		public void StopAllCoroutines() { Engine.StopCoroutines(this); }

		public void Invoke(string method, float delay) { Engine.Later(this, delay, () => Call(method)); }

		internal void Call(string method, object value = null)
		{
			if (!methods.TryGetValue((GetType(), method), out MethodInfo mi))
				methods[(GetType(), method)] = mi = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (mi == null) return;
			object[] args = mi.GetParameters().Select(p => value == null ? null : Convert.ChangeType(value, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
			mi.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}
}
