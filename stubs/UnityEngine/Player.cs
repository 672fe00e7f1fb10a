// Stand-in for the Unity player (the engine's own loop), not Unity's code. A scene is one
// GameObject holding the components that the scene list names. Each frame runs Update, the
// coroutines and one OnGUI pass. The screen is the console: after each command it prints what
// the last pass drew (labels, text fields, buttons numbered in drawing order).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		public const string Help = "commands: click N, type TEXT, key NAME, wait SECONDS, quit\n";
		const float frameTime = 0.1f;

		public static TextWriter Out = Console.Out;
		public static string scene;
		public static bool ended;
		internal static string nextScene;
		internal static bool quitCancelled;
		static Dictionary<string, Type[]> scenes;
		static GameObject sceneObject;
		static List<string> drawn = new List<string>(), screen = new List<string>();
		static int buttons, click;
		static string typed;

		public static void Run(Dictionary<string, Type[]> sceneList, string first, TextReader input)
		{
			Out.Write(Help);
			Out.Write(Load(sceneList, first));
			string line;
			while (!ended && (line = input.ReadLine()) != null) Out.Write(Command(line));
		}

		// loads a scene of the list and shows its first frame
		public static string Load(Dictionary<string, Type[]> sceneList, string name)
		{
			scenes = sceneList;
			ended = false;
			LoadLevel(name);
			return Command("wait 0");
		}

		public static string Command(string line)
		{
			string[] words = line.Trim().Split(' ', 2);
			string arg = words.Length > 1 ? words[1] : "";
			switch (words[0])
			{
				case "click":   // button N returns true in the next pass
					int.TryParse(arg, out click);
					Frame(null);
					break;
				case "type":   // the text field returns TEXT in the next pass
					typed = arg;
					Frame(null);
					break;
				case "key":
					Enum.TryParse(arg, out KeyCode key);
					Frame(new Event { type = EventType.KeyDown, keyCode = key });
					break;
				case "wait":
					float.TryParse(arg, out float seconds);
					for (int n = (int)Math.Round(seconds / frameTime); n > 0 && !ended; n--) Frame(null);
					break;
				case "quit":
					Quit();
					break;
				default:
					return Help;
			}
			if (!ended) Frame(null);
			return ended ? "(ended)\n" : "== " + scene + " ==\n" + string.Join("\n", screen) + "\n";
		}

		static void LoadLevel(string name)
		{
			scene = name;
			nextScene = null;
			sceneObject = new GameObject { name = name };
			foreach (Type type in scenes[name]) sceneObject.AddComponent(type);
			foreach (MonoBehaviour b in Behaviours()) Placeholders(b);
			foreach (MonoBehaviour b in Behaviours()) Call(b, "Awake");
			foreach (MonoBehaviour b in Behaviours()) Call(b, "Start");
		}

		// unset public fields get what the scene file would hold: blank art, a skin with six custom styles, empty text
		static void Placeholders(MonoBehaviour b)
		{
			foreach (FieldInfo f in b.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.GetValue(b) != null) continue;
				if (f.FieldType == typeof(Texture2D)) f.SetValue(b, new Texture2D(0, 0) { name = f.Name });
				if (f.FieldType == typeof(GUISkin)) f.SetValue(b, new GUISkin { customStyles = new GUIStyle[6].Select(s => new GUIStyle()).ToArray() });
				if (f.FieldType == typeof(string)) f.SetValue(b, "");
			}
		}

		static void Frame(Event input)
		{
			Time.deltaTime = frameTime;
			foreach (MonoBehaviour b in Behaviours()) Call(b, "Update");
			foreach (MonoBehaviour b in Behaviours())
				foreach (Coroutine co in b.routines.ToArray())
					if (b.routines.Contains(co) && !co.Tick(frameTime)) b.routines.Remove(co);
			Event.current = input ?? new Event { type = EventType.Repaint };
			drawn = new List<string>();
			buttons = 0;
			foreach (MonoBehaviour b in Behaviours()) Call(b, "OnGUI");
			screen = drawn;
			click = 0;
			typed = null;
			if (nextScene != null && !ended) LoadLevel(nextScene);
		}

		internal static void Quit()
		{
			quitCancelled = false;
			foreach (MonoBehaviour b in Behaviours()) Call(b, "OnApplicationQuit");
			ended = !quitCancelled;
		}

		// the scripts of the scene
		public static MonoBehaviour[] Behaviours() => sceneObject.components.OfType<MonoBehaviour>().ToArray();

		static void Call(MonoBehaviour b, string method) =>
			b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);

		internal static void Label(string text)
		{
			if (!string.IsNullOrEmpty(text)) drawn.Add(text);
		}

		internal static bool Button(string text)
		{
			drawn.Add("[" + ++buttons + "] " + text);
			return buttons == click;
		}

		internal static string TextField(string text)
		{
			text = typed ?? text;
			drawn.Add("[field] " + text);
			return text;
		}
	}
}
