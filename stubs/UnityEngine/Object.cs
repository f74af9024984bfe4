// Stand-in for Unity's engine API (UnityEngine.Object: names, null after Destroy, Instantiate, Destroy); not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId;
		int m_Id = ++s_NextId;
		string m_Name = "";
		internal bool m_Destroyed;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }
		public HideFlags hideFlags { get; set; }
		public int GetInstanceID() { return m_Id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// A destroyed object compares equal to null, as in Unity.
		public static implicit operator bool(Object o) { return (object)o != null && !o.m_Destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if ((object)a == null) return (object)b == null || b.m_Destroyed;
			if ((object)b == null) return a.m_Destroyed;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		internal virtual void DestroyNow() { m_Destroyed = true; }

		// Destroy takes effect at the end of the frame; DestroyImmediate at once.
		public static void Destroy(Object obj)
		{
			if (obj && !PlayerLoop.s_Doomed.Contains(obj)) PlayerLoop.s_Doomed.Add(obj);
		}
		public static void DestroyImmediate(Object obj) { if (obj) obj.DestroyNow(); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (go != null) go.m_KeepOnLoad = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type)
		{
			// Only components under the scene roots are collected, so
			// FindObjectsOfType(typeof(GameObject)) returns an empty array here, while Unity
			// returns the active GameObjects.
			List<Object> found = new List<Object>();
			foreach (GameObject root in PlayerLoop.s_Roots.ToArray())
				foreach (Component c in root.GetComponentsInChildren<Component>())
					if (type.IsInstanceOfType(c)) found.Add(c);
			return found.ToArray();
		}

		public static Object Instantiate(Object original) { return Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }

		// A GameObject (or a component's GameObject) is copied with its children and components; serialized
		// fields are copied, references into the copied hierarchy point at the copies. Then Awake/OnEnable run.
		static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			// A null original reaches MemberwiseClone and fails with a NullReferenceException,
			// whereas Unity's Instantiate throws an ArgumentException saying the object to
			// instantiate is null.
			if (src == null)
			{
				Object copy = (Object)original.MemberwiseClone();
				copy.m_Id = ++s_NextId;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> made = new List<Component>();
			GameObject go = CloneTree(src, null, map, made);
			go.name = src.name + "(Clone)";
			go.transform.localPosition = position ?? src.transform.position;
			go.transform.localRotation = rotation ?? src.transform.rotation;
			foreach (Component c in made) CopyFields(c, map[c], map, 0);
			go.Refresh();
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> made)
		{
			GameObject go = new GameObject(src.name, src.m_Placeholder, false, parent);
			go.m_Active = src.m_Active;
			go.layer = src.layer;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform) continue;
				map[c] = go.Attach(c.GetType());
				made.Add(c);
			}
			foreach (Transform child in src.transform.m_Children) CloneTree(child.gameObject, go.transform, map, made);
			return go;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldInfo f in SerializedFields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			Object o = v as Object;
			if ((object)o != null) return map.TryGetValue(o, out Object c) ? c : o;
			if (v == null || v is string || v.GetType().IsValueType) return v;
			Type t = v.GetType();
			if (v is Array a)
			{
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) n.Add(CopyValue(e, map, depth));
				return n;
			}
			// Past seven levels of nested plain classes, the copy shares the original's object
			// instead of copying it, while Unity's serializer stops at a depth of ten.
			if (t.Assembly != typeof(Object).Assembly && depth < 7)
			{
				object n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				CopyFields(v, n, map, depth + 1);
				return n;
			}
			return v;
		}

		static readonly Dictionary<Type, List<FieldInfo>> s_Fields = new Dictionary<Type, List<FieldInfo>>();

		// The fields Unity's serializer keeps: public or [SerializeField], not static, readonly or [NonSerialized],
		// of a type it can keep.
		internal static List<FieldInfo> SerializedFields(Type type)
		{
			if (s_Fields.TryGetValue(type, out List<FieldInfo> list)) return list;
			list = new List<FieldInfo>();
			for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly
						&& !f.IsDefined(typeof(NonSerializedAttribute), false) && Keepable(f.FieldType)) list.Add(f);
			s_Fields[type] = list;
			return list;
		}

		static bool Keepable(Type t)
		{
			if (t.IsArray) return Keepable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Keepable(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.Namespace == "UnityEngine"
				|| !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly;
		}
	}
}
