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
		GameObject go = words.Length > 1 ? GameObject.Find(words[1]) : null;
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
			case "input":
				UIInput input = go != null ? Own<UIInput>(go) : null;
				if (input != null && words.Length > 2)
					input.text = words[2];
				else
					go = null;
				break;
			default:
				output.WriteLine("? click PATH | send PATH METHOD [ARG] | input PATH TEXT | show [PATH] | wait SECONDS | quit");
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
		return GameObject.Find(arg);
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
