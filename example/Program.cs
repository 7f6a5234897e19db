// The start: it plays the engine's part. It builds the scene named by its argument in code (Unity's
// scene files are not written), then plays frames and presses buttons as typed on standard input.
using System;
using System.Reflection;
using UnityEngine;

public static class Scenes {
	public static string current;

	/// <summary>
	/// Builds Main, Loading<N>, LoadingMain or Track<N>Scene in place of the scene there was.
	/// </summary>
	public static bool Load (string name) {
		int level = 0;
		bool track = name.StartsWith("Track") && name.EndsWith("Scene") && int.TryParse(name.Substring(5, name.Length - 10), out level);
		if (!track && name != "Main" && name != "LoadingMain" && !(name.StartsWith("Loading") && int.TryParse(name.Substring(7), out level)))
			return false;
		Screen.width = 1280;
		Screen.height = 800;
		Engine.Clear();
		current = name;
		if (track)
			BuildTrack();
		else if (name == "Main")
			BuildMain();
		else
		{
			LoadingScript loading = new GameObject("Loading").AddComponent<LoadingScript>();
			loading.level = level;
			loading.mainLoader = name == "LoadingMain";
		}
		return true;
	}

	static void BuildMain () {
		GameObject main = new GameObject("Main");
		main.AddComponent<MainScript>();
		main.AddComponent<InfoScript>();
		for (int i = 1; i <= 10; i++)
		{
			GameObject tile = new GameObject("Tile");
			tile.transform.parent = new GameObject(i.ToString()).transform;
			tile.AddComponent<TextMesh>();
			tile.AddComponent<LevelTileScript>();
		}
	}

	static void BuildTrack () {
		GameObject inGameGUI = new GameObject("InGameGUI");
		// LevelBanner sets the prefs' secret key, so it starts before the menu reads the prefs.
		inGameGUI.AddComponent<LevelBanner>();
		InGameMenu menu = inGameGUI.AddComponent<InGameMenu>();
		inGameGUI.AddComponent<ScoreKeeper>();
		inGameGUI.AddComponent<FuelScript>();
		inGameGUI.AddComponent<HiScores>();
		new GameObject("Main").AddComponent<CarMain>();
		GameObject pauseManager = new GameObject("PauseManager");
		pauseManager.AddComponent<PauseManager>();
		pauseManager.AddComponent<GameCenterListener>();

		menu.theCar = new GameObject("Car");
		menu.theCar.AddComponent<CarSettings>();
		menu.theCar.AddComponent<HUD>();
		menu.theCar.AddComponent<Rigidbody>();
		menu.theCar.transform.position = new Vector3(100, 12.8f, 50);
		menu.theCar.transform.localEulerAngles = new Vector3(0, 90, 0);
		menu.theCarTray = new GameObject("CarTray");
		menu.theCarTray.transform.position = new Vector3(100, 13.6f, 49);
		menu.payload = new GameObject("Payload");
		menu.payload.AddComponent<PayloadScript>();
		menu.payload.AddComponent<Rigidbody>();
		menu.MainCamera = new GameObject("MainCamera").AddComponent<CameraControl>();
		new GameObject("Terrain").AddComponent<Terrain>().transform.position = new Vector3(0, 12.3f, 0);

		menu.guiSkin = new GUISkin();
		menu.CarResetImage = Image("CarReset");
		menu.cameraButtonImage = Image("Camera");
		menu.AWDImage = Image("AWD");
		menu.AWD_off_Image = Image("AWD_off");
		menu.ABSImage = Image("ABS");
		menu.ABS_off_Image = Image("ABS_off");
		menu.TCImage = Image("TC");
		menu.TC_off_Image = Image("TC_off");
		menu.ESPImage = Image("ESP");
		menu.ESP_off_Image = Image("ESP_off");
	}

	static Texture Image (string name) { return new Texture { name = name }; }

	/// <summary>
	/// Plays one frame with that button pressed, then loads the scene that a script asked for,
	/// printing what the frame drew first.
	/// </summary>
	public static void Step (string press = null) {
		Engine.pressed = press;
		Engine.Frame();
		string level = Application.levelToLoad;
		if (level == null)
			return;
		Application.levelToLoad = null;
		Print();
		Console.WriteLine(Load(level) ? "loaded " + level : "unknown scene " + level);
	}

	/// <summary>
	/// Plays one frame with one finger touching in that phase, moved dy this frame.
	/// </summary>
	public static void Touch (TouchPhase phase, float dy) {
		Input.touches = new[] { new Touch { phase = phase, deltaPosition = new Vector2(0, dy) } };
		Step();
	}

	public static void Print () {
		foreach (string line in GUI.drawn)
			Console.WriteLine(line);
		GUI.drawn.Clear();
	}
}

public static class Program {

	public static void Main (string[] args) {
		string scene = args.Length > 0 ? args[0] : "Main";
		if (!Scenes.Load(scene))
			Console.WriteLine("unknown scene " + scene);

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 2);
			string rest = words.Length > 1 ? words[1] : "";
			string[] touch = rest.Split(' ');
			int frames;
			TouchPhase phase;
			float dy;
			if (words[0] == "frames" && int.TryParse(rest, out frames))
				for (int i = 0; i < frames; i++)
					Scenes.Step();
			else if (words[0] == "click")
				Scenes.Step(rest);
			else if (words[0] == "touch" && touch.Length == 2 && Enum.TryParse(touch[0], out phase) && float.TryParse(touch[1], out dy))
				Scenes.Touch(phase, dy);
			else if (words[0] == "call" && Call(rest))
				Scenes.Step();
			else if (words[0] == "show")
			{
				Show(rest);
				continue;
			}
			else
			{
				Console.WriteLine("unknown command: " + line);
				continue;
			}
			Scenes.Print();
		}
	}

	/// <summary>
	/// Calls InGameMenu's public method, as a finish line or a timer would.
	/// </summary>
	static bool Call (string methodName) {
		GameObject inGameGUI = GameObject.Find("InGameGUI");
		MethodInfo method = typeof(InGameMenu).GetMethod(methodName, Type.EmptyTypes);
		if (!inGameGUI || method == null)
			return false;
		method.Invoke(inGameGUI.GetComponent("InGameMenu"), null);
		return true;
	}

	static void Show (string name) {
		GameObject g = Engine.objects.Find(o => o.name == name);
		if (!g)
		{
			Console.WriteLine("no object " + name);
			return;
		}
		Rigidbody body = g.transform.rigidbody;
		Console.WriteLine(name + " active " + g.active + " position " + g.transform.position + " angles " + g.transform.localEulerAngles + (body ? " velocity " + body.velocity : ""));
		foreach (Component c in g.components)
		{
			string fields = "";
			foreach (FieldInfo field in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (field.FieldType.IsPrimitive || field.FieldType == typeof(string))
					fields += " " + field.Name + "=" + field.GetValue(c);
			if (fields != "")
				Console.WriteLine("  " + c.GetType().Name + fields);
		}
	}
}
