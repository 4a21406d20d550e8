// Stand-in for the Unity 4 engine (assembly UnityEngine): the frame loop and EngineHost, through which the start (Player) and tests drive it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace UnityEngine
{
	// Stand-in only, not a Unity class: the host's handle on the engine. Single-threaded: all script code
	// runs on the thread that calls Frame (WWW replies are observed there too).
	public static class EngineHost
	{
		// Scene name -> builder that creates the scene's objects (what the scene file would hold). As after
		// reading a scene file, Awake/OnEnable of what it creates run once the builder has returned.
		public static void RegisterScene(string name, Action build)
		{
			World.sScenes[name] = build;
		}

		// The object's children are made by the scripts at run time (a grid's cards), none by the scene: Transform.Find
		// invents no blank child under it, a missing one is null as in Unity.
		public static void FilledByScripts(GameObject go)
		{
			go.mFilledByScripts = true;
		}

		// A fresh world: everything destroyed, scene registry, pending loads, coroutines and quit flag cleared, time 0.
		public static void Reset()
		{
			World.Reset();
		}

		// One frame: pending Start, FixedUpdate steps, Update, coroutines due, end-of-frame coroutines,
		// destroys due, OnApplicationQuit after Application.Quit, pending level loads.
		public static void Frame(float deltaTime)
		{
			World.Frame(deltaTime);
		}

		// Runs frames of FrameTime until done() or timeoutSeconds of game time; game time is paced to the
		// wall clock (it never runs ahead of real time), so network replies and real-time timeouts keep
		// their proportion. Returns done().
		public static bool RunUntil(Func<bool> done, float timeoutSeconds)
		{
			Stopwatch clock = Stopwatch.StartNew();
			float elapsed = 0f;
			while (!done())
			{
				if (elapsed >= timeoutSeconds)
					return false;
				float step = FrameTime;
				World.Frame(step);
				elapsed += step;
				int ahead = (int)(elapsed * 1000f - clock.ElapsedMilliseconds);
				if (ahead > 0)
					Thread.Sleep(ahead);
			}
			return true;
		}

		// 1 / Application.targetFrameRate, or 1/30 s when it is not set.
		public static float FrameTime
		{
			get { return Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 1f / 30f; }
		}

		// The scene's root objects (DontDestroyOnLoad ones included), in creation order.
		public static GameObject[] Roots()
		{
			return World.sRoots.ToArray();
		}

		// The pointer's point on the screen (Input.mousePosition), in pixels from the bottom left.
		public static Vector3 Pointer
		{
			get { return Input.sMousePosition; }
			set { Input.sMousePosition = value; }
		}

		// Set by Application.Quit().
		public static bool QuitRequested
		{
			get { return Application.sQuit; }
		}
	}

	internal static class World
	{
		internal static readonly List<GameObject> sRoots = new List<GameObject>();
		internal static readonly Dictionary<string, Action> sScenes = new Dictionary<string, Action>();
		private static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
		private static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
		private static readonly List<KeyValuePair<Object, float>> sDestroys = new List<KeyValuePair<Object, float>>();
		private static readonly List<KeyValuePair<string, bool>> sLoads = new List<KeyValuePair<string, bool>>();
		private static int sFrame;
		private static bool sQuitSent;
		private static bool sBuilding;

		internal static void AddRoot(GameObject go)
		{
			if (!go.mPrefab && !sRoots.Contains(go))
				sRoots.Add(go);
		}

		internal static void RemoveRoot(GameObject go)
		{
			sRoots.Remove(go);
		}

		internal static void Register(Component c)
		{
			if (c is MonoBehaviour)
				sBehaviours.Add((MonoBehaviour)c);
		}

		// Active objects of the scene, depth first from the roots.
		internal static List<GameObject> LiveObjects()
		{
			List<GameObject> all = new List<GameObject>();
			foreach (GameObject root in sRoots.ToArray())
				AddLive(root, all);
			return all;
		}

		private static void AddLive(GameObject go, List<GameObject> all)
		{
			if (!go.IsLive)
				return;
			all.Add(go);
			foreach (Transform child in go.transform.mChildren.ToArray())
				AddLive(child.gameObject, all);
		}

		// After a change of active state: Awake (once) and OnEnable for what became active, OnDisable for the rest.
		internal static void Refresh(GameObject go)
		{
			foreach (Component c in go.mComponents.ToArray())
				RefreshComponent(c);
			foreach (Transform child in go.transform.mChildren.ToArray())
				Refresh(child.gameObject);
		}

		internal static void RefreshComponent(Component c)
		{
			Behaviour b = c as Behaviour;
			MonoBehaviour mb = c as MonoBehaviour;
			if (b == null || c.mDestroyed || sBuilding)
				return;
			bool live = c.gameObject.IsLive && !c.mDying;
			if (live && mb != null && !mb.mAwoken)
			{
				mb.mAwoken = true;
				Messages.Call(mb, "Awake");
				live = c.gameObject.IsLive && !c.mDying && !c.mDestroyed;
			}
			bool on = live && b.mEnabled;
			if (on && !b.mEnableCalled)
			{
				b.mEnableCalled = true;
				if (mb != null)
					Messages.Call(mb, "OnEnable");
			}
			else if (!on && b.mEnableCalled)
			{
				b.mEnableCalled = false;
				if (mb != null)
					Messages.Call(mb, "OnDisable");
			}
			if (!live && mb != null)
				StopCoroutines(mb, null);
		}

		internal static void Destroy(Object obj, float t)
		{
			if (!Object.IsNull(obj))
				sDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj))
				return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null)
			{
				go.mDying = true;
				Refresh(go);
				List<Component> all = new List<Component>();
				foreach (Component each in go.GetComponentsInChildren<Component>(true))
					all.Add(each);
				foreach (Component each in all)
					if (each is MonoBehaviour && ((MonoBehaviour)each).mAwoken)
						Messages.Call((MonoBehaviour)each, "OnDestroy");
				if (go.transform.mParent == null)
					RemoveRoot(go);
				else
					go.transform.mParent.mChildren.Remove(go.transform);
				foreach (Component each in all)
				{
					each.gameObject.mDestroyed = true;
					Forget(each);
				}
			}
			else if (c is Transform)
				Debug.LogError("Can't destroy Transform component of '" + c.name + "'.");
			else if (c != null)
			{
				c.mDying = true;
				RefreshComponent(c);
				if (c is MonoBehaviour && ((MonoBehaviour)c).mAwoken)
					Messages.Call((MonoBehaviour)c, "OnDestroy");
				c.gameObject.mComponents.Remove(c);
				Forget(c);
			}
			else
				obj.mDestroyed = true;
		}

		private static void Forget(Component c)
		{
			c.mDestroyed = true;
			if (c is MonoBehaviour)
			{
				sBehaviours.Remove((MonoBehaviour)c);
				StopCoroutines((MonoBehaviour)c, null);
			}
		}

		internal static void StartCoroutine(Coroutine c)
		{
			sCoroutines.Add(c);
			Step(c);
		}

		internal static void StopCoroutines(MonoBehaviour owner, System.Collections.IEnumerator routine)
		{
			foreach (Coroutine c in sCoroutines)
				if (ReferenceEquals(c.mOwner, owner) && (routine == null || c.mRoutine == routine))
					c.mDone = true;
		}

		private static void Step(Coroutine c)
		{
			bool more;
			try
			{
				more = c.mRoutine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more || c.mDone)
			{
				c.mDone = true;
				return;
			}
			c.mWait = c.mRoutine.Current;
			c.mFrame = sFrame;
			if (c.mWait is WaitForSeconds)
				c.mWakeTime = Time.time + ((WaitForSeconds)c.mWait).mSeconds;
		}

		// What a coroutine yielded decides when it goes on: null or anything else the next frame,
		// WaitForSeconds when the time has come, a Coroutine when it is done, a WWW when it is done,
		// WaitForEndOfFrame at the end of the frame.
		private static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in sCoroutines.ToArray())
			{
				if (c.mDone)
					continue;
				object w = c.mWait;
				bool due;
				if (w is WaitForEndOfFrame)
					due = endOfFrame;
				else if (endOfFrame)
					due = false;
				else if (w is Coroutine)
					due = ((Coroutine)w).mDone;
				else if (w is WWW)
					due = ((WWW)w).isDone;
				else if (w is WaitForSeconds)
					due = sFrame > c.mFrame && Time.time >= c.mWakeTime;
				else
					due = sFrame > c.mFrame;
				if (due)
					Step(c);
			}
			sCoroutines.RemoveAll(c => c.mDone);
		}

		private static void CallAll(string message, bool startedOnly)
		{
			foreach (MonoBehaviour mb in sBehaviours.ToArray())
				if (!mb.mDestroyed && mb.mEnableCalled && (mb.mStarted || !startedOnly))
					Messages.Call(mb, message);
		}

		internal static void Frame(float deltaTime)
		{
			sFrame++;
			Time.Advance(deltaTime);
			foreach (MonoBehaviour mb in sBehaviours.ToArray())
			{
				if (!mb.mDestroyed && mb.mEnableCalled && !mb.mStarted)
				{
					mb.mStarted = true;
					Messages.Call(mb, "Start");
				}
			}
			while (Time.sFixedTime + Time.fixedDeltaTime <= Time.sTime)
			{
				Time.sFixedTime += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				CallAll("FixedUpdate", true);
				Time.deltaTime = deltaTime;
			}
			CallAll("Update", true);
			ResumeCoroutines(false);
			ResumeCoroutines(true);
			foreach (KeyValuePair<Object, float> d in sDestroys.ToArray())
			{
				if (d.Value <= Time.time)
				{
					sDestroys.Remove(d);
					DestroyNow(d.Key);
				}
			}
			if (Application.sQuit && !sQuitSent)
			{
				sQuitSent = true;
				CallAll("OnApplicationQuit", false);
			}
			foreach (KeyValuePair<string, bool> load in sLoads.ToArray())
			{
				sLoads.Remove(load);
				if (!load.Value)
					foreach (GameObject root in sRoots.ToArray())
						if (!root.mDontDestroy)
							DestroyNow(root);
				sBuilding = true;
				try
				{
					sScenes[load.Key]();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
				sBuilding = false;
				foreach (GameObject root in sRoots.ToArray())
					Refresh(root);
			}
		}

		internal static void LoadLevel(string name, bool additive)
		{
			if (name == null || !sScenes.ContainsKey(name))
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
			else
				sLoads.Add(new KeyValuePair<string, bool>(name, additive));
		}

		internal static void Reset()
		{
			while (sRoots.Count > 0)			// a script's OnDisable/OnDestroy may make a new object (a singleton)
				foreach (GameObject root in sRoots.ToArray())
					DestroyNow(root);
			SceneFill.Reset();
			sRoots.Clear();
			sBehaviours.Clear();
			sCoroutines.Clear();
			sDestroys.Clear();
			sLoads.Clear();
			sScenes.Clear();
			sFrame = 0;
			sQuitSent = false;
			Time.Reset();
			Application.Reset();
			Input.sMousePosition = Vector3.zero;
			Social.Active = null;
		}
	}
}
