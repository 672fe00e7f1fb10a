// Stand-in for the Unity engine (UnityEngine), not Unity's code: the objects, coroutines,
// application, resources, sound and web calls that this project's scripts use, and no more.
// The player loop and its console screen are in Player.cs, the GUI in GUI.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static void Destroy(Object obj)
		{
			if (obj is Component c) c.gameObject.components.Remove(c);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();

		public T[] GetComponents<T>() => gameObject.components.OfType<T>().ToArray();
	}

	public class MonoBehaviour : Component
	{
		internal List<Coroutine> routines = new List<Coroutine>();

		// runs to the first yield at once, as Unity does; the player resumes it after that
		public void StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { routine = routine };
			if (co.Step()) routines.Add(co);
		}

		public void StopAllCoroutines() => routines.Clear();
	}

	internal class Coroutine
	{
		public IEnumerator routine;
		float wait;

		// false once the routine has ended
		public bool Step()
		{
			if (!routine.MoveNext()) return false;
			wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
			return true;
		}

		// once a frame: resumes after its WaitForSeconds, when its WWW is done, else on the next frame
		public bool Tick(float deltaTime)
		{
			if (routine.Current is WWW www && !www.isDone) return true;
			wait -= deltaTime;
			return wait > 0 || Step();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(string className) => AddComponent(Type.GetType("UnityEngine." + className));

		internal Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed and writable here. In Unity, Screen.width and height are read-only and follow the
		/// window.
		/// </summary>
		public static int width = 1024, height = 768;
	}

	public enum IMECompositionMode { Off }

	public static class Input
	{
		public static IMECompositionMode imeCompositionMode;
	}

	public static class Application
	{
		public static bool runInBackground;

		public static void LoadLevel(string name) => Player.nextScene = name;

		public static void OpenURL(string url) => Player.Out.WriteLine("open " + url);

		public static void Quit() => Player.Quit();

		public static void CancelQuit() => Player.quitCancelled = true;
	}

	// kept for the run of the program
	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs = new Dictionary<string, string>();

		public static string GetString(string key) => prefs.TryGetValue(key, out string value) ? value : "";

		public static void SetString(string key, string value) => prefs[key] = value;
	}

	public static class Resources
	{
		// Resources/<path>.* beside the program (the build copies src/Resources there); null when missing, as in Unity
		public static Object Load(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			switch (Path.GetExtension(file))
			{
				case ".png":
					return new Texture2D(0, 0) { name = path };
				case ".wav":
					byte[] wav = File.ReadAllBytes(file);   // data size / bytes per second, from the header
					return new AudioClip { name = path, length = BitConverter.ToInt32(wav, 40) / (float)BitConverter.ToInt32(wav, 28) };
			}
			return null;
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;

		public void Play() => Player.Out.WriteLine("play " + clip.name + " (" + clip.length + " s)");
	}

	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
	}

	// posts the form; text and error are set once it is done
	public class WWW
	{
		static HttpClient client = new HttpClient();
		public string text = "", error;
		internal volatile bool isDone;

		public WWW(string url, WWWForm form)
		{
			Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage answer = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
					text = await answer.Content.ReadAsStringAsync();
					if (!answer.IsSuccessStatusCode) error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
				}
				catch (Exception e)
				{
					error = e.Message;
				}
				isDone = true;
			});
		}
	}
}

// t3-t6 import these namespaces and use nothing from them: a namespace needs a type to exist
namespace UnityEngine.UI { internal class Placeholder { } }

namespace UnityEngine.EventSystems { internal class Placeholder { } }
