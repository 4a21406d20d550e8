// Stand-in for the Unity 4 engine (assembly UnityEngine): Application (a desktop player, scenes by name), Time, Screen, Input, SystemInfo.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
	}

	public enum SystemLanguage
	{
		English = 10,
		French = 14,
		Korean = 23,
	}

	public static class Application
	{
		internal static bool sQuit;

		public static int targetFrameRate = -1;
		public static bool runInBackground;

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.LinuxPlayer; }
		}

		public static bool isEditor
		{
			get { return false; }
		}

		public static SystemLanguage systemLanguage
		{
			get { return SystemLanguage.English; }
		}

		// The data folder beside the program (the build copies src/Data there).
		public static string dataPath
		{
			get { return Path.Combine(AppContext.BaseDirectory, "Data"); }
		}

		public static string persistentDataPath
		{
			get
			{
				string path = Path.Combine(AppContext.BaseDirectory, "Persistent");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		// Destroys every root object not marked DontDestroyOnLoad, then runs the scene's registered
		// builder (EngineHost.RegisterScene), at the end of the frame.
		public static void LoadLevel(string name)
		{
			World.LoadLevel(name, false);
		}

		public static void LoadLevelAdditive(string name)
		{
			World.LoadLevel(name, true);
		}

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL: " + url);
		}

		public static void Quit()
		{
			sQuit = true;
		}

		internal static void Reset()
		{
			sQuit = false;
			targetFrameRate = -1;
		}
	}

	public static class Time
	{
		internal static double sTime;
		internal static double sFixedTime;
		private static float sFixedDeltaTime = 0.02f;

		public static float deltaTime { get; internal set; }

		public static float time
		{
			get { return (float)sTime; }
		}

		public static float realtimeSinceStartup
		{
			get { return (float)sTime; }
		}

		public static float fixedDeltaTime
		{
			get { return sFixedDeltaTime; }
			set { sFixedDeltaTime = value; }
		}

		internal static void Advance(float dt)
		{
			deltaTime = dt;
			sTime += dt;
		}

		internal static void Reset()
		{
			sTime = 0;
			sFixedTime = 0;
			deltaTime = 0f;
			sFixedDeltaTime = 0.02f;
		}
	}

	public static class Screen
	{
		public static int width
		{
			get { return 480; }
		}

		public static int height
		{
			get { return 800; }
		}
	}

	public enum KeyCode
	{
		Escape = 27,
	}

	// No keyboard: no key is ever pressed. The pointer is where the host puts it (EngineHost.Pointer).
	public static class Input
	{
		internal static Vector3 sMousePosition;

		public static Vector3 mousePosition
		{
			get { return sMousePosition; }
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return false;
		}
	}

	public static class QualitySettings
	{
		public static int vSyncCount = 1;
	}

	public static class SystemInfo
	{
		private static string sDeviceId;

		// Stable per machine: a hash of the machine id (or host name).
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (sDeviceId == null)
				{
					string seed = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
					sDeviceId = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(seed))).ToLowerInvariant();
				}
				return sDeviceId;
			}
		}
	}
}
