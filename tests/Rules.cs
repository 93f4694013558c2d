// The rules the jobs rest on: SuperCore's records, stars, unlocks and saving; the time compare and format; the
// level table; the game monitor; the menu transitions. Each through a started game, as the jobs use them.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class Records
{
	// The started game's SuperCore with a level chosen, as the level select leaves it.
	static SuperCore Core(int level)
	{
		SuperCore core = SuperCore.instance();
		core.setChosenLevel(level);
		return core;
	}

	/// <summary>
	/// Packs the level's three star flags into one number, so a test can compare it with the figure
	/// saved under the level's star key.
	/// </summary>
	static int Mask(SuperCore core, int level)
	{
		return (core.getLevelStarComplete(level) ? LevelRecord.STARTYPE_COMPLETE : 0) | (core.getLevelStarPerfect(level) ? LevelRecord.STARTYPE_PERFECT : 0) | (core.getLevelStarFastest(level) ? LevelRecord.STARTYPE_BESTTIME : 0);
	}

	[Theory]
	[InlineData(30, 25)]
	[InlineData(25, 30)]
	public void SubmitTimeKeepsTheFastestTime(float first, float second)
	{
		using (Game g = new Game())
		{
			SuperCore core = Core(0);
			core.submitTime(first, false, 3, true);
			core.submitTime(second, false, 3, true);
			// Either order leaves 25: 30 then 25 replaces the record, and 25 then 30 leaves it in
			// place.
			Assert.Equal(25, core.getLevelTime(0));
			// The last-best flag is set only when the second run beats the first, which is the
			// case of 30 followed by 25.
			Assert.Equal(second == 25, core.getLastWasBest());
			Assert.Equal("25", g.Pref("E01time"));
		}
	}

	[Theory]
	[InlineData(0, 19.99f, false, 7)]
	[InlineData(0, 20.5f, false, 3)]
	[InlineData(0, 10, true, 1)]
	[InlineData(47, 64, false, 7)]
	[InlineData(47, 66, false, 3)]
	public void SubmitTimeEarnsStars(int level, float time, bool collisions, int stars)
	{
		using (Game g = new Game())
		{
			SuperCore core = Core(level);
			core.submitTime(time, collisions, 3, true);
			Assert.Equal(stars, Mask(core, level));
			// In these cases the last-was-fast flag follows the full mask: it is true only for 7.
			Assert.Equal(stars == 7, core.getLastWasFast());
			// The key is the level's micro code name plus "star"; for level 0 that is "E01star",
			// as the next tests read it.
			Assert.Equal(stars.ToString(), g.Pref(LevelHandler.getLevelMicroCodeName(level) + "star"));
		}
	}

	[Fact]
	public void StarMasksOnlyGrow()
	{
		using (Game g = new Game())
		{
			SuperCore core = Core(0);
			// Each tuple is the run's time, whether it had collisions, the mask expected
			// afterwards and whether stars were earned. 50 with collisions gives 1; 25 clean
			// raises it to 3; 50 with collisions keeps 3 and earns nothing; 10 clean gives 7; 30
			// with collisions keeps 7.
			foreach (var (time, collisions, stars, earned) in new[] { (50f, true, 1, true), (25f, false, 3, true), (50f, true, 3, false), (10f, false, 7, true), (30f, true, 7, false) })
			{
				core.submitTime(time, collisions, 3, true);
				Assert.Equal(stars, Mask(core, 0));
				// Stars count as earned only when the mask grows; repeating or falling short of a
				// flag already held earns nothing.
				Assert.Equal(earned, core.didLastEarnStars());
				Assert.Equal(stars.ToString(), g.Pref("E01star"));
			}
			// The later, slower 30 leaves the best time at 10.
			Assert.Equal(10, core.getLevelTime(0));
		}
	}

	[Fact]
	public void SubmitTimeCountsAndSavesStats()
	{
		using (Game g = new Game())
		{
			SuperCore core = Core(0);
			core.submitTime(10, false, 3, true);
			core.submitTime(30, true, 2, true);
			// Completed is 2 because both runs count. Perfect is 1 because only the 10-second run
			// was clean. Targets is 1 because only the 10-second run beat the fast time. Gems is 3
			// + 2 = 5.
			Assert.Equal(new[] { 2, 1, 1, 5 }, new[] { core.GetNumberOfLevelsCompleted(), core.GetNumberOfPerfectLevels(), core.GetNumberOfTargetsBeaten(), core.GetNumberOfGemsCollected() });
			// Play time adds every submitted run: 10 + 30 = 40.
			Assert.Equal(40, core.GetTotalPlayTime());
			Assert.Equal(new[] { "2", "1", "1", "5", "40" }, new[] { "StatsCompleted", "StatsPerfect", "StatsTargets", "StatsGems", "StatsPlayTime" }.Select(g.Pref));
		}
	}

	// The last level missing from a world's set of stars: submitting it unlocks that world's chopper, and only it.
	[Theory]
	[InlineData(ChopperHandler.ChopperType.UFO, 15, 1, 30, true)]
	[InlineData(ChopperHandler.ChopperType.Attack, 31, 3, 60, false)]
	[InlineData(ChopperHandler.ChopperType.SuperPro, 47, 7, 10, false)]
	public void LastStarUnlocksAChopper(ChopperHandler.ChopperType chopper, int last, int stars, float time, bool collisions)
	{
		// The levels passed run from last up to the final level.
		using (Game g = new Game(Records(time, stars, Enumerable.Range(last, Game.LevelCount - last).ToArray())))
		{
			SuperCore core = Core(last);
			Assert.False(core.isChopperUnlocked(chopper));
			core.submitTime(time, collisions, 3, true);
			Assert.True(core.isChopperUnlocked(chopper));
			// Exactly one unlock is waiting to be shown, so submitting this level unlocked nothing
			// else.
			Assert.Equal(1, core.getUnshownUnlockCount());
			// An unlock is saved as "1" under "CU_" plus the chopper type's name, for example
			// "CU_UFO".
			Assert.Equal("1", g.Pref("CU_" + chopper));
		}
	}

	[Fact]
	public void ResetClearsAllProgress()
	{
		// Full records at 20 seconds with mask 7 are loaded, together with an unlock, choices, a
		// stat and a "Completep" entry, so that reset has every kind of saved value to clear.
		using (Game g = new Game(Records(20, 7).Concat(new[] { "CU_UFO 1", "CU_UFOp 1", "chopper 3", "world 2", "level 40", "StatsCompleted 50", "Completep 1" }).ToArray()))
		{
			Assert.True(SuperCore.instance().isGameComplete());
			SuperCore.instance().reset();
			// After a reset the save version is the only key left.
			Assert.Equal(new[] { "saveversion" }, g.Prefs().Keys.ToArray());
			// The defaults are checked twice: right after the reset, then after a restart that
			// reads the prefs again. This shows nothing left on disk brings the old values back.
			for (int start = 0; start < 2; start++)
			{
				SuperCore core = SuperCore.instance();
				Assert.Equal(-1, core.getLevelTime(40));
				Assert.Equal(0, Mask(core, 40));
				Assert.Equal(0, core.getNumberOfCompletedCoreLevels());
				Assert.Equal(0, core.GetNumberOfLevelsCompleted());
				Assert.False(core.isChopperUnlocked(ChopperHandler.ChopperType.UFO));
				Assert.False(core.isGameComplete());
				// A cleared game chooses the Pro chopper, world 0 and level 0.
				Assert.Equal((int)ChopperHandler.ChopperType.Pro, core.getChosenChopper());
				Assert.Equal(0, core.getChosenWorld());
				Assert.Equal(0, core.getChosenLevel());
				g.Restart();
			}
		}
	}

	// What the game saved is read back at the next start, unless the save is of another version.
	[Theory]
	[InlineData(3, true)]
	[InlineData(2, false)]
	public void PrefsAreReadBack(int version, bool read)
	{
		using (Game g = new Game())
		{
			SuperCore core = Core(40);
			core.setChosenWorld(2);
			core.setChosenChopper((int)ChopperHandler.ChopperType.UFO);
			// A clean 30.5-second run with 6 gems gives level 40 mask 7 and sets the gem stat to
			// 6.
			core.submitTime(30.5f, false, 6, true);
			core.UnlockChopper(ChopperHandler.ChopperType.UFO);
			core.TurnMusicOff();
			Host.Quit();
			// Only the saveversion line is rewritten, with a tab before the number. 3 matches what
			// the game writes and 2 does not, so in the second case every saved value is dropped
			// at the next start.
			System.IO.File.WriteAllLines(Host.prefsPath, System.IO.File.ReadAllLines(Host.prefsPath).Select(l => l.StartsWith("saveversion") ? "saveversion\t" + version : l));
			g.Start();
			core = SuperCore.instance();
			Assert.Equal(read ? 30.5f : -1, core.getLevelTime(40));
			Assert.Equal(read ? 7 : 0, Mask(core, 40));
			Assert.Equal(read ? 40 : 0, core.getChosenLevel());
			Assert.Equal(read ? 2 : 0, core.getChosenWorld());
			Assert.Equal(read ? (int)ChopperHandler.ChopperType.UFO : (int)ChopperHandler.ChopperType.Pro, core.getChosenChopper());
			Assert.Equal(read, core.isChopperUnlocked(ChopperHandler.ChopperType.UFO));
			// Music switched off is read back as off; a save that is not read leaves music on.
			Assert.Equal(!read, core.isMusicOn());
			Assert.Equal(read ? 6 : 0, core.GetNumberOfGemsCollected());
			// Whether or not the save was read, the game leaves version 3 saved after starting.
			Assert.Equal("3", g.Pref("saveversion"));
		}
	}
}

public class Times
{
	/// <summary>
	/// Times are compared as shown in hundredths. 20 and 20.004 both show as 20.00, so they are
	/// equal; 19.99 is less than 20; 61 is more than 59.5.
	/// </summary>
	[Theory]
	[InlineData(20, 20.004f, 0)]
	[InlineData(19.99f, 20, -1)]
	[InlineData(61, 59.5f, 1)]
	[InlineData(599.99f, 600, -1)]
	public void CompareDisplayTimesOrdersByTheShownTime(float a, float b, int sign)
	{
		Assert.Equal(sign, Math.Sign(dalberenUtility.CompareDisplayTimes(a, b)));
		// Swapping the arguments flips the sign, so the compare can order times either way round.
		Assert.Equal(-sign, Math.Sign(dalberenUtility.CompareDisplayTimes(b, a)));
	}

	/// <summary>
	/// Minutes, seconds and hundredths are each written as two digits. For example, 65.5 becomes
	/// 01"05'50 and 600.25 becomes 10"00'25.
	/// </summary>
	[Theory]
	[InlineData(0, "00\"00'00")]
	[InlineData(65.5f, "01\"05'50")]
	[InlineData(600.25f, "10\"00'25")]
	[InlineData(5999.5f, "99\"59'50")]
	public void TimesShowAsMinutesSecondsHundredths(float time, string shown)
	{
		Assert.Equal(shown, dalberenUtility.timeToString(time));
		// Formatting a time directly gives the same text as formatting its hundredths.
		Assert.Equal(shown, dalberenUtility.hundredthsToString(dalberenUtility.CalculateDisplayHundredths(time)));
	}
}

public class Levels
{
	[Fact]
	public void WorldsMapTheirLevels()
	{
		using (Game g = new Game())
		{
			Assert.Equal(3, LevelHandler.getNumberOfWorlds());
			Assert.Equal(new[] { "Easy", "Normal", "Expert" }, Enumerable.Range(0, 3).Select(LevelHandler.getWorldName));
			// Three worlds hold 48 levels between them. Since each world starts at world * 16,
			// each holds 16 levels.
			Assert.Equal(48, Enumerable.Range(0, 3).Sum(LevelHandler.worldGetLevelCount));
			for (int world = 0; world < 3; world++)
			{
				for (int i = 0; i < LevelHandler.worldGetLevelCount(world); i++)
				{
					int level = LevelHandler.worldGetLevel(world, i);
					Assert.Equal(world * 16 + i, level);
					Assert.Equal(i, LevelHandler.worldGetLevelIndex(world, level));
					// A level asked for in the next world, counting round from Expert back to
					// Easy, gives -1.
					Assert.Equal(-1, LevelHandler.worldGetLevelIndex((world + 1) % 3, level));
					Assert.Equal(world, SuperCore.instance().getWorldForLevel(level));
				}
			}
			// Level 48 lies past the table, so no world is found for it.
			Assert.Equal(-1, SuperCore.instance().getWorldForLevel(48));
		}
	}

	[Fact]
	public void LevelsHaveUniqueCodesAndScenes()
	{
		using (Game g = new Game())
		{
			int[] levels = Enumerable.Range(0, LevelHandler.getNumberOfLevels()).ToArray();
			Assert.Equal(48, levels.Select(LevelHandler.getLevelMicroCodeName).Distinct().Count());
			// The 48 time keys and 48 star keys give 96 distinct codes, so no two levels, and
			// neither kind of key, share a saved entry.
			Assert.Equal(96, levels.SelectMany(l => new[] { SuperCore.instance().getSaveCodeForLevelTime(l), SuperCore.instance().getSaveCodeForLevelStars(l) }).Distinct().Count());
			Assert.Equal(48, levels.Select(LevelHandler.getLevelSceneName).Distinct().Count());
			Assert.All(levels, l => Assert.True(LevelHandler.getFastTimeForLevel(l) > 0));
		}
	}
}

public class Monitoring
{
	// Level_E01 (three gems) waiting for its touch; with the touch the monitor is active.
	static GameMonitorScript Level(Game g, bool touched)
	{
		// The level is loaded and left for 5 frames; with touched, Space is pressed and the test
		// waits 5 more frames to start the monitor.
		g.Run("load Level_E01; wait 5" + (touched ? "; key Space; wait 5" : ""));
		Assert.Equal(touched, Monitor.isActive());
		return Monitor;
	}

	[Theory]
	[InlineData(1, 1)]
	[InlineData(4, 4)]
	[InlineData(150, 99)]
	public void EachBadCollisionAddsASecondUpTo99(int collisions, int counted)
	{
		using (Game g = new Game())
		{
			GameMonitorScript monitor = Level(g, true);
			for (int i = 0; i < collisions; i++)
			{
				monitor.notifyBadCollision();
			}
			Assert.Equal(counted, monitor.getCollisionCount());
			Assert.Equal(counted, monitor.getPenaltyTime());
			// The total time is the level time plus the penalty in seconds.
			Assert.Equal(monitor.getLevelTime() + counted, monitor.getTotalLevelTime());
		}
	}

	[Fact]
	public void OnlyTheLastPickupLightsThePad()
	{
		using (Game g = new Game())
		{
			GameMonitorScript monitor = Level(g, true);
			for (int i = 1; i <= 3; i++)
			{
				monitor.notifyPickup();
				// The pad is enabled only with the third and last gem of Level_E01.
				Assert.Equal(i == 3, monitor.isLandingPadEnabled());
				Assert.Equal(i == 3, monitor.areAllPickupsPickedUp());
				// The pad's material turns from black to yellow only when all pickups are in.
				Assert.Equal(i == 3 ? new Color(1, 1, 0, 1) : new Color(0, 0, 0, 1), Get<Renderer>("landingpad").material.color);
			}
		}
	}

	[Fact]
	public void LandingEndsTheLevel()
	{
		using (Game g = new Game())
		{
			GameMonitorScript monitor = Level(g, true);
			g.Run("wait 30");
			monitor.notifyBadCollision();
			// Landing ends the level: the level time is read right after, and the later collision
			// and death must not change it.
			monitor.notifyLandingPadCollision();
			float time = monitor.getLevelTime();
			monitor.notifyBadCollision();
			monitor.notifyDeathCollision();
			g.Run("wait 30");
			Assert.True(monitor.isLevelOver());
			Assert.False(monitor.isDead());
			Assert.Equal(time, monitor.getLevelTime());
			// Only the collision before landing counts, so the total time is the frozen time plus
			// 1.
			Assert.Equal(1, monitor.getCollisionCount());
			Assert.Equal(time + 1, monitor.getTotalLevelTime());
		}
	}

	[Fact]
	public void AnInactiveMonitorIgnoresNotifications()
	{
		using (Game g = new Game())
		{
			GameMonitorScript monitor = Level(g, false);
			monitor.notifyBadCollision();
			monitor.notifyPickup();
			monitor.notifyDeathCollision();
			monitor.notifyOutOfBounds();
			monitor.notifyOutOfBoundsWarning();
			monitor.notifyLandingPadCollision();
			g.Run("wait 30");
			// Before the start touch, nothing is counted, no state is set and the clock stays at
			// 0, even after 30 frames of waiting.
			Assert.Equal(new object[] { 0, 0, false, false, false, false, false, 0f }, new object[] { monitor.getCollisionCount(), monitor.getPickupCount(), monitor.isDead(), monitor.isOutOfBounds(), monitor.isOutOfBoundsWarning(), monitor.isLevelOver(), monitor.isLandingPadEnabled(), monitor.getLevelTime() });
			// An ignored death or out-of-bounds notice does not leave the level's scene.
			Assert.Equal("Level_E01", Scene);
		}
	}
}

public class Menus
{
	// From the main menu: the steps (each followed by a second), then the menu shown by its title.
	[Theory]
	[InlineData("key Return; key Return; key Escape", "CHOOSE DIFFICULTY")]
	[InlineData("key Return; key Return; click 320 660", "CHOOSE DIFFICULTY")]
	[InlineData("key Return; key Return; key Return; key Escape", "CHOOSE LEVEL")]
	[InlineData("key Return; key Escape", "GAME PROGRESS")]
	[InlineData("click 320 360; key Escape", "GAME PROGRESS")]
	[InlineData("click 320 360; click 640 660", "GAME PROGRESS")]
	[InlineData("click 320 360; click 640 252; key Escape", "OPTIONS")]
	[InlineData("click 320 360; click 640 504; key Escape", "OPTIONS")]
	[InlineData("menu WorldSelect; click 320 660", "GAME PROGRESS")]
	public void MenusLeadWhereTheySay(string steps, string title)
	{
		using (Game g = new Game())
		{
			// The game starts at the title screen and runs the steps, with each step followed by a
			// second.
			g.Title().Steps(steps);
			Assert.Equal("TitleScreen", Scene);
			// The shown menu is found as the first label written wholly in capitals.
			Assert.Equal(title, Labels.First(l => l == l.ToUpperInvariant()));
		}
	}
}
