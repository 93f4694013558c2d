/*
 * Runs the unlock scene's menu loop. It holds the textures and curves that UnlockMenu reads, and
 * Start creates and initialises that menu. Each frame it switches menus when the current one
 * returns another, then updates it. Deltas come from real time, so UnlockMenu's changes to
 * Time.timeScale do not alter them. Drawing happens only on repaint events and only while active.
 */
using UnityEngine;

public class UnlockMenuSystem : MonoBehaviour {

    private bool m_active;
    /// <summary>
    /// Countdown in seconds that holds off menu switching. Start sets it to 0 and nothing here
    /// raises it.
    /// </summary>
    private float m_delay;
    private float m_lastTime;

    public Texture g_unpressedBackTexture;
    public Texture g_dropShadow512x128;
    public Texture g_dropShadow256x128;
    public Texture g_blankTexture;
    public AnimationCurve g_appearAlphaCurve;
    public AnimationCurve g_timeBendCurve;

    private BaseMenu g_unlockMenu;

    private BaseMenu m_currentMenu;
    private BaseMenu m_nextMenu;

    private static UnlockMenuSystem instance = null;

    public BaseMenu getUnlockMenu()
    {
        return g_unlockMenu;
    }


    public static UnlockMenuSystem Instance
    {
        get { return instance; }
    }

    public void OnApplicationQuit()
    {
        instance = null;
    }


    // Use this for initialization
    void Start()
    {
        LevelHandler.poke();

        m_active = true;

        // Assigned before the menu is built, because UnlockMenu.Initialise reads its textures
        // through Instance.
        instance = this;

        g_unlockMenu = new UnlockMenu();
        g_unlockMenu.Initialise();
        

        m_currentMenu = null;
        // With no current menu and the unlock menu as next, the first Update calls Enter on it.
        m_nextMenu = g_unlockMenu;

        m_delay = 0.0f;

        m_lastTime = Time.realtimeSinceStartup;

        SuperCore.instance().notifyRequireMainMenu();
    }

    // Update is called once per frame
    void Update()
    {
        // realtimeSinceStartup ignores Time.timeScale, which UnlockMenu changes every frame.
        float currentTime = Time.realtimeSinceStartup;
        float timeDelta = currentTime - m_lastTime;
        m_lastTime = currentTime;

        //Check whether this menu is active 
        if (m_active == true)
        {
            if (m_delay > 0.0f)
            {
                m_delay -= timeDelta;
            }
            else
            {
                // When Update returned a different menu, the old one is exited and the new one
                // entered, then updated in the same frame. A null next menu exits the current one
                // and stops all updates.
                if (m_currentMenu != m_nextMenu)
                {
                    if (m_currentMenu != null)
                    {
                        m_currentMenu.Exit();
                    }

                    m_currentMenu = m_nextMenu;

                    if (m_currentMenu != null)
                    {
                        m_currentMenu.Enter();
                    }
                }

                if (m_currentMenu != null)
                {
                    m_nextMenu = m_currentMenu.Update(timeDelta);
                }
            }
        }
    }

    void OnGUI()
    {
        // Skips layout and input events, so Draw runs once per repaint.
        if (!Event.current.type.Equals(EventType.Repaint))
        {
            return;
        }

        if (m_active == true
            && m_currentMenu != null)
        {
            m_currentMenu.Draw();
        }
    }

    public void Activate()
    {
        m_active = true;
    }

    public void Deactivate()
    {
        m_active = false;
    }
    
}
