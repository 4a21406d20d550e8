// Stand-in for the Unity 4 engine (assembly UnityEngine): MonoBehaviour, coroutines and messages by method name (private methods too).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Script base class and the coroutine and by-name call machinery behind it. StartCoroutine
	/// wraps the routine in a Coroutine and hands it to World, which runs its first step at once
	/// and later resumes it by what it yielded. Messages looks methods up by name and parameter
	/// count, with a per-type cache, and invokes them with exceptions logged. It also delivers
	/// SendMessage to the scripts of live objects.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken;
		internal bool mStarted;

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Messages.Find(GetType(), methodName, 0);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return StartCoroutine((IEnumerator)Messages.Invoke(this, m, null));
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.IsLive)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.mOwner = this;
			c.mRoutine = routine;
			World.StartCoroutine(c);
			return c;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			World.StopCoroutines(this, routine);
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float mSeconds;

		public WaitForSeconds(float seconds)
		{
			mSeconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour mOwner;
		internal IEnumerator mRoutine;
		internal bool mDone;
		internal object mWait;		// what the routine last yielded
		internal float mWakeTime;
		internal int mFrame;

		internal Coroutine()
		{
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1,
	}

	// Calls script methods by name as Unity does: any visibility, declared on the class or a base class.
	internal static class Messages
	{
		private static readonly Dictionary<Tuple<Type, string, int>, MethodInfo> sCache = new Dictionary<Tuple<Type, string, int>, MethodInfo>();

		internal static MethodInfo Find(Type type, string name, int args)
		{
			Tuple<Type, string, int> key = Tuple.Create(type, name, args);
			MethodInfo found;
			if (sCache.TryGetValue(key, out found))
				return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == args && !m.IsGenericMethodDefinition)
						found = m;
			sCache[key] = found;
			return found;
		}

		// Script exceptions are logged and the engine goes on, as in Unity.
		internal static object Invoke(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				return null;
			}
		}

		internal static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = Find(mb.GetType(), name, 0);
			if (m != null)
				Invoke(mb, m, null);
		}

		internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options, bool children)
		{
			bool received = false;
			List<GameObject> targets = new List<GameObject>();
			Collect(go, children, targets);
			foreach (GameObject target in targets)
			{
				foreach (Component c in target.mComponents.ToArray())
				{
					if (!(c is MonoBehaviour) || c.mDestroyed)
						continue;
					MethodInfo m = Find(c.GetType(), name, 1);
					MethodInfo m0 = Find(c.GetType(), name, 0);
					if (m != null && (hasValue || m0 == null))
					{
						received = true;
						if (!hasValue)
							Debug.LogError("Failed to call function " + name + " of class " + c.GetType().Name + ". Calling function " + name + " with no parameters but the function requires 1.");
						else
							Invoke(c, m, new object[] { Convert(value, m.GetParameters()[0].ParameterType) });
					}
					else if (m0 != null)
					{
						received = true;
						Invoke(c, m0, null);
					}
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		private static void Collect(GameObject go, bool children, List<GameObject> targets)
		{
			if (!go.IsLive)
				return;
			targets.Add(go);
			if (children)
				foreach (Transform child in go.transform.mChildren)
					Collect(child.gameObject, true, targets);
		}

		private static object Convert(object value, Type type)
		{
			if (value != null && !type.IsInstanceOfType(value) && value is IConvertible && (type.IsPrimitive || type.IsEnum))
				return type.IsEnum ? Enum.ToObject(type, value) : System.Convert.ChangeType(value, type);
			return value;
		}
	}
}
