// Stand-in for the Unity engine (not Unity): its objects, components and behaviours, with only the
// members that the game's scripts call. Engine.cs runs them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		// Clones the object with its components; fields that pointed at the original's own object or
		// components point at the clone's. The clone joins the level, active, and wakes at once.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			// The copy is always active here, even when made from an inactive prefab; Unity gives
			// the clone the original's active state.
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.components.Clear();
			Dictionary<object, object> map = new Dictionary<object, object>{ { source, copy } };
			foreach(Component c in source.components){
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
				map[c] = clone;
			}
			foreach(Component clone in copy.components){
				foreach(FieldInfo f in clone.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)){
					object value = f.GetValue(clone);
					if(value is Object && map.ContainsKey(value)){
						f.SetValue(clone, map[value]);
					}
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Send(copy, "Awake");
			return original is GameObject ? copy : (Object)map[original];
		}

		/// <summary>
		/// Only a GameObject can be destroyed here, and a component throws InvalidCastException.
		/// Unity removes just that component.
		/// </summary>
		public static void Destroy(Object obj){
			Engine.destroyed.Add((GameObject)obj);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		public List<Component> components = new List<Component>();

		// As in Unity, a new object belongs to the level being played.
		public GameObject(string name){
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get { return GetComponent<Transform>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public T AddComponent<T>() where T : Component, new(){
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>(){
			return components.OfType<T>().FirstOrDefault();
		}

		public Component GetComponent(string type){
			return components.Find(c => c.GetType().Name == type);
		}

		public void SetActive(bool value){
			activeSelf = value;
		}

		public static GameObject Find(string name){
			return Engine.objects.Find(o => o.activeSelf && o.name == name);
		}

		public static GameObject FindWithTag(string tag){
			return Engine.objects.Find(o => o.activeSelf && o.tag == tag);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public new string name { get { return gameObject.name; } }
		public string tag { get { return gameObject.tag; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public T GetComponent<T>(){
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(string type){
			return gameObject.GetComponent(type);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void Invoke(string methodName, float time){
			Engine.invokes.Add((this, methodName, Time.time + time));
		}

		// Runs the coroutine to its first yield now; each later step comes one frame after the last.
		public void StartCoroutine(string methodName){
			IEnumerator routine = (IEnumerator)Engine.Call(this, methodName);
			if(routine.MoveNext()){
				Engine.coroutines.Add((this, routine, Time.frameCount));
			}
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public void Translate(Vector3 translation){
			position = position + rotation * translation;
		}

		public void Translate(float x, float y, float z){
			Translate(new Vector3(x, y, z));
		}

		public void Rotate(float xAngle, float yAngle, float zAngle){
			rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public void LookAt(Transform target){
			rotation = Quaternion.LookRotation(target.position - position);
		}

		public Vector3 TransformDirection(Vector3 direction){
			return rotation * direction;
		}

		public Vector3 InverseTransformPoint(Vector3 point){
			return Quaternion.Inverse(rotation) * (point - position);
		}
	}

	// An axis-aligned box of this size around the object's position.
	public class BoxCollider : Component {
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;

		public static Camera main {
			get {
				GameObject camera = GameObject.FindWithTag("MainCamera");
				return camera == null ? null : camera.GetComponent<Camera>();
			}
		}
	}

	public class GUITexture : Behaviour {
		public Texture2D texture;
		public Color color;
		public Rect pixelInset;

		public bool HitTest(Vector2 screenPosition){
			return pixelInset.Contains(screenPosition);
		}
	}

	public class GUIText : Behaviour {
		public string text = "";
	}

	public class Texture2D : Object {
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;

		public void Play(){
			Engine.sounds.Add(clip.name);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position){
			Engine.sounds.Add(clip.name);
		}
	}

	public class Animation : Behaviour {
		public string played;

		public void Play(string animation){
			played = animation;
		}
	}

	public class Material {
		public Color color = Color.white;

		public void SetColor(string propertyName, Color color){
			this.color = color;
		}
	}

	public class Renderer : Component {
		private Material own;

		public Material material { get { return own ?? (own = new Material()); } }
	}
}
