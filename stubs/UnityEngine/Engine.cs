// Stand-in for the Unity player (not Unity): the level being played, the frame loop, the input that
// the start program feeds it and the screen it reads back, with the engine services that the game's
// scripts call. Engine is not Unity's: it is how the start program and the tests drive the stand-in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine {

	public static class Engine {
		public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		public static List<GameObject> objects = new List<GameObject>();
		public static List<GameObject> destroyed = new List<GameObject>();
		public static List<string> sounds = new List<string>();
		public static List<string> gui = new List<string>();
		public static string tap, press, nextLevel;
		public static AsyncOperation loading;
		public static bool quit;
		internal static List<(MonoBehaviour behaviour, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static List<(MonoBehaviour behaviour, IEnumerator routine, int frame)> coroutines = new List<(MonoBehaviour, IEnumerator, int)>();

		// Builds the level anew and wakes its active objects once all of them exist.
		public static void Load(string level){
			objects.Clear();
			invokes.Clear();
			coroutines.Clear();
			gui.Clear();
			loading = null;
			Application.loadedLevelName = level;
			levels[level]();
			foreach(GameObject o in objects.ToList()){
				Send(o, "Awake");
			}
		}

		static List<MonoBehaviour> Behaviours(GameObject o){
			return o.activeSelf ? o.components.OfType<MonoBehaviour>().Where(b => b.enabled).ToList() : new List<MonoBehaviour>();
		}

		internal static object Call(MonoBehaviour b, string method, params object[] args){
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m == null ? null : m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		// Sends the message to every behaviour of the level that has the method.
		public static void Send(string method, params object[] args){
			foreach(GameObject o in objects.ToList()){
				Send(o, method, args);
			}
		}

		internal static void Send(GameObject o, string method, params object[] args){
			foreach(MonoBehaviour b in Behaviours(o)){
				Call(b, method, args);
			}
		}

		static void DrawGUI(){
			gui.Clear();
			Send("OnGUI");
		}

		// One frame of 1/60 s: taps, Update, due Invokes, coroutines, OnGUI, Destroys, level change.
		public static void Frame(){
			Time.elapsed += Time.deltaTime;
			Time.frameCount++;
			GameObject tapped = tap == null ? null : GameObject.Find(tap);
			tap = null;
			if(tapped != null && tapped.guiTexture != null && tapped.guiTexture.enabled){
				Send(tapped, "OnMouseDown");
				Send(tapped, "OnMouseUp");
			}
			foreach(GameObject o in objects.ToList()){
				foreach(MonoBehaviour b in Behaviours(o)){
					if(!b.started){
						b.started = true;
						Call(b, "Start");
					}
					Call(b, "Update");
				}
			}
			foreach(var i in invokes.ToList()){
				if(i.time <= Time.time){
					invokes.Remove(i);
					if(objects.Contains(i.behaviour.gameObject)){
						Call(i.behaviour, i.method);
					}
				}
			}
			foreach(var c in coroutines.ToList()){
				if(c.frame < Time.frameCount && (!objects.Contains(c.behaviour.gameObject) || !c.routine.MoveNext())){
					coroutines.Remove(c);
				}
			}
			DrawGUI();
			press = null;
			objects.RemoveAll(destroyed.Contains);
			destroyed.Clear();
			if(loading != null && (loading.progress += 0.25f) >= 1){
				loading.isDone = true;
				nextLevel = loading.level;
			}
			if(nextLevel != null){
				string level = nextLevel;
				nextLevel = null;
				Load(level);
			}
		}

		// The screen as text: enabled GUITextures and GUITexts, what OnGUI draws in a repaint pass (Unity
		// too calls OnGUI more than once a frame), the level's objects and the sounds played since the last look.
		public static string Show(){
			DrawGUI();
			StringBuilder s = new StringBuilder();
			foreach(GameObject o in objects.Where(o => o.activeSelf)){
				GUITexture t = o.guiTexture;
				GUIText text = o.GetComponent<GUIText>();
				if(t != null && t.enabled){
					s.AppendLine("texture " + o.name + ": " + (t.texture == null ? "" : t.texture.name));
				}
				if(text != null && text.enabled){
					s.AppendLine("text " + o.name + ": " + text.text);
				}
			}
			foreach(string g in gui){
				s.AppendLine("gui " + g.Replace("\n", " "));
			}
			foreach(GameObject o in objects.Where(o => o.activeSelf && o.guiTexture == null && o.GetComponent<GUIText>() == null)){
				Animation a = o.GetComponent<Animation>();
				Renderer r = o.GetComponent<Renderer>();
				s.AppendLine("object " + o.name + " [" + o.tag + "] " + o.transform.position
					+ (a != null && a.played != null ? " playing " + a.played : "") + (r != null ? " " + r.material.color : ""));
			}
			if(sounds.Count > 0){
				s.AppendLine("sounds " + string.Join(", ", sounds));
			}
			sounds.Clear();
			return s.ToString();
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static int frameCount;
		internal static double elapsed;

		public static float time { get { return (float)elapsed; } }

		public static float deltaTime { get { return timeScale / 60; } }
	}

	public enum KeyCode { Escape }

	public struct Touch {
		public Vector2 position;
	}

	public static class Input {
		public static List<KeyCode> keys = new List<KeyCode>();
		public static List<Touch> touches = new List<Touch>();

		public static int touchCount { get { return touches.Count; } }

		public static bool GetKey(KeyCode key){
			return keys.Contains(key);
		}

		public static Touch GetTouch(int index){
			return touches[index];
		}
	}

	public struct RaycastHit {
		public Transform transform;
		public Vector3 point;
		public Vector3 normal;
	}

	public static class Physics {
		// The nearest box that the ray enters ahead of its origin; a box around the origin is passed.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo){
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = float.MaxValue;
			foreach(BoxCollider box in Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<BoxCollider>()).Where(b => b != null)){
				Transform body = box.transform;
				float near = float.MinValue, far = float.MaxValue;
				int face = 0;
				for(int i = 0; i < 3; i++){
					float t1 = (body.position[i] - box.size[i] / 2 - origin[i]) / d[i];
					float t2 = (body.position[i] + box.size[i] / 2 - origin[i]) / d[i];
					if(Math.Min(t1, t2) > near){
						near = Math.Min(t1, t2);
						face = i;
					}
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if(near > 0 && near <= far && near < best){
					best = near;
					hitInfo.transform = body;
					hitInfo.point = origin + d * near;
					hitInfo.normal = Vector3.zero;
					hitInfo.normal[face] = -Math.Sign(d[face]);
				}
			}
			return hitInfo.transform != null;
		}
	}

	// Immediate GUI: each OnGUI pass writes down what it draws as lines of text.
	public class GUI {
		public delegate void WindowFunction(int id);

		public static Color color, contentColor;

		public static void BeginGroup(Rect position){}
		public static void EndGroup(){}
		public static void DragWindow(){}
		public static void DrawTexture(Rect position, Texture2D image){}

		public static void Box(Rect position, string text){
			Engine.gui.Add(text);
		}

		public static void Label(Rect position, string text){
			Engine.gui.Add(text);
		}

		public static void Label(Rect position, string text, GUIStyle style){
			Engine.gui.Add(text);
		}

		// True once, for the first button whose text begins with the pending press.
		public static bool Button(Rect position, string text){
			Engine.gui.Add("[" + text + "]");
			if(Engine.press != null && text.StartsWith(Engine.press)){
				Engine.press = null;
				return true;
			}
			return false;
		}

		public static bool Button(Rect position, Texture2D image){
			return Button(position, image.name);
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text){
			Engine.gui.Add(text);
			func(id);
			return clientRect;
		}

		public static Rect ModalWindow(int id, Rect clientRect, WindowFunction func, string text){
			return Window(id, clientRect, func, text);
		}
	}

	public class GUIStyle {
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUIStyleState {
		public Color textColor;
	}

	// key=value lines in the file that PLAYERPREFS names, else PlayerPrefs.txt here.
	public static class PlayerPrefs {
		static string path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt"; } }
		static string readPath;
		static Dictionary<string, string> prefs;

		// The file is read once for each path it is named by; every Set writes it back.
		static Dictionary<string, string> Read(){
			if(readPath != path){
				readPath = path;
				prefs = !File.Exists(path) ? new Dictionary<string, string>() : File.ReadAllLines(path).Where(l => l.Contains('='))
					.ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1));
			}
			return prefs;
		}

		public static string GetString(string key){
			string value;
			return Read().TryGetValue(key, out value) ? value : "";
		}

		public static int GetInt(string key){
			int value;
			int.TryParse(GetString(key), out value);
			return value;
		}

		public static void SetString(string key, string value){
			Read()[key] = value;
			File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
		}

		public static void SetInt(string key, int value){
			SetString(key, value.ToString());
		}
	}

	public class AsyncOperation {
		public bool isDone;
		public float progress;
		internal string level;
	}

	public static class Application {
		public static string loadedLevelName;

		public static void LoadLevel(string name){
			Engine.nextLevel = name;
		}

		public static AsyncOperation LoadLevelAsync(string name){
			return Engine.loading = new AsyncOperation { level = name };
		}

		public static void Quit(){
			Engine.quit = true;
		}
	}

	public enum ScreenOrientation { Unknown, LandscapeLeft }

	public static class Screen {
		public static int width, height;
		public static ScreenOrientation orientation;

		public static void SetResolution(int width, int height, bool fullscreen){
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Debug {
		public static void Log(object message){
			Console.WriteLine(message);
		}
	}
}
