// The start of the game (what Unity's player does): boots the engine stand-in with the scenes, loads the first scene
// and runs frames at Application.targetFrameRate; input lines from standard input drive it (README, "Start").
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Player
{
	public const string FIRST_SCENE = "Intro";

	static float mWaitUntil;

	public static void Main(string[] args)
	{
		BlockingCollection<string> lines = new BlockingCollection<string>();
		new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null)
				lines.Add(line);
			lines.CompleteAdding();
		}) { IsBackground = true }.Start();

		Boot();
		string next = null;
		while (true)
		{
			EngineHost.RunUntil(() => EngineHost.QuitRequested || (Time.time >= mWaitUntil && (lines.IsCompleted || lines.TryTake(out next))), float.MaxValue);
			if (EngineHost.QuitRequested || next == null || !Run(next, Console.Out))
				break;
			next = null;
		}
		Application.Quit();
		EngineHost.Frame(EngineHost.FrameTime);
		Environment.Exit(0);
	}

	// A fresh engine with the scenes registered and the first scene loading.
	public static void Boot()
	{
		EngineHost.Reset();
		Scenes.Register();
		mWaitUntil = 0f;
		Application.LoadLevel(FIRST_SCENE);
	}

	// One input line; false after "quit".
	public static bool Run(string line, TextWriter output)
	{
		string[] words = line.Trim().Split(new char[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return true;
		GameObject go = words.Length > 1 ? Find(words[1]) : null;
		switch (words[0])
		{
			case "quit":
				return false;
			case "wait":
				mWaitUntil = Time.time + float.Parse(words[1], CultureInfo.InvariantCulture);
				return true;
			case "show":
				if (words.Length == 1)
					foreach (GameObject root in EngineHost.Roots())
						Show(root, "", output);
				else if (go != null)
					Show(go, "", output);
				break;
			case "click":
				if (go != null)
					go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				break;
			case "send":
				if (go != null && words.Length > 2)
				{
					string[] call = words[2].Split(new char[] { ' ' }, 2);
					if (call.Length == 1)
						go.SendMessage(call[0]);
					else
						go.SendMessage(call[0], Argument(call[1]));
				}
				break;
			case "drag":
				GameObject target = words.Length > 2 ? Find(words[2]) : null;
				if (go != null && target != null)
					Drag(go, target);
				else
					go = null;
				break;
			case "input":
				UIInput input = go != null ? Own<UIInput>(go) : null;
				if (input != null && words.Length > 2)
					input.text = words[2];
				else
					go = null;
				break;
			default:
				output.WriteLine("? click PATH | drag PATH TARGET | send PATH METHOD [ARG] | input PATH TEXT | show [PATH] | wait SECONDS | quit");
				return true;
		}
		if (go == null && words.Length > 1)
			output.WriteLine("? " + line);
		return true;
	}

	// A number, or the object at a path.
	static object Argument(string arg)
	{
		int i;
		float f;
		if (int.TryParse(arg, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
			return i;
		if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
			return f;
		return Find(arg);
	}

	// The active object at a GameObject.Find path, in which NAME#N is the Nth (from 1) of the active children so named.
	static GameObject Find(string path)
	{
		string[] parts = path.Split('/');
		int i = Array.FindIndex(parts, (part) => part.Contains("#"));
		GameObject go = GameObject.Find(i < 0 ? path : string.Join("/", parts, 0, i));
		for (; i > 0 && i < parts.Length && go != null; i++)
		{
			string[] name = parts[i].Split('#');
			int n = name.Length > 1 ? int.Parse(name[1]) : 1;
			GameObject next = null;
			foreach (Transform child in go.transform)
				if (next == null && child.gameObject.activeSelf && child.name == name[0] && --n == 0)
					next = child.gameObject;
			go = next;
		}
		return go;
	}

	// What NGUI's camera does for a drag with the pointer: a press on the object, the pointer moved onto the target, the release.
	static void Drag(GameObject go, GameObject target)
	{
		EngineHost.Pointer = ScreenPoint(go);
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		Vector3 from = EngineHost.Pointer;
		EngineHost.Pointer = ScreenPoint(target);
		go.SendMessage("OnDrag", new Vector2(EngineHost.Pointer.x - from.x, EngineHost.Pointer.y - from.y), SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
	}

	// The object's point on the screen: the inverse of the camera's ScreenPointToRay.
	static Vector3 ScreenPoint(GameObject go)
	{
		Vector3 p = Camera.allCameras[0].transform.InverseTransformPoint(go.transform.position);
		return new Vector3((p.x * Screen.height + Screen.width) / 2f, (p.y + 1f) * Screen.height / 2f, 0f);
	}

	// The screen: the active hierarchy, with the labels' texts.
	static void Show(GameObject go, string indent, TextWriter output)
	{
		UILabel label = Own<UILabel>(go);
		output.WriteLine(indent + go.name + (label != null ? " \"" + label.text + "\"" : ""));
		foreach (Transform child in go.transform)
			if (child.gameObject.activeSelf)
				Show(child.gameObject, indent + "  ", output);
	}

	// A component of the object itself, without the blank object's fill adding one.
	static T Own<T>(GameObject go) where T : Component
	{
		foreach (T c in go.GetComponentsInChildren<T>(true))
			if (c.gameObject == go)
				return c;
		return null;
	}
}
