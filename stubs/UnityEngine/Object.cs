// Stand-in for the Unity 4 engine (assembly UnityEngine): Object with Unity's "fake null" after Destroy, Destroy, Instantiate, FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string mName = "";
		internal bool mDestroyed;

		public virtual string name
		{
			get { return mName; }
			set { mName = value; }
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object))
				return false;
			return this == (Object)other;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		// A destroyed object compares equal to null, as in Unity.
		internal static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.mDestroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a), bNull = IsNull(b);
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		// Destroyed at the end of the frame (or t seconds later).
		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			World.Destroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			World.DestroyNow(obj);
		}

		// Root objects only (a child goes with its scene, as in Unity).
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (go != null && go.transform.parent == null)
				go.mDontDestroy = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		// Components (or GameObjects) of the type on active objects of the scene.
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in World.LiveObjects())
			{
				if (type.IsAssignableFrom(typeof(GameObject)))
					found.Add(go);
				foreach (Component c in go.mComponents)
					if (type.IsInstanceOfType(c))
						found.Add(c);
			}
			return found.ToArray();
		}

		/// <summary>
		/// Unity throws an ArgumentException for a null original, while this stub fails with a
		/// NullReferenceException.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			if (original is Component)
				return Clone(((Component)original).gameObject, (Component)original);
			if (original is GameObject)
				return Clone((GameObject)original, null);
			// Unity copies such an object through its serializer, so its lists and serializable
			// class fields become separate copies; this shallow clone shares every reference field
			// with the original.
			Object copy = (Object)original.MemberwiseClone();
			copy.name = original.name + "(Clone)";
			return copy;
		}

		// Clones the hierarchy with its components; serialized fields are copied (Unity copies what it would
		// save), references into the cloned hierarchy are remapped to the clones.
		private static Object Clone(GameObject original, Component wanted)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> sources = new List<Component>();
			GameObject root = CloneTree(original, null, map, sources);
			foreach (Component c in sources)
				CopyFields(c, map[c], map);
			root.name = original.name + "(Clone)";
			root.mPrefab = false;
			World.AddRoot(root);
			World.Refresh(root);
			return wanted != null ? map[wanted] : root;
		}

		private static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> sources)
		{
			GameObject dst = new GameObject(src.name, true);
			dst.mActiveSelf = src.mActiveSelf;
			dst.mBlank = src.mBlank;
			dst.tag = src.tag;
			Transform st = src.transform, dt = dst.transform;
			dt.mLocalPosition = st.mLocalPosition;
			dt.mLocalEulerAngles = st.mLocalEulerAngles;
			dt.mLocalScale = st.mLocalScale;
			if (parent != null)
			{
				dt.mParent = parent;
				parent.mChildren.Add(dt);
			}
			map[src] = dst;
			map[st] = dt;
			foreach (Component c in src.mComponents)
			{
				if (c is Transform)
					continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				dst.Attach(copy);
				map[c] = copy;
				sources.Add(c);
			}
			foreach (Transform child in st.mChildren)
				CloneTree(child.gameObject, dt, map, sources);
			return dst;
		}

		private static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour)
				((Behaviour)dst).mEnabled = ((Behaviour)src).mEnabled;
			for (Type t = src.GetType(); t != null && t.Assembly != typeof(Object).Assembly || IsBuiltIn(t); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (t.Assembly == typeof(Object).Assembly || SceneFill.IsSerialized(f))
						f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
				}
			}
		}

		// The engine's own components (Collider, AudioSource ...) are copied whole.
		private static bool IsBuiltIn(Type t)
		{
			return t != null && t.Assembly == typeof(Object).Assembly && t != typeof(Object) && t != typeof(Component)
				&& t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform);
		}

		private static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			// A null field of a serializable class type stays null in the copy, while Unity's
			// serializer gives the clone a new default instance.
			if (v == null || v is string || v.GetType().IsValueType)
				return v;
			Object o = v as Object;
			if (!ReferenceEquals(o, null))
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			if (v is Array)
			{
				Array a = (Array)((Array)v).Clone();
				for (int i = 0; i < a.Length; i++)
					a.SetValue(CopyValue(a.GetValue(i), map, depth), i);
				return a;
			}
			if (v is IList && v.GetType().IsGenericType)
			{
				IList list = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (IList)v)
					list.Add(CopyValue(e, map, depth));
				return list;
			}
			if (!SceneFill.IsSerializableType(v.GetType()) || depth > 7)
				return v;
			Type type = v.GetType();
			object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (SceneFill.IsSerialized(f))
					f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
			return copy;
		}
	}
}
