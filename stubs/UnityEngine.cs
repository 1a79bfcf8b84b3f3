// Stand-in for the Unity engine and its devices: only the members this project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector3 { public float x, y, z; }

	// Kept as Euler angles in degrees, 0 to 360.
	public struct Quaternion { public Vector3 eulerAngles; }

	public struct Color (float r, float g, float b, float a) { public float r=r, g=g, b=b, a=a; }

	public class Transform {
		public Quaternion localRotation;
		/// <summary>
		/// Unlike Unity, no parent is composed in: the world rotation is just the local one.
		/// </summary>
		public Quaternion rotation => localRotation;
		public void Rotate (float x, float y, float z) {
			Vector3 e=localRotation.eulerAngles;
			localRotation.eulerAngles=new Vector3{ x=(e.x+x)%360, y=(e.y+y)%360, z=(e.z+z)%360 };
		}
	}

	public class Texture {}

	public class Texture2D (int width, int height) : Texture {
		public int width=width, height=height;
		public Color[] pixels;
		public void SetPixels (Color[] colors) => pixels=colors;
		/// <summary>
		/// Does nothing here, while Unity's Apply uploads the set pixels to the GPU.
		/// </summary>
		public void Apply () {}
	}

	public struct WebCamDevice { public string name; }

	public class WebCamTexture : Texture {
		/// <summary>
		/// A fixed, assignable list with one device, unlike Unity's read-only list of attached
		/// cameras.
		/// </summary>
		public static WebCamDevice[] devices=[new() { name="webcam" }];
		public string deviceName;
		public bool isPlaying;
		public void Play () => isPlaying=true;
		public void Stop () => isPlaying=false;
	}

	public class Material { public Texture mainTexture; }

	public class Renderer { public Material material=new(); }

	public class Component {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T>();
		public void SendMessage (string method) => gameObject.components.ForEach(c => c.Call(method));
		internal void Call (string method) =>
			GetType().GetMethod(method, BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic)?.Invoke(this, null);
	}

	public class MonoBehaviour : Component {}

	public class GameObject {
		internal static List<GameObject> all=new();
		internal List<Component> components=new();
		public string name;
		public Transform transform=new();
		public Renderer renderer=new();
		public GameObject (string name) { this.name=name; all.Add(this); }
		public static GameObject Find (string name) => all.Find(g => g.name==name);
		public T AddComponent<T> () where T : Component, new() { T c=new T{ gameObject=this }; components.Add(c); return c; }
		public T GetComponent<T> () => components.OfType<T>().FirstOrDefault();
	}

	public class AnimationState { public float speed=1.0f; }

	public class Animation : Component, IEnumerable {
		Dictionary<string, AnimationState> states=new();
		public string playing;
		/// <summary>
		/// An unknown name throws KeyNotFoundException here, where Unity returns null.
		/// </summary>
		public AnimationState this[string name] => states[name];
		public void AddClip (string name) => states[name]=new AnimationState();
		public void Play (string name) => playing=name;
		public IEnumerator GetEnumerator () => states.Values.GetEnumerator();
	}

	// A 16-bit mono PCM WAV file with a 44-byte header, looping.
	public class AudioClip {
		float[] data;
		public int frequency;
		public int samples => data.Length;
		public AudioClip (string file) {
			byte[] b=System.IO.File.ReadAllBytes(file);
			frequency=BitConverter.ToInt32(b, 24);
			data=new float[(b.Length-44)/2];
			for (int k=0; k<data.Length; k++) data[k]=BitConverter.ToInt16(b, 44+2*k)/32768f;
		}
		public void GetData (float[] buffer, int offsetSamples) {
			for (int k=0; k<buffer.Length; k++) buffer[k]=data[(offsetSamples+k)%data.Length];
		}
	}

	// Hears the WAV file, at the engine's clock.
	public static class Microphone {
		public static string file;
		static AudioClip clip;
		/// <summary>
		/// Ignores all four arguments and loads the WAV named in file, while Unity records the
		/// given device for lengthSec seconds at frequency.
		/// </summary>
		public static AudioClip Start (string device, bool loop, int lengthSec, int frequency) => clip=new(file);
		public static int GetPosition (string device) => (int)(Time.time*clip.frequency)%clip.samples;
	}

	public static class Time { public static float time, deltaTime, timeSinceLevelLoad; }

	public enum KeyCode { Escape }

	public static class Input {
		public static KeyCode? released;
		public static bool GetKeyUp (KeyCode key) => released==key;
	}

	public static class Application {
		public static bool quitAsked;
		/// <summary>
		/// Only sets a flag, where Unity ends the player.
		/// </summary>
		public static void Quit () => quitAsked=true;
	}

	public static class Debug { public static void Log (object message) => Console.WriteLine(message); }

	public static class Mathf {
		public static int FloorToInt (float f) => (int)Math.Floor(f);
		public static float Abs (float f) => Math.Abs(f);
	}

	// The engine's part: a new scene, Start once, then frames of 1/30 s.
	public static class Engine {
		static List<Component> Components () => GameObject.all.SelectMany(g => g.components).ToList();
		public static void Reset () {
			GameObject.all.Clear();
			Time.time=Time.timeSinceLevelLoad=0;
			Time.deltaTime=1/30f;
		}
		public static void Start () {
			foreach (Component c in Components())
				c.Call("Start");
		}
		public static void Frame () {
			Time.time=Time.timeSinceLevelLoad=Time.time+Time.deltaTime;
			Components().ForEach(c => c.Call("Update"));
			Input.released=null;
		}
	}
}

namespace UnityEngine.UI {
	public class Slider { public float value; }

	public class Toggle {}
}
