// Stand-in for the Unity engine's value types and services that the game's scripts use: vectors,
// time, saved preferences, the application, logging, input, audio, assets, colliders and the
// raycast. No physics or rendering is simulated; the host plays the physics' part.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : new Vector3(); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

		/// <summary>The angle in degrees between the two directions, 0 to 180.</summary>
		public static float Angle(Vector3 from, Vector3 to)
		{
			float d = Mathf.Clamp(Dot(from.normalized, to.normalized), -1f, 1f);
			return (float)(Math.Acos(d) * 180.0 / Math.PI);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color red { get { return new Color { r = 1f, a = 1f }; } }
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static float Clamp(float value, float min, float max) { return Math.Min(Math.Max(value, min), max); }
	}

	public struct Ray { }

	public struct RaycastHit
	{
		public Transform transform { get; internal set; }
	}

	public static class Physics
	{
		/// <summary>Hits the nearest active collider whose position lies within one unit of the ray
		/// and within maxDistance along it.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			float nearest = float.MaxValue;
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				Vector3 to = c.transform.position - origin;
				float along = Vector3.Dot(to, dir);
				if (along < 0f || along > maxDistance || along >= nearest || (to - dir * along).magnitude > 1f) continue;
				nearest = along;
				hitInfo.transform = c.transform;
			}
			return hitInfo.transform != null;
		}
	}

	public static class Time
	{
		/// <summary>The length of the frame in play, scaled by timeScale; set by Engine.Frame.</summary>
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	/// <summary>Records what was asked; the host loads the scene asked for once the frame is over,
	/// as the engine does.</summary>
	public static class Application
	{
		/// <summary>The scene asked for and not yet loaded, by index or name; the host clears it.</summary>
		public static object levelAsked;
		public static string urlOpened;
		public static bool quitAsked;

		public static void LoadLevel(int index) { levelAsked = index; }
		public static AsyncOperation LoadLevelAsync(string levelName) { levelAsked = levelName; return new AsyncOperation(); }
		public static void OpenURL(string url) { urlOpened = url; Debug.Log("OpenURL " + url); }
		public static void Quit() { quitAsked = true; }
	}

	public class AsyncOperation { }
	public class Coroutine { }

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Input
	{
		/// <summary>The device's tilt; the host sets it, as the device would.</summary>
		public static Vector3 acceleration { get; set; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		/// <summary>Every clip played, for the host to read.</summary>
		public readonly List<AudioClip> played = new List<AudioClip>();
		public void PlayOneShot(AudioClip clip) { played.Add(clip); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { played.Add(clip); }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class Sprite : Object { }
	public class Texture : Object { }

	public class Material
	{
		public Texture mainTexture;
	}

	public class MeshRenderer : Component
	{
		public Material material = new Material();
	}

	public class Collider : Component { }

	public class Collision
	{
		public GameObject gameObject { get; set; }
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
	}

	public class Camera : Behaviour
	{
		/// <summary>The camera of the first active object tagged MainCamera.</summary>
		public static Camera main { get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); } }
	}

	public class Animator : Behaviour { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
