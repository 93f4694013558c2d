/*
 * Plain data holders for per-level and per-world progress, each pairing a time with a bitmask of
 * stars; a new record starts with the time at -1 and no star bits set.
 */
using UnityEngine;


//--------------------------------------------------------------------------------------------------
//
//  classes that store data
//
//--------------------------------------------------------------------------------------------------

public class LevelRecord
{
    public float		m_fastestTime;
    public int			m_starMask;

    // Star bit flags of m_starMask.
    public const int	STARTYPE_COMPLETE = 1;
    /// <summary>
    /// Each flag is its own power of two, so a level with both the complete and perfect stars holds
    /// 1 | 2 = 3.
    /// </summary>
    public const int	STARTYPE_PERFECT = 2;
    public const int	STARTYPE_BESTTIME = 4;

    public LevelRecord()
    {
        m_fastestTime = -1.0f;
        m_starMask = 0;
    }
};


public class WorldRecord
{
    public float		m_totalTime;
    public int			m_starMask;


    public WorldRecord()
    {
        m_totalTime = -1.0f;
        m_starMask = 0;
	}
};
