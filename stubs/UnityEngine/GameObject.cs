// Stand-in for Unity's engine API (UnityEngine.GameObject, with the stand-in's placeholders); not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_Active = true, m_KeepOnLoad;
		// A placeholder stands in for unwritten scene or prefab content (see PlayerLoop.CreatePlaceholder);
		// an asset is a prefab from Resources.Load: its scripts do not run.
		internal readonly bool m_Placeholder, m_Asset;
		readonly Transform m_Transform;
		static int s_WireDepth;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false, false, null) { }
		internal GameObject(string name, bool placeholder, bool asset, Transform parent)
		{
			this.name = name;
			m_Placeholder = placeholder;
			m_Asset = asset;
			m_Transform = (Transform)Attach(typeof(Transform));
			if (parent != null) m_Transform.Link(parent);
			else if (!asset) PlayerLoop.s_Roots.Add(this);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		public bool activeSelf { get { return m_Active; } }
		public bool activeInHierarchy { get { return m_Active && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (m_Active == value) return;
			m_Active = value;
			Refresh();
		}

		// Runs Awake/OnEnable/OnDisable for the scripts here and below whose state changed.
		internal void Refresh()
		{
			foreach (Component c in m_Components.ToArray()) (c as MonoBehaviour)?.Refresh();
			foreach (Transform t in m_Transform.m_Children.ToArray()) t.gameObject.Refresh();
		}

		internal Component Attach(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			if (c is MonoBehaviour && !m_Asset) PlayerLoop.s_Behaviours.Add((MonoBehaviour)c);
			return c;
		}

		public Component AddComponent(Type componentType)
		{
			if (componentType == null) { Debug.LogError("AddComponent: no such component type"); return null; }
			Component c = Attach(componentType);
			if (m_Placeholder && s_WireDepth < 6)
			{
				s_WireDepth++;
				try { Wire(c); if (PlayerLoop.Content.TryGetValue(componentType, out Action<Component> build)) build(c); } finally { s_WireDepth--; }
			}
			(c as MonoBehaviour)?.Refresh();
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className) { return AddComponent(PlayerLoop.FindType(className)); }

		// On a placeholder, a null serialized GameObject/Transform/Component field gets the child named after the field,
		// and an array or list of them gets children named after the field and the index: as many as its length,
		// or as PlayerLoop.ListLengths gives for an empty one. What a scene keeps hidden until the code opens it
		// (a message box or popup, by its field or type name, unless PlayerLoop.ActiveFields says otherwise) starts hidden.
		void Wire(Component c)
		{
			foreach (FieldInfo f in SerializedFields(c.GetType()))
			{
				Type ft = f.FieldType;
				if (ft.IsArray || ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
				{
					WireList(c, f, ft.IsArray ? ft.GetElementType() : ft.GetGenericArguments()[0]);
					continue;
				}
				if (!Wirable(ft) || (Object)f.GetValue(c) != null || typeof(MonoBehaviour).IsAssignableFrom(ft) && InAncestors(ft)) continue;
				f.SetValue(c, WireChild(c.GetType().Name + "." + f.Name, f.Name, ft));
			}
		}

		static bool Wirable(Type t) { return (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)) && (!t.IsAbstract || PlayerLoop.Concrete.ContainsKey(t)); }

		void WireList(Component c, FieldInfo f, Type et)
		{
			if (!Wirable(et) || typeof(MonoBehaviour).IsAssignableFrom(et) && InAncestors(et)) return;
			IList list = (IList)f.GetValue(c);
			int length = list != null && list.Count > 0 ? list.Count
				: PlayerLoop.ListLengths.TryGetValue(c.GetType().Name + "." + f.Name, out int n) ? n : 0;
			if (length == 0) return;
			if (list == null || list.Count == 0)
			{
				list = f.FieldType.IsArray ? Array.CreateInstance(et, length) : (IList)Activator.CreateInstance(f.FieldType);
				if (!f.FieldType.IsArray) for (int i = 0; i < length; i++) list.Add(null);
				f.SetValue(c, list);
			}
			PlayerLoop.ListChildren.TryGetValue(c.GetType().Name + "." + f.Name, out string[] children);
			for (int i = 0; i < length; i++)
			{
				if ((Object)list[i] == null) list[i] = WireChild("", f.Name + i, et);
				foreach (string child in children ?? new string[0]) (list[i] as GameObject ?? ((Component)list[i]).gameObject).m_Transform.Find(child);
			}
		}

		object WireChild(string field, string name, Type type)
		{
			// A prefab that the scene names (a Prefab... field) is an asset, out of the scene, instantiated as it was saved.
			Transform child = name.StartsWith("Prefab") ? new GameObject(name, true, true, null).m_Transform : m_Transform.Find(name);
			if (child.gameObject.m_Components.Count == 1)
				child.gameObject.m_Active = PlayerLoop.ActiveFields.TryGetValue(field, out bool active) ? active : child.gameObject.m_Asset || !Hidden(name, type);
			if (type == typeof(GameObject)) return child.gameObject;
			return child.GetComponent(type) ?? child.gameObject.AddComponent(PlayerLoop.Concrete[type]);
		}

		static bool Hidden(string name, Type type)
		{
			foreach (string n in new[] { name, type.Name })
				if (n.Contains("Popup") || n.Contains("MsgBox") || n.EndsWith("Box")) return true;
			return false;
		}

		bool InAncestors(Type type)
		{
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
				foreach (Component c in t.gameObject.m_Components) if (type.IsInstanceOfType(c)) return true;
			return false;
		}

		// An active object by name, or by a/b/c path from a root.
		public static GameObject Find(string name)
		{
			foreach (GameObject root in PlayerLoop.s_Roots.ToArray())
			{
				if (name.Contains("/"))
				{
					string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
					Transform t = root.name == parts[0] ? root.m_Transform.Find(parts[1]) : null;
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				else foreach (Transform t in root.GetComponentsInChildren<Transform>()) if (t.name == name) return t.gameObject;
			}
			return null;
		}

		// On a placeholder, a component that is not there is added.
		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components) if (type.IsInstanceOfType(c)) return c;
			if (m_Placeholder && !type.IsAbstract && typeof(Component).IsAssignableFrom(type) && !PlayerLoop.RunTimeOnly.Any(b => b.IsAssignableFrom(type))) return AddComponent(type);
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type) { Type t = PlayerLoop.FindType(type); return t == null ? null : GetComponent(t); }

		public T[] GetComponents<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (Component c in m_Components) if (c is T) list.Add((T)c);
			return list.ToArray();
		}

		// Active objects only; on an active placeholder that has none, the component is added here.
		public T GetComponentInChildren<T>() where T : Component
		{
			List<T> list = new List<T>();
			Collect(list, false);
			return list.Count > 0 ? list[0] : m_Placeholder && activeInHierarchy ? GetComponent<T>() : null;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			List<T> list = new List<T>();
			Collect(list, includeInactive);
			return list.ToArray();
		}
		void Collect<T>(List<T> list, bool includeInactive) where T : Component
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in m_Components) if (c is T) list.Add((T)c);
			foreach (Transform t in m_Transform.m_Children) t.gameObject.Collect(list, includeInactive);
		}

		// Calls the method on every script of this (active) object.
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool found = false;
			if (activeInHierarchy)
				foreach (Component c in m_Components.ToArray())
					if (c is MonoBehaviour && !c.m_Destroyed) found |= ((MonoBehaviour)c).Call(methodName, value);
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void BroadcastMessage(string methodName, object value = null)
		{
			foreach (Transform t in m_Transform.GetComponentsInChildren<Transform>()) t.gameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
		}

		internal override void DestroyNow()
		{
			if (m_Destroyed) return;
			foreach (Component c in m_Components.ToArray()) c.DestroyNow();
			foreach (Transform t in m_Transform.m_Children.ToArray()) t.gameObject.DestroyNow();
			m_Destroyed = true;
			m_Transform.Unlink();
		}
	}
}
