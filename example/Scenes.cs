// The host's scene and prefab builders: in code, the objects and components that the scripts
// look up, named as the scripts spell them, with the public fields wired as a scene would.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
	public static partial class Scenes
	{
		public static void Register()
		{
			SceneManager.Register("MenuUI", BuildMenu);
			SceneManager.Register("loadingScene", BuildLoading);
			for (int i = 1; i <= 45; i++)
				SceneManager.Register("scene" + i.ToString("00"), BuildLevel);
			Resources.RegisterPrefab("Prefabs/TeachSelectPanel", BuildTeachSelectPanel);
			Resources.RegisterPrefab("Prefabs/TeachHandPanel", BuildTeachHandPanel);
			Resources.RegisterPrefab("Prefabs/TeachGoPanel", BuildTeachGoPanel);
			Resources.RegisterPrefab("Prefabs/StarItem", BuildStarItem);
		}

		/// <summary>Finds or makes the objects along a path under parent (a new root when null).</summary>
		public static GameObject N(GameObject parent, string path, bool active = true)
		{
			GameObject go = parent;
			foreach (string name in path.Split('/'))
			{
				Transform existing = go != null ? go.transform.Find(name) : null;
				GameObject found = go == null ? Engine.FindPath(name) : existing != null ? existing.gameObject : null;
				if (found != null) { go = found; continue; }
				GameObject child = new GameObject(name);
				if (go != null) child.transform.SetParent(go.transform, false);
				go = child;
			}
			go.SetActive(active);
			return go;
		}

		/// <summary>Adds a component to the object at path under parent.</summary>
		public static T C<T>(GameObject parent, string path) where T : Component
		{
			GameObject go = path == null ? parent : N(parent, path);
			return go.GetComponent<T>() ?? go.AddComponent<T>();
		}

		/// <summary>A button: a sprite with an event listener and a collider.</summary>
		public static GameObject Button(GameObject parent, string path, bool active = true)
		{
			GameObject go = N(parent, path, active);
			C<UISprite>(go, null);
			C<UIEventListener>(go, null);
			C<BoxCollider>(go, null);
			return go;
		}

		public static TweenPosition MoveTween(GameObject go, int group, Vector3 from, Vector3 to, float duration = 0.3f)
		{
			TweenPosition tp = go.AddComponent<TweenPosition>();
			tp.tweenGroup = group;
			tp.from = from;
			tp.to = to;
			tp.duration = duration;
			tp.enabled = false;
			return tp;
		}

		public static TweenScale ScaleTween(GameObject go, int group)
		{
			TweenScale ts = go.AddComponent<TweenScale>();
			ts.tweenGroup = group;
			ts.duration = 0.2f;
			ts.enabled = false;
			return ts;
		}

		static GameObject Camera2D(string name = "Main Camera")
		{
			GameObject cam = N(null, name);
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>().orthographicSize = 5.4f;
			cam.transform.localPosition = new Vector3(0, 0, -10);
			return cam;
		}

		static void BuildLoading()
		{
			Camera2D();
			GameObject panel = N(null, "UI/LoadingPanel");
			C<UIProgressBar>(panel, "loading_prograss");
			LoadingScene loading = panel.AddComponent<LoadingScene>();
			loading.percentLb = C<UILabel>(panel, "percent");
			loading.loadingTipsLabel = C<UILabel>(panel, "tips");
		}

		/// <summary>The hint: child 0 its particle, LT and RT its speech labels.</summary>
		static GameObject BuildTeachSelectPanel()
		{
			GameObject root = N(null, "TeachSelectPanel");
			C<ParticleSystem>(root, "Particle System");
			C<UILabel>(root, "LT/Lb");
			C<UILabel>(root, "RT/Lb");
			N(root, "LT", false);
			N(root, "RT", false);
			C<UIEventListener>(root, null);
			C<BoxCollider>(root, null).enabled = false;
			return root;
		}

		static GameObject BuildTeachHandPanel()
		{
			GameObject root = N(null, "TeachHandPanel");
			C<UISprite>(root, "hand");
			return root;
		}

		static GameObject BuildTeachGoPanel()
		{
			GameObject root = N(null, "TeachGoPanel");
			C<UILabel>(root, "Lb");
			C<UISprite>(root, "you/you");
			GameObject ok = Button(root, "ok");
			ScaleTween(ok, 0);
			root.AddComponent<TeachGoController>();
			return root;
		}
	}
}
