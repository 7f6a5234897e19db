// A plain stand-in for the Unity engine (Unity 4-era API): only the members that the scripts in
// src/ and the example use, and a frame loop (Engine.Frame). It draws nothing and has no physics:
// GUI calls are recorded as text lines, and a button is pressed by its caption or texture name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

public class Object {
	string objectName;
	public string name {
		get { return this is Component ? ((Component)this).gameObject.name : objectName; }
		set { objectName = value; }
	}
	public static implicit operator bool (Object o) { return o != null; }
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform { get { return gameObject.transform; } }
	public Component GetComponent (string type) { return gameObject.GetComponent(type); }
	public Component GetComponent (Type type) { return gameObject.GetComponent(type); }
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	internal bool started;

	/// <summary>
	/// Calls the method after time seconds of game time.
	/// </summary>
	public void Invoke (string methodName, float time) {
		Engine.invokes.Add(Tuple.Create(Time.time + time, this, methodName));
	}
	public static void print (object message) { Console.WriteLine(message); }

	internal void Send (string methodName) {
		MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (method != null)
			method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
	}
}

public class GameObject : Object {
	public bool active = true;
	public Transform transform;
	// Read by the host to show an object's scripts.
	public List<Component> components = new List<Component>();

	public GameObject (string name) {
		this.name = name;
		transform = AddComponent<Transform>();
		Engine.objects.Add(this);
	}
	public T AddComponent<T> () where T : Component, new() {
		T component = new T();
		component.gameObject = this;
		components.Add(component);
		return component;
	}
	public Component GetComponent (string type) { return components.Find(c => c.GetType().Name == type); }
	public Component GetComponent (Type type) { return components.Find(type.IsInstanceOfType); }

	public void SetActiveRecursively (bool state) {
		active = state;
		foreach (GameObject child in Engine.objects.FindAll(g => g.transform.parent == transform))
			child.SetActiveRecursively(state);
	}

	/// <summary>
	/// The first active object of that name; a leading "/" finds a root object only.
	/// </summary>
	public static GameObject Find (string name) {
		bool root = name.StartsWith("/");
		name = name.TrimStart('/');
		return Engine.objects.Find(g => g.active && g.name == name && (!root || g.transform.parent == null));
	}
}

public class Transform : Component {
	public Vector3 position;
	public Vector3 localEulerAngles;
	public Transform parent;
	public Rigidbody rigidbody { get { return (Rigidbody)GetComponent(typeof(Rigidbody)); } }
}

public class Rigidbody : Component {
	public Vector3 velocity;
	public Vector3 angularVelocity;
}

/// <summary>
/// A flat terrain at the height of its object's position. The last one made is the active one.
/// </summary>
public class Terrain : Component {
	public static Terrain activeTerrain;
	public Terrain () { activeTerrain = this; }
	public float SampleHeight (Vector3 worldPosition) { return transform.position.y; }
}

public class TextMesh : Component {
	public string text;
}

public class Texture : Object {}

public class GUISkin : Object {}

public class GUIStyle {
	public string name;
	public static implicit operator GUIStyle (string name) { return new GUIStyle { name = name }; }
}

public struct Rect {
	public float x, y, width, height;
	public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
}

public struct Vector2 {
	public float x, y;
	public static readonly Vector2 zero = new Vector2();
	public Vector2 (float x, float y) { this.x = x; this.y = y; }
}

public struct Vector3 {
	public float x, y, z;
	public static readonly Vector3 zero = new Vector3();
	public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public override string ToString () { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
}

public static class Mathf {
	public static float Lerp (float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }
}

public static class Screen {
	public static int width, height;
}

public static class Time {
	public static float timeScale = 1, time, deltaTime;
}

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public struct Touch {
	public TouchPhase phase;
	public Vector2 deltaPosition;
}

public static class Input {
	// Set by the host for one frame.
	public static Touch[] touches = new Touch[0];
	public static int touchCount { get { return touches.Length; } }
}

public static class Application {
	// The scene asked for, which the host loads after the frame.
	public static string levelToLoad;
	public static void LoadLevel (string name) { levelToLoad = name; }
}

public static class Resources {
	public static void UnloadUnusedAssets () {}
}

public static class GUI {
	public delegate void WindowFunction (int id);
	public static GUISkin skin;
	// What the last frame drew, a line each: kind, x,y and text.
	public static List<string> drawn = new List<string>();
	static Vector2 scrollOffset;

	public static Rect Window (int id, Rect clientRect, WindowFunction func, string text) {
		func(id);
		return clientRect;
	}
	public static void Label (Rect position, string text) { Draw("label", position, text); }
	public static void Label (Rect position, string text, GUIStyle style) { Draw("label", position, text); }
	public static bool Button (Rect position, string text) {
		Draw("button", position, text);
		return Engine.pressed == text;
	}
	public static bool Button (Rect position, Texture image, GUIStyle style) { return Button(position, image.name); }

	public static Vector2 BeginScrollView (Rect position, Vector2 scrollPosition, Rect viewRect) {
		scrollOffset = new Vector2(position.x - scrollPosition.x, position.y - scrollPosition.y);
		return scrollPosition;
	}
	public static void EndScrollView () { scrollOffset = Vector2.zero; }

	static void Draw (string kind, Rect position, string text) {
		drawn.Add(string.Format("{0} {1:0},{2:0} {3}", kind, position.x + scrollOffset.x, position.y + scrollOffset.y, text.Replace("\n", "\\n")));
	}
}

/// <summary>
/// The engine's frame loop: for each active object's enabled script, Start once before its first
/// Update, then Update, the Invokes that fall due, and OnGUI.
/// </summary>
public static class Engine {
	public static List<GameObject> objects = new List<GameObject>();
	// The caption or texture name of the button pressed in the next frame.
	public static string pressed;
	internal static List<Tuple<float, MonoBehaviour, string>> invokes = new List<Tuple<float, MonoBehaviour, string>>();

	public static void Clear () {
		objects.Clear();
		invokes.Clear();
	}

	public static void Frame () {
		Time.deltaTime = 0.02f * Time.timeScale;
		Time.time += Time.deltaTime;
		GUI.drawn.Clear();
		List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		foreach (GameObject g in objects)
			foreach (Component c in g.components)
				if (c is MonoBehaviour)
					scripts.Add((MonoBehaviour)c);
		foreach (MonoBehaviour script in scripts)
			if (Running(script) && !script.started) {
				script.started = true;
				script.Send("Start");
			}
		foreach (MonoBehaviour script in scripts)
			if (Running(script))
				script.Send("Update");
		foreach (Tuple<float, MonoBehaviour, string> call in invokes.FindAll(i => i.Item1 <= Time.time)) {
			invokes.Remove(call);
			call.Item2.Send(call.Item3);
		}
		foreach (MonoBehaviour script in scripts)
			if (Running(script))
				script.Send("OnGUI");
		pressed = null;
		Input.touches = new Touch[0];
	}

	static bool Running (MonoBehaviour script) { return script.enabled && script.gameObject.active; }
}

}
