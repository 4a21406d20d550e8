// Stand-in for the Unity 4 engine (assembly UnityEngine): Transform hierarchy, Find by path, local/world positions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform mParent;
		internal readonly List<Transform> mChildren = new List<Transform>();
		internal Vector3 mLocalPosition;
		internal Vector3 mLocalEulerAngles;
		internal Vector3 mLocalScale = Vector3.one;

		public Vector3 localPosition
		{
			get { return mLocalPosition; }
			set { mLocalPosition = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return mLocalEulerAngles; }
			set { mLocalEulerAngles = value; }
		}

		public Vector3 localScale
		{
			get { return mLocalScale; }
			set { mLocalScale = value; }
		}

		public Vector3 position
		{
			get { return mParent == null ? mLocalPosition : mParent.TransformPoint(mLocalPosition); }
			set { mLocalPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}

		public Transform root
		{
			get { return mParent == null ? this : mParent.root; }
		}

		public int childCount
		{
			get { return mChildren.Count; }
		}

		public Transform GetChild(int index)
		{
			return mChildren[index];
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(mChildren).GetEnumerator();
		}

		// Setting the parent keeps the world position and scale, as in Unity 4.
		public Transform parent
		{
			get { return mParent; }
			set
			{
				if (ReferenceEquals(value, mParent))
					return;
				Vector3 world = position, scale = LossyScale();
				if (mParent == null)
					World.RemoveRoot(gameObject);
				else
					mParent.mChildren.Remove(this);
				mParent = value;
				if (value == null)
					World.AddRoot(gameObject);
				else
					value.mChildren.Add(this);
				position = world;
				Vector3 ps = value == null ? Vector3.one : value.LossyScale();
				mLocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
				World.Refresh(gameObject);
			}
		}

		// Each '/'-separated name is looked up among the children; a missing one is made blank (SceneFill).
		public Transform Find(string name)
		{
			// Unity's Transform.Find returns null for a missing name instead of creating a child.
			Transform t = this;
			foreach (string part in name.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
			{
				Transform c = t.Child(part);
				if (c == null && t.gameObject.mFilledByScripts)
					return null;
				t = c ?? SceneFill.BlankChild(part, t).transform;
			}
			return t;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		internal Transform Child(string name)
		{
			foreach (Transform c in mChildren)
				if (c.gameObject.name == name)
					return c;
			return null;
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			for (Transform t = this; t != null; t = t.mParent)
				p = t.mLocalPosition + Rotate(t.mLocalEulerAngles, Vector3.Scale(t.mLocalScale, p), 1f);
			return p;
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (mParent != null)
				p = mParent.InverseTransformPoint(p);
			Vector3 v = Rotate(mLocalEulerAngles, p - mLocalPosition, -1f);
			return new Vector3(Div(v.x, mLocalScale.x), Div(v.y, mLocalScale.y), Div(v.z, mLocalScale.z));
		}

		internal Vector3 LossyScale()
		{
			return mParent == null ? mLocalScale : Vector3.Scale(mParent.LossyScale(), mLocalScale);
		}

		private static float Div(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}

		// Unity's Euler order: z, then x, then y (sign -1 undoes it: y, x, z reversed).
		internal static Vector3 Rotate(Vector3 euler, Vector3 v, float sign)
		{
			if (euler.x == 0f && euler.y == 0f && euler.z == 0f)
				return v;
			if (sign > 0f)
				return RotY(euler.y, RotX(euler.x, RotZ(euler.z, v)));
			return RotZ(-euler.z, RotX(-euler.x, RotY(-euler.y, v)));
		}

		private static Vector3 RotX(float deg, Vector3 v)
		{
			float c = Mathf.Cos(deg * Mathf.Deg2Rad), s = Mathf.Sin(deg * Mathf.Deg2Rad);
			return new Vector3(v.x, c * v.y - s * v.z, s * v.y + c * v.z);
		}

		private static Vector3 RotY(float deg, Vector3 v)
		{
			float c = Mathf.Cos(deg * Mathf.Deg2Rad), s = Mathf.Sin(deg * Mathf.Deg2Rad);
			return new Vector3(c * v.x + s * v.z, v.y, -s * v.x + c * v.z);
		}

		private static Vector3 RotZ(float deg, Vector3 v)
		{
			float c = Mathf.Cos(deg * Mathf.Deg2Rad), s = Mathf.Sin(deg * Mathf.Deg2Rad);
			return new Vector3(c * v.x - s * v.y, s * v.x + c * v.y, v.z);
		}
	}
}
