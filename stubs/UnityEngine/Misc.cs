// Stand-in for the rest of the Unity engine that the scripts use: Screen, Camera, Input, GUI and Event, Application,
// Debug, Resources, WWW, textures, and the rendering, animation and physics components, which only hold their values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Screen
	{
		/// <summary>
		/// The screen is always 960 by 600 pixels here, whereas Unity reports the real window size.
		/// </summary>
		public static int width { get { return 960; } }
		public static int height { get { return 600; } }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		/// <summary>
		/// Any enabled Camera on an active object counts, the first in creation order; Unity's
		/// Camera.main takes only an enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Engine.objects.Where(o => !o.destroyed && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); } }
		/// <summary>Orthographic camera, size 5 on a 600 pixel high screen: 60 pixels a world unit.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float unit = Screen.height / (2 * orthographicSize);
			return new Vector3(c.x + (p.x - Screen.width / 2f) / unit, c.y + (p.y - Screen.height / 2f) / unit, c.z + p.z);
		}
	}

	public enum KeyCode { None, Space, Return, KeypadEnter, UpArrow, DownArrow, LeftArrow, RightArrow, Escape }

	public static class Input
	{
		static Vector3 mouse, lastMouse;
		static bool held, down, up, pendingDown, pendingUp;
		static readonly HashSet<string> keys = new HashSet<string>(), pendingKeys = new HashSet<string>();
		static readonly Dictionary<KeyCode, string> names = new Dictionary<KeyCode, string> {
			{ KeyCode.Space, "space" }, { KeyCode.Return, "return" }, { KeyCode.KeypadEnter, "enter" }, { KeyCode.UpArrow, "up" },
			{ KeyCode.DownArrow, "down" }, { KeyCode.LeftArrow, "left" }, { KeyCode.RightArrow, "right" }, { KeyCode.Escape, "escape" } };

		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		/// <summary>
		/// Only Fire1 exists here, tied to the held left mouse button, and other names give false,
		/// unlike Unity, which reads buttons from its input settings.
		/// </summary>
		public static bool GetButton(string name) { return name == "Fire1" && held; }
		/// <summary>
		/// A pressed key lasts one frame here: PressKey makes the name true from the next
		/// BeginFrame until EndFrame clears it, so GetKey and GetKeyDown answer alike. In Unity,
		/// GetKey stays true while the key is held and GetKeyDown is true only on the frame it went
		/// down. KeyCode.None has no entry in names and throws here, where Unity gives false.
		/// </summary>
		public static bool GetKey(string name) { return keys.Contains(name); }
		public static bool GetKey(KeyCode key) { return keys.Contains(names[key]); }
		public static bool GetKeyDown(string name) { return keys.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(names[key]); }

		// Host side: what the user did before the next frame.
		public static void SetMouse(float x, float y) { mouse = new Vector3(x, y, 0); }
		public static void SetButton(bool pressed) { if (pressed == held) return; held = pressed; if (pressed) pendingDown = true; else pendingUp = true; }
		public static void PressKey(string name) { pendingKeys.Add(name); }
		public static void Reset() { mouse = lastMouse = new Vector3(0, 0, 0); held = down = up = pendingDown = pendingUp = false; keys.Clear(); pendingKeys.Clear(); }

		internal static void BeginFrame()
		{
			down = pendingDown; up = pendingUp; pendingDown = pendingUp = false;
			keys.UnionWith(pendingKeys); pendingKeys.Clear();
		}
		internal static void EndFrame() { down = up = false; keys.Clear(); lastMouse = mouse; }
		internal static Vector2 GuiMouse { get { return new Vector2(mouse.x, Screen.height - mouse.y); } }
		internal static bool Held { get { return held; } }
		internal static Event GuiEvent()
		{
			EventType type = down ? EventType.MouseDown : up ? EventType.MouseUp : held && mouse != lastMouse ? EventType.MouseDrag : EventType.Repaint;
			return new Event { type = type, mousePosition = GuiMouse };
		}
	}

	public enum EventType { MouseDown, MouseUp, MouseDrag, Repaint, Layout }
	public class Event
	{
		public static Event current;
		public EventType type;
		/// <summary>GUI coordinates: y from the top of the screen.</summary>
		public Vector2 mousePosition;
	}

	public class GUIStyle { }
	public static class GUI
	{
		/// <summary>Drawing is the renderer's part: nothing is drawn.</summary>
		public static void DrawTexture(Rect position, Texture image) { }
		public static bool RepeatButton(Rect position, Texture image, GUIStyle style) { return Input.Held && position.Contains(Input.GuiMouse); }
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static void LoadLevel(string name) { Engine.RequestLevel(name); }
		/// <summary>
		/// The URL is only written to the report here, whereas Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Engine.Report("[OpenURL] " + url); }
		public static void ExternalEval(string script) { Engine.Report("[ExternalEval] " + script); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Report("[log] " + message); }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>Reads Resources/&lt;path&gt;.txt beside the program as a TextAsset.</summary>
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
		}
	}

	/// <summary>A real HTTP GET; it honours the http_proxy setting.</summary>
	public class WWW
	{
		static readonly Dictionary<string, HttpClient> clients = new Dictionary<string, HttpClient>();
		readonly Task task;
		public string url;
		public string text = "";
		public string error;

		public WWW(string url)
		{
			this.url = url;
			task = Get(Client(), url);
		}
		public bool isDone { get { return task.IsCompleted; } }

		static HttpClient Client()
		{
			string proxy = Environment.GetEnvironmentVariable("http_proxy") ?? "";
			lock (clients)
			{
				if (!clients.TryGetValue(proxy, out HttpClient c))
				{
					var handler = new HttpClientHandler { UseProxy = proxy != "", Proxy = proxy != "" ? new WebProxy(proxy) : null };
					clients[proxy] = c = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(20) };
				}
				return c;
			}
		}

		async Task Get(HttpClient client, string address)
		{
			try
			{
				using (HttpResponseMessage r = await client.GetAsync(address))
				{
					text = await r.Content.ReadAsStringAsync();
					if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			}
			catch (Exception e) { error = e.Message; }
		}

		internal void Wait() { task.Wait(TimeSpan.FromSeconds(30)); if (!isDone) error = "timed out"; }
	}

	public enum TextureFormat { ARGB32, RGBA32, RGB24 }

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = Enumerable.Repeat(Color.white, width * height).ToArray(); }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
		public void SetPixel(int x, int y, Color c) { pixels[y * width + x] = c; }
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++) block[j * blockWidth + i] = GetPixel(x + i, y + j);
			return block;
		}
		public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }
		public void Apply() { }
		/// <summary>Bilinear filtering at normalised coordinates (v from the bottom), as a + (b - a) * t.</summary>
		public Color GetPixelBilinear(float u, float v)
		{
			float x = u * width - 0.5f, y = v * height - 0.5f;
			int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
			float tx = x - x0, ty = y - y0;
			Color bottom = Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), tx);
			Color top = Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), tx);
			return Lerp(bottom, top, ty);
		}
		static Color Lerp(Color a, Color b, float t) { return a + (b - a) * t; }
	}

	public class Sprite : Object { }
	/// <summary>
	/// Every name gives a new Shader here, whereas Unity returns null for a shader it cannot find.
	/// </summary>
	public class Shader : Object { public static Shader Find(string name) { return new Shader { name = name }; } }
	public class Material : Object { public Shader shader; public Material(Shader shader) { this.shader = shader; } }
	public class RuntimeAnimatorController : Object { }

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		public readonly List<string> triggers = new List<string>();
		public void SetTrigger(string name) { triggers.Add(name); }
	}

	public class ParticleSystem : Component { public bool enableEmission = true; }
	public class Collider : Component { }

	public class LineRenderer : Component
	{
		public Material material;
		public bool useWorldSpace = true;
		public float startWidth, endWidth;
		public Color startColor, endColor;
		public Vector3[] points = new Vector3[0];
		public void SetVertexCount(int count) { Array.Resize(ref points, count); }
		public void SetPosition(int index, Vector3 position) { points[index] = position; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}

namespace UnityEngine.SocialPlatforms
{
	// Named by a using directive in the scripts; nothing of it is called.
	public interface ILeaderboard { }
}

namespace UnityEngine.SocialPlatforms.Impl
{
	// Named by a using directive in the scripts; nothing of it is called.
	public class Leaderboard { }
}
