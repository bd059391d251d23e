// Stand-in for Unity's rendering, sound, camera, input, screen, saved-settings and logging API,
// as the scripts use it. Nothing is drawn or played: the state is kept for the host to read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
		public Material() { }
		internal Material(Material source) { color = source.color; name = source.name; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		/// <summary>
		/// Only the center is set, at the transform's position, with zero size; Unity's bounds
		/// enclose the renderer's whole world-space shape.
		/// </summary>
		public Bounds bounds { get { return new Bounds { center = transform.position }; } }
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		internal byte[] data;
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float volume = 1;
		internal int plays;
		public void Play() { plays++; }
		public void PlayOneShot(AudioClip once) { plays++; }
		public void PlayOneShot(AudioClip once, float volumeScale) { plays++; }
	}

	public class GUIText : Behaviour
	{
		public string text;
		public Material material = new Material();
	}

	public static class GUI
	{
		/// <summary>True when the host clicked the button with this label this frame.</summary>
		public static bool Button(Rect position, string text) { return Engine.guiClicks.Contains(text); }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float depth;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
					if (go.GetComponent<Camera>() is Camera c && c.enabled)
						return c;
				return null;
			}
		}

		/// <summary>
		/// Always the whole screen here, as there is no viewport rect; Unity gives the size of the
		/// camera's own pixel rect.
		/// </summary>
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public float GetScreenWidth() { return Screen.width; }
		public float GetScreenHeight() { return Screen.height; }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>
		/// Always orthographic here, worked out from orthographicSize and the screen's aspect;
		/// Unity also handles perspective cameras.
		/// </summary>
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 local = new Vector3((v.x - 0.5f) * 2 * orthographicSize * Aspect, (v.y - 0.5f) * 2 * orthographicSize, v.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToViewportPoint(Vector3 world)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			return new Vector3(local.x / (2 * orthographicSize * Aspect) + 0.5f, local.y / (2 * orthographicSize) + 0.5f, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z)); }
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.rotation * Vector3.forward); }
	}

	public static class Screen
	{
		public static int width { get { return Engine.ScreenWidth; } }
		public static int height { get { return Engine.ScreenHeight; } }
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public enum KeyCode { Escape = 27 }

	/// <summary>What the host fed for this frame.</summary>
	public static class Input
	{
		public static Touch[] touches { get { return (Touch[])Engine.touches.Clone(); } }
		public static int touchCount { get { return Engine.touches.Length; } }
		public static Vector3 mousePosition { get { return Engine.mousePosition; } }
		/// <summary>
		/// Only the left button is ever reported as held or released here; Unity reports the other
		/// buttons too.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && Engine.mouseHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Engine.mouseUp; }
		public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }

		internal static void LogException(Exception e)
		{
			Engine.Errors.Add(e);
			Console.Error.WriteLine(e);
		}
	}

	public static class Resources
	{
		/// <summary>
		/// Finished at once; Unity unloads the assets over later frames.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1 }; }
	}
}
