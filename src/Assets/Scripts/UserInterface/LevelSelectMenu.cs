/*
 * Lets the player pick a level within the chosen world, shows its name, screenshot and three star
 * results, and hands control to the chopper or difficulty menu. Initialise loads fonts and shared
 * textures and builds four buttons. Enter settles on a valid world and level and stores both in
 * SuperCore. Update reads keys, the axis and the buttons each frame and returns itself until an
 * exit completes. An exit has two phases: a choice records m_returnMenu and asks every button to
 * exit, then later frames keep updating the buttons until the first one reports inactive.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelSelectMenu : BaseMenu
{
    //========================================
    //  TEXTURES
    //========================================
    Texture m_unpressedNextTexture;
    Texture m_unpressedPreviousTexture;
    Texture m_unpressedPlayTexture;
    Texture m_unpressedBackTexture;

    Texture m_starTexture;
    Texture m_starMissingTexture;

    /// <summary>
    /// Button shadows: the 256x128 texture goes under the previous and next arrows, the 512x128 one
    /// under play and back.
    /// </summary>
    Texture m_dropShadow512x128;
    Texture m_dropShadow256x128;
    Texture m_blankTexture;

    //========================================
    //  BUTTONS
    //========================================
    dalberenButton m_previousLevelButton;
    dalberenButton m_nextLevelButton;
    dalberenButton m_playButton;
    dalberenButton m_backButton;
    /// <summary>
    /// Holds the four buttons in creation order: previous, next, play, back. The exit check in
    /// Update looks only at index 0.
    /// </summary>
    List<dalberenButton> m_buttons;
    /// <summary>
    /// True while the menu accepts input; set false when an exit starts, after which Update only
    /// animates the buttons out.
    /// </summary>
    bool m_active;

    BaseMenu m_returnMenu;

    //========================================
    //  SCALABLE
    //========================================
    SuperCore   m_superCore;
    Font        m_bigText;
    Font        m_mediumText;
    Font        m_smallText;

    /// <summary>
    /// Level id as used by LevelHandler and SuperCore, as distinct from m_levelIndex, its position
    /// in m_world's level list.
    /// </summary>
    int         m_level = -1;
    int         m_world;
    int         m_levelIndex;

    float       m_scale = 1.0f;

    /// <summary>
    /// Vertical placements as fractions of screen height for the arrow buttons, the world name and
    /// the level name; the arrows share the level name's row.
    /// </summary>
    float       m_levelButtonHeight = 0.25f;
    float       m_worldNameHeight = 0.17f;
    float       m_levelNameHeight = 0.25f;

    /// <summary>
    /// Screenshot alpha, raised from 0 to 1 in Update so each newly loaded shot fades in.
    /// </summary>
    float       m_levelShotAlpha;
    Texture     m_levelShot;

    /// <summary>
    /// Left-Right axis value from the previous frame. Starting at 1 means a stick already held when
    /// the menu opens does not register until it returns inside ±0.5.
    /// </summary>
    float       m_lastLeftRight = 1.0f;

    //========================================
    //  METHODS
    //========================================
    public LevelSelectMenu(){}
    /// <summary>
    /// Loads resources and builds the buttons; every texture is read from MainMenuSystem.Instance.
    /// </summary>
    public override void Initialise()
    {
        ScreenHandler.poke();
        m_scale = ScreenHandler.getScale();

        //load fonts
        if( ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeSmall )
        {
            m_bigText = (Font)Resources.Load("Fonts/Asap40/Asap40");
            m_mediumText = (Font)Resources.Load("Fonts/Asap30/Asap30");
            m_smallText = (Font)Resources.Load("Fonts/Asap20/Asap20");
        }
        else if( ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeLarge )
        {
            m_bigText = (Font)Resources.Load("Fonts/Asap80/Asap80");
            m_mediumText = (Font)Resources.Load("Fonts/Asap60/Asap60");
            m_smallText = (Font)Resources.Load("Fonts/Asap40/Asap40");
        }
        else
        {
            m_bigText = (Font)Resources.Load("Fonts/Asap60/Asap60");
            m_mediumText = (Font)Resources.Load("Fonts/Asap40/Asap40");
            m_smallText = (Font)Resources.Load("Fonts/Asap30/Asap30");
        }

        //get textures
        m_unpressedNextTexture = MainMenuSystem.Instance.g_unpressedNextTexture;
        m_unpressedPreviousTexture = MainMenuSystem.Instance.g_unpressedPreviousTexture;
        m_unpressedPlayTexture = MainMenuSystem.Instance.g_unpressedSelectTexture;
        m_unpressedBackTexture = MainMenuSystem.Instance.g_unpressedBackTexture;

        m_starTexture = MainMenuSystem.Instance.g_starTexture;
        m_starMissingTexture = MainMenuSystem.Instance.g_starMissingTexture;

        m_dropShadow512x128 = MainMenuSystem.Instance.g_dropShadow512x128;
        m_dropShadow256x128 = MainMenuSystem.Instance.g_dropShadow256x128;
        m_blankTexture = MainMenuSystem.Instance.g_blankTexture;

        //create buttons
        m_buttons = new List<dalberenButton>();

        // Offsets are given for a scale of 1 and multiplied by the screen scale, so at scale 2 the
        // bottom margin is 128 pixels and the shadow 32.
        float screenScale = ScreenHandler.getScale();
        int bottomOffsetPixels = (int)(64.0f*screenScale);
        int shadowSize = (int)(16.0f*screenScale);
        int dropShadowOffset = (int)(8.0f*screenScale);

        float shadowAlpha = 0.3f;

        float playButtonHeight = MainMenuSystem.Instance.g_unpressedPlayTexture.height;
        playButtonHeight *= m_scale;

        int buttonTextureHeight = (int)(m_unpressedNextTexture.height*screenScale);

        // The arrows sit at 15% and 85% of screen width on the level-name row. Only these two get
        // m_multiPress, and their hit area is 1.1x wider and twice as tall.
        m_previousLevelButton = new dalberenButton( m_unpressedPreviousTexture, m_dropShadow256x128, (int)(ScreenHandler.getScreenWidth()*(0.15f)), (int)(ScreenHandler.getScreenHeight()*m_levelButtonHeight), shadowSize, shadowAlpha, dropShadowOffset);
        m_buttons.Add( m_previousLevelButton );
        m_previousLevelButton.m_scale = screenScale;
        m_previousLevelButton.m_multiPress = true;
        m_previousLevelButton.m_hitScaleX = 1.1f;
        m_previousLevelButton.m_hitScaleY = 2.0f;

        m_nextLevelButton = new dalberenButton( m_unpressedNextTexture, m_dropShadow256x128, (int)(ScreenHandler.getScreenWidth()*(0.85f)), (int)(ScreenHandler.getScreenHeight()*m_levelButtonHeight), shadowSize, shadowAlpha, dropShadowOffset);
        m_buttons.Add( m_nextLevelButton );
        m_nextLevelButton.m_scale = screenScale;
        m_nextLevelButton.m_multiPress = true;
        m_nextLevelButton.m_hitScaleX = 1.1f;
        m_nextLevelButton.m_hitScaleY = 2.0f;

        // Play (3/4 width) and back (1/4 width) share a row whose y is the screen height less half
        // the scaled texture height and the bottom margin, e.g. 720 - (64 + 64) = 592 for a
        // 128-pixel texture at scale 1.
        m_playButton = new dalberenButton( m_unpressedPlayTexture, m_dropShadow512x128, ScreenHandler.getScreenWidth()*3/4, Screen.height - (buttonTextureHeight/2 + bottomOffsetPixels), shadowSize, shadowAlpha, dropShadowOffset);
        m_buttons.Add( m_playButton );
        m_playButton.m_scale = screenScale;
        m_playButton.m_hitScaleX = 1.1f;
        m_playButton.m_hitScaleY = 2.0f;

        m_backButton = new dalberenButton( m_unpressedBackTexture, m_dropShadow512x128, ScreenHandler.getScreenWidth()*1/4, Screen.height - (buttonTextureHeight/2 + bottomOffsetPixels), shadowSize, shadowAlpha, dropShadowOffset);
        m_buttons.Add( m_backButton );
        m_backButton.m_scale = screenScale;
        m_backButton.m_hitScaleX = 1.1f;
        m_backButton.m_hitScaleY = 2.0f;

        m_previousLevelButton.m_scale = screenScale;
        m_nextLevelButton.m_scale = screenScale;
        m_previousLevelButton.m_multiPress = true;
        m_nextLevelButton.m_multiPress = true;
    }

    /// <summary>
    /// Runs each time the menu is shown; it resets the selection, the screenshot and the input
    /// state, which Initialise does not touch.
    /// </summary>
    public override void Enter()
    {
        base.Enter();

        m_superCore = SuperCore.instance();

        m_world = m_superCore.getChosenWorld();
        // -1 means no world has been chosen; world 0 is taken and written back so that anything
        // reading SuperCore sees the same choice.
        if( m_world == -1 )
        {
            m_world = 0;
            m_superCore.setChosenWorld( m_world );
        }

        m_level = m_superCore.getChosenLevel();
        m_levelIndex = LevelHandler.worldGetLevelIndex( m_world, m_level );
        // An index of -1 means the stored level does not belong to this world.
        if( m_levelIndex == -1 )
        {
            bool foundPlayableLevel = false;

            //level isn't in this world! this is normal - next step is to
            //check if it's playable, and select a playable level.
            m_levelIndex = 0;
            // Picks the first level in the world that SuperCore reports as playable; if none is,
            // it falls back to index 0 even though that level is not playable.
            while( m_levelIndex < LevelHandler.worldGetLevelCount( m_world ) )
            {
                m_level = LevelHandler.worldGetLevel( m_world, m_levelIndex );
                if( SuperCore.instance().isPlayableLevel( m_level ) )
                {
                    //we found a playable level
                    foundPlayableLevel = true;
                    break; //exit loop
                }

                m_levelIndex ++;
            }

            if( foundPlayableLevel == false ) //if we failed to find a playable world...
            {
                m_levelIndex = 0; //defaults to first level
                m_level = LevelHandler.worldGetLevel( m_world, m_levelIndex );
            }

            // Stored so that Draw, which reads the level back from SuperCore, matches m_level.
            m_superCore.setChosenLevel( m_level );
        }

        //start buttons
        foreach( dalberenButton button in m_buttons )
        {
            if(button != null)
            button.Start();
        }

        m_levelShotAlpha = 0.0f;
        // Clearing the shot makes the next Update load the screenshot for the selected level.
        m_levelShot = null;
        m_returnMenu = null;

        m_active = true;

        m_lastLeftRight = 1.0f;
    }

    public override void Exit()
    {

    }

    /// <summary>
    /// Returns this while the menu stays open and m_returnMenu once the exit has finished.
    /// </summary>
    public override BaseMenu Update( float timeDelta )
    {
        base.Update( timeDelta );

        BaseMenu returnMenu = this;

        if( m_active )
        {
            // Rises by 3 per second, so the screenshot is fully opaque about a third of a second
            // after it loads.
            m_levelShotAlpha += Time.deltaTime * 3;
            if( m_levelShotAlpha > 1.0f )
                m_levelShotAlpha = 1.0f;

            bool beginExit = false;
            bool done = false;

            if( !done )
            {
                bool back =false;
                bool forward = false;
                bool digLeft = false;
                bool digRight = false;

                float leftRight = Input.GetAxis("Left-Right");
                // Edge detection on the analog axis: a move counts only when the previous reading
                // was within ±0.5 and this one passes 0.5, so holding the stick steps one level
                // rather than one per frame.
                if( Mathf.Abs(m_lastLeftRight) <= 0.5f )
                {
                    if( leftRight > 0.5f )
                        digRight = true;
                    else if( leftRight < -0.5f )
                        digLeft = true;
                }
                m_lastLeftRight = leftRight;

                // Any of these keys or the Proceed button confirms the level, the same as the play
                // button.
                forward |= Input.GetKeyDown( KeyCode.A );
                forward |= Input.GetKeyDown( KeyCode.Z );
                forward |= Input.GetKeyDown( KeyCode.X );
                forward |= Input.GetKeyDown( KeyCode.C );
                forward |= Input.GetKeyDown( KeyCode.V );
                forward |= Input.GetKeyDown( KeyCode.B );
                forward |= Input.GetKeyDown( KeyCode.N );
                forward |= Input.GetKeyDown( KeyCode.M );
                forward |= Input.GetKeyDown( KeyCode.Space );
                forward |= Input.GetKeyDown( KeyCode.Return );
                forward |= Input.GetKeyDown( KeyCode.D );
                forward |= Input.GetButtonDown( "Proceed" );

                back |= Input.GetButtonDown( "Back" );
                back |= Input.GetKeyDown( KeyCode.Escape );
                back |= Input.GetKeyDown( KeyCode.Backspace );

                digLeft |= Input.GetKeyDown( KeyCode.LeftArrow );
                digLeft |= Input.GetButtonDown( "DigitalLeft" );

                digRight |= Input.GetKeyDown( KeyCode.RightArrow );
                digRight |= Input.GetButtonDown( "DigitalRight" );

                // At most one action is taken per frame, checked in the order forward, back, left,
                // right; e.g. pressing Escape and the right arrow together only goes back.
                if( forward )
                {
                    m_returnMenu = MainMenuSystem.Instance.getChopperSelectMenu();
                    beginExit = true;
                    done = true;
                }
                else if( back )
                {
                    m_returnMenu = MainMenuSystem.Instance.getDifficultySelectMenu();
                    beginExit = true;
                    done = true;
                }
                else if( digLeft )
                {
                    int prevLevel = m_level;
                    // The index wraps: with 5 levels, stepping left from 0 gives -1, which becomes
                    // 4; stepping right from 4 gives 5, which becomes 0.
                    m_levelIndex--;

                    if( m_levelIndex < 0 )
                        m_levelIndex = LevelHandler.worldGetLevelCount( m_world )-1;
                    if( m_levelIndex > LevelHandler.worldGetLevelCount( m_world )-1 )
                        m_levelIndex = 0;

                    // The clamp then holds the index within 0 to count-1 before the level id is
                    // looked up.
                    m_levelIndex = Mathf.Clamp( m_levelIndex, 0, LevelHandler.worldGetLevelCount( m_world )-1 );
                    m_level = LevelHandler.worldGetLevel( m_world, m_levelIndex );

                    m_superCore.setChosenLevel( m_level );

                    // The shot is dropped only when the level id actually changes, as it would not
                    // in a world with one level, so an unchanged shot is not reloaded and faded in
                    // again.
                    if( m_level != prevLevel )
                        m_levelShot = null;

                    done = true;
                }else if( digRight )
                {
                    int prevLevel = m_level;
                    m_levelIndex++;

                    if( m_levelIndex < 0 )
                        m_levelIndex = LevelHandler.worldGetLevelCount( m_world )-1;
                    if( m_levelIndex > LevelHandler.worldGetLevelCount( m_world )-1 )
                        m_levelIndex = 0;

                    m_levelIndex = Mathf.Clamp( m_levelIndex, 0, LevelHandler.worldGetLevelCount( m_world )-1 );
                    m_level = LevelHandler.worldGetLevel( m_world, m_levelIndex );

                    m_superCore.setChosenLevel( m_level );

                    if( m_level != prevLevel )
                        m_levelShot = null;

                    done = true;
                }
            }

            // Buttons are checked only if no keyboard or axis action was taken this frame.
            if( !done )
            {
                foreach( dalberenButton button in m_buttons )
                {
                    // The first button whose Update reports a press is handled and the loop stops,
                    // so at most one button acts per frame.
                    if( button != null && button.Update( timeDelta ) )
                    {
                        int prevLevel = m_level;

                        if( button == m_nextLevelButton )
                            m_levelIndex ++;

                        if( button == m_previousLevelButton )
                            m_levelIndex --;

                        // The wrap and store run for any pressed button; for play and back the
                        // index is unchanged, so they only write the same level back.
                        if( m_levelIndex < 0 )
                            m_levelIndex = LevelHandler.worldGetLevelCount( m_world )-1;
                        if( m_levelIndex > LevelHandler.worldGetLevelCount( m_world )-1 )
                            m_levelIndex = 0;

                        m_levelIndex = Mathf.Clamp( m_levelIndex, 0,
                                                    LevelHandler.worldGetLevelCount( m_world )-1 );
                        m_level = LevelHandler.worldGetLevel( m_world, m_levelIndex );

                        m_superCore.setChosenLevel( m_level );

                        if( m_level != prevLevel )
                            m_levelShot = null;

                        if( button == m_playButton )
                        {
                            m_returnMenu = MainMenuSystem.Instance.getChopperSelectMenu();
                            beginExit = true;
                        }

                        if( button == m_backButton )
                        {
                            beginExit = true;
                            m_returnMenu = MainMenuSystem.Instance.getDifficultySelectMenu();
                        }

                        break;
                    }
                }
            }

            // Every button is asked to exit and input stops; the menu switch waits until the
            // buttons finish exiting.
            if( beginExit )
            {
                foreach( dalberenButton button in m_buttons )
                {
                    if( button != null )
                    {
                        button.RequestExit();
                    }
                }

                m_active = false;
            }
        }
        else
        {
            // Buttons keep updating while inactive so they can finish their exit; once the first
            // button (previous level) reports inactive, the stored menu is returned in place of
            // this one.
            foreach( dalberenButton button in m_buttons )
            {
                if( button != null )
                {
                    button.Update( timeDelta );
                }
            }

            if( m_buttons[0].isInactive() )
            {
                returnMenu = m_returnMenu;
            }
        }

        //load level shot if necessary
        if( null == m_levelShot )
        {
            //load
            string path = "LevelShots/"+LevelHandler.getLevelShotName( SuperCore.instance().getChosenLevel() );
            m_levelShot = (Texture)Resources.Load(path);
            m_levelShotAlpha = 0.0f;
        }

        return returnMenu;
    }

    public override void Draw()
    {
        // m_baseAlpha from BaseMenu tints the menu; most colours below are set as fractions of it.
        GUI.color = new Color( 1.0f,1.0f,1.0f,m_baseAlpha );

        //========================================
        //  scales
        //========================================
        float starDiameter = m_scale*0.18f;
        float completeTextScale = m_scale*0.8f;

        float starDiameterPixels = m_starTexture.width*starDiameter;
        float completeHeightPixels = m_starTexture.height*starDiameter;

        float textWidthPixels = Screen.width*1.0f;
        float textHeightPixels = Screen.height*0.2f;

        //========================================
        //  TITLE TEXT
        //========================================
        GUIStyle labelStyle = GUI.skin.GetStyle("Label");
        labelStyle.alignment = TextAnchor.MiddleCenter;
        labelStyle.font = m_bigText;

        float topBarHeight = ScreenHandler.getScreenHeight()*0.12f;

        // A translucent bar across the top 12% of the screen sits behind the title.
        GUI.color = new Color( 1,1,1,m_baseAlpha * 0.3f );
        GUI.DrawTexture( new Rect(0,0,Screen.width, topBarHeight), m_blankTexture, ScaleMode.StretchToFill,
                         true, 0.0f);

        GUI.color = new Color( 1,1,1,m_baseAlpha );
        labelStyle.font = m_bigText;
        labelStyle.alignment = TextAnchor.MiddleLeft;
        GUI.Label(new Rect(topBarHeight*0.25f,0,ScreenHandler.getScreenWidth(),topBarHeight),
                  "CHOOSE LEVEL");

        // Shows a 1-based position: index 2 in a world of 5 levels reads "3 of 5".
        string levelNumber = string.Format( "{0} of {1}",m_levelIndex+1, LevelHandler.worldGetLevelCount(m_world) );
        GUI.color = new Color( 1,1,1,m_baseAlpha*0.6f );
        labelStyle.font = m_smallText;
        labelStyle.alignment = TextAnchor.UpperLeft;
        GUI.Label(new Rect( ScreenHandler.getScreenWidth()*0.025f,
                            ScreenHandler.getScreenHeight()*0.12f,
                            textWidthPixels,
                            textHeightPixels),levelNumber);

        GUI.color = new Color( 1,1,1,m_baseAlpha*0.6f );
        labelStyle.font = m_mediumText;
        labelStyle.alignment = TextAnchor.MiddleCenter;
        // Each centred label uses a full-width box 20% of the screen high, centred on its height
        // fraction, e.g. the world name on 17% of screen height.
        GUI.Label(new Rect( ScreenHandler.getScreenWidth()*0.5f - textWidthPixels*0.5f,
                            ScreenHandler.getScreenHeight()*m_worldNameHeight - textHeightPixels*0.5f,
                            textWidthPixels,
                            textHeightPixels),LevelHandler.getWorldName(SuperCore.instance().getChosenWorld()));

        GUI.color = new Color( 1,1,1,m_baseAlpha );
        labelStyle.font = m_bigText;
        labelStyle.alignment = TextAnchor.MiddleCenter;
        GUI.Label(new Rect( ScreenHandler.getScreenWidth()*0.5f - textWidthPixels*0.5f,
                            ScreenHandler.getScreenHeight()*m_levelNameHeight - textHeightPixels*0.5f,
                            textWidthPixels,
                            textHeightPixels),LevelHandler.getLevelName(m_level));

        labelStyle.font = m_smallText;
        //========================================
        //  LOADING LEVEL SHOT
        //========================================
        if( (Texture)null != m_levelShot )
        {
            // The shot fills the band from 32% to 68% of screen height and keeps its aspect ratio:
            // on a 720-pixel screen the band is 259.2 pixels high, so a 1024x512 shot is drawn
            // 518.4 wide, centred horizontally.
            float minHeightPixels = ScreenHandler.getScreenHeight()*0.32f;
            float maxHeightPixels = ScreenHandler.getScreenHeight()*0.68f;

            float heightPixels = maxHeightPixels - minHeightPixels;

            float widthHeightRatio = (float)m_levelShot.width/(float)m_levelShot.height;
            float widthPixels = heightPixels * widthHeightRatio;

            float yPixels = minHeightPixels;
            float xPixels = ScreenHandler.getScreenWidth()*0.5f - widthPixels*0.5f;

            GUI.color = new Color(1,1,1,m_levelShotAlpha);
            GUI.DrawTexture( new Rect(xPixels,yPixels,widthPixels,heightPixels),
                             m_levelShot, ScaleMode.ScaleToFit, true, 0.0f);

            GUI.color = new Color( 1,1,1,1 );
        }

        //========================================
        //  BUTTONS
        //========================================
        foreach( dalberenButton button in m_buttons )
        {
            if(button != null)
                button.OnGUI();
        }

        //========================================
        //STARS!!
        //========================================
        bool star1 = SuperCore.instance().getLevelStarComplete(SuperCore.instance().getChosenLevel());
        bool star2 = SuperCore.instance().getLevelStarPerfect(SuperCore.instance().getChosenLevel());
        bool star3 = SuperCore.instance().getLevelStarFastest(SuperCore.instance().getChosenLevel());

        //overall scaling
        Texture completeTexture = MainMenuSystem.Instance.g_activeCompleteTexture;
        float completeWidthPixels = completeTexture.width * completeTextScale;
        float completeHeightPixels2 = completeTexture.height * completeTextScale;

        float centerX = ScreenHandler.getScreenWidth()*0.50f;
        float starRowYPixels = ScreenHandler.getScreenHeight()*0.73f;

        // The side columns sit 0.7 of a label's width either side of screen centre, and the row's
        // centre line is at 73% of screen height.
        float xOffsetPixels = completeWidthPixels*0.7f;

        bool result = star1;

        GUI.color = new Color( 1, 1, 1, 1 );

        Texture starImage = null;
        // An earned result draws the full star texture, a missing one the empty star texture.
        if( result )
        {
            starImage = m_starTexture;
        }
        else
            starImage = m_starMissingTexture;

        float starImageXPixels = centerX - xOffsetPixels - starDiameterPixels*0.5f;
        float starImageYPixels = starRowYPixels - completeHeightPixels*0.5f;

        Rect target = new Rect( starImageXPixels, starImageYPixels, starDiameterPixels, completeHeightPixels );

        GUI.DrawTexture( target, starImage, ScaleMode.StretchToFill, true );
        // The label under each star is drawn at full opacity when earned and at 0.4 alpha when
        // not.
        if( result )
            GUI.color = new Color( 1, 1, 1, 1 );
        else
            GUI.color = new Color( 1, 1, 1, 0.4f );

        Texture completeTextTexture = MainMenuSystem.Instance.g_activeCompleteTexture;

        float completeTextXOffsetPixels = centerX - xOffsetPixels - completeWidthPixels*0.5f;
        // Each label sits below its star: the row line plus half the star width plus 16 pixels at
        // scale 1.
        float completeTextYOffsetPixels = starRowYPixels + starDiameterPixels*0.5f + 16*m_scale;

        Rect target2 = new Rect( completeTextXOffsetPixels, completeTextYOffsetPixels,
                                 completeWidthPixels, completeHeightPixels2 );

        GUI.DrawTexture( target2, completeTextTexture, ScaleMode.StretchToFill, true );

        result = star2;

        GUI.color = new Color( 1, 1, 1, 1 );

        if( result )
            starImage = m_starTexture;
        else
            starImage = m_starMissingTexture;

        starImageXPixels = centerX - starDiameterPixels*0.5f;
        starImageYPixels = starRowYPixels - completeHeightPixels*0.5f;

        target = new Rect( starImageXPixels, starImageYPixels,
                           starDiameterPixels, completeHeightPixels );

        GUI.DrawTexture( target, starImage, ScaleMode.StretchToFill, true );

        if( result )
            GUI.color = new Color( 1, 1, 1, 1 );
        else
            GUI.color = new Color( 1, 1, 1, 0.4f );

        // The middle column takes the perfect label and the right column the fast label; both
        // reuse the left column's sizes.
        completeTextTexture = MainMenuSystem.Instance.g_activePerfectTexture;

        completeTextXOffsetPixels = centerX - completeWidthPixels*0.5f;
        completeTextYOffsetPixels = starRowYPixels + starDiameterPixels*0.5f + 16*m_scale;

        target2 = new Rect( completeTextXOffsetPixels, completeTextYOffsetPixels,
                            completeWidthPixels, completeHeightPixels2 );

        GUI.DrawTexture( target2, completeTextTexture, ScaleMode.StretchToFill, true );

        result = star3;

        GUI.color = new Color( 1, 1, 1, 1 );
        if( result )
            starImage = m_starTexture;
        else
            starImage = m_starMissingTexture;

        starImageXPixels = centerX + xOffsetPixels - starDiameterPixels*0.5f;
        starImageYPixels = starRowYPixels - completeHeightPixels*0.5f;

        target = new Rect( starImageXPixels, starImageYPixels,
                           starDiameterPixels, completeHeightPixels );

        GUI.DrawTexture( target, starImage, ScaleMode.StretchToFill, true );

        if( result )
            GUI.color = new Color( 1, 1, 1, 1 );
        else
            GUI.color = new Color( 1, 1, 1, 0.4f );

        completeTextTexture = MainMenuSystem.Instance.g_activeFastTexture;

        completeTextXOffsetPixels = centerX + xOffsetPixels - completeWidthPixels*0.5f;
        completeTextYOffsetPixels = starRowYPixels + starDiameterPixels*0.5f + 16*m_scale;

        target2 = new Rect( completeTextXOffsetPixels, completeTextYOffsetPixels,
                            completeWidthPixels, completeHeightPixels2 );

        GUI.DrawTexture( target2, completeTextTexture, ScaleMode.StretchToFill, true );

        GUI.color = new Color( 1,1,1,1 );
    }

    /// <summary>
    /// Draws a dark band from 55% to 80% of screen height with two centred lines of text. Each line
    /// is drawn first in black two pixels lower, then in white on top, which gives it a shadow.
    /// </summary>
    void DrawWebLockedMessage()
    {
        float alpha = 1.0f;

        GUIStyle labelStyle = GUI.skin.GetStyle("Label");
        labelStyle.alignment = TextAnchor.UpperLeft;

        labelStyle.font = m_bigText;

        float screenWidthPixels = ScreenHandler.getScreenWidth()*1;

        // Both lines use the big font's line height as their box height, read while that font is
        // set.
        float textWidthPixels = labelStyle.lineHeight;

        float padPixels = 0*m_scale;
        float shadowOffset = 20*m_scale;

        float yPixel = shadowOffset;
        float xPixel = padPixels;

        labelStyle.font = m_smallText;

        float verticalNudge = 0.05f;

        GUI.color = new Color( 0, 0, 0, alpha*0.6f );

        GUI.DrawTexture( new Rect( 0,ScreenHandler.getScreenHeight()*(0.5f+verticalNudge),Screen.width,
                                   ScreenHandler.getScreenHeight()*0.25f),
                         m_blankTexture, ScaleMode.StretchToFill, true, 0.0f);

        xPixel = ScreenHandler.getScreenWidth()*0.0f;
        yPixel = ScreenHandler.getScreenHeight()*(0.55f+verticalNudge);

        string text = "Level Locked!!";
        string text2 = "Buy soon on iOS/Android/PC/Mac/OUYA!!";

        labelStyle.font = m_bigText;
        labelStyle.alignment = TextAnchor.MiddleCenter;

        GUI.color = new Color( 0, 0, 0, alpha );
        GUI.Label( new Rect( xPixel, yPixel + 2, screenWidthPixels, textWidthPixels ),
                   text );

        GUI.color = new Color( 1, 1, 1, alpha );
        GUI.Label( new Rect( xPixel, yPixel, screenWidthPixels, textWidthPixels ),
                   text );

        xPixel = ScreenHandler.getScreenWidth()*0.0f;
        yPixel = ScreenHandler.getScreenHeight()*(0.62f+verticalNudge);

        labelStyle.font = m_mediumText;
        labelStyle.alignment = TextAnchor.MiddleCenter;

        GUI.color = new Color( 0, 0, 0, alpha );
        GUI.Label( new Rect( xPixel, yPixel + 2, screenWidthPixels, textWidthPixels ),
                   text2 );

        GUI.color = new Color( 1, 1, 1, alpha );
        GUI.Label( new Rect( xPixel, yPixel, screenWidthPixels, textWidthPixels ),
                   text2 );
    }
}
