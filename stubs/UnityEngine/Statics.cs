// Stand-in for the Unity engine's static services (time, levels, preferences, input, log, GUI,
// settings, web requests): plain state kept for the run, shown by the host's look and prefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Fixed at 0.02 seconds, so Time.time is frames times 0.02, for example 500 frames give 10
		/// seconds; in Unity deltaTime changes from frame to frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get { return Engine.frameCount * deltaTime; } }
	}

	public static class Application
	{
		public static RuntimePlatform platform;
		public static string loadedLevelName = "";

		internal static void Reset()
		{
			platform = RuntimePlatform.LinuxPlayer;
			loadedLevelName = "";
			QualitySettings.SetQualityLevel(0);
			RenderSettings.fog = false; RenderSettings.skybox = null;
			Screen.fullScreen = true; Screen.lockCursor = false;
			AudioListener.volume = 1;
		}

		public static void LoadLevel(string name) { LoadLevelAsync(name); }
		public static void LoadLevel(int index) { LoadLevelAsync(index); }
		public static AsyncOperation LoadLevelAsync(int index) { return LoadLevelAsync(Engine.SceneName(index)); }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation operation = new AsyncOperation();
			if (Engine.HasScene(name)) Engine.RequestLoad(name, operation);
			else Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			return operation;
		}

		/// <summary>
		/// Only prints the link, while Unity opens it with the system's default handler.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
		public static void Quit() { Engine.quit = true; }

		// No renderer here: the shot is a blank 1x1 PNG.
		public static void CaptureScreenshot(string filename)
		{
			File.WriteAllBytes(filename, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg=="));
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory for this process only, while Unity saves preferences to disk so they
		/// outlast the run.
		/// </summary>
		static SortedDictionary<string, object> values = new SortedDictionary<string, object>();

		public static IEnumerable<KeyValuePair<string, object>> all { get { return values; } }

		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, ""); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }

		static T Get<T>(string key, T missing)
		{
			object value;
			return values.TryGetValue(key, out value) && value is T ? (T)value : missing;
		}
	}

	public static class Input
	{
		static Dictionary<KeyCode, int> downFrame = new Dictionary<KeyCode, int>();
		public static Vector3 mousePosition;

		internal static void Reset() { downFrame.Clear(); mousePosition = new Vector3(); }

		// For the host: the key goes down in the next frame and up in the one after.
		public static void Press(KeyCode key) { downFrame[key] = Engine.frameCount + 1; }

		public static bool GetKeyDown(KeyCode key) { int f; return downFrame.TryGetValue(key, out f) && f == Engine.frameCount; }
		public static bool GetKeyUp(KeyCode key) { int f; return downFrame.TryGetValue(key, out f) && f + 1 == Engine.frameCount; }
		public static bool anyKey { get { return downFrame.ContainsValue(Engine.frameCount); } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class QualitySettings
	{
		static int level;
		public static void SetQualityLevel(int index) { level = index; }
		public static int GetQualityLevel() { return level; }
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Material skybox;
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1024 by 768 screen, unlike Unity, which reports the real window size.
		/// </summary>
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
		public static bool fullScreen;
		public static bool lockCursor;
	}

	public static class AudioListener
	{
		public static float volume;
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);
		public static GUISkin skin;

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Engine.drawing.Add("window: " + text);
			func(id);
			return clientRect;
		}
		public static void Label(Rect position, string text) { Engine.drawing.Add("label: " + text); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public class YieldInstruction { }
	public class Coroutine : YieldInstruction { }
	public class WaitForEndOfFrame : YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	/// <summary>
	/// A real HTTP GET, started at once; a coroutine that yields it resumes once it has ended.
	/// </summary>
	public class WWW
	{
		static HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };
		Task download;
		public string text = "";
		public string error;

		public WWW(string url) { download = Fetch(url); }

		async Task Fetch(string url)
		{
			try
			{
				HttpResponseMessage response = await client.GetAsync(url).ConfigureAwait(false);
				if (response.IsSuccessStatusCode) text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
				else error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e) { error = e.Message; }
		}

		internal void Wait() { download.Wait(); }
	}
}
