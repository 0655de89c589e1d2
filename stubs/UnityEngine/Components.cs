// Stand-in for UnityEngine's built-in components and assets: Camera (orthographic), AudioSource
// (prints what it plays), AudioClip, ParticleSystem, Animation, Animator, Renderer, MeshRenderer,
// SpriteRenderer, Sprite, Material and BoxCollider. Nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// ScreenToWorldPoint below treats the camera as orthographic and uses only its position, not
	/// its rotation; Unity also handles perspective cameras and the camera's orientation.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		/// <summary>The enabled camera tagged MainCamera on an active object.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject root in Engine.roots.ToArray())
					foreach (Camera c in root.GetComponentsInChildren<Camera>())
						if (c.enabled && c.tag == "MainCamera") return c;
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			float unit = orthographicSize / (Screen.height / 2f);
			Vector3 p = transform.position;
			return new Vector3(p.x + (screen.x - Screen.width / 2f) * unit, p.y + (screen.y - Screen.height / 2f) * unit, p.z + screen.z);
		}

		public Ray ScreenPointToRay(Vector3 screen) { return new Ray(ScreenToWorldPoint(screen), transform.rotation * Vector3.forward); }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public bool isPlaying;

		public void Play()
		{
			if (!enabled || clip == null) return;
			isPlaying = true;
			Console.WriteLine((loop ? "music: " : "sound: ") + clip.name);
		}
		public void PlayOneShot(AudioClip oneShot)
		{
			if (enabled && oneShot != null) Console.WriteLine("sound: " + oneShot.name);
		}
		public void Pause() { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public float startSize = 1f;
		public bool loop;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
	}

	public class Animation : Behaviour
	{
		public WrapMode wrapMode;
		public bool isPlaying;
		/// <summary>
		/// Play always returns true and sets isPlaying even with no clip, where Unity returns false
		/// when there is nothing to play.
		/// </summary>
		public bool Play() { isPlaying = true; return true; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
	}

	public class Material : Object
	{
		public int renderQueue = 2000;
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public void SetFloat(string name, float value) { floats[name] = value; }
	}

	public class Renderer : Component
	{
		public Material sharedMaterial = new Material();
		public int sortingOrder;
	}

	public class MeshRenderer : Renderer { }

	public class Sprite : Object
	{
		public Rect textureRect;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class BoxCollider : Component
	{
		public bool enabled = true;
	}
}
