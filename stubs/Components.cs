// Stand-in for Unity's built-in components (Transform, Camera, Animation, AudioSource, Light,
// colliders and the rest the game uses) and for Physics.Raycast against box colliders.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// Position and rotation relative to the parent; the scale is kept but does not move children.
	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
	}

	public enum CameraClearFlags { Skybox, SolidColor }

	public class Camera : Behaviour
	{
		public CameraClearFlags clearFlags;
		public Color backgroundColor;

		/// The enabled camera on an active object tagged MainCamera.
		public static Camera main
		{
			get { return Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}

		public static Camera mainCamera { get { return main; } }
	}

	public enum WrapMode { Once, ClampForever }

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public float time;
		public float length;
		internal AnimationClip clip;
		internal bool playing;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		/// The first clip added is the default clip.
		public void AddClip(AnimationClip c)
		{
			states[c.name] = new AnimationState { clip = c, length = c.length };
			if (clip == null) clip = c;
		}

		public AnimationState this[string name] { get { return states[name]; } }
		public bool isPlaying { get { return states.Values.Any(s => s.playing); } }

		/// Plays the current clip from its start; a clip that is already playing goes on as it is.
		public void Play()
		{
			AnimationState s = states[clip.name];
			if (s.playing) return;
			Stop();
			s.playing = true;
		}

		public void Stop()
		{
			foreach (AnimationState s in states.Values) { s.playing = false; s.time = 0f; }
		}

		internal void Advance(float dt)
		{
			foreach (AnimationState s in states.Values)
				if (s.playing)
				{
					s.time += dt;
					// Once stops at the end; ClampForever goes on playing past it.
					if (s.time >= s.length && s.clip.wrapMode == WrapMode.Once) { s.playing = false; s.time = 0f; }
				}
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		/// <summary>
		/// This is a plain field: Play sets it and only Stop clears it, so it stays true after a
		/// clip would have ended, whereas Unity's read-only isPlaying turns false when playback
		/// finishes.
		/// </summary>
		public bool isPlaying;

		public void Play() { isPlaying = true; Engine.Trace("sound " + name + " " + clip + " 1" + (loop ? " loop" : "")); }

		public void Stop()
		{
			if (isPlaying) Engine.Trace("stop " + name + " " + clip);
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip c, float volume = 1f) { Engine.Trace("sound " + name + " " + c + " " + Engine.F(volume)); }
	}

	public class Light : Behaviour { public float intensity = 1f; }
	public class Projector : Behaviour { }
	public class Rigidbody : Component { public bool freezeRotation; }
	public class ParticleEmitter : Component { public bool emit = true; }
	public class Texture : Object { public int width, height; }
	public class GUITexture : Behaviour { public Texture texture; }

	public class Material
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : Color.white; }
		public void SetColor(string name, Color c) { colors[name] = c; }
	}

	public class Renderer : Component { public Material material = new Material(); }

	public class Collider : Component { }

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class CharacterController : Collider
	{
		public float height = 2f;
		public bool detectCollisions = true;

		/// Moves along the ground at the speed given in units per second.
		public void SimpleMove(Vector3 speed) { transform.position += new Vector3(speed.x, 0f, speed.z) * Time.deltaTime; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		/// The nearest box collider on an active object of the masked layers along the ray.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit { distance = distance };
			foreach (GameObject g in Engine.objects)
				foreach (BoxCollider b in g.GetComponents<BoxCollider>())
				{
					if (!g.activeInHierarchy || (layerMask >> g.layer & 1) == 0) continue;
					Quaternion inverse = Quaternion.Inverse(b.transform.rotation);
					Vector3 o = inverse * (origin - b.transform.position) - b.center, d = inverse * direction.normalized;
					float near = 0f, far = hit.distance;
					for (int i = 0; i < 3 && near <= far; i++)
					{
						// The box size is used unscaled and only box colliders are tested; in
						// Unity the transform's scale sizes a box collider, and other colliders,
						// such as a CharacterController, are hit too.
						float half = b.size[i] / 2f;
						if (Mathf.Abs(d[i]) < 1e-6f) { if (Mathf.Abs(o[i]) > half) near = far + 1f; continue; }
						float t1 = (-half - o[i]) / d[i], t2 = (half - o[i]) / d[i];
						near = Mathf.Max(near, t1 < t2 ? t1 : t2);
						far = t1 < t2 ? (t2 < far ? t2 : far) : (t1 < far ? t1 : far);
					}
					if (near <= far) { hit.collider = b; hit.distance = near; }
				}
			return hit.collider != null;
		}
	}
}
