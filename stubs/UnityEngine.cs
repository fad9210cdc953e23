// Stand-ins with the members the scripts call: Unity, which does not run here, with the frame loop
// that the example drives; the 2D framework, LeanTween, ScreenshotManager (no registry serves them).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using StbImageWriteSharp;
using UnityEngine;

namespace UnityEngine {
	public class Object {
		public bool destroyed;
		public virtual string name { get; set; }
		public static void Destroy(Object obj) { Engine.doomed.Add(obj); }
	}

	public class GameObject : Object {
		public static List<GameObject> all = new();
		public List<Component> components = new();
		public Transform transform;
		/// <summary>
		/// Every object gets a renderer and a 2D collider, both enabled from the start, where in
		/// Unity an object has them only once they are added.
		/// </summary>
		public Renderer renderer = new();
		public Collider2D collider2D;
		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			collider2D = new Collider2D { gameObject = this };
			all.Add(this);
		}
		public static GameObject Find(string name) => all.Find(g => g.name == name);
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			(component as MonoBehaviour)?.Call("Awake");
			return component;
		}
		/// <summary>
		/// An object with no matching method gets nothing and no error here, whereas Unity's
		/// SendMessage logs an error by default.
		/// </summary>
		public void SendMessage(string method, params object[] args) { components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Call(method, args)); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public override string name => gameObject.name;
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public Collider2D collider2D => gameObject.collider2D;
	}

	public class MonoBehaviour : Component {
		public bool started;
		public object Call(string method, params object[] args) => destroyed ? null : GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
		public void Invoke(string method, float time) { Engine.invokes.Add((this, method, Time.time + time)); }
		public void StartCoroutine(string method) { StartCoroutine((IEnumerator)Call(method)); }
		public void StartCoroutine(IEnumerator routine) { if (routine.MoveNext()) Engine.waiting.Add((this, routine)); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition, localScale = Vector3.one, eulerAngles;
		/// <summary>
		/// Only parent positions add up here; Unity's world position also applies the parents'
		/// rotation and scale.
		/// </summary>
		public Vector3 position { get => localPosition + (parent?.position ?? default); set => localPosition = value - (parent?.position ?? default); }
	}

	public class Renderer {
		public bool enabled = true;
		public int sortingLayerID, sortingOrder;
		public Bounds bounds;
		public Material material = new();
	}

	public class Material {
		public Dictionary<string, Texture2D> textures = new();
		public void SetTexture(string name, Texture2D texture) { textures[name] = texture; }
	}

	public class Collider2D : Component { public bool enabled = true; }

	public class Camera : Component {
		public static Camera main;
		// Orthographic, ten units high, centred on the camera.
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			float unit = 10f / Screen.height;
			return transform.position + new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit);
		}
	}

	public static class Screen { public static int width, height; }
	public static class Input { public static Vector3 mousePosition; }
	/// <summary>
	/// deltaTime stays fixed at one sixteenth of a second, where Unity's varies from frame to
	/// frame.
	/// </summary>
	public static class Time { public static float time, deltaTime = 0.0625f; }
	public static class Debug { public static void Log(object message) { Console.WriteLine(message); } }
	public static class Mathf { public static float Min(float a, float b) => Math.Min(a, b); public static float Max(float a, float b) => Math.Max(a, b); }

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 one => new(1, 1, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
		public override string ToString() => $"({x:0.###}, {y:0.###}, {z:0.###})";
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Bounds { public Vector3 size; }
	public class WaitForEndOfFrame { }
	public enum TextureFormat { RGB24 }

	public class Texture2D : Object {
		public int width, height;
		public Texture2D(int width, int height, TextureFormat format = 0, bool mipmap = true) { this.width = width; this.height = height; }
		// Nothing is drawn: the screen reads as black.
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true) { }
		public void Apply() { }
		public byte[] EncodeToPNG() { MemoryStream png = new(); new ImageWriter().WritePng(new byte[width * height * 3], width, height, ColorComponents.RedGreenBlue, png); return png.ToArray(); }
	}

	// A frame: Start and Update, the Invokes due, the coroutines waiting for its end, the Destroys.
	public static class Engine {
		public static List<(MonoBehaviour target, string method, float at)> invokes = new();
		public static List<(MonoBehaviour owner, IEnumerator routine)> waiting = new();
		public static List<Object> doomed = new();
		public static void Clear() { GameObject.all.Clear(); invokes.Clear(); waiting.Clear(); doomed.Clear(); Time.time = 0; }
		public static void Frame() {
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList()) {
				if (!b.started) { b.started = true; b.Call("Start"); }
				b.Call("Update");
			}
			foreach (var i in invokes.Where(i => i.at <= Time.time).ToList()) { invokes.Remove(i); i.target.Call(i.method); }
			// Whatever a coroutine yields, it resumes the next frame, unlike Unity, which waits
			// for a WaitForSeconds to run out.
			foreach (var w in waiting.ToList()) { waiting.Remove(w); if (!w.owner.destroyed && w.routine.MoveNext()) waiting.Add(w); }
			doomed.ForEach(Kill);
			doomed.Clear();
		}
		static void Kill(Object obj) {
			obj.destroyed = true;
			if (obj is Component c) { c.gameObject.components.Remove(c); return; }
			if (obj is not GameObject g) return;
			GameObject.all.Remove(g);
			g.components.ForEach(x => x.destroyed = true);
			GameObject.all.Where(x => x.transform.parent == g.transform).ToList().ForEach(Kill);
		}
	}
}

public class MApplication : MonoBehaviour {
	public static MApplication instance;
	public Rect viewArea, worldViewArea;
	void Awake() { instance = this; }
}

public class MScene : MonoBehaviour {
	public static MScene instance;
	void Awake() { instance = this; }
	public MSound getSound(string name) => GameObject.Find(name)?.GetComponent<MSound>();
}

public class MSound : MonoBehaviour {
	// No audio device: the log shows what played.
	public void play() { Debug.Log("sound " + name); }
}

public class MSprite : MonoBehaviour { public string src; }

public class MAnimatedSprite : MSprite {
	public bool paused = true;
	public float frame;
	int last;
	Action<MAnimatedSprite> onComplete;
	public void play(int from, int to, bool once, Action<MAnimatedSprite> onComplete) { frame = from; last = to; this.onComplete = onComplete; }
	void Update() {
		if (paused || onComplete == null || (frame += 4 * Time.deltaTime) < last + 1) return;
		Action<MAnimatedSprite> done = onComplete;
		onComplete = null;
		done(this);
	}
}

public class MButton : MonoBehaviour {
	public Action<MButton> onDown, onClick;
	void OnMouseDown() { onDown?.Invoke(this); }
	void OnMouseUp() { onClick?.Invoke(this); }
}

public class MLabel : MonoBehaviour { public string text; }

public class LTDescr : MonoBehaviour {
	public Action onComplete;
	public float from, to, time, passed;
	void Update() {
		passed = Math.Min(time, passed + Time.deltaTime);
		transform.eulerAngles = new Vector3(0, 0, from + (to - from) * passed / time);
		if (passed < time) return;
		Destroy(this);
		onComplete?.Invoke();
	}
}

public static class LeanTween {
	public static LTDescr rotateZ(GameObject gameObject, float to, float time) {
		LTDescr tween = gameObject.AddComponent<LTDescr>();
		tween.from = gameObject.transform.eulerAngles.z; tween.to = to; tween.time = time;
		return tween;
	}
}

// Saves to the working folder where the plug-in saves to the phone's gallery.
public static class ScreenshotManager {
	public static IEnumerator SaveExisting(byte[] bytes, string name, bool option) {
		File.WriteAllBytes(name + ".png", bytes);
		Debug.Log("saved " + name + ".png");
		yield break;
	}
}
