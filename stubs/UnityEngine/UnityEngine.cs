// Stand-in for the Unity engine: the members the scripts call, and Unity's part as host (Engine).
// No renderer, sound device or keyboard: sounds are printed, axes set.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object {
	public string name;

	public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
		// Component fields are copied as they stand, so a reference to an object inside the
		// original still points at the original, whereas Unity's Instantiate remaps it to the
		// clone.
		GameObject copy = original.Copy(null);
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		return copy;
	}

	public static void Destroy(Object obj) => Engine.destroyed.Add(obj);
}

public class GameObject : Object {
	public string tag;
	public bool activeSelf { get; private set; } = true;
	public readonly Transform transform;
	internal readonly List<Component> components = new();
	internal readonly List<GameObject> children = new();

	public GameObject(string name, Transform parent = null) {
		this.name = name;
		transform = new Transform { gameObject = this, parent = parent };
		(parent?.gameObject ?? Engine.scene)?.children.Add(this);
	}

	public void SetActive(bool value) => activeSelf = value;

	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

	public T AddComponent<T>() where T : Component, new() {
		T c = new() { gameObject = this };
		components.Add(c);
		return c;
	}

	internal GameObject Copy(Transform parent) {
		GameObject g = new(parent == null ? name + "(Clone)" : name, parent) { tag = tag, activeSelf = activeSelf };
		(g.transform.localPosition, g.transform.localRotation) = (transform.localPosition, transform.localRotation);
		g.components.AddRange(components.Select(c => c.CopyTo(g)));
		children.ForEach(child => child.Copy(g.transform));
		return g;
	}
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public string tag => gameObject.tag;

	public T GetComponent<T>() => gameObject.GetComponent<T>();

	internal Component CopyTo(GameObject g) {
		Component c = (Component)MemberwiseClone();
		c.gameObject = g;
		return c;
	}
}

public class MonoBehaviour : Component {
	internal bool started;
}

// 2D: a turn is about z alone.
public class Transform : Component {
	internal Transform parent;
	public Vector3 localPosition;
	public Quaternion localRotation;

	Quaternion turn => parent?.rotation ?? default;
	Vector3 origin => parent?.position ?? default;

	public Vector3 position {
		get => origin + turn * localPosition;
		set => localPosition = Quaternion.Inverse(turn) * (value - origin);
	}

	public Quaternion rotation {
		get => turn * localRotation;
		set => localRotation = Quaternion.Inverse(turn) * value;
	}

	public Vector3 right => rotation * new Vector3(1, 0);

	/// <summary>
	/// Matches a direct child's name only; unlike Unity, a path with / finds nothing.
	/// </summary>
	public Transform Find(string n) => gameObject.children.FirstOrDefault(c => c.name == n)?.transform;

	public void Rotate(Vector3 eulers) => localRotation *= Quaternion.Euler(eulers);
}

public struct Vector2 {
	public float x, y;

	public Vector2(float x, float y) => (this.x, this.y) = (x, y);

	public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);

	public static implicit operator Vector3(Vector2 v) => new(v.x, v.y);
	public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
}

public struct Vector3 {
	public float x, y, z;

	public Vector3(float x, float y, float z = 0) => (this.x, this.y, this.z) = (x, y, z);

	public static Vector3 forward => new(0, 0, 1);
	public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

	public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
	public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);

	/// <summary>
	/// Prints x and y only; Unity's Vector3 prints all three.
	/// </summary>
	public override string ToString() => $"({x:0.00}, {y:0.00})";
}

public struct Quaternion {
	/// <summary>
	/// Angles are kept and summed as given, so a -30 turn reads -30, where Unity reports 330.
	/// </summary>
	public Vector3 eulerAngles;

	public static Quaternion identity => default;
	public static Quaternion Euler(Vector3 euler) => new() { eulerAngles = euler };
	public static Quaternion Inverse(Quaternion q) => Euler(q.eulerAngles * -1);
	public static Quaternion operator *(Quaternion a, Quaternion b) => Euler(a.eulerAngles + b.eulerAngles);

	public static Vector3 operator *(Quaternion q, Vector3 v) {
		var (s, c) = MathF.SinCos(q.eulerAngles.z * MathF.PI / 180);
		return new(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
	}
}

public static class Time {
	/// <summary>
	/// Every frame lasts a fixed 0.02 s; in Unity, deltaTime is the measured length of the last
	/// frame.
	/// </summary>
	public static float deltaTime => 0.02f;
	public static float time { get; internal set; }
	public static float timeSinceLevelLoad { get; internal set; }
}

public static class Random {
	static System.Random generator = new();

	public static void InitState(int seed) => generator = new(seed);
	public static float Range(float min, float max) => min + generator.NextSingle() * (max - min);
}

public static class Mathf {
	// Smooth noise from 0 to 1.
	public static float PerlinNoise(float x, float y) {
		int i = (int)MathF.Floor(x), j = (int)MathF.Floor(y);
		float u = Ease(x - i), v = Ease(y - j);
		return Lerp(Lerp(At(i, j), At(i + 1, j), u), Lerp(At(i, j + 1), At(i + 1, j + 1), u), v);
	}

	static float Ease(float t) => t * t * (3 - 2 * t);
	static float Lerp(float a, float b, float t) => a + (b - a) * t;
	static float At(int i, int j) => MathF.Abs(MathF.Sin(i * 12.99f + j * 78.23f) * 43758.5f) % 1;
}

public static class Input {
	static readonly Dictionary<string, float> axes = new();

	/// <summary>
	/// An axis never set reads 0; Unity throws for an axis that is not set up.
	/// </summary>
	public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
	public static void SetAxis(string axisName, float value) => axes[axisName] = value;
}

public class AudioClip : Object { }

public class Sprite : Object { }

public class SpriteRenderer : Component {
	public Sprite sprite;
}

// A box round the object's position.
public class Collider2D : Component {
	public Vector2 size = new(1, 1);

	// d: the other's position less this one's.
	internal bool Touches(Collider2D o, Vector3 d) => MathF.Abs(d.x) * 2 < size.x + o.size.x && MathF.Abs(d.y) * 2 < size.y + o.size.y;
}

public class AudioSource : Component {
	public static readonly List<(AudioSource, AudioClip, float)> played = new();
	public AudioClip clip;

	/// <summary>
	/// The position is ignored and the new object is never destroyed; Unity places a temporary
	/// object there and removes it when the clip ends.
	/// </summary>
	public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => new GameObject(clip.name).AddComponent<AudioSource>().PlayOneShot(clip, 1);

	public void PlayOneShot(AudioClip clip, float volumeScale) {
		played.Add((this, clip, volumeScale));
		Console.WriteLine($"sound {clip.name} at {volumeScale}");
	}
}

public static class Application {
	public static int loadedLevel { get; internal set; }

	public static void LoadLevel(int index) => Engine.pending = index;
}

// Unity's part as host: the scenes in build order, the loaded one's objects, the frame.
public static class Engine {
	public static readonly List<(string name, Action layOut)> scenes = new();
	internal static readonly GameObject scene = new("scene");
	internal static readonly List<Object> destroyed = new();
	internal static int pending = -1;
	static HashSet<(Collider2D, Collider2D)> touching = new();

	public static string sceneName => scenes[Application.loadedLevel].name;

	public static IEnumerable<GameObject> Objects(GameObject parent = null) =>
		(parent ?? scene).children.Where(g => g.activeSelf).SelectMany(g => Objects(g).Prepend(g));

	public static List<T> All<T>() => Objects().SelectMany(g => g.components.OfType<T>()).ToList();

	// An object that only Instantiate copies.
	public static GameObject Prefab(string name) {
		GameObject g = new(name);
		scene.children.Remove(g);
		return g;
	}

	public static void Frame() {
		var behaviours = All<MonoBehaviour>();
		foreach (var b in behaviours.Where(b => !b.started)) {
			b.started = true;
			Send(b, "Start");
		}
		behaviours.ForEach(b => Send(b, "FixedUpdate"));

		var boxes = All<Collider2D>().Select(c => (c, p: c.transform.position)).ToList();
		var now = boxes.SelectMany(a => boxes.Where(b => a.c != b.c && a.c.Touches(b.c, b.p - a.p)).Select(b => (a.c, b.c))).ToHashSet();
		foreach (var (self, other) in now.Except(touching))
			foreach (var b in self.gameObject.components.OfType<MonoBehaviour>())
				Send(b, "OnTriggerEnter2D", other);
		touching = now;

		behaviours.ForEach(b => Send(b, "Update"));

		foreach (Object o in destroyed)
			if (o is Component c)
				c.gameObject.components.Remove(c);
			else if (o is GameObject g)
				(g.transform.parent?.gameObject ?? scene).children.Remove(g);
		destroyed.Clear();
		Time.time += Time.deltaTime;
		Time.timeSinceLevelLoad += Time.deltaTime;

		if (pending < 0)
			return;
		scene.children.Clear();
		Time.timeSinceLevelLoad = 0;
		(Application.loadedLevel, pending) = (pending, -1);
		scenes[Application.loadedLevel].layOut();
	}

	static void Send(MonoBehaviour b, string method, params object[] args) =>
		b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
}
