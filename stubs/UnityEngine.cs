// A stand-in for the Unity engine, with only the members that src/ and example/ call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode { E, F1, F2, LeftShift }
	public enum CollisionFlags { None, CollidedBelow }

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 zero;
		public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			float a = q.eulerAngles.x * MathF.PI / 180, b = q.eulerAngles.y * MathF.PI / 180;
			float y = v.y * MathF.Cos(a) - v.z * MathF.Sin(a), z = v.y * MathF.Sin(a) + v.z * MathF.Cos(a);
			return new Vector3(v.x * MathF.Cos(b) + z * MathF.Sin(b), y, z * MathF.Cos(b) - v.x * MathF.Sin(b));
		}
	}

	public static class Mathf { public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max); }
	public static class Random { public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min); }
	/// <summary>
	/// Time.deltaTime is a fixed 0.02 here, while Unity measures it anew each frame.
	/// </summary>
	public static class Time { public const float deltaTime = 0.02f; }
	public static class Screen { public const int width = 1024, height = 768; }
	public static class Cursor { public static bool visible = true; }

	public static class Input
	{
		public static HashSet<string> pressed = new();
		public static Dictionary<string, float> axes = new();
		public static bool GetKeyDown(KeyCode key) => pressed.Contains(key.ToString());
		public static bool GetButtonDown(string name) => pressed.Contains(name);
		public static float GetAxis(string name) => axes.GetValueOrDefault(name);
		public static bool GetButton(string name) => GetAxis(name) != 0;
	}

	public static class Application
	{
		public static int? levelToLoad;
		public static bool quit;
		public static void Quit() { Console.WriteLine("Quit"); quit = true; }
		public static void LoadLevel(int index) { Console.WriteLine("LoadLevel " + index); levelToLoad = index; }
	}

	public class Object
	{
		public string name;
		/// <summary>
		/// Destroy removes the object from the scene at once, while Unity delays destruction until
		/// the end of the current frame.
		/// </summary>
		public static void Destroy(GameObject obj) => GameObject.scene.Remove(obj);
	}
	public class Texture2D : Object { }
	public class AudioClip : Object { }

	public record struct Rect(float x, float y, float width, float height);
	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture2D image) => Console.WriteLine($"DrawTexture {image.name} {position}");
		public static void Label(Rect position, string text) => Console.WriteLine($"Label {text} {position}");
	}

	public class GameObject : Object
	{
		public static List<GameObject> scene = new();
		public string tag;
		public Transform transform = new();
		List<Component> components = new();
		public GameObject(string name) { this.name = name; scene.Add(this); }
		public static GameObject Find(string name) => scene.Find(g => g.name == name);
		public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
		public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);
		public void SendMessage(string methodName)
		{
			foreach (var c in components)
				c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public new string name => gameObject.name;
		public string tag => gameObject.tag;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}
	public class MonoBehaviour : Component { }

	public class Transform
	{
		public Transform parent;
		public Vector3 localPosition;
		/// <summary>
		/// Transform.position here just adds the parent's position and ignores the parent's
		/// rotation, which Unity applies.
		/// </summary>
		public Vector3 position => parent == null ? localPosition : parent.position + localPosition;
		public Quaternion rotation;
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
	}

	public record struct Ray(Vector3 origin, Vector3 direction);
	public struct RaycastHit { public float distance; public Collider collider; }

	public class Camera : Component
	{
		public static Camera main => GameObject.scene.Find(g => g.tag == "MainCamera")?.GetComponent<Camera>();
		/// <summary>
		/// This stub ignores the screen point and always casts the ray straight along the camera's
		/// forward direction.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, transform.rotation * new Vector3(0, 0, 1));
	}

	public class Collider : Component { }
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit { distance = maxDistance };
			foreach (var g in GameObject.scene)
			{
				Vector3 p = g.transform.position, o = ray.origin, d = ray.direction;
				float x = p.x - o.x, y = p.y - o.y, z = p.z - o.z, along = x * d.x + y * d.y + z * d.z;
				// Every object with a Collider counts as a sphere of radius 0.25 in this stub,
				// while Unity tests the real collider shapes.
				float distance = along - MathF.Sqrt(0.0625f - (x * x + y * y + z * z - along * along));
				if (g.GetComponent<Collider>() is Collider c && distance >= 0 && distance <= hitInfo.distance)
					hitInfo = new RaycastHit { distance = distance, collider = c };
			}
			return hitInfo.collider != null;
		}
	}

	public class CharacterController : Component
	{
		public CollisionFlags Move(Vector3 motion)
		{
			var p = transform.localPosition + motion;
			transform.localPosition = new Vector3(p.x, MathF.Max(p.y, 0), p.z);
			return p.y <= 0 ? CollisionFlags.CollidedBelow : CollisionFlags.None;
		}
	}

	public class AudioSource : Component { public void PlayOneShot(AudioClip clip) => Console.WriteLine("PlayOneShot " + clip.name); }
}
