// Stand-in for the Unity engine: objects, components, the transform hierarchy and the lifecycle
// messages. Written from what the game's scripts call; it is not Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string own_name;
		internal bool destroyed;

		public virtual string name { get => own_name; set => own_name = value; }

		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => !a ? !b : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other && this == other;
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// Only GameObjects can be copied in this stub; Unity also clones a component together with
		/// its object and returns the copied component.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object => (T)(Object)Engine.Copy((GameObject)(Object)original);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
			(T)(Object)Engine.Copy((GameObject)(Object)original, position, rotation);

		public static void Destroy(Object obj, float t = 0f) { if (obj) Engine.pendingDestroys.Add((obj, Engine.now + t)); }

		internal Object Copy() => (Object)MemberwiseClone();

		/// <summary>
		/// Only a GameObject can be kept in this stub; Unity also accepts a component and keeps its
		/// object.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) => ((GameObject)obj).kept = true;
	}

	public sealed class GameObject : Object
	{
		public Transform transform;
		public string tag = "Untagged";
		internal bool active = true, kept;
		internal List<Component> components = new List<Component>();

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool CompareTag(string t) => tag == t;

		public T GetComponent<T>() where T : class => components.FirstOrDefault(c => c is T && !c.destroyed) as T;

		public T[] GetComponents<T>() where T : class => components.Where(c => !c.destroyed).OfType<T>().ToArray();

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			if (activeInHierarchy) Engine.Wake(c);
			return c;
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			var tree = transform.Tree().ToList();
			var before = tree.Select(t => t.gameObject.activeInHierarchy).ToList();
			active = value;
			for (int i = 0; i < tree.Count; i++)
			{
				if (before[i] == tree[i].gameObject.activeInHierarchy) continue;
				foreach (var c in tree[i].gameObject.components.ToList())
					if (value) Engine.Wake(c);
					else if (c is MonoBehaviour m && m.enabled) Engine.Disable(m);
			}
		}

		/// <summary>
		/// Find compares whole names only in this stub, while Unity also reads a slash as a path
		/// through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public bool CompareTag(string t) => gameObject.CompareTag(t);
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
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
				on = value;
				if (this is MonoBehaviour m && m.awoken && gameObject.activeInHierarchy)
					if (value) Engine.Send(m, "OnEnable"); else Engine.Disable(m);
			}
		}
		internal virtual void Step() { }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) => Debug.Log(message);

		public void Invoke(string method, float time) => Engine.invokes.Add(new Engine.Timer { owner = this, method = method, due = Engine.now + time });
		public void InvokeRepeating(string method, float time, float repeatRate) =>
			Engine.invokes.Add(new Engine.Timer { owner = this, method = method, due = Engine.now + time, repeat = repeatRate });
		public void CancelInvoke(string method) => Engine.invokes.RemoveAll(t => t.owner == this && t.method == method);

		public Coroutine StartCoroutine(System.Collections.IEnumerator routine) => Engine.Run(this, null, routine);
		public Coroutine StartCoroutine(string method) => StartCoroutine(method, null);
		public Coroutine StartCoroutine(string method, object value)
		{
			var m = Engine.Method(GetType(), method);
			return Engine.Run(this, method, (System.Collections.IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }));
		}
		public void StopCoroutine(string method) => Engine.routines.RemoveAll(r => r.owner == this && r.method == method);
	}

	public class Transform : Component
	{
		Transform up;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get => up;
			set
			{
				Vector3 p = position; Quaternion r = rotation;
				up?.children.Remove(this);
				up = value;
				up?.children.Add(this);
				position = p; rotation = r;
			}
		}

		public Transform root => up == null ? this : up.root;

		public Vector3 position
		{
			get => up == null ? localPosition : up.position + up.rotation * localPosition;
			set => localPosition = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position);
		}

		public Quaternion rotation
		{
			get => up == null ? localRotation : up.rotation * localRotation;
			set => localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value;
		}

		public Vector3 eulerAngles => rotation.eulerAngles;
		public Vector3 forward => rotation * Vector3.forward;

		public void Rotate(Vector3 euler) => localRotation = localRotation * Quaternion.Euler(euler.x, euler.y, euler.z);

		public void LookAt(Transform target) => LookAt(target.position);
		public void LookAt(Vector3 point)
		{
			Vector3 d = point - position;
			float yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
			float pitch = (float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI);
			rotation = Quaternion.Euler(pitch, yaw, 0);
		}

		internal IEnumerable<Transform> Tree() => new[] { this }.Concat(children.ToList().SelectMany(c => c.Tree()));
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal string method;
		internal System.Collections.IEnumerator routine;
		internal object wait;
		internal int frame;
		internal double since;
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Waits in real time, which runs on while timeScale is 0.</summary>
	public class WaitForSecondsRealtime : YieldInstruction
	{
		internal double due;
		public WaitForSecondsRealtime(float seconds) { due = Engine.realNow + seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
}
