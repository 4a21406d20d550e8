// Stand-in for the Unity 4 engine (assembly UnityEngine): plain built-in components and assets (no rendering, no sound), Resources, AssetBundle.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		// The first enabled camera tagged "MainCamera" in the scene.
		public static Camera main
		{
			get
			{
				foreach (Camera c in allCameras)
					if (c.tag == "MainCamera")
						return c;
				return null;
			}
		}

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> found = new List<Camera>();
				foreach (Object o in FindObjectsOfType(typeof(Camera)))
					if (((Camera)o).enabled)
						found.Add((Camera)o);
				return found.ToArray();
			}
		}

		// An orthographic camera of size 1 (NGUI's): the screen spans -1..1 in height around the camera.
		public Ray ScreenPointToRay(Vector3 position)
		{
			float aspect = (float)Screen.width / Screen.height;
			Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * aspect, position.y / Screen.height * 2f - 1f, 0f);
			Vector3 origin = transform.TransformPoint(local);
			return new Ray(origin, transform.TransformPoint(local + new Vector3(0f, 0f, 1f)) - origin);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;

		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		// The world-space box around the corners of the box of the collider's size on the object.
		public override Bounds bounds
		{
			get
			{
				Bounds b = new Bounds(transform.position, Vector3.zero);
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
					b.Encapsulate(transform.TransformPoint(Vector3.Scale(corner, size)));
				}
				return b;
			}
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float time;

		public void Play()
		{
		}

		public void Stop()
		{
		}

		public void PlayOneShot(AudioClip clip)
		{
		}
	}

	public class AudioClip : Object
	{
	}

	public class Animation : Behaviour
	{
	}

	// No particles are ever emitted.
	public class ParticleSystem : Component
	{
		public bool IsAlive(bool withChildren)
		{
			return false;
		}
	}

	public class LineRenderer : Component
	{
		public void SetVertexCount(int count)
		{
		}

		public void SetPosition(int index, Vector3 position)
		{
		}

		public void SetColors(Color start, Color end)
		{
		}
	}

	public class Material : Object
	{
	}

	public class Texture2D : Object
	{
	}

	// A placeholder (nothing is shipped as a text asset) is empty.
	public class TextAsset : Object
	{
		public byte[] bytes
		{
			get { return new byte[0]; }
		}
	}

	public class ScriptableObject : Object
	{
	}

	public class AssetBundle : Object
	{
		public Object Load(string name, Type type)
		{
			return SceneFill.Placeholder(this.name + ":" + name, type);
		}
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			return SceneFill.Placeholder(path, typeof(GameObject));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			return SceneFill.Placeholder(path, systemTypeInstance);
		}

		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			return new Object[] { SceneFill.Placeholder(path, systemTypeInstance) };
		}
	}
}
