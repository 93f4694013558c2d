/*
 * Shows the stars just earned on a level as a menu layered over the results flow. Initialise loads
 * fonts for the screen size, caches textures and the star particle system, and builds the single
 * button; it must run before Enter, which restarts the buttons, the particles and the award sound.
 * Update steps through two states: while active it waits for a key or a button press, then it
 * keeps updating the exiting buttons until the first one is inactive, and only then returns the
 * results menu instead of itself. Draw reads the same star flags on every call, so nothing it
 * shows is cached between frames.
 */
using UnityEngine;
using System.Collections.Generic;


//----------------------------------------------------------------------------------------------------------------
public class ResultsStarMenu : BaseMenu
{
    // private
    private dalberenButton m_coolButton;
    /// <summary>
    /// Every button in this list is started in Enter, updated in Update, drawn in Draw and asked to
    /// exit together; Update checks only element 0 to decide when the exit has finished.
    /// </summary>
    private List <dalberenButton> m_buttons;
    /// <summary>
    /// True from Enter until a key or button press starts the exit; while false, Update only runs
    /// the buttons' exit animation.
    /// </summary>
    private bool m_active;
    /// <summary>
    /// The menu that Update hands back once the exit finishes; Enter clears it to null, so a fresh
    /// entry never reuses the previous choice.
    /// </summary>
    private BaseMenu m_returnMenu;
    /// <summary>
    /// Fonts are picked by ScreenHandler's screen type, so the same text takes up a similar share
    /// of small, medium and large screens.
    /// </summary>
    private Font m_bigText;
    private Font m_mediumText;
    private Font m_smallText;

    /// <summary>
    /// m_starTexture is drawn for stars that are held and m_starMissingTexture for stars that are
    /// not.
    /// </summary>
    private Texture m_starTexture;
    private Texture m_starMissingTexture;
    private Texture m_dropShadow512x128;
    /// <summary>
    /// Looked up by tag, so the scene may have no such object; every later use checks the reference
    /// first.
    /// </summary>
    private GameObject m_starParticleGO;
    private ParticleSystem m_starParticleSystem;

    /// <summary>
    /// Copy of ScreenHandler.getScale() taken in Initialise, so a later change to the performance
    /// scale only shows up after Initialise runs again.
    /// </summary>
    private float m_scale = 1.0f;

    /// <summary>
    /// Enter sets one of these to 0 for each star that was earned, and Update brings it back up to
    /// 1 at 1.5 per second, about two thirds of a second in all.
    /// </summary>
    private float m_completeScale = 1.0f;
    private float m_perfectScale = 1.0f;
    private float m_fastScale = 1.0f;




    //----------------------------------------------------------------------------------------------------------------
    public ResultsStarMenu()
    {
    }

    //----------------------------------------------------------------------------------------------------------------
    public override void Initialise()
    {
        // Triggers ScreenHandler's one-time measurement so that the scale, screen type and sizes
        // read below are filled in rather than left at their defaults.
        ScreenHandler.poke();

        m_scale = ScreenHandler.getScale();

        // ScreenTypeMedium and ScreenTypeNull both fall through to the final branch and get the
        // 60/40/30 sizes.
        if(ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeSmall)
        {
            m_bigText = (Font)Resources.Load("Fonts/Asap40/Asap40");
            m_mediumText = (Font)Resources.Load("Fonts/Asap30/Asap30");
            m_smallText = (Font)Resources.Load("Fonts/Asap20/Asap20");
        }
        else if(ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeLarge)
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

        // Shared assets come from the ResultsMenuSystem singleton, so that instance must already
        // exist when Initialise is called.
        m_dropShadow512x128 = ResultsMenuSystem.Instance.g_dropShadow512x128;

        m_starParticleGO = GameObject.FindGameObjectWithTag("StarParticleSystem");
        if(m_starParticleGO)
        {
            m_starParticleSystem = m_starParticleGO.GetComponent<ParticleSystem>();
        }

        // Sizes below are multiplied by m_scale; at a scale of 0.5 the bottom margin is 32 pixels
        // and the shadow size 8.
        m_buttons = new List <dalberenButton>();

        // button positions are based on offset from center!
        int bottomMargin = (int)(64.0f * m_scale);
        int shadowSize = (int)(16.0f * m_scale);
        int shadowOffset = (int)(8.0f * m_scale);
        float shadowAlpha = 0.3f;

        // cool button
        float nextLVLHeight = ResultsMenuSystem.Instance.g_nextLVLUnpressedTexture.height;
        // The vertical position uses the scaled height of the next-level texture, not of the cool
        // texture the button draws.
        nextLVLHeight *= m_scale;
        // Centre at three quarters of the screen width; for example, on a 1280x720 screen at scale
        // 0.63 with a 128 pixel tall texture, y = 720 - 40.32 - 40 = 639 after the int cast.
        m_coolButton = new dalberenButton
            (
            ResultsMenuSystem.Instance.g_coolUnpressedTexture, m_dropShadow512x128,
            (ScreenHandler.getScreenWidth()*3)/4, (int)(ScreenHandler.getScreenHeight()-(nextLVLHeight * 0.5f) - ((float)bottomMargin * 1.0f)),
            shadowSize, shadowAlpha, shadowOffset
            );

        m_buttons.Add(m_coolButton);
        // Passes the menu's scale to the button so it sizes to match the rest of this screen.
        m_coolButton.m_scale = m_scale;

        m_coolButton.m_hitScaleX = 1.1f;
        m_coolButton.m_hitScaleY = 2.0f;

        // set spawn delay relative to the spawn of the award image
        m_coolButton.SetSpawnDelay(0.3f);

        // Textures are cached here because Draw uses them several times each frame.
        m_starTexture = ResultsMenuSystem.Instance.g_starTexture;
        m_starMissingTexture = ResultsMenuSystem.Instance.g_starMissingTexture;
    }
    
    //----------------------------------------------------------------------------------------------------------------
    public override void Enter()
    {
        // Runs the BaseMenu entry logic before the buttons start; Draw's animation curves read
        // m_baseTimer from that base class.
        base.Enter();

        foreach(dalberenButton button in m_buttons)
        {
            if(button != null)
            {
                button.Start();
            }
        }
        
        // Cleared so that exiting with a press on a button that sets no destination returns null
        // rather than the menu chosen last time.
        m_returnMenu = null;


        // Only earned stars restart their grow-in from 0; the others keep whatever value they
        // already have, which after the first Update is 1.
        if(SuperCore.instance().didLastEarnCompleteStar())
        {
            m_completeScale = 0.0f;
        }
        if(SuperCore.instance().didLastEarnPerfectStar())
        {
            m_perfectScale = 0.0f;
        }
        if(SuperCore.instance().didLastEarnFastStar())
        {
            m_fastScale = 0.0f;
        }


        // Stop and Clear before Play throw away particles left from the last visit, so each entry
        // starts with a fresh burst.
        if(m_starParticleSystem)
        {
            m_starParticleSystem.Stop();
            m_starParticleSystem.Clear();
            m_starParticleSystem.Play();
        }

        if(ResultsMenuSystem.Instance.g_awardStingGO)
        {
            ResultsMenuSystem.Instance.g_awardStingGO.audio.Play();
        }

        // Turns the level music down to 0.3 while the award sting plays; Exit puts it back to 1.0.
        LevelMusicManagerScript.instance.SetVolume(0.3f);

        m_active = true;
    }

    //----------------------------------------------------------------------------------------------------------------
    public override void Exit()
    {
        // Undoes what Enter started so that particles and the sting do not carry on into the next
        // menu.
        if(m_starParticleSystem)
        {
            m_starParticleSystem.Stop();
            m_starParticleSystem.Clear();
        }

        if(ResultsMenuSystem.Instance.g_awardStingGO)
        {
            ResultsMenuSystem.Instance.g_awardStingGO.audio.Stop();
        }

        LevelMusicManagerScript.instance.SetVolume(1.0f);
    }

    //----------------------------------------------------------------------------------------------------------------
    public override BaseMenu Update(float timeDelta)
    {
        // Returning this keeps the menu system on this screen; a different value, or null, is
        // handed back only once the exit finishes.
        base.Update(timeDelta);

        BaseMenu returnMenu = this;

        // The particle system is moved forward by timeDelta explicitly each frame; the true
        // argument also moves its children.
        if(m_starParticleSystem)
        {
            // we need to run the particles deliberately - this seems to be a achilles heel for ParticleSystems.
            m_starParticleSystem.Simulate(timeDelta, true, false);
        }

        if(m_active)
        {
            // Each scale climbs 1.5 per second from where Enter left it and is held in 0..1; at 60
            // fps 40 frames bring it from 0 to 1.
            m_completeScale += timeDelta * 1.5f;
            m_perfectScale += timeDelta * 1.5f;
            m_fastScale += timeDelta * 1.5f;

            m_completeScale = Mathf.Clamp(m_completeScale, 0.0f, 1.0f);
            m_perfectScale = Mathf.Clamp(m_perfectScale, 0.0f, 1.0f);
            m_fastScale = Mathf.Clamp(m_fastScale, 0.0f, 1.0f);

            bool change = false;
            // bypass stays false until a key press is found, so when a key and a button go off in
            // the same frame the key wins and the buttons are not updated.
            bool bypass = false;

            if(!bypass)
            {
                bool leftPressed = Input.GetKeyDown(KeyCode.LeftArrow);
                bool rightPressed =  Input.GetKeyDown(KeyCode.RightArrow);
                // The arrow keys, many letter keys, Space, Return and the "Proceed" input button
                // all lead to the same place: back to the results menu.
                rightPressed |= (Input.GetKeyDown(KeyCode.A));
                rightPressed |= (Input.GetKeyDown(KeyCode.Z));
                rightPressed |= (Input.GetKeyDown(KeyCode.X));
                rightPressed |= (Input.GetKeyDown(KeyCode.C));
                rightPressed |= (Input.GetKeyDown(KeyCode.V));
                rightPressed |= (Input.GetKeyDown(KeyCode.B));
                rightPressed |= (Input.GetKeyDown(KeyCode.N));
                rightPressed |= (Input.GetKeyDown(KeyCode.M));
                rightPressed |= (Input.GetKeyDown(KeyCode.Space));
                rightPressed |= (Input.GetKeyDown(KeyCode.Return));
                rightPressed |= (Input.GetKeyDown(KeyCode.D));

                rightPressed |= (Input.GetButtonDown("Proceed"));

                if (leftPressed || rightPressed)
                {
                    m_returnMenu = ResultsMenuSystem.Instance.getResultsMenu();
                    change = true;
                    bypass = true;
                }
            }

            // Buttons are only updated, and so can only be pressed, while no key press was seen
            // this frame; the loop stops at the first press.
            if(!bypass)
            {
                foreach(dalberenButton button in m_buttons)
                {
                    if(button != null)
                    {
                        if(button.Update(timeDelta)) // if button pressed
                        {
                            if(button == m_coolButton)
                            {
                                m_returnMenu = ResultsMenuSystem.Instance.getResultsMenu();
                            }
                            change = true;
                            break;
                        }
                    }
                }
            }

            // Any press asks every button to exit, and clearing m_active sends later frames to the
            // exiting branch below.
            if(change)
            {
                // exit all buttons
                foreach(dalberenButton button in m_buttons)
                {
                    if(button != null)
                    {
                        button.RequestExit();
                    }
                }

                m_active = false;
            }
        }
        else // exiting
        {
            // for now don't care where input goes (could be made to wait)
            foreach(dalberenButton button in m_buttons)
            {
                if(button != null)
                {
                    // Buttons keep being updated while exiting so that they can finish their exit
                    // animation.
                    button.Update(timeDelta);
                }
            }

            // Only element 0 is checked; with the single cool button that is that button, and
            // returnMenu stays this until it is inactive.
            if(m_buttons[0].isInactive())
            {
                returnMenu = m_returnMenu;
            }
        }

        return returnMenu;
    }

    //----------------------------------------------------------------------------------------------------------------
    public override void Draw()
    {
        // The star grow and fade curves are evaluated at the base timer; the fade runs at double
        // speed, so it reaches a given point of its curve in half the time.
        float starScale = ResultsMenuSystem.Instance.m_starAppearCurve.Evaluate(m_baseTimer);
        float starAlpha = ResultsMenuSystem.Instance.m_starAppearAlphaCurve.Evaluate(m_baseTimer * 2.0f);

        // screen dimout effect
        float dimAlpha = m_baseTimer;

        // Eases the dim amount from 0 toward 1 over 0.6, driven by the base timer.
        dimAlpha = dalberenUtility.easeIn(dimAlpha, 0.0f, 1.0f, 0.6f);

        // Two sets of flags are used: the level's saved stars (starComplete and the next two) pick
        // the star and label look, and the last-earned flags pick the message and which stars
        // animate in.
        bool starComplete = SuperCore.instance().getLevelStarComplete(SuperCore.instance().getChosenLevel());
        bool starPerfect = SuperCore.instance().getLevelStarPerfect(SuperCore.instance().getChosenLevel());
        bool starFastest = SuperCore.instance().getLevelStarFastest(SuperCore.instance().getChosenLevel());

        bool lastComplete = SuperCore.instance().didLastEarnCompleteStar();
        bool lastPerfect = SuperCore.instance().didLastEarnPerfectStar();
        bool lastFastest = SuperCore.instance().didLastEarnFastStar();

        // starCount counts only stars earned on the last run, not stars the level already had.
        int starCount = 0;

        if(lastComplete)
        {
            starCount++;
        }
        if(lastPerfect)
        {
            starCount++;
        }
        if(lastFastest)
        {
            starCount++;
        }

        string messageOne = string.Empty;
        string messageTwo = string.Empty;

        // With two stars, the pair that was earned picks the second line; for example, Complete
        // and Fast gives "Completely Fast!!".
        if(starCount == 3)
        {
            messageOne = "You Won All The Stars!";
            messageTwo = "Fantastic!!";
        }
        else if(starCount == 2)
        {
            messageOne = "You Won 2 Stars!";

            if(lastComplete && lastPerfect)
            {
                messageTwo = "Completely Perfect!!";
            }
            else if(lastComplete && lastFastest)
            {
                messageTwo = "Completely Fast!!";
            }
            else if(lastPerfect && lastFastest)
            {
                messageTwo = "Perfectly Fast!!";
            }
        }
        else if(lastComplete)
        {
            messageOne = "You Won The 'Complete' Star!";
            messageTwo = "Nice One!!";
        }
        else if(lastPerfect)
        {
            messageOne = "You Won The 'Perfect' Star!";
            messageTwo = "Tidy Work!!";
        }
        else // fast
        {
            messageOne = "You Won The 'Fast' Star!";
            messageTwo = "You're Quick!!";
        }

        // A black rectangle at up to 0.3 alpha over the full Screen size dims whatever is behind
        // the menu.
        GUI.color = new Color(0.0f, 0.0f, 0.0f, 0.3f * dimAlpha);
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), ResultsMenuSystem.Instance.g_blankTexture, ScaleMode.StretchToFill, true, 0);

        float star_scale = m_scale * 0.8f;

        // The style comes from the active GUI skin as a shared object, so the font and alignment
        // set here stay on the skin for any later GUI.Label code that uses it.
        GUIStyle labelStyle = GUI.skin.GetStyle("Label");
        labelStyle.alignment = TextAnchor.MiddleCenter;
        labelStyle.font = m_bigText;


        // Stars are drawn at 0.8 of the UI scale; for example, a 256 pixel texture at scale 0.63
        // is about 129 pixels across.
        float starWidth = (float)m_starTexture.width * star_scale;
        float starHeight = (float)m_starTexture.height * star_scale;
        float drawWidth = (float)Screen.width * 1.0f;
        float drawHeight = (float)Screen.height * 0.2f;


        // The title curve value times -0.2 of the screen height moves the two message lines up; at
        // 1 they sit 20 percent of the height above their resting place, at 0 they are in place.
        float posY = ResultsMenuSystem.Instance.m_titleAppearCurve.Evaluate(m_baseTimer);
        posY *= (float)Screen.height * -0.2f;

        GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f * starAlpha);
        GUI.Label(new Rect(0, 0 + posY, drawWidth, drawHeight), messageOne);

        GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f * starAlpha);
        labelStyle.font = m_mediumText;
        // The second message goes one tenth of the screen height below the first and uses the
        // medium font.
        GUI.Label(new Rect(0, (float)Screen.height * 0.1f + posY, drawWidth, drawHeight), messageTwo);

        float posX;
        Rect starRect;

        // for above/below stars
        if(lastComplete)
        {
            // Each earned star is centred on its column, at 25, 50 or 75 percent of
            // ScreenHandler's width, and sized by starScale, so it grows out of its centre.
            posX = (float)ScreenHandler.getScreenWidth() * 0.25f - starWidth * 0.5f * starScale;
            posY = (float)ScreenHandler.getScreenHeight() * 0.5f - starHeight * 0.5f * starScale;

            starRect = new Rect(posX, posY, starWidth * starScale, starHeight * starScale);

            Vector2 starPivot = new Vector2((float)ScreenHandler.getScreenWidth() * 0.25f, (float)ScreenHandler.getScreenHeight() * 0.5f);
            GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f * starAlpha);
            // Rotates around the star centre from 180 degrees toward 0 as starAlpha rises to 1;
            // the middle star turns the other way.
            GUIUtility.RotateAroundPivot(-180.0f * (1.0f - starAlpha), starPivot);
            GUI.DrawTexture(starRect, m_starTexture, ScaleMode.StretchToFill, true);
            // The GUI matrix goes back to identity right after each draw so the rotation does not
            // carry over to the other stars or the text.
            GUI.matrix = Matrix4x4.identity;
        }

        if(lastPerfect)
        {
            posX = (float)ScreenHandler.getScreenWidth() * 0.50f - starWidth * 0.5f * starScale;
            posY = (float)ScreenHandler.getScreenHeight() * 0.5f - starHeight * 0.5f * starScale;

            starRect = new Rect(posX, posY, starWidth * starScale, starHeight * starScale);

            Vector2 starPivot = new Vector2((float)ScreenHandler.getScreenWidth() * 0.50f, (float)ScreenHandler.getScreenHeight() * 0.5f);
            GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f * starAlpha);
            GUIUtility.RotateAroundPivot(180.0f * (1.0f - starAlpha), starPivot);
            GUI.DrawTexture(starRect, m_starTexture, ScaleMode.StretchToFill, true);
            GUI.matrix = Matrix4x4.identity;
        }

        if(lastFastest)
        {
            posX = (float)ScreenHandler.getScreenWidth() * 0.75f - starWidth * 0.5f * starScale;
            posY = (float)ScreenHandler.getScreenHeight() * 0.5f - starHeight * 0.5f * starScale;

            starRect = new Rect(posX, posY, starWidth * starScale, starHeight * starScale);

            Vector2 starPivot = new Vector2((float)ScreenHandler.getScreenWidth() * 0.75f, (float)ScreenHandler.getScreenHeight() * 0.5f);
            GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f * starAlpha);
            GUIUtility.RotateAroundPivot(-180.0f * (1.0f - starAlpha), starPivot);
            GUI.DrawTexture(starRect, m_starTexture, ScaleMode.StretchToFill, true);
            GUI.matrix = Matrix4x4.identity;
        }

        // star complete
        bool draw = starComplete;

        if(!lastComplete)
        {
            GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f * starAlpha);
            Texture starTexture = null;

            if(draw)
            {
                starTexture = m_starTexture;
            }
            else
            {
                starTexture = m_starMissingTexture;
            }

            posX = (float)ScreenHandler.getScreenWidth() * 0.25f - starWidth * 0.5f;
            posY = (float)ScreenHandler.getScreenHeight() * 0.5f - starHeight * 0.5f;

            starRect = new Rect(posX, posY, starWidth, starHeight);
            GUI.DrawTexture(starRect, starTexture, ScaleMode.StretchToFill, true);
        }

        // The label under a star is drawn at 40 percent of starAlpha when the level does not hold
        // that star.
        if(draw)
        {
            GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f * starAlpha);
        }
        else
        {
            GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f * starAlpha * 0.4f);
        }
        Texture starText = ResultsMenuSystem.Instance.g_activeCompleteTexture;
        float textWidth = (float)starText.width * m_scale;
        float textHeight = (float)starText.height * m_scale;
        // The label is centred under its column and set at the star's bottom edge, using the
        // unanimated star size, so it does not move as the earned star grows.
        posX = (float)ScreenHandler.getScreenWidth() * 0.25f - (starWidth * 0.5f) * 1.0f;
        posY = (float)ScreenHandler.getScreenHeight() * 0.5f - (starHeight * 0.5f) * 1.0f;
        posX += (starWidth * 0.5f) - (textWidth * 0.5f);
        posY += (starHeight) * 1.0f;

        starRect = new Rect(posX, posY, textWidth, textHeight);
        GUI.DrawTexture(starRect, starText, ScaleMode.StretchToFill, true);

        // star perfect
        draw = starPerfect;

        if(!lastPerfect)
        {
            GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f * starAlpha);
            Texture starTexture = null;

            if(draw)
            {
                starTexture = m_starTexture;
            }
            else
            {
                starTexture = m_starMissingTexture;
            }

            posX = (float)ScreenHandler.getScreenWidth() * 0.50f - starWidth * 0.5f;
            posY = (float)ScreenHandler.getScreenHeight() * 0.5f - starHeight * 0.5f;

            starRect = new Rect(posX, posY, starWidth, starHeight);
            GUI.DrawTexture(starRect, starTexture, ScaleMode.StretchToFill, true);
        }

        if(draw)
        {
            GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f * starAlpha);
        }
        else
        {
            GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f * starAlpha * 0.4f);
        }
        starText = ResultsMenuSystem.Instance.g_activePerfectTexture;
        textWidth = (float)starText.width * m_scale;
        textHeight = (float)starText.height * m_scale;
        posX = (float)ScreenHandler.getScreenWidth() * 0.50f - (starWidth * 0.5f) * 1.0f;
        posY = (float)ScreenHandler.getScreenHeight() * 0.5f - (starHeight * 0.5f) * 1.0f;
        posX += (starWidth * 0.5f) - (textWidth * 0.5f);
        posY += (starHeight) * 1.0f;

        starRect = new Rect(posX, posY, textWidth, textHeight);
        GUI.DrawTexture(starRect, starText, ScaleMode.StretchToFill, true);

        // star fastest
        draw = starFastest;

        if(!lastFastest)
        {
            GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f * starAlpha);
            Texture starTexture = null;

            if(draw)
            {
                starTexture = m_starTexture;
            }
            else
            {
                starTexture = m_starMissingTexture;
            }

            posX = (float)ScreenHandler.getScreenWidth() * 0.75f - starWidth * 0.5f;
            posY = (float)ScreenHandler.getScreenHeight() * 0.5f - starHeight * 0.5f;

            starRect = new Rect(posX, posY, starWidth, starHeight);
            GUI.DrawTexture(starRect, starTexture, ScaleMode.StretchToFill, true);
        }

        if(draw)
        {
            GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f * starAlpha);
        }
        else
        {
            GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f * starAlpha * 0.4f);
        }
        starText = ResultsMenuSystem.Instance.g_activeFastTexture;
        textWidth = (float)starText.width * m_scale;
        textHeight = (float)starText.height * m_scale;
        posX = (float)ScreenHandler.getScreenWidth() * 0.75f - (starWidth * 0.5f) * 1.0f;
        posY = (float)ScreenHandler.getScreenHeight() * 0.5f - (starHeight * 0.5f) * 1.0f;
        posX += (starWidth * 0.5f) - (textWidth * 0.5f);
        posY += (starHeight) * 1.0f;

        starRect = new Rect(posX, posY, textWidth, textHeight);
        GUI.DrawTexture(starRect, starText, ScaleMode.StretchToFill, true);


        // Buttons are drawn after the stars and labels so that they appear on top.
        foreach(dalberenButton button in m_buttons)
        {
            if(button != null)
            {
                button.OnGUI();
            }
        }

    }

    //----------------------------------------------------------------------------------------------------------------
    public void DrawPlaceholderMessage()
    {
        // Takes the base class's alpha so that the message fades with the menu.
        float baseAlpha = m_baseAlpha;

        GUIStyle labelStyle = GUI.skin.GetStyle("Label");
        labelStyle.alignment = TextAnchor.UpperLeft;
        labelStyle.font = m_bigText;

        float drawWidth = (float)ScreenHandler.getScreenWidth() * 1.0f;
        // The line height is read after the big font is set and is used as the label height for
        // both lines, including the medium-font one.
        float textHeight = labelStyle.lineHeight;

        float yTweak = 0.0f;
        float bigTextPixels = 20.0f * m_scale;
        float bigTextPixelsStart = bigTextPixels;
        float bigTextPixelsNow = yTweak;

        labelStyle.font = m_smallText;

        float yTween = 0.05f;

        GUI.color = new Color(0.0f, 0.0f, 0.0f, baseAlpha * 0.6f);
        // A dark band 25 percent of the screen tall, starting at 55 percent of the height, sits
        // behind the two lines.
        GUI.DrawTexture(new Rect(0, (float)ScreenHandler.getScreenHeight() * (0.5f + yTween), Screen.width, ScreenHandler.getScreenHeight() * 0.25f), ResultsMenuSystem.Instance.g_blankTexture, ScaleMode.StretchToFill, true, 0);

        // placeholder message
        // drop shadow
        float drawX = (float)ScreenHandler.getScreenWidth() * 0.0f;
        float drawY = (float)ScreenHandler.getScreenHeight() * (0.55f + yTween);
        string message = "Placeholder Screen!!";
        string messageTwo = "Work In Progress!!";

        labelStyle.font = m_bigText;
        labelStyle.alignment = TextAnchor.MiddleCenter;
        GUI.color = new Color(0.0f, 0.0f, 0.0f, 1.0f * baseAlpha);
        // Each line is drawn twice: first in black 2 pixels lower as a shadow, then in white on
        // top.
        GUI.Label(new Rect(drawX, drawY + 2, drawWidth, textHeight), message);
        GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f * baseAlpha);
        GUI.Label(new Rect(drawX, drawY, drawWidth, textHeight), message);


        // drop shadow

        drawX = (float)ScreenHandler.getScreenWidth() * 0.0f;
        // The second line sits 7 percent of the screen height below the first.
        drawY = (float)ScreenHandler.getScreenHeight() * (0.62f + yTween);

        labelStyle.font = m_mediumText;
        labelStyle.alignment = TextAnchor.MiddleCenter;
        GUI.color = new Color(0.0f, 0.0f, 0.0f, 1.0f * baseAlpha);
        GUI.Label(new Rect(drawX, drawY + 2, drawWidth, textHeight), messageTwo);
        GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f * baseAlpha);
        GUI.Label(new Rect(drawX, drawY, drawWidth, textHeight), messageTwo);
    }
}
