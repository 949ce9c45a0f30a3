// Stands in for the Unity engine (UnityEngine and UnityEngine.UI): only the members that the game's
// scripts call, so that they build and run without Unity; example/ plays the Unity player's part.
// What Unity would show or do that no code reads back is written as one line on standard output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Numerics = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// Only components are destroyed by the scripts: the component leaves its object.
		public static void Destroy(Object obj)
		{
			if(obj is Component component)
			{
				component.gameObject.components.Remove(component);
			}
		}

		public static implicit operator bool(Object obj)
		{
			return (object)obj != null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal class Routine
		{
			public IEnumerator steps;
			public float resumeAt;
		}
		internal static readonly List<Routine> running = new List<Routine>();

		// Runs the routine to its first yield, as Unity does, and keeps it if it goes on.
		public void StartCoroutine(IEnumerator routine)
		{
			Routine started = new Routine { steps = routine };
			if(Step(started))
			{
				running.Add(started);
			}
		}

		public void StopCoroutine(string methodName)
		{
			// Unity stops here only coroutines started by their name; the scripts start theirs from an
			// enumerator, so none is stopped.
		}

		// Stands in for the player loop's coroutine pass, run once a frame after Update.
		public static void RunCoroutines()
		{
			foreach(Routine routine in running.ToArray())
			{
				if(Time.time >= routine.resumeAt && !Step(routine))
				{
					running.Remove(routine);
				}
			}
		}

		static bool Step(Routine routine)
		{
			if(!routine.steps.MoveNext())
			{
				return false;
			}
			WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
			routine.resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
			return true;
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public static GameObject Find(string name)
		{
			return scene.Find(found => found.name == name && found.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return scene.Find(found => found.tag == tag && found.activeInHierarchy);
		}

		public static GameObject FindWithTag(string tag)
		{
			return FindGameObjectWithTag(tag);
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}
	}

	// No object in the scene is turned by its parent, so world and local values are the same.
	public class Transform : Component
	{
		public Vector3 position;
		public Transform parent;
		Vector3 angles;

		public Vector3 eulerAngles
		{
			get { return angles; }
			set { angles = new Vector3(Mathf.Repeat(value.x, 360), Mathf.Repeat(value.y, 360), Mathf.Repeat(value.z, 360)); }
		}

		public Vector3 localEulerAngles { get { return eulerAngles; } }

		public void LookAt(Transform target)
		{
			Vector3 to = target.position - position;
			double flat = Math.Sqrt(to.x * to.x + to.z * to.z);
			eulerAngles = new Vector3((float)(-Math.Atan2(to.y, flat) * Mathf.Rad2Deg), (float)(Math.Atan2(to.x, to.z) * Mathf.Rad2Deg), 0);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 pivot;
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	// Unity turns by z, then x, then y, as System.Numerics does by roll, pitch and yaw.
	public struct Quaternion
	{
		Numerics.Quaternion rotation;

		public static Quaternion Euler(float x, float y, float z)
		{
			float toRad = Mathf.Deg2Rad;
			return new Quaternion { rotation = Numerics.Quaternion.CreateFromYawPitchRoll(y * toRad, x * toRad, z * toRad) };
		}

		public static Vector3 operator *(Quaternion q, Vector3 point)
		{
			Numerics.Vector3 turned = Numerics.Vector3.Transform(new Numerics.Vector3(point.x, point.y, point.z), q.rotation);
			return new Vector3(turned.X, turned.Y, turned.Z);
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180);
		public const float Rad2Deg = (float)(180 / Math.PI);

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Math.Clamp(t, 0, 1);
		}

		// Takes the shorter way round the circle.
		public static float LerpAngle(float a, float b, float t)
		{
			float delta = Repeat(b - a, 360);
			if(delta > 180)
			{
				delta -= 360;
			}
			return a + delta * Math.Clamp(t, 0, 1);
		}

		internal static float Repeat(float t, float length)
		{
			return t - (float)Math.Floor(t / length) * length;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		// The real length of a frame, which the player sets; the scaled time is what the scripts see.
		public static float unscaledDeltaTime = 0.02f;
		public static float time;

		public static float deltaTime { get { return unscaledDeltaTime * timeScale; } }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			return ints.TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}

		public static void DeleteAll()
		{
			ints.Clear();
		}
	}

	public static class Application
	{
		// The new scene's objects are the player's to lay out; the old scene and its coroutines go.
		public static void LoadLevel(string name)
		{
			Console.WriteLine("LoadLevel " + name);
			GameObject.scene.Clear();
			MonoBehaviour.running.Clear();
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}
	}

	public static class Random
	{
		public static int Range(int min, int max)
		{
			return System.Random.Shared.Next(min, max);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Canvas : Behaviour
	{
	}

	public class Animation : Behaviour
	{
		public void Play(string animation)
		{
			Console.WriteLine(gameObject.name + " plays " + animation);
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
	}

	// Unity's colliders can be switched off as a Behaviour can.
	public class BoxCollider : Behaviour
	{
	}

	public class MeshCollider : Component
	{
		public bool convex;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
	}

	public class Sprite : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public void Play()
		{
			Console.WriteLine(gameObject.name + " plays its sound");
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Text : Behaviour
	{
		public string text;
	}
}
