// Stand-in for the Unity engine's services: PlayerPrefs (kept in a text file), Resources and TextAsset (read from the
// Resources folder; art is not shipped, so textures are blank), WWW (an HTTP client), Application, Time, Screen, Debug.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		public static string PrefsFile = "playerprefs.txt";
		public static string ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static TextWriter Out = Console.Out;
		public static void Print(string line) => Out.WriteLine(line);
		public static void Shutdown() => PlayerPrefs.Save();
	}

	// One key a line: type tag (i, f or s), key and value, tab-separated, with \ \t and newlines escaped.
	public static class PlayerPrefs
	{
		static Dictionary<string, (char type, string value)> data;
		static bool hooked;

		static Dictionary<string, (char, string)> Data()
		{
			if (data != null) return data;
			data = new Dictionary<string, (char, string)>();
			if (!hooked) { AppDomain.CurrentDomain.ProcessExit += (s, e) => Save(); hooked = true; }
			if (File.Exists(EngineHost.PrefsFile))
				foreach (var line in File.ReadAllLines(EngineHost.PrefsFile))
				{
					var p = line.Split('\t');
					if (p.Length == 3) data[Regex.Unescape(p[1])] = (p[0][0], Regex.Unescape(p[2]));
				}
			return data;
		}
		static string Esc(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Get(string key, char type) => Data().TryGetValue(key, out var v) && v.Item1 == type ? v.Item2 : null;
		static void Set(string key, char type, string value) => Data()[key] = (type, value);

		public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i') is string s ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => Get(key, 'f') is string s ? float.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;
		public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
		public static void SetFloat(string key, float value) => Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture));
		public static void SetString(string key, string value) => Set(key, 's', value);
		public static bool HasKey(string key) => Data().ContainsKey(key);
		public static void DeleteKey(string key) => Data().Remove(key);
		public static void DeleteAll() => Data().Clear();

		public static void Save()
		{
			if (data == null) return;
			var sb = new StringBuilder();
			foreach (var kv in data) sb.Append(kv.Value.type).Append('\t').Append(Esc(kv.Key)).Append('\t').Append(Esc(kv.Value.value)).Append('\n');
			File.WriteAllText(EngineHost.PrefsFile, sb.ToString());
		}
		internal static void Forget() => data = null;
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
		public byte[] bytes { get; internal set; }
	}

	public static class Resources
	{
		public static Object Load(string path) => Load(path, typeof(Object));
		// path.txt or path.bytes is a TextAsset; anything else is art, which is not shipped: a blank texture.
		public static Object Load(string path, Type type)
		{
			foreach (var ext in new[] { ".txt", ".bytes" })
			{
				var file = Path.Combine(EngineHost.ResourcesFolder, path + ext);
				if (File.Exists(file) && type.IsAssignableFrom(typeof(TextAsset)))
				{
					var bytes = File.ReadAllBytes(file);
					return new TextAsset { name = Path.GetFileName(path), bytes = bytes, text = Encoding.UTF8.GetString(bytes) };
				}
			}
			// So a missing path loaded as Object or Texture2D gives a 1x1 texture, not the null
			// Unity returns.
			return type.IsAssignableFrom(typeof(Texture2D)) ? new Texture2D(1, 1) { name = Path.GetFileName(path) } : null;
		}
	}

	public class WWW
	{
		static readonly HttpClient http = new HttpClient();
		readonly Task<byte[]> task;
		long received, length;
		public WWW(string url)
		{
			this.url = url;
			task = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)
				? Task.Run(() => File.ReadAllBytes(new Uri(url).LocalPath))
				: Task.Run(() => Download(url));
		}
		// Reads the body in chunks, counting the bytes received against Content-Length for progress.
		async Task<byte[]> Download(string url)
		{
			using var response = (await http.GetAsync(url, HttpCompletionOption.ResponseHeadersRead)).EnsureSuccessStatusCode();
			length = response.Content.Headers.ContentLength ?? 0;
			using var body = await response.Content.ReadAsStreamAsync();
			var data = new MemoryStream();
			var chunk = new byte[4096];
			for (int n; (n = await body.ReadAsync(chunk)) > 0; received += n)
				data.Write(chunk, 0, n);
			return data.ToArray();
		}
		public string url { get; }
		public bool isDone => task.IsCompleted;
		public float progress => isDone ? 1f : length > 0 ? (float)received / length : 0f;
		public byte[] bytes => task.IsCompletedSuccessfully ? task.Result : new byte[0];
		public string text => Encoding.UTF8.GetString(bytes);
		public string error => task.IsFaulted ? task.Exception.GetBaseException().Message : task.IsCanceled ? "canceled" : null;
	}

	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		static readonly byte[] blankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGNgAAAAAgABSK+kcQAAAABJRU5ErkJggg==");
		/// <summary>
		/// These three are fixed, whatever machine runs the code: not the editor, Android,
		/// reachable over a local network.
		/// </summary>
		public static bool isEditor => false;
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
		public static void LoadLevel(string name) => EngineHost.RequestLoad(name);
		public static void LoadLevel(int index) => EngineHost.RequestLoad(EngineHost.sceneOrder[index]);
		public static AsyncOperation LoadLevelAsync(string name) => EngineHost.RequestLoad(name, 0.5f);
		public static void OpenURL(string url) => EngineHost.Print("OpenURL " + url);
		public static void Quit() { EngineHost.Print("Quit"); EngineHost.QuitRequested = true; }
		/// <summary>
		/// Writes the same fixed bytes whatever is on screen; no capture is taken.
		/// </summary>
		public static void CaptureScreenshot(string filename) => File.WriteAllBytes(filename, blankPng);
	}

	public static class Time
	{
		static readonly Stopwatch clock = Stopwatch.StartNew();
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }
		public static int captureFramerate { get; set; }
		public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
		internal static void Reset() { deltaTime = time = 0f; timeScale = 1f; frameCount = captureFramerate = 0; }
	}

	public static class Screen
	{
		/// <summary>
		/// Settable here, unlike Unity, whose Screen.width and Screen.height are read-only.
		/// </summary>
		public static int width { get; set; } = 960;
		public static int height { get; set; } = 640;
	}

	public static class Debug
	{
		public static void Log(object message) => EngineHost.Print(message?.ToString() ?? "Null");
		/// <summary>
		/// Warnings and errors print exactly like Log here, with no level marked.
		/// </summary>
		public static void LogWarning(object message) => Log(message);
		public static void LogError(object message) => Log(message);
	}
}
