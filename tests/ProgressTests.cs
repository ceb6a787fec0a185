/*
 * Checks that the save written by GameControler_Script.SaveData, or an older save form, comes back
 * after Scenes.Restart, which resets the statics to fresh-process values but keeps the install's
 * prefs file. Zones and JigsawOrders gather the per-room level arrays and jigsaw sequences in the
 * same room order, so index z names the same room in both. They are fetched again after each
 * restart because the reset puts cloned arrays into the static fields, leaving earlier references
 * stale.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ProgressTests
{
	static Level[][] Zones()
	{
		return new[] { GameControler_Script.levelsZone1, GameControler_Script.levelsZone2, GameControler_Script.levelsZone3, GameControler_Script.levelsZoneHard1, GameControler_Script.levelsBedroom };
	}

	static int[][] JigsawOrders()
	{
		return new[] { GameControler_Script.jigsawSequenceZone1, GameControler_Script.jigsawSequenceZone2, GameControler_Script.jigsawSequenceZone3, GameControler_Script.jigsawSequenceHardZone1, GameControler_Script.jigsawSequenceBedroomZone1 };
	}

	[Fact]
	public void LevelsStarsPicturesJigsawsPurchasesAchievementsSettingsAndLanguageComeBackAfterARestart()
	{
		GameControler_Script game = Scenes.NewInstall().GetComponent<GameControler_Script>();
		Level[][] zones = Zones();
		// A new install opens level 1-1 only, and no hint
		Assert.Single(zones.SelectMany(z => z), l => l.unlockedFlag);
		Assert.True(zones[0][0].unlockedFlag);
		Assert.DoesNotContain(zones.SelectMany(z => z), l => l.hintUnlocked);
		for (int z = 0; z < zones.Length; z++)
		{
			// Room z has level z+2 changed, so each room touches a different level; stars cycle 1,
			// 2, 3, 1, 2 over the five rooms.
			Level level = zones[z][z + 2];
			level.unlockedFlag = level.clearedFlag = level.levelStartedFlag = level.imageCollected = level.hintUnlocked = true;
			level.starsCollected = z % 3 + 1;
		}
		// Jigsaw_Script keeps each room's piece order in its sequence, 0 for the gap, and marks the room shuffled or solved.
		GameControler_Script.jigsawRandomizedZone1 = GameControler_Script.jigsawRandomizedZone2 = GameControler_Script.jigsawRandomizedZone3 = true;
		GameControler_Script.jigsawRandomizedHardZone1 = GameControler_Script.jigsawRandomizedBedroomZone1 = true;
		GameControler_Script.jigsawSolvedZone2 = GameControler_Script.jigsawSolvedBedroomZone1 = true;
		int[][] orders = JigsawOrders();
		for (int z = 0; z < orders.Length; z++)
		{
			// Moves the piece at slot z to slot 11 and leaves 0, the gap, at slot z; the check
			// after the restart expects slot 11 to hold z+1.
			orders[z][11] = orders[z][z];
			orders[z][z] = 0;
		}
		// After the restart only room 3 and the bedroom, with their first levels, are unlocked by
		// these two purchases; room 2, the hard room and the global unlock stay locked.
		game.PurchaseItem(1);
		game.PurchaseItem(4);
		game.GetComponent<Ach_Script>().UnlockAchievement(7);
		GameControler_Script.musicEnabled = false;
		GameControler_Script.soundEnabled = false;
		GameControler_Script.numHints = 5;
		GameControler_Script.qualitySetting = (int)Quality.Low;
		GameControler_Script.currentLanugage = language.Korean;
		// Writes everything to the prefs before the restart drops the statics.
		game.SaveData();

		Scenes.Restart();

		zones = Zones();
		for (int z = 0; z < zones.Length; z++)
		{
			Level level = zones[z][z + 2];
			Assert.True(level.unlockedFlag && level.clearedFlag && level.levelStartedFlag && level.imageCollected && level.hintUnlocked);
			Assert.Equal(z % 3 + 1, level.starsCollected);
			// The level after each touched one stays uncleared, so loading sets no level it was
			// not given.
			Assert.False(zones[z][z + 3].clearedFlag);
		}
		// The stars of the five touched levels, the only ones given any.
		Assert.Equal(1 + 2 + 3 + 1 + 2, GameControler_Script.GetTotalStarsCollected());
		Assert.True(GameControler_Script.jigsawRandomizedZone1 && GameControler_Script.jigsawRandomizedZone2 && GameControler_Script.jigsawRandomizedZone3);
		Assert.True(GameControler_Script.jigsawRandomizedHardZone1 && GameControler_Script.jigsawRandomizedBedroomZone1);
		Assert.True(GameControler_Script.jigsawSolvedZone2 && GameControler_Script.jigsawSolvedBedroomZone1);
		Assert.False(GameControler_Script.jigsawSolvedZone1 || GameControler_Script.jigsawSolvedZone3 || GameControler_Script.jigsawSolvedHardZone1);
		orders = JigsawOrders();
		for (int z = 0; z < orders.Length; z++)
		{
			Assert.Equal(0, orders[z][z]);
			Assert.Equal(z + 1, orders[z][11]);
		}
		Assert.True(GameControler_Script.zone3Unlock && GameControler_Script.bedroomZoneUnlock);
		Assert.False(GameControler_Script.zone2Unlock || GameControler_Script.hardZone1Unlock || GameControler_Script.globalUnlock);
		Assert.True(GameControler_Script.levelsZone3[0].unlockedFlag && GameControler_Script.levelsBedroom[0].unlockedFlag);
		Assert.False(GameControler_Script.levelsZone2[0].unlockedFlag);
		Assert.True(Ach_Script.achUnlocked[7]);
		// Exactly one achievement, 7, is unlocked after the load.
		Assert.Single(System.Array.FindAll(Ach_Script.achUnlocked, a => a));
		Assert.False(GameControler_Script.musicEnabled || GameControler_Script.soundEnabled);
		Assert.Equal(5, GameControler_Script.numHints);
		Assert.Equal((int)Quality.Low, GameControler_Script.qualitySetting);
		Assert.Equal(language.Korean, GameControler_Script.currentLanugage);
	}

	[Fact]
	public void AnOlderSavesZoneListAndAWrongCategoryAreReadAndSavedAgainInTheCurrentForm()
	{
		GameControler_Script game = Scenes.NewInstall().GetComponent<GameControler_Script>();
		// Removes room 1's per-field keys so that only the older single Zone1 list is left to
		// read.
		foreach (string field in new[] { "UnlockedFlag", "ClearedFlag", "StarsCollected", "LevelStartedFlag", "ImageCollectedFlag", "HintUnlockedFlag" })
			PlayerPrefs.DeleteKey("Zone1_" + field);
		// The older form: one list a zone of 15 unlocked flags, 15 cleared flags, then the stars.
		string flags = string.Concat(System.Linq.Enumerable.Repeat("True|", 15));
		// Each entry is followed by a bar: fifteen True entries for unlocked, fifteen for cleared,
		// then fifteen star counts of 2, encrypted as the game stores them.
		PlayerPrefs.SetString("Zone1", game.Encrypt(flags + flags + string.Concat(System.Linq.Enumerable.Repeat("2|", 15))));
		PlayerPrefs.SetString("Category", game.Encrypt("X|False"));
		PlayerPrefs.Save();

		game = Scenes.Restart().GetComponent<GameControler_Script>();

		// The first load converts the older form: the Zone1 key is gone and the category X is
		// rewritten as B|True.
		Assert.False(PlayerPrefs.HasKey("Zone1"));
		Assert.Equal("B", GameControler_Script.categoryNumber);
		Assert.Equal("B|True", game.Decrypt(PlayerPrefs.GetString("Category")));

		// A second restart reads the rewritten room-1 keys, checking that the converted values
		// were saved and not only held in memory.
		Scenes.Restart();

		Assert.True(System.Array.TrueForAll(GameControler_Script.levelsZone1, l => l.unlockedFlag && l.clearedFlag && l.starsCollected == 2));
		Assert.Equal(22, GameControler_Script.GetTotalStarsCollected());
		Assert.True(GameControler_Script.categoryWritten);
	}
}
