// Stand-in for the Unity engine's Android bridge, acting as the device: the storage plug-in answers two
// folders under Application.persistentDataPath and the package manager lists the packages the host names.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class AndroidDevice
	{
		/// <summary>Packages the device has installed (none unless the host names some).</summary>
		public static List<string> installedPackages = new List<string>();
		/// <summary>False: the device has no external storage, and its path is empty.</summary>
		public static bool externalStorage = true;

		internal static string folder(string name)
		{
			string path = Path.Combine(Application.persistentDataPath, name);
			Directory.CreateDirectory(path);
			return path + "/";
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		protected object value;
		public AndroidJavaObject(object value) { this.value = value; }

		public T Call<T>(string method, params object[] args)
		{
			if (method == "getPackageManager") return (T)(object)new AndroidJavaObject("packageManager");
			if (method == "getInstalledPackages") return (T)(object)new AndroidJavaObject(new List<string>(AndroidDevice.installedPackages));
			List<string> list = (List<string>)value;
			if (method == "size") return (T)(object)list.Count;
			if (method == "get") return (T)(object)new AndroidJavaObject(list[(int)args[0]]);
			throw new NotSupportedException(method);
		}

		public T Get<T>(string field)
		{
			if (field == "packageName") return (T)value;
			throw new NotSupportedException(field);
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string field)
		{
			if (field == "currentActivity") return (T)(object)new AndroidJavaObject("activity");
			throw new NotSupportedException(field);
		}

		public T CallStatic<T>(string method, params object[] args)
		{
			if (method == "GetInternalStoragePath") return (T)(object)AndroidDevice.folder("internal");
			if (method == "GetExternalStoragePath") return (T)(object)(AndroidDevice.externalStorage ? AndroidDevice.folder("external") : "");
			throw new NotSupportedException(method);
		}
	}
}
