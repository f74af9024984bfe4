// Stand-in for Unity's engine API (UnityEngine.Component, Behaviour, Transform); not Unity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public abstract class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return m_GameObject.GetComponent(type); }
		public T[] GetComponents<T>() where T : Component { return m_GameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return m_GameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { m_GameObject.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { m_GameObject.SendMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object value = null) { m_GameObject.BroadcastMessage(methodName, value); }

		internal override void DestroyNow()
		{
			m_Destroyed = true;
			m_GameObject.m_Components.Remove(this);
		}
	}

	public abstract class Behaviour : Component
	{
		bool m_Enabled = true;
		public bool enabled
		{
			get { return m_Enabled; }
			set { if (m_Enabled == value) return; m_Enabled = value; (this as MonoBehaviour)?.Refresh(); }
		}
	}

	// World values compose the parents' position, rotation and scale (no shear); setting parent keeps them.
	public sealed class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();

		Transform() { }

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		/// <summary>
		/// Internal here, while Unity's Transform.lossyScale is public and read-only.
		/// </summary>
		internal Vector3 lossyScale { get { return m_Parent == null ? localScale : Mul(m_Parent.lossyScale, localScale); } }
		public Quaternion rotation
		{
			get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
			set { localRotation = m_Parent == null ? value : Inverse(m_Parent.rotation) * value; }
		}
		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.position + m_Parent.rotation * Mul(m_Parent.lossyScale, localPosition); }
			set { localPosition = m_Parent == null ? value : Div(Inverse(m_Parent.rotation) * (value - m_Parent.position), m_Parent.lossyScale); }
		}

		static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
		static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z)); }

		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				if ((object)value == m_Parent) return;
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				bool wasActive = gameObject.activeInHierarchy;
				Unlink();
				if (value != null) Link(value);
				else if (!gameObject.m_Asset) PlayerLoop.s_Roots.Add(gameObject);
				position = p;
				rotation = r;
				localScale = value == null ? s : Div(s, value.lossyScale);
				if (gameObject.activeInHierarchy != wasActive) gameObject.Refresh();
			}
		}

		internal void Link(Transform parent)
		{
			m_Parent = parent;
			parent.m_Children.Add(this);
		}
		internal void Unlink()
		{
			if (m_Parent != null) m_Parent.m_Children.Remove(this);
			else PlayerLoop.s_Roots.Remove(gameObject);
			m_Parent = null;
		}

		public int childCount { get { return m_Children.Count; } }
		public int GetChildCount() { return m_Children.Count; }
		public Transform GetChild(int index) { return m_Children[index]; }
		public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }

		// A name or an a/b/c path below this transform. On a placeholder a missing child is created blank.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = t.m_Children.Find(c => c.name == part);
				if (next == null)
				{
					if (!t.gameObject.m_Placeholder) return null;
					next = new GameObject(part, true, t.gameObject.m_Asset, t).transform;
				}
				t = next;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }
	}
}
