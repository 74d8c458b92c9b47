// A stand-in for the Unity engine, which can't run here: the services that the game's scripts call,
// each with the few members by which the host sets what it reads or reads what it notes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			return assets[path];
		}

		/// <summary>
		/// Host: keeps a prefab under that path, out of the scene.
		/// </summary>
		public static void Store(string path, GameObject asset)
		{
			Engine.RemoveFromScene(asset);
			assets[path] = asset;
		}
	}

	public static class Time
	{
		public static float deltaTime
		{
			get { return 0.02f; }
		}

		public static float fixedDeltaTime
		{
			get { return deltaTime; }
		}
	}

	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static Vector3 acceleration { get; set; }

		public static float GetAxis(string axisName)
		{
			return axes.GetValueOrDefault(axisName);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		public static void SetAxis(string axisName, float value)
		{
			axes[axisName] = value;
		}

		public static void SetKeyDown(KeyCode key, bool down)
		{
			if (down) keysDown.Add(key);
			else keysDown.Remove(key);
		}
	}

	public static class Application
	{
		public static RuntimePlatform platform { get; set; }
	}

	public static class Screen
	{
		public static int width { get; set; }
		public static int height { get; set; }
	}

	/// <summary>
	/// Notes what is drawn in a frame, a line each, for the host to print.
	/// </summary>
	public static class GUI
	{
		public static readonly List<string> drawn = new List<string>();

		public static void Box(Rect position, string text)
		{
			drawn.Add(FormattableString.Invariant($"box {position.x} {position.y} {position.width} {position.height} {text}"));
		}
	}

	public static class GUILayout
	{
		public static void Label(string text)
		{
			GUI.drawn.Add("label " + text);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}
}
