// Stand-in for the Android device behind AndroidJavaClass / AndroidJavaObject: a plain stand-in
// that logs each call with its class, method and arguments. The device has no other app installed.
namespace UnityEngine
{
	using System;
	using System.IO;

	public class AndroidJavaObject : IDisposable
	{
		internal string name;
		object[] args;

		internal AndroidJavaObject () {}

		public AndroidJavaObject (string className, params object[] args)
		{
			this.name = className + "(" + string.Join (", ", args) + ")";
			this.args = args;
			Debug.Log ("Android: new " + name);
		}

		public void Call (string methodName, params object[] args) { Call<AndroidJavaObject> (methodName, args); }

		// A call that returns an object returns a new one standing for it.
		public T Call<T> (string methodName, params object[] args)
		{
			string call = name + "." + methodName + "(" + string.Join (", ", args) + ")";
			Debug.Log ("Android: " + call);
			if (methodName == "startActivity" && args[0] == null)
				throw new Exception ("java.lang.NullPointerException: " + call);
			if (methodName == "exists")
				return (T) (object) File.Exists ((string) this.args[0]);
			if (methodName == "getLaunchIntentForPackage" || typeof (T) != typeof (AndroidJavaObject))
				return default (T);
			return (T) (object) new AndroidJavaObject { name = call };
		}

		public T CallStatic<T> (string methodName, params object[] args) { return Call<T> (methodName, args); }

		public T GetStatic<T> (string fieldName)
		{
			string field = name + "." + fieldName;
			return (T) (typeof (T) == typeof (string) ? field : (object) new AndroidJavaObject { name = field });
		}

		public void Dispose () {}

		public override string ToString () { return name; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) { name = className; }
	}
}
