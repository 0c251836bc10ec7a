// Stand-ins for Unity asset and built-in component types (textures, audio, renderers, colliders, animation, attributes).
using System;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Sprite : Object { }
	public class AudioClip : Object
	{
		public float length;
	}
	public class TextAsset : Object
	{
		internal byte[] data = new byte[0];
		public byte[] bytes { get { return data; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(data); } }
	}
	public class AssetBundle : Object
	{
		internal Object main;
		public Object mainAsset { get { return main; } }
		/// <summary>
		/// Unload(false) does nothing here, and Unload(true) only flags mainAsset as destroyed. In
		/// Unity both calls free the bundle, and true also destroys every asset that was loaded
		/// from it.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { if (unloadAllLoadedObjects && main != null) main.destroyed = true; }
	}

	public class Renderer : Component
	{
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}
	public class Collider : Component
	{
		public bool enabled = true;
	}
	public class BoxCollider : Collider { }
	public class Camera : Behaviour
	{
		public float orthographicSize = 1f;
		public bool orthographic;
		public float pixelWidth { get { return Screen.width; } }
		public float pixelHeight { get { return Screen.height; } }
		public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera"); } }
		// Orthographic projection centred on the camera.
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 l = transform.InverseTransformPoint(p);
			float h = orthographicSize, w = h * Screen.width / (float)Screen.height;
			return new Vector3(l.x / (2 * w) + 0.5f, l.y / (2 * h) + 0.5f, l.z);
		}
	}
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		bool playing;
		float endTime;
		public bool isPlaying { get { return playing && (clip == null || Time.time < endTime); } }
		public void Play() { playing = true; endTime = Time.time + (clip == null ? 0f : clip.length); }
		public void Stop() { playing = false; }
	}
	public class Animation : Behaviour
	{
		public string playing;
		public bool Play(string animation) { playing = animation; return true; }
	}
	public class Animator : Behaviour
	{
		public string state;
		public void Play(string stateName) { state = stateName; }
		public void Rebind() { state = null; }
	}
	public class ParticleSystem : Component
	{
		public float startRotation;
		/// <summary>
		/// This is always true here, even just after the system was started. In Unity it is true
		/// only once the particle system has actually stopped.
		/// </summary>
		public bool isStopped { get { return true; } }
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
	}

	public enum SendMessageOptions { DontRequireReceiver }
	public enum FullScreenMovieControlMode { CancelOnInput }

	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string name) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
}
