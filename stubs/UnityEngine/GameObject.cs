// Stand-in for the Unity 4 engine (assembly UnityEngine): GameObject with components, active state, Find and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		internal Transform mTransform;
		internal bool mActiveSelf = true;
		internal bool mBlank;			// made by SceneFill: answers GetComponent of a missing type by adding it
		internal bool mPrefab;			// a root outside the scene (loaded asset) until Instantiate'd
		internal bool mDontDestroy;
		internal bool mFilledByScripts;	// its children are the scripts' own: Transform.Find invents none under it
		internal bool mDying;

		public string tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, false)
		{
		}

		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type t in components)
				AddComponent(t);
		}

		internal GameObject(string name, bool prefab)
		{
			this.name = name;
			mPrefab = prefab;
			mTransform = new Transform();
			Attach(mTransform);
			if (!prefab)
				World.AddRoot(this);
		}

		internal void Attach(Component c)
		{
			c.mGameObject = this;
			mComponents.Add(c);
			World.Register(c);
		}

		public Transform transform
		{
			get { return mTransform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return mActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get { return mActiveSelf && (mTransform.mParent == null || mTransform.mParent.gameObject.activeInHierarchy); }
		}

		// Active in the scene: what gets messages, updates and Find.
		internal bool IsLive
		{
			get
			{
				for (Transform t = mTransform; !mDestroyed; t = t.mParent)
				{
					if (!t.mGameObject.mActiveSelf || t.mGameObject.mDying)
						return false;
					if (t.mParent == null)
						return !t.mGameObject.mPrefab;
				}
				return false;
			}
		}

		public void SetActive(bool value)
		{
			if (mActiveSelf == value)
				return;
			mActiveSelf = value;
			World.Refresh(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.m_Type) == null)
					AddComponent(req.m_Type);
			Component c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			SceneFill.Fill(c);
			World.RefreshComponent(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in mComponents)
				if (type.IsInstanceOfType(c))
					return c;
			// On an object made by SceneFill (mBlank), a missing type that SceneFill.IsFillable
			// accepts is added with AddComponent and returned, so the caller gets a fresh
			// component where Unity gives null; on any other object a missing type gives null, as
			// in Unity.
			return mBlank && SceneFill.IsFillable(type) ? AddComponent(type) : null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in mComponents)
				if (c.GetType().Name == type)
					return c;
			Type t = SceneFill.ScriptType(type);
			// Likewise by name: a script type SceneFill.ScriptType finds is added on a blank
			// object instead of giving null.
			return mBlank && t != null ? AddComponent(t) : null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<T> found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}

		private static void Collect<T>(GameObject go, bool includeInactive, List<T> found) where T : Component
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			foreach (Component c in go.mComponents)
				if (c is T)
					found.Add((T)c);
			foreach (Transform child in go.mTransform.mChildren)
				Collect(child.gameObject, includeInactive, found);
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Messages.Send(this, methodName, null, false, options, false);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Messages.Send(this, methodName, value, true, options, false);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			Messages.Send(this, methodName, null, false, options, true);
		}

		/// <summary>
		/// Searches only active scene objects; a tag that is not defined gives null in this stub,
		/// unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in World.LiveObjects())
				if (go.tag == tag)
					return go;
			return null;
		}

		// By name, or by path ("/Root/Child" from a root, "A/B" from any object named A); active objects only.
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject go in World.LiveObjects())
			{
				if (go.name != parts[0] || (name.StartsWith("/") && go.mTransform.mParent != null))
					continue;
				Transform t = go.mTransform;
				for (int i = 1; i < parts.Length && t != null; i++)
					t = t.Child(parts[i]);
				if (t != null && t.gameObject.IsLive)
					return t.gameObject;
			}
			return null;
		}
	}
}
