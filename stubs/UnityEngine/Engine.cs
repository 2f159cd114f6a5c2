// Stand-in for the rest of the UnityEngine API the scripts call: Time, Input, Camera, colliders,
// renderers, audio (no sound), assets, Animator (clips with events, no curves), PlayerPrefs (kept in
// a file), Application, coroutine yields and attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }

		internal static void BeginFrame()
		{
			unscaledDeltaTime = 1f / 60;
			deltaTime = unscaledDeltaTime * timeScale;
			time += deltaTime;
			frameCount++;
		}
	}

	public enum KeyCode { None, Space, Escape, D, Q, W }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>The host sets each frame's input; it is cleared after the frame.</summary>
	public static class Input
	{
		static readonly List<KeyCode> keys = new List<KeyCode>();
		static readonly List<Touch> touchList = new List<Touch>();

		public static Vector3 mousePosition;

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch[] touches { get { return touchList.ToArray(); } }

		public static void PressKey(KeyCode key) { keys.Add(key); }
		public static void AddTouch(Touch touch) { touchList.Add(touch); }

		internal static void EndFrame()
		{
			keys.Clear();
			touchList.Clear();
		}
	}

	/// <summary>A fixed orthographic mapping: 100 pixels a unit, world origin at the middle of a 720x1280 screen.</summary>
	public class Camera : Behaviour
	{
		const float pixelsPerUnit = 100, halfWidth = 360, halfHeight = 640;

		public static Camera main { get { return FindObjectOfType<Camera>(); } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			return new Vector3(p.x * pixelsPerUnit + halfWidth, p.y * pixelsPerUnit + halfHeight, p.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			return new Vector3((p.x - halfWidth) / pixelsPerUnit, (p.y - halfHeight) / pixelsPerUnit, p.z);
		}
	}

	public abstract class Collider2D : Behaviour
	{
		public abstract bool OverlapPoint(Vector2 point);
	}

	/// <summary>A box of size around its transform's position.</summary>
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		public override bool OverlapPoint(Vector2 point)
		{
			Vector2 d = point - (Vector2)transform.position;
			return Math.Abs(d.x) <= size.x / 2 && Math.Abs(d.y) <= size.y / 2;
		}
	}

	/// <summary>A named blank placeholder.</summary>
	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	/// <summary>Plays no sound; keeps what a caller can read back.</summary>
	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }

		public string text { get; private set; }
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}

	public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

	/// <summary>
	/// Plays the clips the host gives it (state name, length, events). As a clip's time passes, each event
	/// it crosses calls that method on every MonoBehaviour of this GameObject. A state with no clip is only
	/// recorded.
	/// </summary>
	public class Animator : Behaviour
	{
		class Clip
		{
			public float length;
			public (float time, string method)[] events;
		}

		Dictionary<string, Clip> clips = new Dictionary<string, Clip>();
		Clip current;
		float clipTime;
		bool fresh;
		int plays;

		public float speed = 1;
		public AnimatorUpdateMode updateMode;
		public string state { get; private set; }
		/// <summary>True once the clip of the state played last has run to its end.</summary>
		public bool stateEnded { get { return current != null && clipTime >= current.length; } }

		public void AddClip(string stateName, float length, params (float time, string method)[] events)
		{
			clips[stateName] = new Clip { length = length, events = events };
		}

		public void Play(string stateName)
		{
			state = stateName;
			clips.TryGetValue(stateName, out current);
			clipTime = 0;
			fresh = true;
			plays++;
		}

		public void SetTrigger(string name)
		{
			Play(name);
		}

		internal void Advance()
		{
			if (current == null || clipTime >= current.length)
				return;
			float dt = updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
			float from = clipTime;
			clipTime = Math.Min(current.length, clipTime + dt * speed);
			int playing = plays;
			foreach (var ev in current.events.OrderBy(e => e.time))
			{
				if ((ev.time > from || fresh && ev.time == from) && ev.time <= clipTime)
				{
					Runtime.SendToAll(gameObject, ev.method);
					if (plays != playing)
						return;
				}
			}
			fresh = false;
		}
	}

	/// <summary>Int and float preferences, written through to a file so they last from one run to the next.</summary>
	public static class PlayerPrefs
	{
		static string path = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		public static string FilePath
		{
			get { return path; }
			set { path = value; values = null; }
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(path))
						foreach (string line in File.ReadAllLines(path))
						{
							int eq = line.IndexOf('=');
							if (eq > 0)
								values[line.Substring(0, eq)] = line.Substring(eq + 1);
						}
				}
				return values;
			}
		}

		static void Set(string key, string value)
		{
			Values[key] = value;
			File.WriteAllLines(path, values.Select(kv => kv.Key + "=" + kv.Value));
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0)
		{
			return Values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		/// <summary>Each Set has already written the file.</summary>
		public static void Save() { }

		public static void DeleteAll()
		{
			Values.Clear();
			File.Delete(path);
		}
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static string loadedLevelName { get; internal set; }

		/// <summary>Loads the scene at the end of this frame; a scene with no builder prints an error.</summary>
		public static void LoadLevel(string name)
		{
			if (SceneManagement.SceneManager.IndexOf(name) < 0)
				Console.Error.WriteLine("Scene '" + name + "' couldn't be loaded because it has no builder.");
			else
				Runtime.RequestLoad(name);
		}

		/// <summary>At the end of this frame OnApplicationQuit goes to every behaviour and the run ends.</summary>
		public static void Quit()
		{
			Runtime.RequestQuit();
		}
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine : YieldInstruction { }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Where the host registers a builder for each scene, by name, in build order.</summary>
	public static class SceneManager
	{
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();

		public static void Register(string name, Action build)
		{
			scenes.Add((name, build));
		}

		internal static int IndexOf(string name)
		{
			return scenes.FindIndex(s => s.name == name);
		}

		internal static void Build(string name)
		{
			scenes[IndexOf(name)].build();
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class InputField : Behaviour
	{
		public string text = "";
	}
}
