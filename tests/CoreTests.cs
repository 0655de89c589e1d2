/*
 * Covers tween groups under a parent and their play, reverse, forward and stop calls, a click that
 * starts a group, a delayed delegate, the text data reader and the event manager. The tween and
 * delay tests advance the host clock with Example.Host.Wait. The reader and event tests run
 * without it.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class CoreTests
	{
		/// <summary>
		/// Builds a disabled one-second tween child, tagged with a group, that runs from x 0 to the
		/// given x. Nothing moves until a group is played.
		/// </summary>
		static TweenPosition Tween(GameObject parent, int group, float to)
		{
			GameObject go = new GameObject("t" + group);
			go.transform.parent = parent.transform;
			TweenPosition tp = go.AddComponent<TweenPosition>();
			tp.tweenGroup = group;
			tp.from = Vector3.zero;
			tp.to = new Vector3(to, 0, 0);
			tp.duration = 1f;
			tp.enabled = false;
			return tp;
		}

		[Fact]
		public void TweenGroupsPlayOnlyTheAskedGroupFromItsStart()
		{
			World.Reset();
			GameObject root = new GameObject("ui");
			PlayTweenTest ui = root.AddComponent<PlayTweenTest>();
			TweenPosition a = Tween(root, 0, 100), b = Tween(root, 1, 100);
			a.transform.localPosition = new Vector3(50, 0, 0);
			ui.PlayTweenGroup(root, 0);
			// Playing a group resets it to its start, so the 50 set above goes back to 0.
			Assert.Equal(0f, a.transform.localPosition.x);
			Example.Host.Wait(2f);
			// After 2 s the one-second tween has finished at 100 and switched itself off. Group
			// 1's tween never moved.
			Assert.Equal(100f, a.transform.localPosition.x, 2);
			Assert.False(a.enabled);
			Assert.Equal(0f, b.transform.localPosition.x);

			// Reverse runs back from where it is, without a reset.
			ui.PlayReverseTweenGroup(root, 0);
			Example.Host.Wait(0.5f);
			float x = a.transform.localPosition.x;
			// Half a second back from 100 lands strictly between the ends, which shows the reverse
			// started from where the tween stood.
			Assert.InRange(x, 1f, 99f);
			ui.PlayForwardTweenGroup(root, 0);
			Example.Host.Wait(0.1f);
			Assert.True(a.transform.localPosition.x > x);

			ui.PlayTweenGroup(root, 1);
			ui.StopTweenGroup(root);
			Assert.False(a.enabled);
			Assert.False(b.enabled);
			Object.Destroy(root);
		}

		[Fact]
		public void PlayTweenTestPlaysItsGroupOnAClick()
		{
			World.Reset();
			GameObject root = new GameObject("ui");
			root.AddComponent<PlayTweenTest>();
			TweenPosition a = Tween(root, 0, 100);
			Example.Host.Wait(0.1f);
			root.SendMessage("OnClick");
			Example.Host.Wait(2f);
			Assert.Equal(100f, a.transform.localPosition.x, 2);
			Object.Destroy(root);
		}

		[Fact]
		public void HPMonoBehaviourInvokesADelegateAfterItsDelay()
		{
			World.Reset();
			GameObject go = new GameObject("hp");
			HPMonoBehaviour hp = go.AddComponent<HPMonoBehaviour>();
			int calls = 0;
			// 0.4 s is before the 0.5 s delay and 0.6 s is after it, so the count goes 0, then 1.
			hp.Invoke(() => calls++, 0.5f);
			Example.Host.Wait(0.4f);
			Assert.Equal(0, calls);
			Example.Host.Wait(0.2f);
			Assert.Equal(1, calls);
			Object.Destroy(go);
		}

		[Fact]
		public void TxtDataReaderReadsRowsUnderTheStreamingAssets()
		{
			// Read with true, the file gives only its two data rows. Read with false below, it
			// also gives the ID, Name header, for three rows.
			List<List<string>> rows = new TxtDataReader().ReaderData("!/assets/TestData/Reader.data", true);
			Assert.Equal(2, rows.Count);
			Assert.Equal(new[] { "1", "one" }, rows[0]);
			Assert.Equal(new[] { "2", "two words" }, rows[1]);
			List<List<string>> all = new TxtDataReader().ReaderData(Application.streamingAssetsPath + "/TestData/Reader.data", false);
			Assert.Equal(new[] { "ID", "Name" }, all[0]);
			Assert.Equal(3, all.Count);
		}

		class Listener : EventListener
		{
			public List<object> got = new List<object>();
			public void OnEventHandler(object o, List<object> paramList) { got.Add(o); got.Add(paramList); }
		}

		[Fact]
		public void EventManagerDeliversOnlyToRegisteredListeners()
		{
			Listener registered = new Listener(), stranger = new Listener();
			EventManager.getInstance().SetListenerDelegate(registered);
			List<object> args = new List<object> { 5 };
			// Only the listener registered with SetListenerDelegate receives the event number and
			// the argument list. The stranger gets nothing.
			EventManager.getInstance().PostEvent(registered, 3, args);
			EventManager.getInstance().PostEvent(stranger, 3, args);
			Assert.Equal(new object[] { 3, args }, registered.got);
			Assert.Empty(stranger.got);
		}
	}
}
