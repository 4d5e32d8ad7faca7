// Stand-in for the Unity engine's objects and components (namespace UnityEngine): only what the game's
// scripts call. A destroyed object compares equal to null and tests false, as in Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		static bool Gone(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) => Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Gone(o);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add((obj, Time.time + t));

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// Works only on GameObjects; any other Object throws an InvalidCastException here.
			// Unity also clones components.
			GameObject copy = ((GameObject)original).Copy(null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => active = value;

		/// <summary>
		/// Calls no Awake or OnEnable, unlike Unity, which calls Awake at once. Scripts here get
		/// only Start, from the next Frame.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponentsInChildren<T>() => !activeInHierarchy ? new T[0]
			: components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Animation animation => GetComponent<Animation>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Collider collider => GetComponent<Collider>();

		public static GameObject Find(string name) => Engine.Scene.FirstOrDefault(o => o.name == name);
		/// <summary>
		/// A tag that no object has gives null here. Unity throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.Scene.FirstOrDefault(o => o.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Scene.Where(o => o.tag == tag).ToArray();

		internal GameObject Copy(Transform parent) {
			GameObject copy = new GameObject(name) { tag = tag, active = active };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			// Components are shallow copies, so a field pointing into the prefab still points
			// there. Unity redirects such references to the clone.
			foreach (Component c in components.Where(c => c != transform))
				copy.components.Add(c.CopyTo(copy));
			foreach (Transform child in transform.children)
				child.gameObject.Copy(copy.transform);
			return copy;
		}

		internal void Kill() {
			destroyed = true;
			Engine.objects.Remove(this);
			transform.parent = null;
			foreach (Component c in components) c.destroyed = true;
			foreach (Transform child in transform.children.ToList()) child.gameObject.Kill();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Animation animation => gameObject.animation;
		public AudioSource audio => gameObject.audio;
		public Collider collider => gameObject.collider;
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal Component CopyTo(GameObject owner) {
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		public static void print(object message) => Debug.Log(message);

		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);

		// Calls the script's own method of that name, if it has one, as Unity sends its messages.
		internal void Send(string methodName, params object[] args) {
			if (!messages.TryGetValue((GetType(), methodName), out MethodInfo method))
				messages[(GetType(), methodName)] = method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}

	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value.normalized : Quaternion.Inverse(parent.rotation) * value.normalized;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;
		public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		public Vector3 TransformDirection(float x, float y, float z) => rotation * new Vector3(x, y, z);
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AnimationClip : Object { }
	public class AudioClip : Object { }

	public enum PlayMode { StopSameLayer, StopAll }

	public class AnimationState {
		public int layer;
	}

	// No clip ends here: the one last played or cross-faded is the one playing.
	public class Animation : Component {
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string playing;

		/// <summary>
		/// An unknown name gets a new state here, while Unity gives null.
		/// </summary>
		public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : states[name] = new AnimationState();
		/// <summary>
		/// Returns true for any name; Unity returns false when the clip cannot be played.
		/// </summary>
		public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer) { playing = animation; return true; }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) => playing = animation;
		public bool IsPlaying(string name) => playing == name;
	}

	// Nothing is heard: Play and Stop only set isPlaying.
	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;
		/// <summary>
		/// A disabled Camera still counts here, while Unity's Camera.main takes only enabled
		/// cameras.
		/// </summary>
		public static Camera main => Engine.Scene.Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
	}
}
