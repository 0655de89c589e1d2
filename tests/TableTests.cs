/*
 * Checks the shipped data tables through each manager's lookups. Ids inside a table return rows,
 * and the first id past the end returns null. Rows looked up by an enum's integer values match the
 * enum member's name. Because xUnit builds a new instance for each test, the constructor resets
 * the world before every test.
 */
using System;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The shipped tables, as SceneController's start loads them.</summary>
	public class TableTests
	{
		public TableTests() { World.Reset(); }

		[Fact]
		public void BikesAnswerByIdAndByTitleLevel()
		{
			Bike bike = BikeManager.GetInstance().getBike(1);
			Assert.Equal("bike1", bike.spineName);
			Assert.True(bike.oil > 0);
			Assert.Equal("bike17", BikeManager.GetInstance().getBike(17).spineName);
			// The bike table ends at id 17, so 18 returns null.
			Assert.Null(BikeManager.GetInstance().getBike(18));
			// Lookup by level returns only bikes of that title level, and level 8 still has at
			// least one bike.
			Assert.All(BikeManager.GetInstance().getBikeList(2, BikeManager.BikeType.level), b => Assert.Equal(2, b.level));
			Assert.NotEmpty(BikeManager.GetInstance().getBikeList(8, BikeManager.BikeType.level));
			// Bikes can also be looked up by spine name; bike1 has 2.5 oil.
			Assert.Equal(2.5f, BikeManager.GetInstance().getBike("bike1", BikeManager.BikeType.spineName).oil);
		}

		[Fact]
		public void EveryOtherTableAnswersTheScreensLookups()
		{
			Assert.Equal("fashion_14", FashionManager.GetInstance().getFashion(14).fashionName);
			Assert.NotNull(PetManager.GetInstance().getPet(1));
			// Each DialogueRowType value, cast to int, is a dialogue id whose row is named like
			// the member and has text.
			foreach (Dialogue.DialogueRowType row in Enum.GetValues(typeof(Dialogue.DialogueRowType)))
			{
				Dialogue d = DialogueManager.GetInstance().getDialogue((int)row);
				Assert.Equal(row.ToString(), d.contentName);
				Assert.False(string.IsNullOrEmpty(d.content));
			}
			PlayerTitleInfo title = PlayerTitleInfoManager.GetInstance().getPlayerTitleInfo(8);
			Assert.Equal(40, title.Level);
			// The title table has eight rows, and the last one requires level 40.
			Assert.Null(PlayerTitleInfoManager.GetInstance().getPlayerTitleInfo(9));
			for (int level = 1; level <= 45; level++)
				Assert.InRange(CameraConfigManager.GetInstance().getCameraConfig(level, CameraConfigManager.CameraConfigType.level).cameraType, 0, 3);
			Assert.Equal("stand3", ActionConfigManager.GetInstance().getActionConfig("bike3", ActionConfigManager.ActionConfigType.level).stand);
			Assert.Single(ActionConfigManager.GetInstance().getActionConfigList("bike17", ActionConfigManager.ActionConfigType.level));
			Assert.False(string.IsNullOrEmpty(LoadingTipsManager.GetInstance().getLoadingTips(12).LoadingTipsDes));
			Assert.False(string.IsNullOrEmpty(ResultTipsManager.GetInstance().getResultTips(40).RuslutTipsDes));
			Assert.Null(ResultTipsManager.GetInstance().getResultTips(41));
		}

		[Fact]
		public void AudioManagerHoldsAClipForEverySound()
		{
			foreach (SoundConfig.SoundConfigRowType row in Enum.GetValues(typeof(SoundConfig.SoundConfigRowType)))
			{
				// Sound ids start at 1, so enum value 0 maps to id 1. Each row name matches its
				// member.
				Assert.Equal(row.ToString(), SoundConfigManager.GetInstance().getSoundConfig((int)row + 1).soundName);
				string output = World.Output(() => AudioManager.GetInstance().PlaySound(row));
				// PlaySound prints one line, "sound: " plus the member name, which is how other
				// tests detect sounds in captured output.
				Assert.Equal("sound: " + row + "\n", output);
			}
		}
	}
}
