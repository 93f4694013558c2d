using UnityEngine;

/// <summary>
/// SuperCore handles the State Maintenance and Saving/load for the game.
/// </summary>
public class SuperCore
{
	/// <summary>
	/// We require the main menu to be loaded.
	/// </summary>
	private bool m_requireMainMenu = false;
	/// <summary>
	/// We require the options menu to be laoded.
	/// </summary>
	private bool m_requireOptionsMenu = false;
	/// <summary>
	/// Records a new record set.
	/// </summary>
	private LevelRecord[] m_levelRecords;
	/// <summary>
	/// Used to determin if the last submitted target was the fastest ever.
	/// </summary>
	private bool m_lastWasFastest = false;
	/// <summary>
	/// Used to determin if the last submitted target was a fast time (Better than the target).
	/// </summary>
	private bool m_lastWasFast = false;
	/// <summary>
	/// When submitting an attempt time for a lvel, this var will indicate if any stars were earned.
	/// </summary>
	private bool m_lastEarnedStars = false;
	/// <summary>
	/// When submitting an attempt time for a lvel, this var will indicate if the complete star was earned.
	/// </summary>
	private bool m_lastEarnedCompleteStar = false;
	/// <summary>
	/// When submitting an attempt time for a lvel, this var will indicate if the perfect star was earned.
	/// </summary>
	private bool m_lastEarnedPerfectStar = false;
	/// <summary>
	/// When submitting an attempt time for a lvel, this var will indicate if the fast star was earned.
	/// </summary>
	private bool m_lastEarnedFastStar = false;

	/// <summary>
	/// This saved value is used to denote the number of core levels completed (not pass levels).
	/// </summary>
	private int m_numberOfCompletedCoreLevels = 0;
	/// <summary>
	/// This saved value is used to denote the number of core levels completed perfectly (not pass levels).
	/// </summary>
	private int m_numberOfPerfectCoreLevels = 0;
	/// <summary>
	/// This saved value is used to denote the number of core levels completed beating their fast target (not pass levels).
	/// </summary>
	private int m_numberOfFastCoreLevels = 0;
	/// <summary>
	/// This saved value is used to denote the number of easy core levels completed.
	/// </summary>
	private int m_numberOfCompleteEasyLevels = 0;
	/// <summary>
	/// This saved value is used to denote the number of normal core levels completed.
	/// </summary>
	private int m_numberOfCompleteNormalLevels = 0;
	/// <summary>
	/// This saved value is used to denote the number of expert core levels completed.
	/// </summary>
	private int m_numberOfCompleteExpertLevels = 0;
	/// <summary>
	/// This is used for the level select screen so that a stupid calculation doesn't need to happen everytime it's needed.
	/// </summary>
	private int m_gameStartMask = 0;

	/// <summary>
	/// Tracks the prefered chopper.
	/// </summary>
	private int m_chosenChopper = (int)ChopperHandler.ChopperType.Pro;

	/// <summary>
	/// Used to denote if we're in preview mode (our level splash screens that preview the level).
	/// </summary>
	private bool m_previewMode = false;

	/// <summary>
	/// We don't actually allow this var to be set to preview mode until the level actually starts. This then allows us to
	/// keep the view around for longer via a nice fadeout.
	/// </summary>
	private bool m_previewModeRequest = false;

	/// <summary>
	/// We track which choppers are unlocked.
	/// </summary>
	bool[] m_unlockedChoppers;
	/// <summary>
	/// We track which choppers have been presented to the player in the unlocked screens.
	/// </summary>
	bool[] m_unlockedChopperPresented;

	//Stats saved data
	/// <summary>
	/// Tracks overall stats, levels completed.
	/// </summary>
	private int m_numberOfLevelsCompleted = 0;
	/// <summary>
	/// Tracks overall stats, Perfect levels.
	/// </summary>
	private int m_numberOfPerfectLevels = 0;
	/// <summary>
	/// Tracks overall stats, Targets beaten.
	/// </summary>
	private int m_numberOfTargetsBeaten = 0;
	/// <summary>
	/// Tracks overall stats, Gems collected.
	/// </summary>
	private int m_numberOfGemsCollected = 0;
	/// <summary>
	/// Tracks overall stats, total playtime.
	/// </summary>
	private float m_totalPlayTime = 0;

	/// <summary>
	/// Determines if the game has been completed.
	/// </summary>
	private bool m_gameComplete = false;
	//This is a view flag and is not tracking the stars.
	private bool m_gameCompletePresented = false;
	private bool m_hasGameCompleteBeenVisited = false;
	private WorldRecord[] m_worldRecords;

	/// <summary>
	/// When we increment this value it allows us to purge some saved editor settings across the whole game.
	/// Edition 2 introduced new Quadbike and jumps on new levels and changed expected parameters.
	/// </summary>
	private int m_thisSaveVersion = 3;
	
	/// <summary>
	/// The only instance of our data management. This is a singleton class.
	/// </summary>
	static private SuperCore m_superCore = null;
	
	/// <summary>
	/// The only instance of our data management. This is a singleton class, created and initialised on first request.
	/// </summary>
	/// <returns>
	/// A <see cref="SuperCore"/>
	/// </returns>
	static public SuperCore instance()
	{
		// Created and initialised on first request only, so saved prefs are read once per run and
		// every later call returns the same object.
		if ( m_superCore == null )
		{
			m_superCore = new SuperCore();
			m_superCore.initialise();
		}

		
		return m_superCore;
	}
	
	/// <summary>
	/// Initialise our API interface.
	/// </summary>
	private void initialise()
	{
		// Defaults must be set first. RebuildFromSystem overwrites them only when the save version
		// matches, and it indexes the arrays that coreInitialise allocates.
		coreInitialise();

		RebuildFromSystem();
	}

	/// <summary>
	/// Initialises data to the core state. This assumes only level 0 is completed.
	/// </summary>
	private void coreInitialise()
	{
		// Called before any of the LevelHandler queries below.
		LevelHandler.poke();

		//We dont actually want a level chosen only on fresh load!
		m_chosenLevel = 0;
		m_chosenWorld = 0;
		m_chosenChopper = (int)ChopperHandler.ChopperType.Pro;
		
		m_firstEntry = true;

		m_requireMainMenu = false;
		m_requireOptionsMenu = false;

		m_musicOn = true;

		m_numberOfCompletedCoreLevels = 0;
		m_numberOfPerfectCoreLevels = 0;
		m_numberOfFastCoreLevels = 0;

		m_numberOfCompleteEasyLevels = 0;
		m_numberOfCompleteNormalLevels = 0;
		m_numberOfCompleteExpertLevels = 0;

		m_numberOfLevelsCompleted = 0;
		m_numberOfPerfectLevels = 0;
		m_numberOfTargetsBeaten = 0;
		m_numberOfGemsCollected = 0;
		m_totalPlayTime = 0;

		m_gameStartMask = 0;

		m_coreGameTime = -1.0f;
		m_gameComplete = false;
		m_gameCompletePresented = false;
		m_hasGameCompleteBeenVisited = false;

		// Both arrays are sized by NumberOfChopperTypes. Every ChopperType cast to int for
		// indexing must therefore be below that entry.
		m_unlockedChoppers = new bool[(int)ChopperHandler.ChopperType.NumberOfChopperTypes];
		m_unlockedChopperPresented = new bool[(int)ChopperHandler.ChopperType.NumberOfChopperTypes];

		//Space hawk ufo and quad are always unlocked
		for( int i = 0; i < (int)ChopperHandler.ChopperType.NumberOfChopperTypes; i++ )
		{
			// Beginner, Pro and DualRotor start both unlocked and presented, so they never count
			// towards getUnshownUnlockCount and never get a save key.
			if( i == (int)ChopperHandler.ChopperType.Beginner
			||	i == (int)ChopperHandler.ChopperType.Pro
			||	i == (int)ChopperHandler.ChopperType.DualRotor )
			{
				//Always unlocked.
				m_unlockedChoppers[i] = true;
				m_unlockedChopperPresented[i] = true;
			}
			else
			{
				//Unlock as per the levels - you know, to stay true to the game.
				m_unlockedChoppers[i] = false;
				m_unlockedChopperPresented[i] = false;
			}
		}

		//Initialise our blank records.
		m_levelRecords = new LevelRecord[48];

		for( int i = 0; i < 48; i++ )
		{
			m_levelRecords[i] = new LevelRecord();
		}

		//Initialise our world records.
		m_worldRecords = new WorldRecord[LevelHandler.getNumberOfWorlds()];

		// One record per world. calculateData and the getWorldStar accessors index it by world
		// number without a range check.
		for( int i = 0; i < LevelHandler.getNumberOfWorlds(); i++ )
		{
			m_worldRecords[i] = new WorldRecord();
		}
	}

	/// <summary>
	/// Only UFO, Attack and SuperPro are persisted; the other types are unlocked again by
	/// coreInitialise on every load. Nothing is written when the chopper is already unlocked.
	/// </summary>
	public void UnlockChopper( ChopperHandler.ChopperType chopper )
	{
		if( m_unlockedChoppers[(int)chopper] == false )
		{
			m_unlockedChoppers[(int)chopper] = true;

			if( chopper == ChopperHandler.ChopperType.UFO )
			{
				PlayerPrefs.SetInt( "CU_UFO", 1 );
			}
			if( chopper == ChopperHandler.ChopperType.Attack )
			{
				PlayerPrefs.SetInt( "CU_Attack", 1 );
			}
			if( chopper == ChopperHandler.ChopperType.SuperPro )
			{
				PlayerPrefs.SetInt( "CU_SuperPro", 1 );
			}

			PlayerPrefs.Save();
		}
	}
	
	/// <summary>
	/// Unlike UnlockChopper, this always writes and saves, even when the chopper was already
	/// presented. The "p" suffix keeps these keys apart from the unlock keys.
	/// </summary>
	public void NotifyUnlockChopperPresentation( ChopperHandler.ChopperType chopper )
	{
		m_unlockedChopperPresented[(int)chopper] = true;

		if( chopper == ChopperHandler.ChopperType.UFO )
		{
			PlayerPrefs.SetInt( "CU_UFOp", 1 );
		}
		if( chopper == ChopperHandler.ChopperType.Attack )
		{
			PlayerPrefs.SetInt( "CU_Attackp", 1 );
		}
		if( chopper == ChopperHandler.ChopperType.SuperPro )
		{
			PlayerPrefs.SetInt( "CU_SuperProp", 1 );
		}

		PlayerPrefs.Save();
	}

	public bool isGameComplete()
	{
		return m_gameComplete;
	}

	public bool hasGameCompleteBeenShown()
	{
		return m_gameCompletePresented;
	}
	
	public void notifyGameCompletePresented()
	{
		// Persisted under Completep, which RebuildFromSystem reads back on the next launch.
		PlayerPrefs.SetInt ( "Completep", 1 );
		PlayerPrefs.Save();
		
		m_gameCompletePresented = true;
	}

	
	
	/// <summary>
	/// Using our saved values - reconstruct the level records.
	/// </summary>
	private void RebuildFromSystem()
	{
		// Saved values are read only when the stored saveversion equals m_thisSaveVersion. A
		// missing key returns -1, and any other version also leaves the coreInitialise defaults in
		// place.
		if( PlayerPrefs.GetInt( "saveversion", -1 ) == m_thisSaveVersion )
		{
			// A missing world or level key returns -1, which the clamps below turn into 0.
			m_chosenWorld = PlayerPrefs.GetInt ( "world", -1 );
			m_chosenLevel = PlayerPrefs.GetInt ( "level", -1 );
			m_chosenChopper = PlayerPrefs.GetInt ( "chopper", (int)ChopperHandler.ChopperType.Pro );
			m_musicOn = ( PlayerPrefs.GetInt ( "music", 1 ) > 0 ? true : false );
			
			m_unlockedChoppers[(int)ChopperHandler.ChopperType.UFO] = ( PlayerPrefs.GetInt ( "CU_UFO", 0 ) > 0 );
			m_unlockedChoppers[(int)ChopperHandler.ChopperType.Attack] = ( PlayerPrefs.GetInt ( "CU_Attack", 0 ) > 0 );
			m_unlockedChoppers[(int)ChopperHandler.ChopperType.SuperPro] = ( PlayerPrefs.GetInt ( "CU_SuperPro", 0 ) > 0 );
			
			m_unlockedChopperPresented[(int)ChopperHandler.ChopperType.UFO] = ( PlayerPrefs.GetInt ( "CU_UFOp", 0 ) > 0 );
			m_unlockedChopperPresented[(int)ChopperHandler.ChopperType.Attack] = ( PlayerPrefs.GetInt ( "CU_Attackp", 0 ) > 0 );
			m_unlockedChopperPresented[(int)ChopperHandler.ChopperType.SuperPro] = ( PlayerPrefs.GetInt ( "CU_SuperProp", 0 ) > 0 );

			m_gameCompletePresented = ( PlayerPrefs.GetInt( "Completep", 0 ) > 0 );

			m_numberOfLevelsCompleted = PlayerPrefs.GetInt ( "StatsCompleted", 0 );
			m_numberOfPerfectLevels = PlayerPrefs.GetInt ( "StatsPerfect", 0 );
			m_numberOfTargetsBeaten = PlayerPrefs.GetInt ( "StatsTargets", 0 );
			m_numberOfGemsCollected = PlayerPrefs.GetInt ( "StatsGems", 0 );
			m_totalPlayTime = PlayerPrefs.GetFloat ( "StatsPlayTime", 0 );

			// A missing time defaults to -1, meaning no record, and a missing star mask defaults
			// to 0, meaning no stars.
			for( int i = 0; i < LevelHandler.getNumberOfLevels(); i++ )
			{
				m_levelRecords[i].m_fastestTime = PlayerPrefs.GetFloat( getSaveCodeForLevelTime(i), -1 );
				m_levelRecords[i].m_starMask = PlayerPrefs.GetInt( getSaveCodeForLevelStars(i), 0 );
			}

			//Since we're after a ton of integrity, lets make sure we havent got bad
			//data from a save.
			m_chosenWorld = Mathf.Clamp( m_chosenWorld, 0, LevelHandler.getNumberOfWorlds() -1 );
			m_chosenLevel = Mathf.Clamp( m_chosenLevel, 0, LevelHandler.getNumberOfLevels() -1 );
		}
		else
		{
			//We didn't have any save information - so we're aiming for a fresh install. So we'll update the save version before we switch over to the new save information.
		}

		// The current version is stamped even on a mismatch, so from the next launch onward the
		// saved keys are read.
		PlayerPrefs.SetInt( "saveversion", m_thisSaveVersion );
		PlayerPrefs.Save();
		
		// Counters and world records are never saved. They are always rebuilt from the level
		// records.
		calculateData();
    }
	
	/// <summary>
	/// Reset everything and reinitialise stored values back to zero.
	/// </summary>
	public void reset()
	{
		// DeleteAll also wipes music, the chosen chopper and the chopper unlocks. The version is
		// written straight back, so the next launch reads the now empty prefs and gets their
		// defaults.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt( "saveversion", m_thisSaveVersion );
		PlayerPrefs.Save();

		// Restores the in-memory defaults to match the wiped prefs.
		coreInitialise();
	}

	
	/// <summary>
	/// This denotes the current world chosen.
	/// </summary>
	private int m_chosenWorld = -1;
	
	/// <summary>
	/// Set the chosen world. This value will be read when it comes to starting levels, or jumping around the main flow.
	/// </summary>
	public void setChosenWorld( int world )
	{
		// Stored without a range check. Only RebuildFromSystem clamps it, on the next load.
		m_chosenWorld = world;
		PlayerPrefs.SetInt( "world", world );
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Get the chosen world. This value will be read when it comes to starting levels, or jumping around the main flow.
	/// </summary>
	public int getChosenWorld()
	{
		return m_chosenWorld;
	}
	
	/// <summary>
	/// This denotes the current level chosen.
	/// </summary>
	private int m_chosenLevel = -1;
	
	/// <summary>
	/// Set the chosen level. This value will be read when it comes to starting levels, or jumping around the main flow.
	/// </summary>
	public void setChosenLevel( int level )
	{
		// Stored without a range check. Only RebuildFromSystem clamps it, on the next load.
		m_chosenLevel = level;
		PlayerPrefs.SetInt( "level", level );
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Get the chosen level. This value will be read when it comes to starting levels, or jumping around the main flow.
	/// </summary>
	public int getChosenLevel()
	{
		return m_chosenLevel;
	}
	
	/// <summary>
	/// Set the chosen chopper. This value will be read when we start a game. Use the ChopperType Enum as a parameter.
	/// </summary>
	public void setChosenChopper( int chopper )
	{
		m_chosenChopper = chopper;
		PlayerPrefs.SetInt ( "chopper", chopper );
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Get the chosen chopper. This value will be read when we start a game. Use the ChopperType Enum as a parameter.
	/// </summary>
	public int getChosenChopper()
	{
		return m_chosenChopper;
	}
	
	/// <summary>
	/// Tracks if this is the first time the game has been loaded.
	/// </summary>
	private bool m_firstEntry = true;
	
	/// <summary>
	/// Return if this is the first time the game has been loaded.
	/// </summary>
	public bool isFirstEntry()
	{
		return m_firstEntry;
	}
	
	/// <summary>
	/// Reset the first entry value back to true.
	/// </summary>
	public void resetFirstEntry()
	{
		m_firstEntry = true;
	}
	
	/// <summary>
	/// Mark the entry as all loaded.
	/// </summary>
	public void notifyFirstEntry()
	{
		m_firstEntry = false;
	}
	
	/// <summary>
	/// When the game is actively running and the main menu is required, we call this function to ensure our next menu
	/// is the main menu and not the end result screens etc.
	/// </summary>
	public bool isMainMenuRequired()
	{
		return m_requireMainMenu;
	}
	
	/// <summary>
	/// Call this to ensure the next screen is a main menu, not the result screens.
	/// </summary>
	public void notifyRequireMainMenu()
	{
		m_requireMainMenu = true;
	}
	
	/// <summary>
	/// Call this when the main menu has been returned to.
	/// </summary>
	public void notifyReturnToMainMenu()
	{
		m_requireMainMenu = false;
	}
	
	/// <summary>
	/// When the game is actively running and the options menu is required, we call this function to ensure our next menu
	/// is the options menu and not the end result screens etc.
	/// </summary>
	public bool isOptionsMenuRequired()
	{
		return m_requireOptionsMenu;
	}
	
	/// <summary>
	/// Call this to ensure the next screen is the options menu, not the result screens.
	/// </summary>
	public void notifyRequireOptionsMenu()
	{
		m_requireOptionsMenu = true;
	}
	
	/// <summary>
	/// Call this when the options menu has been returned to.
	/// </summary>
	public void notifyReturnToOptionsMenu()
	{
		m_requireOptionsMenu = false;
	}
	
	/// <summary>
	/// Get the fastest time for a level
	/// </summary>
	/// <returns>
	/// We return -1 if we haven't got a record.
	/// </returns>
	public float getLevelTime( int level )
	{
		// No bounds check, so level must be in 0..47.
		return m_levelRecords[level].m_fastestTime;
	}
	
	/// <summary>
	/// Get the star completion for a level
	/// </summary>
	public bool getLevelStarComplete( int level )
	{
		// STARTYPE values are bit flags, and one mask can hold several of them.
		return ( m_levelRecords[level].m_starMask & LevelRecord.STARTYPE_COMPLETE ) != 0;
	}
	
	/// <summary>
	/// Get the star perfect for a level
	/// </summary>
	public bool getLevelStarPerfect( int level )
	{
		return ( m_levelRecords[level].m_starMask & LevelRecord.STARTYPE_PERFECT ) != 0;
	}
	
	/// <summary>
	/// Get the best star for a level
	/// </summary>
	public bool getLevelStarFastest( int level )
	{
		return ( m_levelRecords[level].m_starMask & LevelRecord.STARTYPE_BESTTIME ) != 0;
	}

	/// <summary>
	/// Selects which world check isStarsComplete runs; these are not the bit values stored in
	/// masks.
	/// </summary>
	public enum StarType
	{
		Complete,
		Perfect,
		Fast,
		All
	};

	/// <summary>
	/// Reads the world records from the last calculateData call, so the result reflects that
	/// moment.
	/// </summary>
	bool isStarsComplete( LevelHandler.World world, StarType starType )
	{
		switch( starType )
		{
		case StarType.Complete:
			return getWorldStarComplete( (int)world );
		case StarType.Perfect:
			return getWorldStarPerfect( (int)world );
		case StarType.Fast:
			return getWorldStarFastest( (int)world );
		case StarType.All:
			return getWorldStarComplete( (int)world ) && getWorldStarPerfect( (int)world ) && getWorldStarFastest( (int)world );
		}
		
		return false;
	}

	/// <summary>
	/// Submit an attempt time and decide appropriate action, updating records, stars, stats and chopper unlocks.
	/// </summary>
	public void submitTime( float time, bool collisions, int gemCount, bool save  )
	{
		m_lastWasFastest = false;
		m_lastEarnedStars = false;

		// Unlock conditions are sampled here and again after calculateData. A chopper unlocks only
		// on the submission that turns its condition from false to true.
		bool tempEasyMode = isStarsComplete( LevelHandler.World.Easy, StarType.Complete );
		bool tempNormalMode = isStarsComplete( LevelHandler.World.Easy, StarType.Perfect ) && isStarsComplete( LevelHandler.World.Normal, StarType.Perfect );
		bool tempExpertMode = isStarsComplete( LevelHandler.World.Easy, StarType.All ) && isStarsComplete( LevelHandler.World.Normal, StarType.All ) && isStarsComplete( LevelHandler.World.Expert, StarType.All );

		bool fastFlag = false;
		
		int starMask = LevelRecord.STARTYPE_COMPLETE;

		// Matching the fast target as well as beating it counts as fast.
		if( dalberenUtility.CompareDisplayTimes( time, LevelHandler.getFastTimeForLevel( m_chosenLevel ) ) <= 0 )
		{
			fastFlag = true;
		}
		
		// Perfect and best-time stars both need a run with no collisions. A fast run with
		// collisions earns only Complete, but it still counts towards targets beaten.
		if( collisions == false )
		{
			starMask |= LevelRecord.STARTYPE_PERFECT;
			
			if( fastFlag )
			{
				starMask |= LevelRecord.STARTYPE_BESTTIME;
			}
		}

		// Best collision-free Pro times for levels 15, 31 and 47 are kept in memory only. A
		// negative value means none has been recorded yet.
		if( collisions == false && m_chosenChopper == (int)ChopperHandler.ChopperType.Pro )
		{
			if( m_chosenLevel == 15 )
			{
				if( ( dalberenUtility.CompareDisplayTimes( time, m_redSquirrelEasyTestTime ) < 0 ) ||  m_redSquirrelEasyTestTime < 0 )
				{
					m_redSquirrelEasyTestTime = time;
				}
			}
			if( m_chosenLevel == 31 )
			{
				if( ( dalberenUtility.CompareDisplayTimes( time, m_redSquirrelNormalTestTime ) < 0 ) || m_redSquirrelNormalTestTime < 0 )
				{
					m_redSquirrelNormalTestTime = time;
				}
			}
			if( m_chosenLevel == 47 )
			{
				if( ( dalberenUtility.CompareDisplayTimes( time, m_redSquirrelExpertTestTime ) < 0 ) || m_redSquirrelExpertTestTime < 0 )
				{
					m_redSquirrelExpertTestTime = time;
				}
			}
		}

		// A negative stored time means no record, so the first completion always sets it.
		if( ( dalberenUtility.CompareDisplayTimes( time, m_levelRecords[m_chosenLevel].m_fastestTime ) < 0 ) || m_levelRecords[m_chosenLevel].m_fastestTime < 0 )
		{

			m_levelRecords[m_chosenLevel].m_fastestTime = time;
			
			// Save the time under the records data name
			PlayerPrefs.SetFloat( getSaveCodeForLevelTime( m_chosenLevel ), time );
			
			m_lastWasFastest = true;
		}
			
		// Captured before the update so the earned flags below can compare the old mask against
		// the new one.
		int previousStarMask = m_levelRecords[m_chosenLevel].m_starMask;
		
		// A submission always yields Complete, Complete+Perfect, or all three. Each is a superset
		// of the one before, so a larger int means more stars and stored stars are never lost.
		if( starMask > m_levelRecords[m_chosenLevel].m_starMask )
		{
			m_levelRecords[m_chosenLevel].m_starMask = starMask;
			
			// Save the stars under the records data name
			PlayerPrefs.SetInt( getSaveCodeForLevelStars( m_chosenLevel ), starMask );
			
			m_lastEarnedStars = true;
		}

		m_lastEarnedCompleteStar = false;
		m_lastEarnedPerfectStar = false;
		m_lastEarnedFastStar = false;
		m_lastWasFast = false;

		// A star counts as earned only if it was absent before; earning it again leaves the flag
		// false.
		if( ( previousStarMask & LevelRecord.STARTYPE_COMPLETE ) == 0 && ( starMask & LevelRecord.STARTYPE_COMPLETE ) != 0  )
		{
			m_lastEarnedCompleteStar = true;
		}

		if( ( previousStarMask & LevelRecord.STARTYPE_PERFECT ) == 0 && ( starMask & LevelRecord.STARTYPE_PERFECT ) != 0  )
		{
			m_lastEarnedPerfectStar = true;
		}

		if( ( previousStarMask & LevelRecord.STARTYPE_BESTTIME ) == 0 && ( starMask & LevelRecord.STARTYPE_BESTTIME ) != 0  )
		{
			m_lastEarnedFastStar = true;
		}

		// Reflects this run alone, whatever the stored mask already held.
		if( ( starMask & LevelRecord.STARTYPE_BESTTIME ) != 0 )
		{
			m_lastWasFast = true;
		}

		
		// Lifetime stats count every submission, including replays of levels already completed.
		m_numberOfLevelsCompleted++;

		if( collisions == false )
		{
			m_numberOfPerfectLevels++;
		}

		if( fastFlag )
		{
			m_numberOfTargetsBeaten++;
		}

		m_numberOfGemsCollected += gemCount;
		m_totalPlayTime += time;

		// Save the overall stats
		PlayerPrefs.SetInt ( "StatsCompleted", m_numberOfLevelsCompleted );
		PlayerPrefs.SetInt ( "StatsPerfect", m_numberOfPerfectLevels );
		PlayerPrefs.SetInt ( "StatsTargets", m_numberOfTargetsBeaten );
		PlayerPrefs.SetInt ( "StatsGems", m_numberOfGemsCollected );
		PlayerPrefs.SetFloat ( "StatsPlayTime", m_totalPlayTime );

		// Must run before the "New" checks so the world records include this result.
		calculateData();
		UpdateGameCenter();

		bool tempEasyModeNew = isStarsComplete( LevelHandler.World.Easy, StarType.Complete );
		bool tempNormalModeNew = isStarsComplete( LevelHandler.World.Easy, StarType.Perfect ) && isStarsComplete( LevelHandler.World.Normal, StarType.Perfect );
		bool tempExpertModeNew = isStarsComplete( LevelHandler.World.Easy, StarType.All ) && isStarsComplete( LevelHandler.World.Normal, StarType.All ) && isStarsComplete( LevelHandler.World.Expert, StarType.All );

		if( tempEasyMode == false && tempEasyModeNew )
		{
			instance().UnlockChopper( ChopperHandler.ChopperType.UFO );
		}
		if( tempNormalMode == false && tempNormalModeNew )
		{
			instance().UnlockChopper( ChopperHandler.ChopperType.Attack );
		}
		if( tempExpertMode == false && tempExpertModeNew )
		{
			instance().UnlockChopper( ChopperHandler.ChopperType.SuperPro );
		}

		// When save is false, all writes above stay pending until some later PlayerPrefs.Save.
		if( save )
		{
			PlayerPrefs.Save();
		}
    }


	public bool getLastWasBest()
	{
		return m_lastWasFastest;
	}

	public bool getLastWasFast()
	{
		return m_lastWasFast;
	}


	/// <summary>
	/// Returns the level time save-code string for the given level.
	/// </summary>
	public string getSaveCodeForLevelTime( int level )
	{
		// The key is the level's micro code name plus "time". Changing either part means existing
		// saves are no longer found.
		return string.Format( LevelHandler.getLevelMicroCodeName( level ) + "time" );
	}
	
	/// <summary>
	/// Returns the level star save-code string for the given level.
	/// </summary>
	public string getSaveCodeForLevelStars( int level )
	{
		// The key is the level's micro code name plus "star". Changing either part means existing
		// saves are no longer found.
		return string.Format( LevelHandler.getLevelMicroCodeName( level ) + "star" );
	}

	float m_coreGameTime = -1.0f;

	/// <summary>
	/// This function looks over the level record data and calculates this value.
	/// </summary>
	public void calculateData()
	{
		// Everything derived is zeroed first, so repeated calls recount rather than accumulate.
		m_coreGameTime = -1.0f;

		m_numberOfCompletedCoreLevels = 0;
		m_numberOfPerfectCoreLevels = 0;
		m_numberOfFastCoreLevels = 0;

		m_numberOfCompleteEasyLevels = 0;
		m_numberOfCompleteNormalLevels = 0;
		m_numberOfCompleteExpertLevels = 0;

		float totalResult = 0;
		bool allLevelsCompleted = true;

		for( int i = 0; i < LevelHandler.getNumberOfLevels(); i++ )
		{
			// Only the first getNumberOfCoreLevels indices are counted.
			if( i < LevelHandler.getNumberOfCoreLevels() )
			{
				if( ( m_levelRecords[i].m_starMask & LevelRecord.STARTYPE_COMPLETE ) != 0 )
				{
					m_numberOfCompletedCoreLevels++;
					// Summed for every completed core level, but published only if all of them are
					// complete.
					totalResult += m_levelRecords[i].m_fastestTime;

					// Splits the 48 indices into three blocks of 16.
					if( i >= 0 && i <= 15 )
					{
						m_numberOfCompleteEasyLevels++;
					}
					if( i >= 16 && i <= 31 )
					{
						m_numberOfCompleteNormalLevels++;
					}
					if( i >= 32 && i <= 47 )
					{
						m_numberOfCompleteExpertLevels++;
					}
				}
				else
				{
					allLevelsCompleted = false;
				}

				if( ( m_levelRecords[i].m_starMask & LevelRecord.STARTYPE_PERFECT ) != 0 )
				{
					m_numberOfPerfectCoreLevels++;
				}

				if( ( m_levelRecords[i].m_starMask & LevelRecord.STARTYPE_BESTTIME ) != 0 )
				{
					m_numberOfFastCoreLevels++;
				}
			}
		}
		
		// Starts with all three bits so that the smallest world mask wins. Because masks form the
		// Complete, Perfect, BestTime ladder, the minimum is the star set every world shares.
		int lowestMask = LevelRecord.STARTYPE_BESTTIME | LevelRecord.STARTYPE_PERFECT | LevelRecord.STARTYPE_COMPLETE;

		for( int i = 0; i < LevelHandler.getNumberOfWorlds(); i++ )
		{
			float worldTime = 0;
			bool worldCompleted = true;
			int worldMask = LevelRecord.STARTYPE_BESTTIME | LevelRecord.STARTYPE_PERFECT | LevelRecord.STARTYPE_COMPLETE;
			
			for( int j = 0; j < LevelHandler.worldGetLevelCount( i ); j++  )
			{
				int level = LevelHandler.worldGetLevel( i, j );
				float time = getLevelTime( level );
				int star = m_levelRecords[level].m_starMask;
				
				// A level without a positive time marks its world as not fully timed.
				if( time > 0 )
				{
					worldTime += time;
				}
				else
				{
					worldCompleted = false;
				}

				// The minimum works because of the ladder. For example, one level with only the
				// Complete star drops the whole world to Complete.
				if( star < worldMask )
				{
					worldMask = star;
				}
			}

			// Only fully timed worlds update their record; otherwise the previous values stand.
			if( worldCompleted )
			{
				m_worldRecords[i].m_totalTime = worldTime;
				m_worldRecords[i].m_starMask = worldMask;
			}

			// Worlds that are not fully timed still lower the game-wide mask.
			if( worldMask < lowestMask )
			{
				lowestMask = worldMask;
			}
		}

		m_gameStartMask = lowestMask;

		if( allLevelsCompleted )
		{
			m_coreGameTime = totalResult;
		}
		
		// m_gameComplete is set true only here and cleared only in coreInitialise.
		if( getGameCompleteStar() &&  getGamePerfectStar() && getGameFastStar() )
		{
			//Flag the game as completed. We wont be digging into standard game code with this variable unless
			//someone requests it. We don't want to treat completed a special case. This flag is just for
			//non-core needs.
			m_gameComplete = true;
		}
	}

	public float getWorldTime( int world )
	{
		// An out-of-range world returns -1.
		if( world >= 0 && world < LevelHandler.getNumberOfWorlds() )
		{
			return m_worldRecords[world].m_totalTime;
		}

		return -1;
	}

	public bool getWorldStarComplete( int world )
	{
		return ( m_worldRecords[world].m_starMask & LevelRecord.STARTYPE_COMPLETE ) != 0;
	}

	public bool getWorldStarPerfect( int world )
	{
		return ( m_worldRecords[world].m_starMask & LevelRecord.STARTYPE_PERFECT ) != 0;
	}

	public bool getWorldStarFastest( int world )
	{
		return ( m_worldRecords[world].m_starMask & LevelRecord.STARTYPE_BESTTIME ) != 0;
	}

	public bool isFirstLevel()
	{
		// Indices 0, 16 and 32 start the three 16-level blocks.
		if( ( m_chosenLevel == 0 )
			|| ( m_chosenLevel == 16 )
		    || ( m_chosenLevel == 32 ) )
		{
			return true;
		}
		
		return false;
	}
	
	public bool isLastLevel()
	{
		// Indices 15, 31 and 47 end the three 16-level blocks.
		if( ( m_chosenLevel == 15 )
			|| ( m_chosenLevel == 31 )
			|| ( m_chosenLevel == 47 ) )
		{
			return true;
		}
		
		return false;
	}

	public bool isPlayableLevel()
	{
		return true;
	}

	public bool isPlayableLevel( int level )
	{
		return true;
	}
	
	public bool isRealLastLevel()
	{
		if( ( m_chosenLevel == 15 )
			|| ( m_chosenLevel == 31 )
			|| ( m_chosenLevel == 47 ) )
		{
			return true;
		}
		
		return false;
	}

	public float getLevelTargetTime()
	{
		return LevelHandler.getFastTimeForLevel( m_chosenLevel );
	}
	
	
	//Did the last submission earn any stars?
	public bool didLastEarnStars()
	{
		return m_lastEarnedStars;
	}
	
	//Did the last submission earn the complete star?
	public bool didLastEarnCompleteStar()
	{
		return m_lastEarnedCompleteStar;
	}
	
	//Did the last submission earn the perfect star?
	public bool didLastEarnPerfectStar()
	{
		return m_lastEarnedPerfectStar;
	}
	
	//Did the last submission earn the fast star?
	public bool didLastEarnFastStar()
	{
		return m_lastEarnedFastStar;
	}


	public int getNumberOfCoreLevels()
	{
		return LevelHandler.getNumberOfCoreLevels();
	}


	public int getNumberOfCompletedCoreLevels()
	{
		return m_numberOfCompletedCoreLevels;
	}

	public int getNumberOfPerfectCoreLevels()
	{
		return m_numberOfPerfectCoreLevels;
	}

	public int getNumberOfFastCoreLevels()
	{
		return m_numberOfFastCoreLevels;
	}

	public bool getGameCompleteStar()
	{
		return ( m_gameStartMask & LevelRecord.STARTYPE_COMPLETE ) != 0;
	}

	public bool getGamePerfectStar()
	{
		return ( m_gameStartMask & LevelRecord.STARTYPE_PERFECT ) != 0;
	}

	public bool getGameFastStar()
	{
		return ( m_gameStartMask & LevelRecord.STARTYPE_BESTTIME ) != 0;
	}

	/// <summary>
	/// Linear search over every world's levels. Returns -1 when no world lists the level.
	/// </summary>
	public int getWorldForLevel( int level )
	{
		for( int i = 0; i < LevelHandler.getNumberOfWorlds(); i++ )
		{
			for( int j = 0; j < LevelHandler.worldGetLevelCount( i ); j++  )
			{
				int theLevel = LevelHandler.worldGetLevel( i, j );
				if( theLevel == level )
				{
					return i;
				}
			}
		}

		return -1;
	}

	public float getCoreGameTime()
	{
		return m_coreGameTime;
	}

	public string getChosenLevelName()
	{
		return LevelHandler.getLevelName( m_chosenLevel );
	}


	/// <summary>
	/// Sets the level to preview mode, in this mode the game is static and paused for some nice pre-level video.
	/// </summary>
	public void requestPreviewMode()
	{
		m_previewModeRequest = true;
	}
	
	/// <summary>
	/// Sets the level to play mode, active and going.
	/// </summary>
	public void requestPlayMode()
	{
		m_previewModeRequest = false;
	}
	
	/// <summary>
	/// Requests take effect only here, so preview stays on until this is called when the level
	/// starts.
	/// </summary>
	public void processMode()
	{
		m_previewMode = m_previewModeRequest;
	}
	
	/// <summary>
	/// Is the level using play mode?
	/// </summary>
	public bool isPlayMode()
	{
		return m_previewMode == false;
	}
	
	/// <summary>
	/// Is the level using preview mode?
	/// </summary>
	public bool isPreviewMode()
	{
		return m_previewMode;
	}




	public void TurnMusicOff()
	{
		m_musicOn = false;
		SaveMusicSetting();
	}


	public void TurnMusicOn()
	{
		m_musicOn = true;
		SaveMusicSetting();
	}


	public bool isMusicOn()
	{
		return m_musicOn;
	}


	void SaveMusicSetting()
	{
		PlayerPrefs.SetInt ( "music", m_musicOn ? 1 : 0 );
		PlayerPrefs.Save();
	}



	public bool isChopperUnlocked( ChopperHandler.ChopperType chopperType )
	{
		return m_unlockedChoppers[(int)chopperType];
	}


	public bool hasChopperUnlockBeenShown( ChopperHandler.ChopperType chopperType )
	{
		return m_unlockedChopperPresented[(int)chopperType];
	}


	/// <summary>
	/// Counts choppers that are unlocked but not yet presented.
	/// </summary>
	public int getUnshownUnlockCount()
	{
		int result = 0;
		
		for( int i = 0; i < (int)ChopperHandler.ChopperType.NumberOfChopperTypes; i++ )
		{
			if( m_unlockedChoppers[i] && ( m_unlockedChopperPresented[i] == false ) )
			{
				result++;
			}
		}

		return result;
	}
	
	public bool hasGameCompleteBeenVisited()
	{
		return m_hasGameCompleteBeenVisited;
	}
	
	/// <summary>
	/// Not persisted, so it resets on every launch.
	/// </summary>
	public void notifyGameCompleteBeenVisited()
	{
		m_hasGameCompleteBeenVisited = true;
	}


	void UpdateGameCenter()
	{
	}



	public int GetNumberOfLevelsCompleted()
	{
		return m_numberOfLevelsCompleted;
	}


	public int GetNumberOfPerfectLevels()
	{
		return m_numberOfPerfectLevels;
	}


	public int GetNumberOfTargetsBeaten()
	{
		return m_numberOfTargetsBeaten;
	}


	public int GetNumberOfGemsCollected()
	{
		return m_numberOfGemsCollected;
	}


	public float GetTotalPlayTime()
	{
		return m_totalPlayTime;
	}


	/// <summary>
	/// Kept in memory only. -1 means no qualifying run yet.
	/// </summary>
	float m_redSquirrelEasyTestTime = -1.0f;
	float m_redSquirrelNormalTestTime = -1.0f;
	float m_redSquirrelExpertTestTime = -1.0f;


	/// <summary>
	/// Loaded from the "music" key, where 1 or greater means on and a missing key means on.
	/// </summary>
	bool m_musicOn = true;
	
}
