// Stand-in for Unity's engine API (UnityEngine.AndroidJavaObject, AndroidJavaClass); not Unity. There is no
// Android here: calls on a Java class that stubs/ registers go to its stand-in, any other call answers the
// plain default of its type.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public delegate object JavaCall(AndroidJavaObject self, string method, object[] args);

		static readonly Dictionary<string, JavaCall> s_handlers = new Dictionary<string, JavaCall>();

		// Stand-in only: routes the calls on javaClassName (and its "<init>") to handler.
		public static void Register(string javaClassName, JavaCall handler) { s_handlers[javaClassName] = handler; }

		public string ClassName { get; private set; }
		public object[] ConstructorArgs { get; private set; }

		public AndroidJavaObject(string className, params object[] args) : this(className)
		{
			ConstructorArgs = args;
			JavaCall handler;
			if (className != null && s_handlers.TryGetValue(className, out handler))
				handler(this, "<init>", args);
		}

		// An object of className that no constructor made (a class, or an unbound object when null).
		protected AndroidJavaObject(string className) { ClassName = className; ConstructorArgs = new object[0]; }

		T Answer<T>(string method, object[] args)
		{
			JavaCall handler;
			if (ClassName != null && s_handlers.TryGetValue(ClassName, out handler))
			{
				object r = handler(this, method, args ?? new object[0]);
				if (r == null) return default(T);
				return r is T ? (T)r : (T)Convert.ChangeType(r, typeof(T));
			}
			if (typeof(T) == typeof(string)) return (T)(object)"";
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject((string)null);
			return default(T);
		}

		public void Call(string methodName, params object[] args) { Answer<object>(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return Answer<T>(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(methodName, args); }
		public T Get<T>(string fieldName) { return Answer<T>(fieldName, null); }
		public T GetStatic<T>(string fieldName) { return Answer<T>(fieldName, null); }

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
