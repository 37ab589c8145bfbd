// Stand-in for the Unity engine: application, resources, downloads, input, screen, camera, picking, assets and logging.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {

public enum KeyCode { Escape = 27 }
public enum TextureFormat { ARGB32 = 5 }

public class YieldInstruction { }
public class WaitForSeconds : YieldInstruction {
	internal float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}
public class AsyncOperation : YieldInstruction { }
public class ScriptableObject : Object { }

public class Renderer : Component {
	public bool enabled = true;
	internal Material mat;
	public Material material { get { return mat ?? (mat = new Material()); } }
}
public class Collider : Component {
	public bool enabled = true;
}
public class Material : Object {
	public Color color = Color.white;
	public Texture mainTexture;
}
public class Texture : Object {
	public int width, height;
}
public class Texture2D : Texture {
	public TextureFormat format;
	Color[] px;
	internal Texture2D() : this(1, 1, TextureFormat.ARGB32, false) { }
	public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; this.format = format; }
	// A PNG's size is read from its header, the pixels are not decoded.
	internal Texture2D(byte[] b) : this(1, 1, TextureFormat.ARGB32, false) {
		if (b != null && b.Length > 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G') {
			width = b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19];
			height = b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23];
		}
	}
	Color[] P { get { return px ?? (px = new Color[width * height]); } }
	public Color[] GetPixels(int mip) { return (Color[])P.Clone(); }
	public void SetPixels(Color[] c, int mip) { px = (Color[])c.Clone(); }
	public void Apply() { }
	Color At(int i, int j) { return P[Math.Clamp(j, 0, height - 1) * width + Math.Clamp(i, 0, width - 1)]; }
	public Color GetPixelBilinear(float u, float v) {
		float x = u * width - 0.5f, y = v * height - 0.5f;
		int i = (int)Math.Floor(x), j = (int)Math.Floor(y);
		return Color.Lerp(Color.Lerp(At(i, j), At(i + 1, j), x - i), Color.Lerp(At(i, j + 1), At(i + 1, j + 1), x - i), y - j);
	}
}
public class TextAsset : Object {
	public byte[] bytes;
}
public class AudioClip : Object {
	public bool isReadyToPlay { get { return true; } }
}
public class AudioSource : Behaviour {
	public AudioClip clip;
	public bool loop;
	public float volume = 1;
	/// <summary>
	/// In Unity, isPlaying turns false when a clip that does not loop ends. Here only Stop clears
	/// it, so it stays true after Play however short the clip is.
	/// </summary>
	public bool isPlaying { get; private set; }
	public void Play() { isPlaying = true; }
	public void Stop() { isPlaying = false; }
}
public class GUIText : Behaviour {
	public string text = "";
}

public static class Time {
	public static float deltaTime;
}

public static class Debug {
	public static void Log(object o) { Console.WriteLine("[Log] " + o); }
	public static void LogWarning(object o) { Console.WriteLine("[Warning] " + o); }
	public static void LogError(object o) { Console.WriteLine("[Error] " + o); }
}

public static class SystemInfo {
	public static string deviceModel = "Stand-in", deviceName = Environment.MachineName, deviceUniqueIdentifier = "standin-" + Environment.MachineName;
	public static string graphicsDeviceName = "none", graphicsDeviceVendor = "none", graphicsDeviceVersion = "none";
	public static int graphicsDeviceID, graphicsDeviceVendorID;
}

public static class Screen {
	public static int width = 960, height = 640;
	public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
}

// Input is set by the host; mouseDown and keysUp last one frame.
public static class Input {
	public static Vector3 mousePosition;
	public static Touch[] touches = new Touch[0];
	public static bool[] mouseHeld = new bool[3], mouseDown = new bool[3];
	public static Dictionary<string, float> axes = new Dictionary<string, float>();
	public static List<KeyCode> keysUp = new List<KeyCode>();
	public static float GetAxis(string n) { float f; return axes.TryGetValue(n, out f) ? f : 0; }
	public static bool GetKeyUp(KeyCode k) { return keysUp.Contains(k); }
	public static bool GetMouseButton(int b) { return mouseHeld[b]; }
	public static bool GetMouseButtonDown(int b) { return mouseDown[b]; }
}

public static class Application {
	public static string persistentDataPath { get { return EngineHost.DataPath; } }
	public static bool runInBackground;
	/// <summary>
	/// Only logs the address. Unity would open it in the browser.
	/// </summary>
	public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	public static void Quit() { EngineHost.QuitRequested = true; Debug.Log("Application.Quit"); }
	// The player decides what the level holds.
	public static AsyncOperation LoadLevelAsync(string level) { EngineHost.LoadedLevel = level; return new AsyncOperation(); }
}

public static class Resources {
	// Files under EngineHost.ResourcesPath; missing art is a blank placeholder, a missing text is null.
	public static Object Load(string path, Type type) {
		var f = Path.Combine(EngineHost.ResourcesPath, path);
		Object o = null;
		// Unity's Resources.Load gives null for any path that holds no asset. Here a texture path
		// with no PNG still gives a 1x1 Texture2D, and any other concrete Object type gives a
		// fresh instance.
		if (typeof(TextAsset).IsAssignableFrom(type)) {
			var e = new[] { ".txt", ".csv", ".bytes", "" }.FirstOrDefault(x => File.Exists(f + x));
			if (e == null) return null;
			o = new TextAsset { bytes = File.ReadAllBytes(f + e) };
		}
		else if (typeof(Texture).IsAssignableFrom(type)) o = new Texture2D(File.Exists(f + ".png") ? File.ReadAllBytes(f + ".png") : null);
		else if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract) o = (Object)Activator.CreateInstance(type, true);
		if (o != null) o.name = Path.GetFileName(path);
		return o;
	}
}

// Fetches http(s):// in the background and file:// at once.
public class WWW {
	static HttpClient client = new HttpClient();
	volatile bool done;
	public byte[] bytes = new byte[0];
	public string error;
	public WWW(string url) {
		if (url.StartsWith("file://")) {
			try { bytes = File.ReadAllBytes(new Uri(url).LocalPath); } catch (Exception e) { error = e.Message; }
			done = true;
			return;
		}
		Task.Run(async () => {
			try {
				var r = await client.GetAsync(url);
				bytes = await r.Content.ReadAsByteArrayAsync();
				if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception e) { error = e.Message; }
			done = true;
		});
	}
	public bool isDone { get { return done; } }
	public int size { get { return bytes.Length; } }
	public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
	public Texture2D texture { get { return new Texture2D(bytes); } }
}

public class Camera : Behaviour {
	public float orthographicSize = 5;
	public int cullingMask = -1;
	// The camera on "MainGameCamera", else the first camera in the scene.
	public static Camera main {
		get {
			// Unity's Camera.main is the first enabled camera tagged MainCamera. This one goes by
			// the object's name, then falls back to any camera, enabled or not.
			var g = GameObject.Find("MainGameCamera");
			var c = g ? (Camera)g.GetComponent(typeof(Camera)) : null;
			return c ?? EngineHost.all.Where(x => x.Live).SelectMany(x => x.comps).OfType<Camera>().FirstOrDefault();
		}
	}
	public static Camera mainCamera { get { return main; } }
	// Orthographic: the screen offset from the centre, scaled so the screen height spans 2 * orthographicSize.
	public Ray ScreenPointToRay(Vector3 p) {
		float k = orthographicSize / (Screen.height * 0.5f);
		var q = transform.rotation;
		return new Ray(transform.position + q.Rotate(new Vector3((p.x - Screen.width * 0.5f) * k, (p.y - Screen.height * 0.5f) * k, 0)), q.Rotate(new Vector3(0, 0, 1)));
	}
}

public static class Physics {
	// Each enabled Collider of an active object counts as a sphere of half its object's larger x/y scale; the nearest along the ray is hit.
	public static bool Raycast(Ray ray, out RaycastHit hit, float distance) {
		hit = new RaycastHit();
		float best = float.MaxValue;
		foreach (var g in EngineHost.all.ToArray()) {
			if (!g.Live) continue;
			var c = (Collider)g.comps.Find(x => x is Collider);
			if (c == null || !c.enabled) continue;
			Vector3 d = g.transform.position - ray.origin, s = g.transform.localScale;
			float t = Vector3.Dot(d, ray.direction), rad = 0.5f * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
			if (t >= 0 && t <= distance && t < best && (d - ray.direction * t).magnitude <= rad) { best = t; hit.collider = c; }
		}
		return hit.collider != null;
	}
}
}
