/*
 * Tracks one level's progress and result for other scripts, which report events through the notify
 * methods and read the outcome through the getters. Nothing is counted until activate is called,
 * and most notify methods are ignored while inactive. The level clock advances in physics steps
 * until the level is over. Each bad collision adds one second of penalty, capped at 99. Collecting
 * as many pickups as LevelHandler.getGemCount() lights and enables the landing pad. Death or
 * touching the pad ends the level, and notifyEndOfGame starts a separate real-time counter in
 * Update.
 */
using UnityEngine;

public class GameMonitorScript : MonoBehaviour
{
    /// <summary>
    /// Seconds of physics time, accumulated only while active and before the level is over.
    /// </summary>
    private float m_levelTime;
    private int m_collisionCounter;
    private bool m_levelOver;
    private bool m_dead;
    private bool m_outOfBounds;
    private bool m_outOfBoundsWarning;
    private bool m_active;
    private int m_pickupCounter;
    private bool m_pause;
    private bool m_restart;
    private bool m_landingPadEnabled;
    private GameObject m_landingPadGO;
    /// <summary>
    /// Always recomputed as one second per counted collision rather than accumulated, so it tracks
    /// m_collisionCounter exactly.
    /// </summary>
    private float m_penaltyTime;
    private bool m_exit;
    private bool m_endOfGame;
    /// <summary>
    /// -1 means no real-time sample has been taken yet, so the first end-of-game frame adds
    /// nothing.
    /// </summary>
    private float m_lastRealTime;

    /// <summary>
    /// Stays -1 until Update first runs after notifyEndOfGame, so callers can tell the end timer
    /// has not started.
    /// </summary>
    private float m_endOfGameTime;

    // Set when the application is paused by the system.
    private bool m_systemPause;

    // Use this for initialization.
    void Start()
    {
        // Grab the landing pad object (if we have one in this level).
        m_landingPadGO = GameObject.Find("landingpad");
        m_pause = false;
        m_active = false;
        m_levelTime = 0.0f;
        m_collisionCounter = 0;
        m_levelOver = false;
        m_dead = false;
        m_outOfBounds = false;
        m_outOfBoundsWarning = false;
        m_pickupCounter = 0;
        m_restart = false;
        m_landingPadEnabled = false;
        m_exit = false;

        // A level without an object named "landingpad" skips all pad colouring here and in
        // notifyPickup.
        if (m_landingPadGO != null)
        {
            // Set the pad to black, in case it stays iluminated even when disallowed.
            m_landingPadGO.renderer.material.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
        }
        m_penaltyTime = 0.0f;

        m_endOfGame = false;
        m_lastRealTime = -1.0f;
        m_endOfGameTime = -1.0f;
        m_systemPause = false;
    }

    // Timing moved to FixedUpdate so it reconciles with physics deltatime.
    void FixedUpdate()
    {
        // Can't act on the clock until we are active.
        if (m_active)
        {
            // Kick the clock regardless of whether it is paused, reaching the landing pad stops the clock by definition.
            if (m_levelOver == false)
            {
                m_levelTime += Time.fixedDeltaTime;
            }
        }
    }

    // Some monitoring cannot be linked to physics.
    void Update()
    {
        // Count real time once the game has ended.
        if (m_endOfGame == true)
        {
            // Turns the -1 sentinel into 0 on the first end-of-game frame so the sum starts from
            // zero.
            if (m_endOfGameTime < 0.0f)
            {
                m_endOfGameTime = 0.0f;
            }

            float tempTime = Time.realtimeSinceStartup;
            float deltaTime = 0.0f;
            // With samples at 10.0 and then 10.5, the first frame adds 0 and the second adds 0.5.
            if (m_lastRealTime > 0.0f)
            {
                // Real time is used instead of Time.deltaTime, so this counter keeps running when
                // the game's time scale changes.
                deltaTime = tempTime - m_lastRealTime;
            }

            m_endOfGameTime += deltaTime;
            m_lastRealTime = tempTime;
        }
    }

    public void notifyBadCollision()
    {
        if (m_active == true)
        {
            if (m_levelOver == false)
            {
                m_collisionCounter++;
                // The 100th collision leaves the counter at 99, so the penalty never exceeds 99
                // seconds.
                if (m_collisionCounter > 99)
                {
                    m_collisionCounter = 99;
                }
                m_penaltyTime = (m_collisionCounter * 1.0f);
            }
        }
    }

    public void notifyDeathCollision()
    {
        if (m_active == true)
        {
            if (m_levelOver == false)
            {
                // Setting m_levelOver stops the clock and makes later collisions, pickups and pad
                // contacts do nothing.
                m_levelOver = true;
                m_dead = true;
            }
            // This sits outside the m_levelOver check, so a death report while active restarts
            // nothing but keeps the end flag set even after a landing.
            notifyEndOfGame();
        }
    }

    public void notifyPickup()
    {
        if (m_active == true)
        {
            if (m_levelOver == false)
            {
                m_pickupCounter++;

                // An equality test, so the pad is enabled on the pickup that brings the count to
                // the gem total.
                if (m_pickupCounter == LevelHandler.getGemCount())
                {
                    m_landingPadEnabled = true;

                    if (m_landingPadGO != null)
                    {
                        m_landingPadGO.renderer.material.color = new Color(1.0f, 1.0f, 0.0f, 1.0f);
                    }
                }
            }
        }
    }

    public bool isLandingPadEnabled()
    {
        return (m_landingPadEnabled);
    }

    // This allows the level to start counting time, and allow collision detection.
    public void activate()
    {
        // Until this runs, the collision, pickup, pad, out-of-bounds and system-pause handlers are
        // all ignored.
        m_active = true;
    }


    public void deactivate()
    {
        m_active = false;
    }

    public bool isActive()
    {
        return (m_active);
    }

    public void notifyLandingPadCollision()
    {
        if (m_active == true)
        {
            if (m_levelOver == false)
            {
                m_levelOver = true;
                // The penalty is fixed here from the final collision count before the level is
                // closed.
                m_penaltyTime = (m_collisionCounter * 1.0f);

                notifyEndOfGame();
            }
        }
    }

    public void notifyOutOfBounds()
    {
        if (m_active == true)
        {
            // Out of bounds does not set m_levelOver, so the level clock keeps running and
            // collisions still count.
            m_outOfBounds = true;
            notifyEndOfGame();
        }
    }



	public void notifyOutOfBoundsWarning()
	{
		if (m_active == true)
		{
			m_outOfBoundsWarning = true;
		}
	}


	public void unnotifyOutOfBoundsWarning()
	{
		if (m_active == true)
		{
			m_outOfBoundsWarning = false;
		}
	}


	public void notifyPause()
    {
        m_pause = true;
    }

    public void notifyUnpause()
    {
        m_pause = false;
    }

    public void notifyRestart()
    {
        m_restart = true;
    }

    public void notifyExit()
    {
        m_exit = true;
    }

    public float getLevelTime()
    {
        return (m_levelTime);
    }

    public float getPenaltyTime()
    {
        return (m_penaltyTime);
    }

    public float getTotalLevelTime()
    {
        // For example, 42.5 seconds of play with 3 collisions gives 45.5.
        return (m_levelTime + m_penaltyTime);
    }

    public int getCollisionCount()
    {
        return (m_collisionCounter);
    }

    public int getPickupCount()
    {
        return (m_pickupCounter);
    }

    public bool isDead()
    {
        return (m_dead);
    }

    public bool isLevelOver()
    {
        return (m_levelOver);
    }

    public bool isOutOfBounds()
    {
        return (m_outOfBounds);
    }

	public bool isOutOfBoundsWarning()
	{
		return (m_outOfBoundsWarning);
	}


    public bool isPaused()
    {
        return (m_pause);
    }

    public bool isRestart()
    {
        return (m_restart);
    }

    public bool isExit()
    {
        return (m_exit);
    }

    public bool areAllPickupsPickedUp()
    {
        // Uses the same equality as notifyPickup, so it is true exactly when the pad was enabled.
        return (m_pickupCounter == LevelHandler.getGemCount());
    }

    public void notifyEndOfGame()
    {
        // Has no active check, so any caller can start the end-of-game timer directly.
        m_endOfGame = true;
    }

    public float getEndOfGameTime()
    {
        return (m_endOfGameTime);
    }


    void OnApplicationPause(bool pauseStatus)
    {
        // The flag is set for both pause and resume, since pauseStatus is only logged, and stays
        // set until clearSystemPause.
        if (m_active == true)
        {
            m_systemPause = true;
            Debug.Log ("OnApplicationPause: " + pauseStatus.ToString ());
        }
    }

    public bool isSystemPaused()
    {
        return (m_systemPause);
    }

    public void clearSystemPause()
    {
        m_systemPause = false;
    }
}
