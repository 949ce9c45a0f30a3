// Does the Unity player's part for the gameplay scene. It lays out the objects that
// carcamcsharp names, takes PlayerPrefs as arguments (Level=3 UserMode=1), calls Start, then reads
// standard input a line at a time: a number runs that many frames, a name calls that public method
// of carcamcsharp as its button would. `editor N` does the editor's part for EditorCoroutine instead.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEditor;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.Utility;

public static class Player
{
	const BindingFlags Own = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

	public static void Main(string[] args)
	{
		if(args.Length == 2 && args[0] == "editor")
		{
			Editor(int.Parse(args[1]));
			return;
		}
		carcamcsharp cam = Build(args);
		int level = PlayerPrefs.GetInt("Level");
		int mode = PlayerPrefs.GetInt("UserMode");
		string line;
		while((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if(line == "")
			{
				continue;
			}
			if(int.TryParse(line, out int frames))
			{
				Frames(cam, frames);
			}else
			{
				Call(cam, line);
			}
			Console.WriteLine("clock " + cam.textTime.text + " | showing " + string.Join(" ", new[] { cam.MainMenu, cam.PauseMenu, cam.CrashMenu, cam.TimesUp, cam.WinnMenu, cam.LoaderMenu }.Where(c => c.enabled).Select(c => c.gameObject.name))
				+ " | following " + cam.car.gameObject.name + " | camera " + cam.transform.position + " fov " + cam.GetComponent<Camera>().fieldOfView.ToString("F1"));
		}
		Console.WriteLine("mission " + cam.currentMissionText.text + " | your time " + cam.yourTimeText.text + " | target " + cam.targetTimeText.text
			+ " | best " + cam.yourBestTimeText.text + " | star " + (cam.Star.sprite ? cam.Star.sprite.name : ""));
		foreach(string key in new[] { "Level", "UserMode", "unlockLevel" + mode, "BestTime" + level + mode, "BestStar" + level + mode })
		{
			Console.WriteLine(key + "=" + PlayerPrefs.GetInt(key));
		}
	}

	static T Make<T>(string name) where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	static Sprite[] Sprites(string name, int count)
	{
		return Enumerable.Range(1, count).Select(i => new Sprite { name = name + i }).ToArray();
	}

	/// <summary>
	/// Loads the gameplay scene with the given PlayerPrefs, lays out its objects and calls Start.
	/// The chosen level gets two inactive cars tagged DragCar, then the truck, which pulls the trailer.
	/// </summary>
	public static carcamcsharp Build(params string[] prefs)
	{
		Application.LoadLevel("Gameplay");
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Time.time = 0;
		foreach(string pref in prefs)
		{
			string[] pair = pref.Split('=');
			PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
		}
		GameObject camera = new GameObject("Camera");
		camera.AddComponent<Camera>();
		carcamcsharp cam = camera.AddComponent<carcamcsharp>();
		cam.MainMenu = Make<Canvas>("MainMenu");
		cam.PauseMenu = Make<Canvas>("PauseMenu");
		cam.CrashMenu = Make<Canvas>("CrashMenu");
		cam.TimesUp = Make<Canvas>("TimesUp");
		cam.WinnMenu = Make<Canvas>("WinnMenu");
		cam.LoaderMenu = Make<Canvas>("LoaderMenu");
		cam.MainJoyStick = new GameObject("MainJoyStick");
		cam.R = Enumerable.Range(1, 3).Select(i => new GameObject("R" + i).transform).ToArray();
		cam.AngleImage = Enumerable.Range(1, 5).Select(i => Make<Image>("Angle" + i)).ToArray();
		cam.BlackAngleSpr = Sprites("Black", 5);
		cam.GreenAngleSpr = Sprites("Green", 5);
		cam.GearBallImg = Make<Image>("GearBall");
		cam.GearBallImg.gameObject.AddComponent<RectTransform>();
		cam.textTime = Make<Text>("Time");
		cam.currentMissionText = Make<Text>("Mission");
		cam.yourTimeText = Make<Text>("YourTime");
		cam.targetTimeText = Make<Text>("TargetTime");
		cam.yourBestTimeText = Make<Text>("BestTime");
		cam.Star = Make<Image>("Star");
		Sprite[] stars = Sprites("star", 3);
		cam.star1Sprite = stars[0];
		cam.star2Sprite = stars[1];
		cam.star3Sprite = stars[2];
		cam.DownFlore = Make<Animation>("DownFlore");
		cam.OpenGate = Make<Animation>("OpenGate");
		BGsound sound = Make<BGsound>("SoundObject");
		sound.ButtonSound = sound.gameObject.AddComponent<AudioSource>();
		Make<GoogleMobileAdsDemoScript>("ForAdd");
		Transform[] cars = new Transform[3];
		for(int i = 0; i < cars.Length; i++)
		{
			GameObject vehicle = new GameObject(i < 2 ? "Car" + (i + 1) : "Truck");
			vehicle.AddComponent<Rigidbody>();
			vehicle.AddComponent<RCCCarControllerV2>();
			vehicle.transform.position = new Vector3(10 * i, 0, 0);
			if(i < 2)
			{
				vehicle.tag = "DragCar";
				vehicle.SetActive(false);
			}
			cars[i] = vehicle.transform;
		}
		cam.Trailer = Make<Rigidbody>("Trailer").transform;
		cam.Trailer.gameObject.AddComponent<BoxCollider>();
		cam.Trailer.parent = cars[2];
		typeof(carcamcsharp).GetField("Level" + PlayerPrefs.GetInt("Level") + "Car").SetValue(cam, cars);
		Invoke(cam, "Start");
		return cam;
	}

	/// <summary>
	/// Runs frames of Unity's player loop: FixedUpdate, Update, the coroutines, then LateUpdate.
	/// </summary>
	public static void Frames(carcamcsharp cam, int count)
	{
		for(int i = 0; i < count; i++)
		{
			Time.time += Time.deltaTime;
			Invoke(cam, "FixedUpdate");
			Invoke(cam, "Update");
			MonoBehaviour.RunCoroutines();
			Invoke(cam, "LateUpdate");
		}
	}

	/// <summary>
	/// Calls a public method of carcamcsharp as its button or calling script would; a coroutine is started.
	/// </summary>
	public static void Call(carcamcsharp cam, string name)
	{
		MethodInfo method = typeof(carcamcsharp).GetMethod(name, Own);
		if(method == null || !method.IsPublic || method.GetParameters().Length > 0)
		{
			Console.WriteLine("unknown: " + name);
			return;
		}
		if(method.Invoke(cam, null) is IEnumerator routine)
		{
			cam.StartCoroutine(routine);
		}
	}

	static void Invoke(carcamcsharp cam, string name)
	{
		typeof(carcamcsharp).GetMethod(name, Own).Invoke(cam, null);
	}

	static IEnumerator Steps(int count)
	{
		for(int i = 1; i <= count; i++)
		{
			Console.WriteLine("step " + i);
			yield return null;
		}
	}

	// The editor's part: an editor frame calls the update loop until the coroutine has left it.
	static void Editor(int steps)
	{
		EditorCoroutine.StartCoroutine(Steps(steps));
		int frames = 0;
		while(EditorApplication.update != null)
		{
			EditorApplication.update();
			frames++;
		}
		Console.WriteLine("the coroutine left the editor loop after " + frames + " frames");
	}
}
