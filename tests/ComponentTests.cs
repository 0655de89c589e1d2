/*
 * Each test resets the world, puts a component on a new object or takes a singleton, then advances
 * time with Wait or the host's Run command. It then checks the objects, files, saved values or
 * console output that result. The engine's state is static and shared between tests, so the
 * World.Reset at the top of each test keeps one test's objects and settings out of the next.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static Example.Host;

namespace Tests
{
	/// <summary>The small components, each put on an object as a scene would.</summary>
	public class ComponentTests
	{
		[Fact]
		public void LoadAssetBundleLoadsTheAssetWithItsDependenciesAndSavesTheBundles()
		{
			World.Reset();
			string dir = Application.streamingAssetsPath + "/AssetBundles/Android/";
			Directory.CreateDirectory(dir);
			// The platform-named manifest lists each bundle with its dependencies after a colon,
			// so cube depends on shared and shared on nothing.
			File.WriteAllText(dir + "Android", "AssetBundleManifest\ncube: shared\nshared:\n");
			File.WriteAllText(dir + "cube", "Cube\n");
			File.WriteAllText(dir + "shared", "Material\n");
			GameObject go = new GameObject("loader");
			LoadAssetBundle loader = go.AddComponent<LoadAssetBundle>();
			loader.assetName = "Cube";
			loader.assetBundleName = "cube";
			// Advancing 0.2 s lets the loader finish. The instantiated asset takes the usual
			// (Clone) suffix.
			Wait(0.2f);
			Assert.NotNull(GameObject.Find("Cube(Clone)"));

			loader.StartCoroutine(loader.SaveAssetBundle());
			Wait(0.2f);
			// All three files end up directly under StreamingAssets with the same content they had
			// in the platform folder.
			Assert.Equal("Cube\n", File.ReadAllText(Application.streamingAssetsPath + "/cube"));
			Assert.Equal("Material\n", File.ReadAllText(Application.streamingAssetsPath + "/shared"));
			Assert.StartsWith("AssetBundleManifest", File.ReadAllText(Application.streamingAssetsPath + "/Android"));
			// Each run lets its bundles go, so a new load finds them free.
			Object.Destroy(GameObject.Find("Cube(Clone)"));
			loader.StartCoroutine(loader.LoadAssetBundleAsObject());
			Wait(0.2f);
			Assert.NotNull(GameObject.Find("Cube(Clone)"));
			Object.Destroy(go);
			Object.Destroy(GameObject.Find("Cube(Clone)"));
		}

		[Fact]
		public void ParticleAndAnimationPlaysLoopedOrOnceWithAPulse()
		{
			World.Reset();
			GameObject go = new GameObject("fx");
			Animator animator = go.AddComponent<Animator>();
			ParticleAndAnimation fx = go.AddComponent<ParticleAndAnimation>();
			GameObject hidden = new GameObject("hidden");
			hidden.transform.parent = go.transform;
			ParticleSystem ps = hidden.AddComponent<ParticleSystem>();
			Animation anim = hidden.AddComponent<Animation>();
			// The child is inactive, yet the asserts show that PlayLoop still reaches its particle
			// system and animation.
			hidden.SetActive(false);
			fx.PlayLoop();
			Assert.True(ps.loop && ps.isPlaying);
			Assert.Equal(WrapMode.Loop, anim.wrapMode);
			Assert.True(anim.isPlaying);

			// The key command presses Space for one frame, which turns off looping and raises the
			// Attact flag.
			Run("key Space");
			Assert.False(ps.loop);
			Assert.Equal(WrapMode.Once, anim.wrapMode);
			Assert.True(animator.GetBool("Attact"));
			// After 0.15 s the flag is down again, so the pulse is shorter than that.
			Wait(0.15f);
			Assert.False(animator.GetBool("Attact"));
			Object.Destroy(go);
		}

		[Fact]
		public void XChangeShareMaterialRenderQueueSetsItsOrderOnce()
		{
			World.Reset();
			GameObject go = new GameObject("share");
			MeshRenderer renderer = go.AddComponent<MeshRenderer>();
			XChangeShareMaterialRenderQueue x = go.AddComponent<XChangeShareMaterialRenderQueue>();
			x.m_RenderQueue = 3100;
			Wait(0.05f);
			// The component sets order 5 by itself. After the test sets 1, a further wait keeps 1,
			// so the order is applied only once.
			Assert.Equal(5, renderer.sortingOrder);
			Assert.Equal(3100, renderer.sharedMaterial.renderQueue);
			renderer.sortingOrder = 1;
			Wait(0.05f);
			Assert.Equal(1, renderer.sortingOrder);
			Object.Destroy(go);
		}

		[Fact]
		public void AudioManagerLoopsAndPausesASound()
		{
			World.Reset();
			AudioManager audio = AudioManager.GetInstance();
			string output = World.Output(() => audio.PlaySoundLoop(SoundConfig.SoundConfigRowType.wind));
			Assert.Equal("music: wind\n", output);
			AudioSource source = audio.GetComponent<AudioSource>();
			Assert.True(source.loop && source.isPlaying);
			audio.PauseSound();
			Assert.False(source.isPlaying);
			Assert.Null(source.clip);
			Assert.False(source.loop);
		}

		[Fact]
		public void SceneControllerChangesSceneDirectly()
		{
			World.Reset();
			GameInfo.SetTeachStep(0);
			// Scene loads run at the end of a frame, so a short wait is needed before the active
			// scene reads scene02.
			SceneController.GetInstance().ChangeSceneLevel("scene02", false);
			Wait(0.05f);
			Assert.Equal("scene02", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		}
	}
}
