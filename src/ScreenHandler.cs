/*
 * Measures the screen once and keeps the results in static fields that every caller shares. poke
 * has to be called before the getters, which otherwise return 0 sizes and ScreenTypeNull.
 * setPerformanceScale and setUIScale only change the stored UI scale and the screen type if they
 * are called before the first poke; getScale also multiplies in the performance scale each time it
 * is called.
 */
using UnityEngine;

public class ScreenHandler {

    public enum ScreenType
    {
        ScreenTypeNull,
        ScreenTypeSmall,
        ScreenTypeMedium,
        ScreenTypeLarge
    };

    static bool      m_initialised = false;
    static ScreenType m_screenType;
    static int      m_screenWidth;
    static int      m_screenHeight;
    static float    m_scale = 1.0f;
    static float    m_performanceScale = 1.0f;
    static float    m_uiScale = 1.0f;

    //-------------------------------------------------------------------------
    public static void poke()
    {
        if(!m_initialised)
        {
            initialise();
        }
    }

    //-------------------------------------------------------------------------
    private static void initialise()
    {
        // Width is always the larger side, so the sizes are given as landscape even when the
        // device is held in portrait.
        if(Screen.height > Screen.width)
        {
            m_screenWidth = Screen.height;
            m_screenHeight = Screen.width;
        }
        else
        {
            m_screenWidth = Screen.width;
            m_screenHeight = Screen.height;
        }



        // The screen type is chosen from the height after the performance scale is applied; for
        // example, a 1080 pixel screen at performance scale 0.5 counts as 540, which is small.
        int effectiveScreenHeight = (int)((float)m_screenHeight * m_performanceScale);

        // calc scale - bigger screen means we can see more - tested scale 0.5 to 2.0
        m_scale = (float)m_screenHeight / 640.0f;
        m_scale *= 0.56f;

        m_scale *= m_uiScale;

        m_scale = Mathf.Clamp(m_scale, 0.0f, 1.0f);

        if(m_scale > 1.0f )
        {
            m_scale = 1.0f;
        }

        // The effective height sets the type: below 700 is small, 700 to 1079 is medium, and 1080
        // or more is large.
        if(effectiveScreenHeight < 700)
        {
            m_screenType = ScreenType.ScreenTypeSmall;
        }
        else if(effectiveScreenHeight < 1080)
        {
            m_screenType = ScreenType.ScreenTypeMedium;
        }
        else
        {
            m_screenType = ScreenType.ScreenTypeLarge;
        }

        m_initialised = true;
    }

    //-------------------------------------------------------------------------
    public static ScreenType getScreenType()
    {
        return m_screenType;
    }

    //-------------------------------------------------------------------------
    public static int getScreenWidth()
    {
        return m_screenWidth;
    }
    
    //-------------------------------------------------------------------------
    public static int getScreenHeight()
    {
        return m_screenHeight;
    }

    //-------------------------------------------------------------------------
    public static float getScale()
    {
        // Returns the measured scale times the current performance scale, so changing the
        // performance scale after initialise still changes this value.
        return m_scale * m_performanceScale;
    }

    //-------------------------------------------------------------------------
    public static float getPerformanceScale()
    {
        return m_performanceScale;
    }

    //-------------------------------------------------------------------------
    public static void setPerformanceScale(float scale)
    {
        m_performanceScale = scale;
    }

    //-------------------------------------------------------------------------
    public static void setUIScale(float scale)
    {
        m_uiScale = scale;
    }
}
