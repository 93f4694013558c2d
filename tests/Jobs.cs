// One short test for each job the game offers, played through the player's scenes as a user plays them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>
/// Each test opens its own Game inside using, so Dispose quits the host and deletes the temporary
/// prefs folder even when an assert fails. The static helpers read the one global Host, which is
/// why Game's assembly attribute runs tests one at a time.
/// </summary>
public class Jobs
{
	[Fact]
	public void Job01_Boot()
	{
		// A star value of 1 marks only the complete star. Job03 reads 3 as complete plus perfect,
		// and Job17 saves 7 when all three stars are won.
		using (Game g = new Game("saveversion 3", "E01star 1", "E01time 30"))
		{
			// Ten frames in, the boot scene has already read the saved progress and set a screen
			// scale; one frame later it hands over to the splash.
			g.Run("wait 10");
			Assert.Equal("BootScene", Scene);
			Assert.True(SuperCore.instance().getLevelStarComplete(0));
			Assert.True(ScreenHandler.getScale() > 0);
			g.Run("wait 1");
			Assert.Equal("SplashScene", Scene);
			g.Run("wait 75");
			// By frame 86 (10 + 1 + 75), the splash has hidden the cursor.
			Assert.False(UnityEngine.Screen.showCursor);
			NoErrors();
		}
	}

	[Fact]
	public void Job02_Splash()
	{
		using (Game g = new Game())
		{
			// The logo's alpha is read at frame 31 and again 10 frames later; Single also requires
			// exactly one logo draw in each of those frames.
			g.Run("wait 31");
			float early = Host.drawn.Single(d => d.texture == "m_logoTexture").color.a;
			g.Run("wait 10");
			Assert.True(Host.drawn.Single(d => d.texture == "m_logoTexture").color.a > early);
			Assert.True(Playing("LogoDrop"));
			g.Run("key Return; wait 130");
			Assert.Equal("TitleScreen", Scene);
			Assert.NotNull(Obj("TitleMusic"));
			// Loading the splash again must leave no object tagged MusicPlayer, so the title music
			// does not carry over.
			g.Run("load SplashScene; wait 2");
			Assert.DoesNotContain(Host.objects, o => o.tag == "MusicPlayer");
			NoErrors();
		}
	}

	[Fact]
	public void Job03_TitleAndMainMenu()
	{
		using (Game g = new Game("saveversion 3", "E01time 15", "E01star 3"))
		{
			g.Title();
			// Only level 0 has a time of 15 and star 3, so there is no total time although one
			// level has one. The counts are 1 complete, 1 perfect and 0 fast out of 48.
			Sees("GAME PROGRESS", "No Time Set", "1 of 48 Complete Stars", "1 of 48 Perfect Stars", "0 of 48 Fast Stars");
			Assert.Equal(3, Host.drawn.Count(d => d.texture == "g_starMissingTexture"));
			Quaternion tilt = Get<Transform>("Logo").rotation;
			g.Run("wait 10");
			Assert.NotEqual(tilt, Get<Transform>("Logo").rotation);
			GameObject menus = Obj("MainMenuSystem");
			// Escape on the main menu reloads the title: the scene name stays the same but
			// MainMenuSystem is a new object.
			g.Run("key Escape; wait 30");
			Assert.Equal("TitleScreen", Scene);
			Assert.NotSame(menus, Obj("MainMenuSystem"));
			// After the menu settles, the button at 320,279 opens how-to-play.
			g.Run("wait 60; click 320 279; wait 5");
			Assert.Equal("HowToPlayScene", Scene);
			NoErrors();
		}
	}

	[Fact]
	public void Job04_DifficultySelect()
	{
		using (Game g = new Game("saveversion 3", "E01time 15", "E01star 1"))
		{
			// With no world chosen yet, the menu shows Easy and chooses it.
			g.Title();
			SuperCore.instance().setChosenWorld(-1);
			g.Steps("key Return");
			Sees("CHOOSE DIFFICULTY", "Easy", "No Time Set", "1 of 16 Levels Completed");
			// Opening the menu replaced -1 with 0, Easy's index.
			Assert.Equal(0, SuperCore.instance().getChosenWorld());
			NoErrors();
			g.Steps("key RightArrow");
			// Levels are counted per difficulty, 16 each out of 48. The saved E01 belongs to Easy,
			// so Normal shows 0.
			Sees("Normal", "0 of 16 Levels Completed");
			g.Steps("key Return");
			Sees("CHOOSE LEVEL", "Normal", "Narrow Gap");
			// Two Escapes climb from level select through the difficulty menu back to the main
			// menu.
			g.Steps("key Escape; key Escape");
			Sees("GAME PROGRESS");
		}
	}

	[Fact]
	public void Job05_WorldSelect()
	{
		// Records(20, 7, 40) gives every level a time of 20 and all stars except level 40. Easy's
		// 16 levels therefore total 320 s, shown as 05"20'00 (minutes, seconds, hundredths).
		using (Game g = new Game(Records(20, 7, 40)))
		{
			g.Title().Steps("menu WorldSelect");
			Sees("Easy", "TOTAL TIME: 05\"20'00");
			Assert.Equal(3, Host.drawn.Count(d => d.texture == "g_starTexture"));
			// The arrow at 1088,60, pressed twice with 30 frames each, steps right to Expert,
			// whose total stays unset with level 40 left out.
			g.Run("click 1088 60; wait 30; click 1088 60; wait 30");
			Sees("Expert", "NO TIME SET");
			g.Steps("click 960 660");
			Sees("CHOOSE LEVEL", "Expert", "Needle Eye");
			// The world pref is saved as Expert's index, 2.
			Assert.Equal("2", g.Pref("world"));
		}
	}

	[Fact]
	public void Job06_LevelSelect()
	{
		using (Game g = new Game("saveversion 3", "E02time 15", "E02star 3"))
		{
			// Two Returns from the title reach level select on the first Easy level and its
			// screenshot.
			g.Title().Steps("key Return; key Return");
			Sees("CHOOSE LEVEL", "1 of 16", "Easy", "First Flight");
			Assert.True(Drew("Shot_E01"));
			g.Steps("key RightArrow");
			Sees("2 of 16", "Hop Over");
			Assert.True(Drew("Shot_E02"));
			// E02star 3 is complete plus perfect, so two filled stars are drawn.
			Assert.Equal(2, Host.drawn.Count(d => d.texture == "g_starTexture"));
			g.Steps("key Escape");
			Sees("CHOOSE DIFFICULTY");
			// Going back in from the difficulty menu reopens the level last shown, not level 1.
			g.Steps("key Return");
			Sees("Hop Over");
		}
	}

	[Fact]
	public void Job07_ChopperSelect()
	{
		using (Game g = new Game())
		{
			// Three Returns choose Easy and level 1, then open chopper select, which starts on the
			// third of six choppers: Pro, as the end of the test checks.
			g.Title().Steps("key Return; key Return; key Return");
			Sees("CHOOSE CHOPPER", "3 of 6", "Red Squirrel");
			// Last takes the most recently listed clone of that name.
			Transform shown = Host.objects.Last(o => o.name == "HeliProPrefab(Clone)").transform;
			Quaternion turn = shown.rotation;
			g.Run("wait 10");
			Assert.NotEqual(turn, shown.rotation);
			// With no saved progress, the fourth chopper is locked.
			g.Steps("key RightArrow");
			Sees("4 of 6", "Locked", "Chopper Locked!!", "Get All Easy 'Complete Stars' To Unlock");
			// Return on a locked chopper leaves for the title screen instead of starting a level.
			g.Steps("key Return");
			Assert.Equal("TitleScreen", Scene);
			// Going left to Pro and pressing Return starts the first level in preview mode with
			// Pro chosen.
			g.Steps("key LeftArrow; key Return");
			Assert.Equal("Level_E01", Scene);
			Assert.True(SuperCore.instance().isPreviewMode());
			Assert.Equal((int)ChopperHandler.ChopperType.Pro, SuperCore.instance().getChosenChopper());
		}
	}

	[Fact]
	public void Job08_Shop()
	{
		using (Game g = new Game())
		{
			g.Title().Steps("menu Shop");
			Sees("Shop");
			// The button at 640,660 goes back to the main menu, here and in options.
			g.Steps("click 640 660");
			Sees("GAME PROGRESS");
		}
	}

	[Fact]
	public void Job09_OptionsMusic()
	{
		using (Game g = new Game())
		{
			g.Options();
			Sees("OPTIONS", "MUSIC", "v1.01");
			Assert.True(Playing("TitleMusic"));
			// The button at 700,144 toggles the music, and the pref is written at once as 0.
			g.Run("click 700 144; wait 30");
			Assert.False(Playing("TitleMusic"));
			Assert.Equal("0", g.Pref("music"));
			// Back leaves after the buttons' exit, with the music on button gone.
			g.Run("key Escape; wait 1");
			Sees("OPTIONS");
			g.Steps("wait 1");
			Sees("GAME PROGRESS");
			// Restart keeps the prefs file, so the music stays off on the next start until it is
			// toggled back to 1.
			g.Restart();
			g.Options();
			Assert.False(Playing("TitleMusic"));
			g.Run("click 700 144; wait 30");
			Assert.True(Playing("TitleMusic"));
			Assert.Equal("1", g.Pref("music"));
			g.Steps("click 640 660");
			Sees("GAME PROGRESS");
		}
	}

	[Fact]
	public void Job10_Stats()
	{
		// 3725.5 s of play is 1 h, 2 min and 5.5 s, shown as 1hrs 02"05'50.
		using (Game g = new Game("saveversion 3", "StatsCompleted 14", "StatsPerfect 9", "StatsTargets 5", "StatsGems 57", "StatsPlayTime 3725.5"))
		{
			g.Options().Steps("click 640 252");
			Sees("STATS", "Levels Completed", "Levels Perfect", "Targets Beaten", "Gems Collected", "Total Play Time");
			// The labels run title first, then name and value in turn, so the values sit at the
			// even indices after 0.
			Assert.Equal(new[] { "14", "9", "5", "57", "1hrs 02\"05'50" }, Labels.Where((l, i) => i % 2 == 0 && i > 0).ToArray());
		}
	}

	[Fact]
	public void Job11_Reset()
	{
		using (Game g = new Game("saveversion 3", "E01time 15", "E01star 7", "CU_UFO 1", "StatsCompleted 3"))
		{
			// The button at 640,504 opens the reset screen.
			g.Options().Steps("click 640 504");
			Sees("RESET GAME", "WARNING!!");
			// Return confirms the reset: every pref but saveversion is removed, including the
			// unlock and the stats, and the game goes back to the splash.
			g.Run("key Return; wait 2");
			Assert.Equal("SplashScene", Scene);
			Assert.Equal(new[] { "saveversion" }, g.Prefs().Keys.ToArray());
			// After a restart, the cleared prefs show no stars.
			g.Restart();
			g.Title();
			Sees("0 of 48 Complete Stars");
		}
	}

	[Fact]
	public void Job12_Credits()
	{
		using (Game g = new Game())
		{
			// The button at 640,360 opens the credits; Escape from there returns to the options in
			// the menu scene.
			g.Options().Steps("click 640 360");
			Assert.Equal("CreditsScene", Scene);
			Sees("CREDITS");
			Assert.True(Playing("CreditsMusic"));
			g.Steps("key Escape");
			Assert.Equal("MenuScene", Scene);
			Sees("OPTIONS");
		}
	}

	[Fact]
	public void Job13_LevelPreview()
	{
		using (Game g = new Game())
		{
			// Loaded straight into the menu scene, four Returns reach the preview of level E01
			// without passing the title.
			g.Steps("load MenuScene; key Return; key Return; key Return; key Return");
			Assert.Equal("Level_E01", Scene);
			// With nothing saved, the best time is NOT SET next to the level's target.
			Sees("Easy 1  /  First Flight  /  TARGET: 00\"20'00  /  BEST: NOT SET");
			Vector3 camera = At("PreviewCamera");
			g.Run("wait 30");
			Assert.NotEqual(camera, At("PreviewCamera"));
			g.Steps("key Escape");
			Assert.Equal("MenuScene", Scene);
			// From the menu scene again, three Returns start real play: the preview camera is gone
			// and the main camera is active.
			g.Steps("key Return; key Return; key Return");
			Assert.True(SuperCore.instance().isPlayMode());
			Assert.Null(Obj("PreviewCamera"));
			Assert.NotNull(Obj("Main Camera"));
			NoErrors();
		}
	}

	[Fact]
	public void Job14_FlyingALevel()
	{
		using (Game g = new Game())
		{
			// For 30 frames before Space, the monitor is inactive and no label is drawn.
			g.Run("load Level_E01; wait 30");
			Assert.False(Monitor.isActive());
			Assert.Empty(Labels);
			// The first label, read at 60 and again at 120 frames of climbing, must change.
			g.Run("key Space; hold Space; wait 60");
			string early = Labels.First();
			g.Run("wait 60; release Space");
			Assert.NotEqual(early, Labels.First());
			Assert.True(Playing("PickupSFXer") && Playing("LastPickupSFXer"));
			// The three sparks stand at rounded heights 3, 5 and 7; sorting makes only the set of
			// heights count.
			Assert.Equal(new float[] { 3, 5, 7 }, Enumerable.Range(0, 3).Select(i => (float)System.Math.Round(At("Spark" + i).y)).OrderBy(y => y));
			// By then, the landing pad is lit yellow (1, 1, 0, 1).
			Assert.Equal(new Color(1, 1, 0, 1), Get<Renderer>("landingpad").material.color);
			// After release and 120 frames, the level is over with no collisions, and its time is
			// shown in the game's time format.
			g.Run("wait 120");
			Assert.True(Monitor.isLevelOver());
			Assert.Equal(0, Monitor.getCollisionCount());
			Sees(dalberenUtility.timeToString(Monitor.getLevelTime()));
			NoErrors();
		}
	}

	[Fact]
	public void Job15_CollisionsAndBounds()
	{
		using (Game g = new Game())
		{
			// Each run reloads the level. Holding right while climbing hits something within 100
			// frames and gives a one-second penalty.
			g.Run("load Level_E01; wait 5; key Space; hold Space; hold RightArrow; wait 100");
			Sees("+1s Penalty!");
			g.Run("release Space; release RightArrow; load Level_E01; wait 5; key Space; hold Space; hold LeftArrow; wait 160");
			Sees("DISQUALIFIED!!");
			// Holding up flies out: the warning is drawn by frame 240 and the out-of-bounds
			// message by frame 300.
			g.Run("release Space; release LeftArrow; load Level_E01; wait 5; key Space; hold Space; hold UpArrow; wait 240");
			Assert.True(Drew("m_warningTexture"));
			g.Run("wait 60");
			Sees("OUT OF BOUNDS!!");
		}
	}

	[Fact]
	public void Job16_Pause()
	{
		using (Game g = new Game())
		{
			// P pauses: the time scale is 0 and the resume button is drawn.
			g.Run("load Level_E01; wait 5; key Space; wait 30").Steps("key P");
			Assert.Equal(0, Time.timeScale);
			Assert.True(Drew("g_resumeUnpressedTexture"));
			float stopped = Monitor.getLevelTime();
			// While paused, held Space neither advances the level time nor raises the power.
			g.Run("hold Space; wait 30");
			Assert.Equal(stopped, Monitor.getLevelTime());
			Assert.Equal(0, Get<SuperHeliControllerScript>("SuperHeliController").getPower());
			g.Run("release Space").Steps("key P");
			Assert.Equal(1, Time.timeScale);
			GameMonitorScript before = Monitor;
			// R restarts the level with a new monitor whose level time is back at 0.
			g.Steps("key R");
			Assert.NotSame(before, Monitor);
			Assert.Equal(0, Monitor.getLevelTime());
			// The pause command pauses as P does, and Escape from the pause menu leaves for the
			// menu scene.
			g.Run("key Space; wait 20").Steps("pause");
			Assert.Equal(0, Time.timeScale);
			Assert.True(Drew("g_resumeUnpressedTexture"));
			g.Steps("key Escape");
			Assert.Equal("MenuScene", Scene);
		}
	}

	[Fact]
	public void Job17_Results()
	{
		using (Game g = new Game())
		{
			// After Fly lands on the pad, Return on the results plays the award sting with the
			// level music turned down.
			g.Fly("Level_E01").Steps("key Return");
			Sees("You Won All The Stars!");
			Assert.True(Playing("AwardSting"));
			Assert.True(Get<AudioSource>("LevelMusic").volume < 1);
			g.Steps("key Return");
			HashSet<string> seen = new HashSet<string>();
			// The results show their lines over time, so the labels are gathered every 10 frames
			// for 800 frames.
			for (int i = 0; i < 80; i++)
			{
				g.Run("wait 10");
				seen.UnionWith(Labels);
			}
			Assert.Subset(seen, new HashSet<string> { "TIME", "TARGET TIME", "PENALTIES", "STARS", "Zero Collisions!" });
			Assert.Contains(seen, l => l.StartsWith("Beat by"));
			// A perfect first flight saves E01star as 7, all three star flags.
			Assert.Equal("7", g.Pref("E01star"));
			// Return then moves on to the next level.
			g.Steps("key Return");
			Assert.Equal("Level_E02", Scene);
		}
	}

	[Fact]
	public void Job18_ChopperUnlock()
	{
		// Levels 0 to 14 have all stars; with 48 levels, Range(15, 33) leaves out 15 to 47. Flying
		// E16, level 15, then adds the last Easy complete star, which chopper select names as the
		// UFO's unlock.
		using (Game g = new Game(Records(10, 7, Enumerable.Range(15, LevelCount - 15).ToArray()).Append("level 15").ToArray()))
		{
			g.Fly("Level_E16", 200).Steps("key Return; key Return; key Return");
			Assert.Equal("UnlockScene", Scene);
			Sees("UFO Unlocked!");
			Assert.NotNull(Obj("HeliUfoPrefab(Clone)"));
			g.Steps("key Return");
			Assert.Equal("TitleScreen", Scene);
			// The unlock is saved as both CU_UFO and CU_UFOp set to 1.
			Assert.Equal("1", g.Pref("CU_UFO"));
			Assert.Equal("1", g.Pref("CU_UFOp"));
			// Back at chopper select, the fourth chopper shows no lock, and Return chooses the
			// UFO.
			g.Steps("key Return; key Return; key Return; key RightArrow");
			SeesNot("Locked");
			g.Steps("key Return");
			Assert.Equal((int)ChopperHandler.ChopperType.UFO, SuperCore.instance().getChosenChopper());
			Assert.NotNull(Obj("HeliUfoPrefab(Clone)"));
		}
	}

	[Fact]
	public void Job19_GameComplete()
	{
		using (Game g = new Game(Records(20, 7)))
		{
			g.Steps("load GameCompleteScene");
			Sees("Congratulations!");
			Assert.True(Playing("GameCompleteMusic"));
			// Return goes from the game-complete scene to the credits and saves Completep.
			g.Steps("key Return");
			Assert.Equal("CreditsScene", Scene);
			Assert.Equal("1", g.Pref("Completep"));
		}
	}

	[Fact]
	public void Job20_ProgressSurvivesRestart()
	{
		using (Game g = new Game())
		{
			// Choosing Normal, its second level and the second chopper lands in Level_N02.
			g.Title().Steps("key Return; key RightArrow; key Return; key RightArrow; key Return; key LeftArrow; key Return");
			Assert.Equal("Level_N02", Scene);
			// From the menu scene, two Escapes reach the main menu, then the options open and the
			// music is turned off.
			g.Steps("load MenuScene; key Escape; key Escape; click 320 360; click 700 144");
			g.Restart();
			g.Title();
			// After a restart, the music stays off and each menu reopens on the saved difficulty,
			// level and chopper.
			Assert.False(Playing("TitleMusic"));
			g.Steps("key Return");
			Sees("Normal");
			g.Steps("key Return");
			Sees("High Rise");
			g.Steps("key Return");
			Sees("2 of 6");
		}
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void Job21_MusicPlayers(bool music)
	{
		using (Game g = new Game("saveversion 3", "music " + (music ? 1 : 0)))
		{
			g.Title();
			// The list mixes loads and expectations. After each load exactly one MusicPlayer
			// exists, named as the next entry, and it plays only when the music pref is 1.
			foreach (string step in new[] { "TitleMusic", "load Level_E01", "LevelMusic", "load Level_E02", "LevelMusic", "load MenuScene", "TitleMusic", "load CreditsScene", "CreditsMusic", "load TitleScreen", "TitleMusic" })
			{
				if (step.StartsWith("load"))
				{
					g.Run(step + "; wait 2");
					continue;
				}
				GameObject[] players = Host.objects.Where(o => o.tag == "MusicPlayer").ToArray();
				Assert.Equal(new[] { step }, players.Select(p => p.name).ToArray());
				Assert.Equal(music, players[0].GetComponent<AudioSource>().isPlaying);
			}
		}
	}

	[Fact]
	public void Job22_HookAndCargo()
	{
		using (Game g = new Game())
		{
			// Flying right, then hovering, picks up the cargo: the Hook joint holds it above 2,
			// with the hook near its attach point.
			g.Run("load PrototypeScene; wait 5; key Space; hold Space; hold RightArrow; wait 60; release RightArrow; wait 60");
			Assert.NotNull(Get<ConfigurableJoint>("Hook"));
			Assert.True(At("Cargo").y > 2);
			Assert.True((At("PowerupHook") - At("AttachPoint")).magnitude < 0.5f);
			// T drops the cargo: the joint is removed and the cargo falls below 1.
			g.Steps("key T");
			Assert.Null(Get<ConfigurableJoint>("Hook"));
			Assert.True(At("Cargo").y < 1);
		}
	}

	[Fact]
	public void Job23_ChopperAndTruck()
	{
		using (Game g = new Game())
		{
			g.Run("load PrototypeScene; wait 5; key Space; wait 5");
			Vector3 chopper = At("HeliProPrefab(Clone)");
			Assert.Same(Obj("HeliProPrefab(Clone)"), Get<DynamicCameraMover>("Main Camera").m_targetVehicleGO);
			// S swaps the chopper for the truck, placed within 1 of where the chopper was.
			g.Run("key S; wait 5");
			Assert.Null(Obj("HeliProPrefab(Clone)"));
			Vector3 start = At("Chassis");
			Assert.True((start - chopper).magnitude < 1);
			// Driving forward and left for 80 frames moves the chassis more than 2 and turns it.
			g.Run("hold UpArrow; hold LeftArrow; wait 80; release UpArrow; release LeftArrow");
			Assert.True((At("Chassis") - start).magnitude > 2);
			Assert.True(Turned("Chassis"));
			// Holding down brakes and shows the brake light while the camera keeps following.
			g.Run("hold DownArrow; wait 10");
			Assert.NotNull(Obj("BrakelightL"));
			Assert.True(Follows("Chassis"));
			// The camera widens with speed, and goes on with nothing to follow.
			Assert.True(Get<Camera>("Main Camera").fieldOfView > 60);
			// S swaps back; the chopper is then removed from the points of interest, and 2 more
			// frames must run without errors.
			g.Run("release DownArrow; key S; wait 10");
			Assert.Null(Obj("Chassis"));
			Assert.True(Follows("HeliProPrefab(Clone)"));
			PointOfInterestSystemScript.m_instance.deregisterPointOfInterest(Obj("HeliProPrefab(Clone)"));
			g.Run("wait 2");
			NoErrors();
		}
	}

	// The main camera is near the vehicle and looks at it.
	static bool Follows(string vehicle)
	{
		// The vehicle must be within 13 units, and a dot above 0.99 keeps it within about 8
		// degrees of the camera's forward.
		Vector3 to = At(vehicle) - At("Main Camera");
		return to.magnitude < 13 && Vector3.Dot(Get<Transform>("Main Camera").forward, to.normalized) > 0.99f;
	}

	// The vehicle no longer heads along the world's forward.
	static bool Turned(string vehicle)
	{
		// A gap above 0.05 between unit forwards means a turn of more than about 2.9 degrees,
		// since the gap is 2·sin(θ/2).
		return (Get<Transform>(vehicle).forward - Vector3.forward).magnitude > 0.05f;
	}

	[Fact]
	public void Job24_Car()
	{
		using (Game g = new Game())
		{
			// Holding UpArrow for 60 frames drives the car past z 1 with its rear smoke emitting.
			g.Run("load CarScene; wait 5; hold UpArrow; wait 60");
			GameObject car = Obj("Car");
			Assert.True(At("Car").z > 1);
			Assert.True(Get<ParticleSystem>("SmokeRL").enableEmission);
			// Steering left, then braking for 120 frames, leaves the car turned and almost
			// stopped.
			g.Run("hold LeftArrow; wait 30; release LeftArrow; release UpArrow; hold DownArrow; wait 120; release DownArrow");
			Assert.True(Turned("Car"));
			Assert.True(Get<Rigidbody>("Car").velocity.magnitude < 0.1f);
			// R reverses, without restarting the scene; Space, the handbrake, stops it.
			g.Run("hold R; wait 60");
			Assert.Same(car, Obj("Car"));
			// A velocity along the car's forward below -1 means backing up faster than 1 unit per
			// second.
			Assert.True(Vector3.Dot(Get<Rigidbody>("Car").velocity, car.transform.forward) < -1);
			g.Run("release R; hold Space; wait 120");
			Assert.True(Get<Rigidbody>("Car").velocity.magnitude < 0.1f);
		}
	}

	[Fact]
	public void Job25_BoatAndBuoys()
	{
		using (Game g = new Game())
		{
			g.Run("load BoatScene; wait 5");
			Vector3 boat = At("Boat");
			List<float> bob = new List<float>();
			g.Run("hold UpArrow; hold LeftArrow");
			// The buoy's height is sampled every 10 frames for 120 frames while the boat drives
			// and turns.
			for (int i = 0; i < 12; i++)
			{
				g.Run("wait 10");
				bob.Add(At("Buoy").y);
			}
			Assert.True((At("Boat") - boat).magnitude > 0.3f);
			Assert.True(Turned("Boat"));
			Assert.True(Mathf.Abs(At("Boat").y - boat.y) < 0.5f);
			Assert.True(bob.Max() - bob.Min() > 0.01f);
			// The buoy bobs by more than 0.01 yet stays within 0.5 of (-3, 0, 3).
			Assert.True((At("Buoy") - new Vector3(-3, 0, 3)).magnitude < 0.5f);
			// Held S reverses the boat.
			g.Run("release UpArrow; release LeftArrow; hold S; wait 120");
			Assert.True(Vector3.Dot(Get<Rigidbody>("Boat").velocity, Get<Transform>("Boat").forward) < 0);
			// With its controls off, the boat slows although S is held.
			float reversing = Vector3.Dot(Get<Rigidbody>("Boat").velocity, Get<Transform>("Boat").forward);
			Get<BoatScript>("Boat").deactivateControls();
			g.Run("wait 120");
			// Reversing is negative, so this asks the backward speed to drop below half of what it
			// was: from -2, the result must be above -1.
			Assert.True(Vector3.Dot(Get<Rigidbody>("Boat").velocity, Get<Transform>("Boat").forward) > reversing / 2);
		}
	}

	[Fact]
	public void Job26_Bullets()
	{
		// The prefs choose chopper 4 and save its CU_Attack unlock.
		using (Game g = new Game("saveversion 3", "chopper 4", "CU_Attack 1"))
		{
			g.Run("load PrototypeScene; wait 5; key Space; wait 5; hold F; wait 70");
			Assert.Contains(Host.objects, o => o.name == "PlayerBulletObject(Clone)" && o.activeInHierarchy);
			// Within 130 more frames, the bullets have destroyed the Target.
			g.Run("release F; wait 130");
			Assert.Null(Obj("Target"));
			NoErrors();
		}
	}

	[Fact]
	public void Job27_GroundEffects()
	{
		using (Game g = new Game())
		{
			// Near the ground after 30 frames of power, dust kicks up above 50, the shadow is dark
			// and some plant is tilted.
			g.Run("load PrototypeScene; wait 5; key Space; hold Space; wait 30");
			Assert.True(Get<ParticleSystem>("Kickup").emissionRate > 50);
			Assert.True(Alpha("Shadow") > 0.6f);
			Assert.Contains(Host.objects, o => o.name == "Plant" && !o.transform.localRotation.Equals(Quaternion.identity));
			// After 200 more frames of held power, the dust, tilted plants and dark shadow are all
			// gone.
			g.Run("wait 200");
			Assert.Equal(0, Get<ParticleSystem>("Kickup").emissionRate);
			Assert.DoesNotContain(Host.objects, o => o.name == "Plant" && !o.transform.localRotation.Equals(Quaternion.identity));
			Assert.True(Alpha("Shadow") < 0.3f);
		}
	}

	[Fact]
	public void Job28_LevelProps()
	{
		using (Game g = new Game())
		{
			g.Run("load Level_E02; wait 5");
			// Positions and rotations are taken before flight, so the checks below see every prop
			// move.
			Dictionary<string, Vector3> at = new[] { "BobbingPlatform", "CirclingPlatform", "Expander", "Firework" }.ToDictionary(n => n, n => At(n));
			Dictionary<string, Quaternion> turn = new[] { "FlipperTimed", "FlipperSwitched", "FlipperDelayed", "Rocker", "Spinner", "Windmill" }.ToDictionary(n => n, n => Get<Transform>(n).rotation);
			g.Run("key Space; hold Space; hold RightArrow; wait 100; release Space; release RightArrow; wait 60");
			Assert.False(Get<BoxCollider>("Bird").enabled);
			Assert.True(Get<ParticleSystem>("Feathers").isPlaying);
			Assert.True(Playing("Switch"));
			Assert.All(at, p => Assert.NotEqual(p.Value, At(p.Key)));
			Assert.All(turn, p => Assert.NotEqual(p.Value, Get<Transform>(p.Key).rotation));
			// Follower copies the bobbing platform's position, and Twin copies the circling
			// platform's.
			Assert.Equal(At("BobbingPlatform"), At("Follower"));
			Assert.Equal(At("CirclingPlatform"), At("Twin"));
			// The expander goes out and back again and again; the rocker swings both ways.
			List<float> reach = new List<float>();
			List<float> tilt = new List<float>();
			for (int i = 0; i < 30; i++)
			{
				g.Run("wait 10");
				reach.Add((At("Expander") - At("ExpanderHub")).magnitude);
				tilt.Add(Get<Transform>("Rocker").forward.y);
			}
			// An upward crossing of reach 3 between samples is counted; more than one shows the
			// expander went out, came back and went out again.
			Assert.True(Enumerable.Range(1, 29).Count(i => reach[i - 1] < 3 && reach[i] >= 3) > 1);
			Assert.True(tilt.Min() < -0.2f && tilt.Max() > 0.2f);
			// StandaloneButton stays silent until it is clicked at 640,100.
			Assert.False(Playing("StandaloneButton"));
			g.Run("click 640 100");
			Assert.True(Playing("StandaloneButton"));
		}
	}
}
