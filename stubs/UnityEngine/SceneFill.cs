// Stand-in for the Unity 4 engine (assembly UnityEngine): what a scene file would hold, filled in since no scene is written.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	// The fill rules (all of them, here):
	// 1. When a component is added, its null serialized fields (public or [SerializeField]; not static or readonly;
	//    declared by script classes, not the engine) get what the scene would have held:
	//    - GameObject: a blank child object named after the field;
	//    - a concrete component type: a blank child named after the field with that component added (its Awake etc.
	//      run as usual once active); a type that is already being filled further up is left null (no endless chain);
	//    - string: ""; an array or List<> of a serializable element type: empty.
	// 2. Transform.Find/FindChild of a missing path creates the blank children along it, except directly under an
	//    object the host marked EngineHost.FilledByScripts (there it is null).
	// 3. A blank object answers GetComponent<T>()/GetComponent(Type)/GetComponent(string) for a missing concrete
	//    component type by adding it.
	// 4. Resources.Load/LoadAll and AssetBundle.Load return a blank placeholder of the requested type (the same one for
	//    the same path): a GameObject or component placeholder sits on a prefab, outside the scene (not updated, not found
	//    by Find) until Instantiate'd; other assets are plain objects named after the path; a TextAsset is empty.
	internal static class SceneFill
	{
		private static readonly List<Type> sFilling = new List<Type>();
		private static readonly Dictionary<string, Object> sPlaceholders = new Dictionary<string, Object>();
		private static readonly Dictionary<string, Type> sScriptTypes = new Dictionary<string, Type>();

		internal static void Fill(Component c)
		{
			sFilling.Add(c.GetType());
			try
			{
				for (Type t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!IsSerialized(f) || f.GetValue(c) != null)
							continue;
						Type ft = f.FieldType;
						if (ft == typeof(string))
							f.SetValue(c, "");
						else if (ft.IsArray)
							f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
						else if (ft.IsGenericType)
							f.SetValue(c, Activator.CreateInstance(ft));
						else if (ft == typeof(GameObject))
							f.SetValue(c, BlankChild(f.Name, c.transform));
						else if (ft == typeof(Transform))
							f.SetValue(c, BlankChild(f.Name, c.transform).transform);
						else if (IsFillable(ft) && !sFilling.Contains(ft))
							f.SetValue(c, BlankChild(f.Name, c.transform).AddComponent(ft));
					}
				}
			}
			finally
			{
				sFilling.RemoveAt(sFilling.Count - 1);
			}
		}

		internal static GameObject BlankChild(string name, Transform parent)
		{
			GameObject go = new GameObject(name, true);
			go.mPrefab = false;
			go.mBlank = true;
			go.transform.mParent = parent;
			parent.mChildren.Add(go.transform);
			return go;
		}

		internal static Object Placeholder(string path, Type type)
		{
			string key = path + "|" + type.FullName;
			Object o;
			if (sPlaceholders.TryGetValue(key, out o) && o != null)
				return o;
			string name = path.Substring(path.LastIndexOfAny(new char[] { '/', ':' }) + 1);
			if (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject go = new GameObject(name, true);
				go.mBlank = true;
				o = type == typeof(GameObject) || type == typeof(Object) ? go : (Object)go.GetComponent(type);
			}
			else
			{
				o = (Object)Activator.CreateInstance(type, true);
				o.name = name;
			}
			sPlaceholders[key] = o;
			return o;
		}

		internal static bool IsFillable(Type t)
		{
			return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters
				&& t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour);
		}

		// A component class by its name (GetComponent(string)).
		internal static Type ScriptType(string name)
		{
			Type found;
			if (sScriptTypes.TryGetValue(name, out found))
				return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try
				{
					types = a.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				foreach (Type t in types)
					if (t != null && t.Name == name && IsFillable(t))
						found = t;
			}
			if (found != null)
				sScriptTypes[name] = found;
			return found;
		}

		internal static bool IsSerialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
				&& IsSerializableType(f.FieldType);
		}

		// What Unity 4 saves: primitives, enums, strings, engine objects, [Serializable] script classes/structs,
		// and one-dimensional arrays or List<> of those.
		internal static bool IsSerializableType(Type t)
		{
			if (t.IsArray)
				return t.GetArrayRank() == 1 && IsElement(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return IsElement(t.GetGenericArguments()[0]);
			return IsElement(t);
		}

		private static bool IsElement(Type t)
		{
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t)
					&& !(t.Namespace ?? "").StartsWith("System"));
		}

		internal static void Reset()
		{
			foreach (Object o in sPlaceholders.Values)
				World.DestroyNow(o is Component ? ((Component)o).gameObject : o);
			sPlaceholders.Clear();
		}
	}
}
