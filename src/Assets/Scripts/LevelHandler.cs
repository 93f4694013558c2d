/*
 * Holds a fixed table of 48 levels and splits it into three worlds of sixteen consecutive rows.
 * World-local indexes map to global level indexes, which are 0 to 47. poke builds the tables once,
 * and no other getter checks for them, so poke has to run first or they throw a
 * NullReferenceException. getLevelCode and getGemCount look up the level that SuperCore reports as
 * chosen.
 */
using UnityEngine;

// The levels of the game: three worlds of sixteen, all of them core levels.
public static class LevelHandler
{
	/// <summary>
	/// The number of worlds comes from (int)World.Expert + 1 in initialise, so a world added after
	/// Expert counts only if that expression names it. These names are also what getWorldName
	/// returns.
	/// </summary>
	public enum World
	{
		Easy,
		Normal,
		Expert
	};

	// One row of the level table.
	private class LevelData
	{
		public string	m_name;
		public string	m_sceneName;
		public string	m_shotName;
		public string	m_microCode;		// keys the saved records
		public float	m_fastTime;			// target time in seconds
		public int		m_gemCount;

		public LevelData(string name, string sceneName, string shotName, string microCode, float fastTime, int gemCount)
		{
			m_name = name;
			m_sceneName = sceneName;
			m_shotName = shotName;
			m_microCode = microCode;
			m_fastTime = fastTime;
			m_gemCount = gemCount;
		}
	}

	/// <summary>
	/// This is set only at the end of initialise, so poke builds the tables on its first call
	/// alone.
	/// </summary>
	static bool			m_initialised = false;
	static LevelData[]	m_levels;
	/// <summary>
	/// For each world, this holds the global m_levels indexes of its levels, in play order.
	/// </summary>
	static int[][]		m_worldLevels;

	public static void poke()
	{
		if(!m_initialised)
		{
			initialise();
		}
	}

	private static void initialise()
	{
		// In world order, sixteen levels a world.
		m_levels = new LevelData[]
		{
			new LevelData("First Flight",		"Level_E01", "Shot_E01", "E01", 20.0f, 3),
			new LevelData("Hop Over",			"Level_E02", "Shot_E02", "E02", 22.0f, 3),
			new LevelData("Gem Garden",			"Level_E03", "Shot_E03", "E03", 24.0f, 4),
			new LevelData("Low Bridge",			"Level_E04", "Shot_E04", "E04", 23.0f, 3),
			new LevelData("The Ramp",			"Level_E05", "Shot_E05", "E05", 25.0f, 4),
			new LevelData("Tree Tops",			"Level_E06", "Shot_E06", "E06", 26.0f, 4),
			new LevelData("Pad Hopping",		"Level_E07", "Shot_E07", "E07", 27.0f, 3),
			new LevelData("Round The Bend",		"Level_E08", "Shot_E08", "E08", 28.0f, 4),
			new LevelData("Pillar Run",			"Level_E09", "Shot_E09", "E09", 28.0f, 4),
			new LevelData("Little Canyon",		"Level_E10", "Shot_E10", "E10", 30.0f, 4),
			new LevelData("Stepping Stones",	"Level_E11", "Shot_E11", "E11", 29.0f, 5),
			new LevelData("The Tunnel",			"Level_E12", "Shot_E12", "E12", 31.0f, 4),
			new LevelData("Windmill Way",		"Level_E13", "Shot_E13", "E13", 32.0f, 4),
			new LevelData("Crate Stack",		"Level_E14", "Shot_E14", "E14", 32.0f, 5),
			new LevelData("Over The Wall",		"Level_E15", "Shot_E15", "E15", 33.0f, 5),
			new LevelData("Easy Street",		"Level_E16", "Shot_E16", "E16", 35.0f, 5),

			new LevelData("Narrow Gap",			"Level_N01", "Shot_N01", "N01", 30.0f, 4),
			new LevelData("High Rise",			"Level_N02", "Shot_N02", "N02", 32.0f, 4),
			new LevelData("The Slalom",			"Level_N03", "Shot_N03", "N03", 34.0f, 5),
			new LevelData("Rooftops",			"Level_N04", "Shot_N04", "N04", 33.0f, 4),
			new LevelData("Switchback",			"Level_N05", "Shot_N05", "N05", 36.0f, 5),
			new LevelData("Flipper Alley",		"Level_N06", "Shot_N06", "N06", 37.0f, 4),
			new LevelData("Deep Canyon",		"Level_N07", "Shot_N07", "N07", 38.0f, 5),
			new LevelData("Lighthouse",			"Level_N08", "Shot_N08", "N08", 38.0f, 4),
			new LevelData("Under Pass",			"Level_N09", "Shot_N09", "N09", 39.0f, 5),
			new LevelData("The Maze",			"Level_N10", "Shot_N10", "N10", 42.0f, 5),
			new LevelData("Spinning Tops",		"Level_N11", "Shot_N11", "N11", 40.0f, 5),
			new LevelData("Zig Zag",			"Level_N12", "Shot_N12", "N12", 41.0f, 5),
			new LevelData("Floating Isles",		"Level_N13", "Shot_N13", "N13", 43.0f, 6),
			new LevelData("Cliff Edge",			"Level_N14", "Shot_N14", "N14", 44.0f, 5),
			new LevelData("Storm Front",		"Level_N15", "Shot_N15", "N15", 46.0f, 6),
			new LevelData("Halfway House",		"Level_N16", "Shot_N16", "N16", 48.0f, 6),

			new LevelData("Needle Eye",			"Level_X01", "Shot_X01", "X01", 40.0f, 5),
			new LevelData("The Gauntlet",		"Level_X02", "Shot_X02", "X02", 42.0f, 5),
			new LevelData("Tight Squeeze",		"Level_X03", "Shot_X03", "X03", 44.0f, 5),
			new LevelData("Free Fall",			"Level_X04", "Shot_X04", "X04", 43.0f, 5),
			new LevelData("Corkscrew",			"Level_X05", "Shot_X05", "X05", 46.0f, 6),
			new LevelData("Vertigo",			"Level_X06", "Shot_X06", "X06", 48.0f, 5),
			new LevelData("Rotor Trap",			"Level_X07", "Shot_X07", "X07", 49.0f, 6),
			new LevelData("The Chasm",			"Level_X08", "Shot_X08", "X08", 50.0f, 5),
			new LevelData("The Vault",			"Level_X09", "Shot_X09", "X09", 52.0f, 6),
			new LevelData("Knife Edge",			"Level_X10", "Shot_X10", "X10", 53.0f, 6),
			new LevelData("Pinball",			"Level_X11", "Shot_X11", "X11", 55.0f, 6),
			new LevelData("Sky Fortress",		"Level_X12", "Shot_X12", "X12", 56.0f, 6),
			new LevelData("Iron Maze",			"Level_X13", "Shot_X13", "X13", 58.0f, 6),
			new LevelData("Last Light",			"Level_X14", "Shot_X14", "X14", 60.0f, 6),
			new LevelData("Long Way Down",		"Level_X15", "Shot_X15", "X15", 62.0f, 6),
			new LevelData("Grand Finale",		"Level_X16", "Shot_X16", "X16", 65.0f, 6),
		};

		// Each world holds its share of the table in order.
		m_worldLevels = new int[(int)World.Expert + 1][];
		// This is integer division: 48 rows over 3 worlds gives 16 per world. Rows past a whole
		// multiple of the world count would be in m_levels but in no world.
		int levelsPerWorld = m_levels.Length / m_worldLevels.Length;

		for(int world = 0; world < m_worldLevels.Length; world++)
		{
			m_worldLevels[world] = new int[levelsPerWorld];

			for(int i = 0; i < levelsPerWorld; i++)
			{
				// For example, world 1 and index 5 give 1 * 16 + 5 = 21, which is the N06 row.
				m_worldLevels[world][i] = world * levelsPerWorld + i;
			}
		}

		m_initialised = true;
	}

	public static int worldGetLevel(int world, int index)
	{
		// There is no range check: a world outside 0 to 2 or an index outside 0 to 15 throws
		// IndexOutOfRangeException.
		return m_worldLevels[world][index];
	}

	// The level's place in the world, -1 when the level is not in that world.
	public static int worldGetLevelIndex(int world, int level)
	{
		// For example, level 21 in world 1 gives 5. The same level asked of world 0 gives -1.
		return System.Array.IndexOf(m_worldLevels[world], level);
	}

	public static int worldGetLevelCount(int world)
	{
		// This is 16 for each world with the current table.
		return m_worldLevels[world].Length;
	}

	public static int getNumberOfWorlds()
	{
		return m_worldLevels.Length;
	}

	public static int getNumberOfLevels()
	{
		// This counts table rows, not world slots, so it matches the worlds' total only while the
		// table divides evenly.
		return m_levels.Length;
	}

	// Every level is a core level.
	public static int getNumberOfCoreLevels()
	{
		return m_levels.Length;
	}

	public static string getWorldName(int world)
	{
		// Casting to World gives Easy, Normal or Expert. A number outside the enum prints as the
		// number itself, so 3 gives "3".
		return ((World)world).ToString();
	}

	public static string getLevelName(int level)
	{
		// Level is the global index, as worldGetLevel returns it, not the index within a world.
		return m_levels[level].m_name;
	}

	public static string getLevelSceneName(int level)
	{
		return m_levels[level].m_sceneName;
	}

	public static string getLevelShotName(int level)
	{
		return m_levels[level].m_shotName;
	}

	public static string getLevelMicroCodeName(int level)
	{
		// This is the short code, E01 to X16, that keys the saved records.
		return m_levels[level].m_microCode;
	}

	public static float getFastTimeForLevel(int level)
	{
		return m_levels[level].m_fastTime;
	}

	// The chosen level's code.
	public static string getLevelCode()
	{
		// This reads SuperCore's chosen level on each call, so it follows a new choice without
		// re-initialising. A chosen level outside 0 to 47 throws.
		return getLevelMicroCodeName(SuperCore.instance().getChosenLevel());
	}

	// The chosen level's gem count.
	public static int getGemCount()
	{
		// This indexes the table directly with the chosen level, so the same range rule as
		// getLevelCode applies.
		return m_levels[SuperCore.instance().getChosenLevel()].m_gemCount;
	}
}
