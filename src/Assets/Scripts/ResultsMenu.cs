/*
 * Shows the end-of-level results screen. After a run it loads fonts and buttons sized for the
 * screen, and it reads the run's time, target, collision count and star flags from the game
 * monitor and SuperCore. It then cycles four result panels that slide in from the left and out to
 * the right on a fixed timer. Initialise must run before Enter, since Enter removes buttons from
 * the list Initialise builds and reads the monitor it finds. Update advances the panel state
 * machines and star pop-in scales, handles keys and buttons, and loads the next scene. Draw and
 * DrawInfoBar read that state on each GUI pass.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResultsMenu : BaseMenu
{
  /// <summary>
  /// One panel per ResultType, indexed by the enum's int value, so the enum order is also the order
  /// the panels cycle in.
  /// </summary>
  private ResultsSection[] m_resultSections;

  /// <summary>
  /// Enter sets a button field to null when that action is not offered, and the keyboard shortcuts
  /// in Update test these fields for null, so a removed button also disables its key.
  /// </summary>
  private dalberenButton m_restartButton;
  private dalberenButton m_exitButton;
  private dalberenButton m_nextButton;
  private dalberenButton m_unlockButton;

  /// <summary>
  /// Buttons still offered after Enter; Update and Draw run over this list, and its first entry
  /// decides when the exit animation is over.
  /// </summary>
  private List<dalberenButton> m_buttons;

  /// <summary>
  /// True from Enter until the first restart, exit, next or unlock action; while false, Update only
  /// animates the buttons out.
  /// </summary>
  private bool m_active;

  /// <summary>
  /// Menu handed back by Update once the buttons finish exiting; Enter sets it to null and nothing
  /// in this class assigns it again.
  /// </summary>
  private BaseMenu m_returnMenu;

  private GameMonitorScript m_gameMonitorScript;
  /// <summary>
  /// Chosen in Initialise by screen size class and swapped onto the shared Label style before each
  /// label is drawn.
  /// </summary>
  private Font m_bigText;
  private Font m_mediumText;
  private Font m_smallText;

  /// <summary>
  /// Read once in Enter; the target is compared with the level time in Draw, and the best time is
  /// only shown when the run did not set a new best.
  /// </summary>
  private float m_levelTime;
  private float m_bestTime;
  private float m_targetTime;
  private Texture m_starTexture;
  private Texture m_starMissingTexture;
  /// <summary>
  /// Seconds since Enter while the menu is active; DrawInfoBar fades and slides the top bar in over
  /// its first 0.6 s.
  /// </summary>
  private float m_infoBarTimer;

  private string m_difficultyName = "";
  private string m_levelName = "";
  /// <summary>
  /// Number shown after the world name in the info bar, one more than the index LevelHandler
  /// returns.
  /// </summary>
  private int m_levelIndex = 1;

  /// <summary>
  /// Whether the chosen level holds each star as stored after the run, so a star earned on an
  /// earlier run still shows as collected.
  /// </summary>
  private bool m_starComplete;
  private bool m_starPerfect;
  private bool m_starFast;

  /// <summary>
  /// Pop-in value of each star, from 0 to 1; Enter drops a star's value to 0 only when the last run
  /// earned it, and Update grows it back at 1.5 per second, so the effect lasts about 0.67 s.
  /// </summary>
  private float m_completeScale = 1;
  private float m_perfectScale = 1;
  private float m_fastScale = 1;

  /// <summary>
  /// Index of the panel being shown and seconds since it was sent in; Update moves to the next
  /// panel when m_timer passes the transition plus active duration.
  /// </summary>
  private int m_currentSection;
  private float m_timer;

  /// <summary>
  /// Screen scale from ScreenHandler, applied to button margins, star sizes and caption sizes.
  /// </summary>
  private float m_scale = 1;
  private Texture m_dropShadow512x128;

  /// <summary>
  /// Animation state for one result panel. Update copies m_nextState into m_state on its next pass
  /// through the section loop and resets m_timer at that moment, while m_stateProgress holds the
  /// eased 0-to-1 value that Draw turns into a slide and fade.
  /// </summary>
  public class ResultsSection
  {
    public enum ResultSectionState
    {
      /// <summary>
      /// Null is the starting state and is never drawn; Inactive is reached after a panel slides
      /// out and is likewise skipped by Draw.
      /// </summary>
      Null,
      Inactive,
      TransitionIn,
      Active,
      TransitionOut
    }

    public ResultType m_type;

    // data evaluated every frame while in an update state
    public ResultSectionState m_state;
    public ResultSectionState m_nextState;
    /// <summary>
    /// Seconds spent in the current state; reset to 0 whenever the state changes.
    /// </summary>
    public float m_timer;
    public float m_stateProgress;

    public ResultsSection()
    {
      m_type = ResultType.Invalid;
      m_state = ResultSectionState.Null;
      m_nextState = ResultSectionState.Null;
      m_timer = 0;
      m_stateProgress = 0;
    }
  };

  /// <summary>
  /// Values double as panel array indices and as the cycle order; NumberOfResultTypes is the panel
  /// count (4), and Invalid marks a section not yet given a type.
  /// </summary>
  public enum ResultType
  {
    TimeVsBest,
    TimeVsTarget,
    Collisions,
    Stars,
    NumberOfResultTypes,
    Invalid
  };

  public ResultsMenu()
  {
  }

  /// <summary>
  /// Loads fonts for the screen size class, finds the GameMonitor object, and builds all four
  /// buttons and the four panels; Enter relies on every one of these being present.
  /// </summary>
  public override void Initialise()
  {
    ScreenHandler.poke ();
    m_scale = ScreenHandler.getScale ();

    // Small screens get 40/30/20 fonts, large screens 80/60/40, and any other screen type
    // 60/40/30, for the big, medium and small text.
    if ( ScreenHandler.getScreenType () == ScreenHandler.ScreenType.ScreenTypeSmall )
    {
      m_bigText = (Font)Resources.Load ("Fonts/Asap40/Asap40");
      m_mediumText = (Font)Resources.Load ("Fonts/Asap30/Asap30");
      m_smallText = (Font)Resources.Load ("Fonts/Asap20/Asap20");
    }
    else if ( ScreenHandler.getScreenType () == ScreenHandler.ScreenType.ScreenTypeLarge )
    {
      m_bigText = (Font)Resources.Load ("Fonts/Asap80/Asap80");
      m_mediumText = (Font)Resources.Load ("Fonts/Asap60/Asap60");
      m_smallText = (Font)Resources.Load ("Fonts/Asap40/Asap40");
    }
    else
    {
      m_bigText = (Font)Resources.Load ("Fonts/Asap60/Asap60");
      m_mediumText = (Font)Resources.Load ("Fonts/Asap40/Asap40");
      m_smallText = (Font)Resources.Load ("Fonts/Asap30/Asap30");
    }

    m_dropShadow512x128 = ResultsMenuSystem.Instance.g_dropShadow512x128;

    m_gameMonitorScript = GameObject.Find ("GameMonitor").GetComponent ("GameMonitorScript") as GameMonitorScript;

    m_buttons = new List<dalberenButton> ();

    // Margins scale with the screen: with m_scale 1.5 the edge gap is 96 px, the shadow size 24
    // and the offset 12, truncated to whole pixels by the int casts.
    int buttonEdgeGap = (int)( 64 * m_scale );
    int shadowSize = (int)( 16 * m_scale );

    int shadowOffset = (int)( 8 * m_scale );
    float shadowAlpha = 0.30f;

    // Every button row uses the scaled height of the next-level texture as its row height.
    float restartHeight = ResultsMenuSystem.Instance.g_nextLVLUnpressedTexture.height;
    restartHeight *= m_scale;

    // Next sits at three quarters of the width on the bottom row: on a screen 1000 px tall, with
    // scale 1 and a 100 px texture, its y is 1000 - 50 - 64 = 886.
    m_nextButton = new dalberenButton ( ResultsMenuSystem.Instance.g_nextLVLUnpressedTexture, m_dropShadow512x128, Screen.width * 3 / 4, (int)( ScreenHandler.getScreenHeight () - restartHeight * 0.5f - buttonEdgeGap ), shadowSize, shadowAlpha, shadowOffset );
    m_buttons.Add ( m_nextButton );
    m_nextButton.m_scale = m_scale;
    m_nextButton.m_hitScaleX = 1.1f;
    m_nextButton.m_hitScaleY = 2.0f;

    // Restart sits one row and one gap above exit in the left column: with the same numbers its y
    // is 1000 - 150 - 128 = 722, while exit on the bottom row gets 886.
    m_restartButton = new dalberenButton ( ResultsMenuSystem.Instance.g_labelRestartTexture, m_dropShadow512x128, Screen.width * 1 / 4, (int)( ScreenHandler.getScreenHeight () - restartHeight * 1.5f - buttonEdgeGap * 2 ), shadowSize, shadowAlpha, shadowOffset );
    m_buttons.Add ( m_restartButton );
    m_restartButton.m_scale = m_scale;
    m_restartButton.m_hitScaleX = 1.1f;
    m_restartButton.m_hitScaleY = 2.0f;

    m_exitButton = new dalberenButton ( ResultsMenuSystem.Instance.g_labelExitUnpressedTexture, m_dropShadow512x128, Screen.width * 1 / 4, (int)( ScreenHandler.getScreenHeight () - restartHeight * 0.5f - buttonEdgeGap ), shadowSize, shadowAlpha, shadowOffset );
    m_buttons.Add ( m_exitButton );
    m_exitButton.m_scale = m_scale;
    m_exitButton.m_hitScaleX = 1.1f;
    m_exitButton.m_hitScaleY = 2.0f;

    // Unlock takes next's exact position; Enter always removes at least one of the two, so they
    // are never shown together.
    m_unlockButton = new dalberenButton ( ResultsMenuSystem.Instance.g_nextLVLUnpressedTexture, m_dropShadow512x128, Screen.width * 3 / 4, (int)( ScreenHandler.getScreenHeight () - restartHeight * 0.5f - buttonEdgeGap ), shadowSize, shadowAlpha, shadowOffset );
    m_buttons.Add ( m_unlockButton );
    m_unlockButton.m_scale = m_scale;
    m_unlockButton.m_hitScaleX = 1.1f;
    m_unlockButton.m_hitScaleY = 2.0f;

    m_starTexture = ResultsMenuSystem.Instance.g_starTexture;
    m_starMissingTexture = ResultsMenuSystem.Instance.g_starMissingTexture;

    // The array is NumberOfResultTypes long, and all four slots are filled because Update and Draw
    // index every one without a null check.
    m_resultSections = new ResultsSection[(int)ResultType.NumberOfResultTypes];
    m_resultSections [0] = new ResultsSection ();
    m_resultSections [2] = new ResultsSection ();
    m_resultSections [1] = new ResultsSection ();
    m_resultSections [3] = new ResultsSection ();
  }

  /// <summary>
  /// Chooses which buttons stay, snapshots the run results and star flags, and starts the panel
  /// cycle at panel 0. Buttons removed here stay removed, since only Initialise creates them.
  /// </summary>
  public override void Enter()
  {
    base.Enter ();

    // With no unlocks waiting, the screen offers restart and exit, plus next only for a run that
    // neither died nor left the bounds and was not the last level; with unlocks waiting, only
    // unlock remains. Either way the list keeps at least one button, which the m_buttons[0] check
    // in Update needs.
    if ( SuperCore.instance()
        .getUnshownUnlockCount() == 0 )
    {
      if ( !m_gameMonitorScript.isDead () 
          && !m_gameMonitorScript.isOutOfBounds () 
          && !SuperCore.instance()
              .isLastLevel () )
      {
      }
      else
      {
        // Removed from the list so it is neither updated nor drawn, and nulled so its keyboard
        // shortcut is ignored.
        m_buttons.Remove ( m_nextButton );
        m_nextButton = null;
      }

      m_buttons.Remove ( m_unlockButton );
      m_unlockButton = null;
    }
    else
    {
      m_buttons.Remove ( m_nextButton );
      m_nextButton = null;
      m_buttons.Remove ( m_restartButton );
      m_restartButton = null;
      m_buttons.Remove ( m_exitButton );
      m_exitButton = null;
    }

    // Start each kept button; removed ones are no longer in the list.
    foreach ( dalberenButton button in m_buttons )
    {
      if ( button != null )
      {
        button.Start ();
      }
    }

    m_returnMenu = null;

    // Read once here, so Draw keeps showing this snapshot even if SuperCore's values change later.
    m_levelTime = m_gameMonitorScript.getTotalLevelTime ();
    m_bestTime = SuperCore.instance ()
                    .getLevelTime ( SuperCore.instance ()
                        .getChosenLevel () );
    m_targetTime = SuperCore.instance ()
                    .getLevelTargetTime ();
    m_starComplete = SuperCore.instance ()
                    .getLevelStarComplete ( SuperCore.instance ()
                        .getChosenLevel () );
    m_starPerfect = SuperCore.instance ()
                    .getLevelStarPerfect ( SuperCore.instance ()
                        .getChosenLevel () );
    m_starFast = SuperCore.instance ()
                    .getLevelStarFastest ( SuperCore.instance ()
                        .getChosenLevel () );

    // A star earned by this run restarts its pop-in from 0; the others keep their current scale.
    if ( SuperCore.instance ()
          .didLastEarnCompleteStar () )
    {
      m_completeScale = 0.0f;
    }
    if ( SuperCore.instance ()
          .didLastEarnPerfectStar () )
    {
      m_perfectScale = 0.0f;
    }
    if ( SuperCore.instance ()
          .didLastEarnFastStar () )
    {
      m_fastScale = 0.0f;
    }

    m_levelName = SuperCore.instance ()
                    .getChosenLevelName ();

    m_difficultyName = LevelHandler.getWorldName ( SuperCore.instance ()
                          .getChosenWorld () );
    // Adding 1 turns the returned index into the number shown, so a returned 2 is displayed as 3.
    m_levelIndex = LevelHandler.worldGetLevelIndex ( SuperCore.instance ()
                    .getChosenWorld (), SuperCore.instance ()
                    .getChosenLevel () ) + 1;


    m_active = true;
    // Panel 0 (TimeVsBest) is asked to slide in, and Update applies that request on its first
    // pass.
    m_currentSection = 0;
    m_timer = 0;

    m_resultSections[m_currentSection].m_nextState = ResultsSection.ResultSectionState.TransitionIn;
    m_infoBarTimer = 0.0f;
  } 

  /// <summary>
  /// Returns this menu while the results are showing or the buttons are animating out, and returns
  /// m_returnMenu once the first listed button reports inactive. Actions load scenes or notify the
  /// game monitor, then switch to the exit phase.
  /// </summary>
  public override BaseMenu Update (float timeDelta)
  {
    base.Update(timeDelta);
    
    BaseMenu returnMenu = this;

    if ( m_active )
    {
      m_timer += timeDelta;
      m_infoBarTimer += timeDelta;

      // Once the current panel has had more than one transition plus one active duration, it is
      // sent out and the next panel (wrapping from 3 back to 0) is sent in on the same frame, so
      // one slides out while the next slides in. With a 0.5 s transition and 2 s active time,
      // panels change about every 2.5 s.
      if ( m_timer > ResultsMenuSystem.Instance.getResultsSectionTransitionDuration() + ResultsMenuSystem.Instance.getResultsSectionActiveDuration())
      {
        m_resultSections[m_currentSection].m_nextState = ResultsSection.ResultSectionState.TransitionOut;
        m_currentSection ++;
        if ( m_currentSection >= (int)ResultType.NumberOfResultTypes )
        {
          m_currentSection = 0;
        }
        m_resultSections[m_currentSection].m_nextState = ResultsSection.ResultSectionState.TransitionIn;
        m_timer = 0;
      }

      for ( int i = 0; i < (int)ResultType.NumberOfResultTypes ; i++ )
      {
        // A pending state change resets the section timer; otherwise the timer keeps running, so
        // time in each state counts from the frame the change is applied.
        if ( m_resultSections[i].m_state != m_resultSections[i].m_nextState )
        {
          m_resultSections[i].m_timer = 0;
          m_resultSections[i].m_state = m_resultSections[i].m_nextState;
        }
        else
        {
          m_resultSections[i].m_timer += timeDelta;
        }

        switch ( m_resultSections[i].m_state )
        {
          case ResultsSection.ResultSectionState.TransitionIn:
            // easeOut maps the timer from 0 to 1 over the transition duration. Draw turns this
            // into a slide from one screen width to the left: progress 0.25 on a 1000 px wide
            // screen gives an offset of -750 and alpha 0.25.
            m_resultSections[i].m_stateProgress = dalberenUtility.easeOut ( m_resultSections[i].m_timer, 0.0f, 1.0f, ResultsMenuSystem.Instance.getResultsSectionTransitionDuration() );
            if ( m_resultSections[i].m_timer > ResultsMenuSystem.Instance.getResultsSectionTransitionDuration() )
            {
              m_resultSections[i].m_nextState = ResultsSection.ResultSectionState.Active;
            }
            break;
          
          case ResultsSection.ResultSectionState.Active:
            // The section's own Active timeout and the menu's cycle timer both ask for
            // TransitionOut at about the same time; they write the same value, so whichever fires
            // first makes no difference.
            if ( m_resultSections[i].m_timer > ResultsMenuSystem.Instance.getResultsSectionActiveDuration() )
            {
              m_resultSections[i].m_nextState = ResultsSection.ResultSectionState.TransitionOut;
            }
            break;
          
          case ResultsSection.ResultSectionState.TransitionOut:
            // A leaving panel eases from 0 to 1, and Draw moves it right by that fraction of the
            // screen width while fading it out.
            m_resultSections[i].m_stateProgress = dalberenUtility.easeIn ( m_resultSections[i].m_timer, 0.0f, 1.0f, ResultsMenuSystem.Instance.getResultsSectionTransitionDuration() );
            if ( m_resultSections[i].m_timer > ResultsMenuSystem.Instance.getResultsSectionTransitionDuration() )
            {
              // Inactive has no case here and is not drawn, so the panel stays hidden until the
              // cycle sends it in again.
              m_resultSections[i].m_nextState = ResultsSection.ResultSectionState.Inactive;
            }
            break;

          default:
            // not implemented states need nothing
            break;
        }
      }

      // dodgy scaling star activate
      m_completeScale += timeDelta * 1.5f;
      m_perfectScale += timeDelta * 1.5f;
      m_fastScale += timeDelta * 1.5f;

      // Each scale grows from wherever Enter left it, and clamping holds it at 1 once reached, so
      // stars not earned this run stay at 1.
      m_completeScale = Mathf.Clamp ( m_completeScale, 0.0f, 1.0f );
      m_perfectScale = Mathf.Clamp ( m_perfectScale, 0.0f, 1.0f );
      m_fastScale = Mathf.Clamp ( m_fastScale, 0.0f, 1.0f );

      // Set by any action; it switches the menu into the exit phase after input handling.
      bool exitingMenu = false;

      // keyboard check
      bool abort = false;
      // abort starts false, so this block always runs. A key action sets abort, which skips the
      // button polling below, so only one action fires per frame.
      if ( !abort )
      {
        bool proceed = false;
        bool restart = false;
        bool escape = false;
      
        // When several keys go down in one frame, restart wins over escape and escape over
        // proceed; proceed maps to next when that button exists, otherwise to unlock.
        restart |= Input.GetKeyDown( KeyCode.R );
        restart |= Input.GetButtonDown( "Restart" );

        proceed |= Input.GetKeyDown( KeyCode.A );
        proceed |= Input.GetKeyDown( KeyCode.Z );
        proceed |= Input.GetKeyDown( KeyCode.X );
        proceed |= Input.GetKeyDown( KeyCode.C );
        proceed |= Input.GetKeyDown( KeyCode.V );
        proceed |= Input.GetKeyDown( KeyCode.B );
        proceed |= Input.GetKeyDown( KeyCode.N );
        proceed |= Input.GetKeyDown( KeyCode.M );
        proceed |= Input.GetKeyDown( KeyCode.Space );
        proceed |= Input.GetKeyDown( KeyCode.Return );
        proceed |= Input.GetKeyDown( KeyCode.D );
        proceed |= Input.GetButtonDown( "Proceed" );
      
        escape |= Input.GetButtonDown( "Back" );
        escape |= Input.GetKeyDown( KeyCode.Escape );
        escape |= Input.GetKeyDown( KeyCode.Backspace );

        // Each shortcut works only when Enter kept its button, which is why the button fields are
        // tested as well as the keys.
        if ( restart && m_restartButton != null )
        {
          m_gameMonitorScript.notifyRestart();
          abort = true;
          exitingMenu = true;
        }
        else if ( escape && m_exitButton != null )
        {
          Application.LoadLevel("MenuScene");
          abort = true;
          exitingMenu = true;
        }
        else if ( proceed && m_nextButton != null)
        {
          // Advancing takes the next level number, recomputes the chosen world from that number,
          // requests preview mode, then loads that level's scene by name.
          int level = SuperCore.instance().getChosenLevel();
          level++;
          
          SuperCore.instance().setChosenLevel(level);
          SuperCore.instance().setChosenWorld(SuperCore.instance().getWorldForLevel(SuperCore.instance().getChosenLevel()));
          SuperCore.instance().requestPreviewMode();

          Application.LoadLevel(LevelHandler.getLevelSceneName(SuperCore.instance().getChosenLevel()));
          abort = true;
          exitingMenu = true;
        }
        else if ( proceed && m_unlockButton != null )
        {
          // The game complete scene is chosen only when the game is complete and that scene has
          // not yet been shown; every other case loads the unlock scene.
          if ( SuperCore.instance()
                .isGameComplete () && !SuperCore.instance ()
                .hasGameCompleteBeenShown () )
          {
            Application.LoadLevel("GameCompleteScene");
          }
          else
      {
        Application.LoadLevel("UnlockScene");
      }
          abort = true;
          exitingMenu = true;
        }

      }

      if (!abort)
      {
        // The first button whose Update returns true runs its action, matched by reference against
        // the fields, and the break stops the remaining buttons from updating this frame.
        foreach(dalberenButton button in m_buttons)
        {
          if(button != null)
          {
            if(button.Update(timeDelta))
            {
              if(button == m_restartButton){
                m_gameMonitorScript.notifyRestart();
              }
              if(button == m_exitButton){
                Application.LoadLevel("MenuScene");
              }
              if(button == m_nextButton){
                int level = SuperCore.instance().getChosenLevel();
                level++;
                
                SuperCore.instance().setChosenLevel(level);
                SuperCore.instance().setChosenWorld(SuperCore.instance().getWorldForLevel(SuperCore.instance().getChosenLevel()));
                SuperCore.instance().requestPreviewMode();

                Application.LoadLevel(LevelHandler.getLevelSceneName(SuperCore.instance().getChosenLevel()));
              }
              if(button == m_unlockButton)
              {
                if ( SuperCore.instance()
                      .isGameComplete () && !SuperCore.instance ()
                      .hasGameCompleteBeenShown () )
                {
                  Application.LoadLevel("GameCompleteScene");
                }
                else
                {
                  Application.LoadLevel("UnlockScene");
                }
              }
              exitingMenu = true;

              break;
            }
          }
        }
      }

      // Every kept button is told to exit and m_active drops, so from the next frame Update runs
      // the exit branch below instead of input and panel timing.
      if ( exitingMenu )
      {
        foreach ( dalberenButton button in m_buttons )
        {
          if ( button != null )
          {
            button.RequestExit();
          }
        }
        m_active = false;
      }

      // return to GameMonitor, to wait for Application.LoadLevel to execute
    }
    else
    {
      // exiting (not this menu)
      foreach ( dalberenButton button in m_buttons )
      {
        if ( button != null )
        {
          button.Update ( timeDelta );
        }
      }

      // Only the first listed button is checked, which is next, restart or unlock depending on
      // what Enter kept. When it reports inactive, Update returns m_returnMenu instead of this
      // menu.
      if ( m_buttons [0].isInactive () )
      {
        returnMenu = m_returnMenu;
      }
    }

    return returnMenu;
  }

  /// <summary>
  /// Paints three translucent bands, then either a failure message or the four result panels at
  /// their animated offsets, then the buttons and the top info bar. Every alpha is multiplied by
  /// masterAlpha, which eases from 0 to 1 as m_baseTimer runs over 0.6.
  /// </summary>
  public override void Draw()
  {
    float masterAlpha = m_baseTimer;
    masterAlpha = dalberenUtility.easeIn ( masterAlpha, 0, 1.0f, 0.6f );

    float starScale = m_scale * 0.33f;

    // GetStyle returns the skin's shared Label style, so alignment and font changes carry into
    // later labels; alignment is set back to MiddleCenter on each call because DrawInfoBar leaves
    // it at MiddleLeft.
    GUIStyle resultStyle = GUI.skin.GetStyle("Label");
    resultStyle.alignment = TextAnchor.MiddleCenter;
    resultStyle.font = m_bigText;

    float starWidthScaled = m_starTexture.width * starScale;
    float starGap = starWidthScaled * 0.1f;
    float starHeightScaled = m_starTexture.height * starScale;

    // Label rectangles span the full screen width, so centred text sits at the horizontal centre
    // of the screen plus any panel offset.
    float screenHalfWidth = Screen.width * 1.0f;

    // On a screen 1000 px tall the banner covers 0-200, the darker result band 200-600
    // (darkSectionSize 400) and the last band 600-1000.
    float bannerHeight = ScreenHandler.getScreenHeight () * 0.2f;
    float darkSectionTop = bannerHeight;
    float darkSectionBottom = ScreenHandler.getScreenHeight() * 0.6f;
    float darkSectionSize = darkSectionBottom - darkSectionTop;

    GUI.color = new Color(0.0f, 0.0f, 0.0f, masterAlpha * 0.3f); // N.B. don't use "GUI.color.a = .." cause color is a structure copy

    GUI.DrawTexture(new Rect(0, 0, Screen.width, bannerHeight), ResultsMenuSystem.Instance.g_blankTexture, ScaleMode.StretchToFill, true, 0);

    GUI.color = new Color(0.0f, 0.0f, 0.0f, masterAlpha * 0.6f); // N.B. don't use "GUI.color.a = .." cause color is a structure copy

    GUI.DrawTexture(new Rect(0, bannerHeight, Screen.width, darkSectionSize), ResultsMenuSystem.Instance.g_blankTexture, ScaleMode.StretchToFill, true, 0);

    GUI.color = new Color(0.0f, 0.0f, 0.0f, masterAlpha * 0.3f); // N.B. don't use "GUI.color.a = .." cause color is a structure copy

    GUI.DrawTexture(new Rect(0, bannerHeight + darkSectionSize, Screen.width, ScreenHandler.getScreenHeight () - darkSectionBottom), ResultsMenuSystem.Instance.g_blankTexture, ScaleMode.StretchToFill, true, 0);

    // static layout
    float vsTitleFrac = 0.40f;
    // Each label rect starts half a band above bannerHeight and is one band tall, so centred text
    // lands at bannerHeight + darkSectionSize * fraction; with the numbers above and 0.23, that is
    // 200 + 92 = 292.
    float vsValueFrac = 0.60f;

    float starTitleFrac = 0.23f;
    float starIconFrac = 0.55f;
    float starValueFrac = 0.75f;

    float vsStarIconFrac = 0.55f;

    // Death is checked before out of bounds, and either one replaces all result panels with a
    // two-line message on the title and value rows.
    if(m_gameMonitorScript.isDead())
    {
      GUI.color = new Color(1, 1, 1, masterAlpha);
      resultStyle.font = m_bigText;
      GUI.Label(new Rect(0, bannerHeight - darkSectionSize * 0.5f + darkSectionSize * vsTitleFrac, screenHalfWidth, darkSectionSize), "DISQUALIFIED!!");
      resultStyle.font = m_mediumText;
      GUI.Label(new Rect(0, bannerHeight - darkSectionSize * 0.5f + darkSectionSize * vsValueFrac, screenHalfWidth, darkSectionSize), "Avoid the Red Blocks!");
    }
    else if(m_gameMonitorScript.isOutOfBounds())
    {
      GUI.color = new Color(1, 1, 1, masterAlpha);
      resultStyle.font = m_bigText;
      GUI.Label(new Rect(0, bannerHeight - darkSectionSize * 0.5f + darkSectionSize * vsTitleFrac, screenHalfWidth, darkSectionSize), "OUT OF BOUNDS!!");
      resultStyle.font = m_mediumText;
      GUI.Label(new Rect(0, bannerHeight - darkSectionSize * 0.5f + darkSectionSize * vsValueFrac, screenHalfWidth, darkSectionSize), "Stay in the Level!");
    }
    else
    {
      string sectionString;

      string levelString = dalberenUtility.timeToString (m_levelTime );
      string levelSubtleString;
      // The new-best message replaces the best time line whenever getLastWasBest is true.
      if ( SuperCore.instance ()
            .getLastWasBest () )
      {
        levelSubtleString = "New Fastest Time!!";
      }
      else
      {
        levelSubtleString = "Best: " + dalberenUtility.timeToString (m_bestTime );
      }

      string tollString;
      string tollSubtleString;
      if ( m_gameMonitorScript.getCollisionCount () == 0 )
      {
        tollString = "Zero Collisions!";
        tollSubtleString = "Perfect!";
      }
      else
      {
        int collisions = m_gameMonitorScript.getCollisionCount ();

        // The count shown is capped at 99, and the penalty line repeats that capped count as
        // seconds, so 3 collisions read "3 Collisions" and "3s penalty".
        collisions = Mathf.Clamp ( collisions, 0, 99 );

        tollString = string.Format ( "{0} Collisions", collisions );
        tollSubtleString = string.Format ( "{0}s penalty", collisions );
      }

      sectionString = levelString;

      // The sign picks the wording below and only its magnitude is formatted, so missing by 5
      // hundredths and beating by 5 both format the value 5.
      int compareResult = dalberenUtility.CompareDisplayTimes ( m_targetTime, m_levelTime );
     
      int resultHundredths = (compareResult < 0)? -compareResult : compareResult;
      string resultString = dalberenUtility.hundredthsToString ( resultHundredths );
      string targetString;
      string targetSubtleString;
      if( compareResult < 0 ) // 65 vs 70, is -0.05s, you are slower by 0.05s
      {
        targetString = "Missed by " + resultString;
      }
      else if( compareResult > 0 )  // 80 vs 70, is +0.10s, you are faster by 0.10s
      {
        targetString = "Beat by " + resultString;
      }
      else // 70 vs 70, is 0.00s so you are exactly on target
      {
        targetString = "Target Matched Exactly!";
      }

      // Any collision replaces the target text with a disqualification, whatever the time.
      // Otherwise the subtitle checks getLastWasFast first, then how far the time missed: -8 reads
      // "So close!", -30 "Nearly!" and -60 "Too slow!". A positive result not flagged as fast also
      // reads "So close!".
      if ( m_gameMonitorScript.getCollisionCount () > 0 )
      {
        targetString = "Disqualified!";
        targetSubtleString = "Avoid collisions!";
      }
      else if ( SuperCore.instance ()
                .getLastWasFast () )
      {
        targetSubtleString = "You're fast!!";
      }
      else if ( compareResult >= -10 )
      {
        targetSubtleString = "So close!";
      }
      else if ( compareResult >= -50 )
      {
        targetSubtleString = "Nearly!";
      }
      else
      {
        targetSubtleString = "Too slow!";
      }

      // Only panels in TransitionIn, Active or TransitionOut are drawn; Null and Inactive leave
      // activeSection false.
      for ( int i = 0; i < (int)ResultType.NumberOfResultTypes ; i++ )
      {
        bool activeSection = false;
        float drawOffsetX = 0;
        float stateAlpha = 0;

        switch ( m_resultSections[i].m_state )
        {
          case ResultsSection.ResultSectionState.Active:
            activeSection = true;
            drawOffsetX = 0;
            stateAlpha = 1;
            break;

          case ResultsSection.ResultSectionState.TransitionIn:
            activeSection = true;
            drawOffsetX = -(float)ScreenHandler.getScreenWidth() * ( 1 - m_resultSections[i].m_stateProgress );
            stateAlpha = m_resultSections[i].m_stateProgress;
            break;

          case ResultsSection.ResultSectionState.TransitionOut:
            activeSection = true;
            drawOffsetX = ScreenHandler.getScreenWidth() * m_resultSections[i].m_stateProgress;
            stateAlpha = 1 - m_resultSections[i].m_stateProgress;
            break;

          default:
            // not implemented states need nothing
            break;
        }

        // The panel fade is combined with the menu fade, so panels stay hidden while masterAlpha
        // is 0.
        stateAlpha *= masterAlpha;

        if ( activeSection )
        {
        GUI.color = new Color(1, 1, 1, stateAlpha);
          // Each panel uses the same three rows for title, main value and subtitle; the Stars
          // panel draws textures in place of the main value and subtitle.
          switch ( i )
          {
            case (int)ResultType.TimeVsBest:

              resultStyle.font = m_bigText;
              GUI.Label(new Rect(drawOffsetX, bannerHeight - darkSectionSize * 0.5f + darkSectionSize * starTitleFrac, screenHalfWidth, darkSectionSize), "TIME");

              resultStyle.font = m_bigText;
              GUI.Label(new Rect(drawOffsetX, bannerHeight - darkSectionSize * 0.5f + darkSectionSize * starIconFrac, screenHalfWidth, darkSectionSize), sectionString);

              resultStyle.font = m_mediumText;
              GUI.Label(new Rect(drawOffsetX, bannerHeight - darkSectionSize * 0.5f + darkSectionSize * starValueFrac, screenHalfWidth, darkSectionSize), levelSubtleString);

              break;

            case (int)ResultType.Collisions:

              resultStyle.font = m_bigText;
              GUI.Label(new Rect(drawOffsetX, bannerHeight - darkSectionSize * 0.5f + darkSectionSize * starTitleFrac, screenHalfWidth, darkSectionSize), "PENALTIES");

              resultStyle.font = m_bigText;
              GUI.Label(new Rect(drawOffsetX, bannerHeight - darkSectionSize * 0.5f + darkSectionSize * starIconFrac, screenHalfWidth, darkSectionSize), tollString);

              resultStyle.font = m_mediumText;
              GUI.Label(new Rect(drawOffsetX, bannerHeight - darkSectionSize * 0.5f + darkSectionSize * starValueFrac, screenHalfWidth, darkSectionSize), tollSubtleString);

              break;

            case (int)ResultType.TimeVsTarget:

              resultStyle.font = m_bigText;
              GUI.Label(new Rect(drawOffsetX, bannerHeight - darkSectionSize * 0.5f + darkSectionSize * starTitleFrac, screenHalfWidth, darkSectionSize), "TARGET TIME");

              resultStyle.font = m_bigText;
              GUI.Label(new Rect(drawOffsetX, bannerHeight - darkSectionSize * 0.5f + darkSectionSize * starIconFrac, screenHalfWidth, darkSectionSize), targetString);

              resultStyle.font = m_mediumText;
              GUI.Label(new Rect(drawOffsetX, bannerHeight - darkSectionSize * 0.5f + darkSectionSize * starValueFrac, screenHalfWidth, darkSectionSize), targetSubtleString);

              break;

            case (int)ResultType.Stars:
              GUI.color = new Color(1, 1, 1, stateAlpha);

              resultStyle.font = m_bigText;
              GUI.Label(new Rect(drawOffsetX, bannerHeight - darkSectionSize * 0.5f + darkSectionSize * starTitleFrac, screenHalfWidth, darkSectionSize), "STARS");

              bool collected;

              collected = m_starComplete;
              GUI.color = new Color(1, 1, 1, stateAlpha);
              Texture tx1;
              if ( collected )
              {
                tx1 = m_starTexture;
              }
              else
              {
                tx1 = m_starMissingTexture;
              }
              // At scale 1 the stars sit side by side, one gap apart, centred on the screen: left
              // at centre - 1.5 widths - gap, middle at centre - 0.5 width, right at centre + 0.5
              // width + gap. The scale moves only each rectangle's corner, by up to half a star,
              // and the size stays full, so at scale 0 a star is drawn half a star right of and
              // below its final place.
              float pos1X = ScreenHandler.getScreenWidth() * 0.5f - starWidthScaled * 1.5f - starGap + starWidthScaled * ( 1 - m_completeScale ) * 0.5f;
              float pos1Y = bannerHeight + darkSectionSize * vsStarIconFrac - starHeightScaled * m_completeScale * 0.5f;
              Rect rect1 = new Rect ( pos1X + drawOffsetX, pos1Y, starWidthScaled, starHeightScaled );
              GUI.DrawTexture ( rect1, tx1, ScaleMode.StretchToFill, true );

              // The caption under an uncollected star is drawn at 40% of the panel alpha; a
              // collected star's caption uses the full panel alpha.
              if ( collected )
              {
                GUI.color = new Color(1, 1, 1, stateAlpha);
              }
              else
              {
                GUI.color = new Color(1, 1, 1, stateAlpha * 0.4f);
              }

              Texture tx2 = ResultsMenuSystem.Instance.g_activeCompleteTexture;
              float w = tx2.width * m_scale;
              float h = tx2.height * m_scale;
              float x2 = ScreenHandler.getScreenWidth() * 0.5f - starWidthScaled - starGap - w * 0.5f;
              // Each caption is centred under its star column and starts 16 scaled pixels below
              // the star's final bottom edge.
              float y = bannerHeight + darkSectionSize * vsStarIconFrac + starHeightScaled * 0.5f + 16 * m_scale;
              Rect r = new Rect ( x2 + drawOffsetX, y, w, h );
              GUI.DrawTexture ( r, tx2, ScaleMode.StretchToFill, true );

              collected = m_starPerfect;
              GUI.color = new Color(1, 1, 1, stateAlpha);
              Texture tx3;
              if ( collected )
              {
                tx3 = m_starTexture;
              }
              else
              {
                tx3 = m_starMissingTexture;
              }
              float pos3X = ScreenHandler.getScreenWidth() * 0.5f - starWidthScaled * m_perfectScale * 0.5f;
              float pos3Y = bannerHeight + darkSectionSize * vsStarIconFrac - starHeightScaled * m_perfectScale * 0.5f;
              Rect rect3 = new Rect ( pos3X + drawOffsetX, pos3Y, starWidthScaled, starHeightScaled );
              GUI.DrawTexture ( rect3, tx3, ScaleMode.StretchToFill, true );

              if ( collected )
              {
                GUI.color = new Color(1, 1, 1, stateAlpha);
              }
              else
              {
                GUI.color = new Color(1, 1, 1, stateAlpha * 0.4f);
              }

              Texture tx4 = ResultsMenuSystem.Instance.g_activePerfectTexture;
              w = tx4.width * m_scale;
              h = tx4.height * m_scale;
              x2 = ScreenHandler.getScreenWidth() * 0.5f - w * 0.5f;
              y = bannerHeight + darkSectionSize * vsStarIconFrac + starHeightScaled * 0.5f + 16 * m_scale;
              r = new Rect ( x2 + drawOffsetX, y, w, h );
              GUI.DrawTexture ( r, tx4, ScaleMode.StretchToFill, true );

              collected = m_starFast;
              GUI.color = new Color(1, 1, 1, stateAlpha);
              Texture tx5;
              if ( collected )
              {
                tx5 = m_starTexture;
              }
              else
              {
                tx5 = m_starMissingTexture;
              }
              float pos5X = ScreenHandler.getScreenWidth() * 0.5f + starWidthScaled + starGap - starWidthScaled * m_fastScale * 0.5f;
              float pos5Y = bannerHeight + darkSectionSize * vsStarIconFrac - starHeightScaled * m_fastScale * 0.5f;
              Rect rect5 = new Rect ( pos5X + drawOffsetX, pos5Y, starWidthScaled, starHeightScaled );
              GUI.DrawTexture ( rect5, tx5, ScaleMode.StretchToFill, true );

              if ( collected )
              {
                GUI.color = new Color(1, 1, 1, stateAlpha);
              }
              else
              {
                GUI.color = new Color(1, 1, 1, stateAlpha * 0.4f);
              }

              Texture tx6 = ResultsMenuSystem.Instance.g_activeFastTexture;
              w = tx6.width * m_scale;
              h = tx6.height * m_scale;
              x2 = ScreenHandler.getScreenWidth() * 0.5f + starWidthScaled + starGap - w * 0.5f;
              y = bannerHeight + darkSectionSize * vsStarIconFrac + starHeightScaled * 0.5f + 16 * m_scale;
              r = new Rect ( x2 + drawOffsetX, y, w, h );
              GUI.DrawTexture ( r, tx6, ScaleMode.StretchToFill, true );
              break;

            default:
              // not implemented sections need nothing
              break;
          }
        }
      }
    }

    // Reset to opaque white so the buttons start from this colour rather than the last panel's
    // alpha.
    GUI.color = new Color(1,1,1,1);

    foreach ( dalberenButton button in m_buttons )
    {
      if ( button != null )
      {
        button.OnGUI ();
      }
    }

    // Drawn last, so the info bar sits above the bands and panels.
    DrawInfoBar ();
  }

  /// <summary>
  /// Draws a thin bar at the top with world name, level number, level name and time or failure text
  /// on the left, and the three star states on the right. The bar fades in and slides down over the
  /// first 0.6 s of m_infoBarTimer.
  /// </summary>
  private void DrawInfoBar()
  {
    // fade in over time
    float alphaFactor = m_infoBarTimer / 0.6f;

    // At 0.3 s alphaFactor is 0.5, and on a screen 1000 px tall offsetY is 0.5 * 1000 * -0.1 =
    // -50; the bar starts 100 px above its place and reaches 0 at 0.6 s.
    alphaFactor = Mathf.Clamp ( alphaFactor, 0, 1.0f );

    float partialAlpha = alphaFactor;
    float fullAlpha = alphaFactor;
    float offsetY = ( 1 - alphaFactor ) * ScreenHandler.getScreenHeight () * -0.1f;

    // main bar
    float barHeight = ScreenHandler.getScreenHeight () * 0.06f;

    GUI.color = new Color ( 0.0f, 0.0f, 0.0f, partialAlpha * 0.3f ); // N.B. don't use "GUI.color.a = .." cause color is a structure copy

    GUI.DrawTexture ( new Rect ( 0, ( 0 ) + offsetY, Screen.width, barHeight ), ResultsMenuSystem.Instance.g_blankTexture, ScaleMode.StretchToFill, true, 0 );

    // text
    GUIStyle levelStyle = GUI.skin.GetStyle ( "Label" );
    levelStyle.alignment = TextAnchor.UpperLeft;
    levelStyle.font = m_bigText;

    float halfWidth = ScreenHandler.getScreenWidth () * 1.0f;
    float textOffsetX = 0 * m_scale;

    string time = dalberenUtility.timeToString ( m_levelTime );

    // Parts are joined with spaced slashes; the last part is the failure text or the formatted
    // level time, with death checked before out of bounds as in Draw.
    string levelString = m_difficultyName + " " + m_levelIndex + "  /  " + m_levelName + "  /  ";
    if ( m_gameMonitorScript.isDead () )
    {
      levelString += "Disqualified";
    }
    else if ( m_gameMonitorScript.isOutOfBounds () )
    {
      levelString += "Out Of Bounds";
    }
    else
    {
      levelString += time;
    }

    float textY = textOffsetX;
    levelStyle.font = m_smallText;

    levelStyle.font = m_smallText;
    textY = ( 0 );
    // MiddleLeft centres the text vertically in the bar, a third of the bar height in from the
    // left edge; this alignment stays on the shared Label style after the method returns.
    levelStyle.alignment = TextAnchor.MiddleLeft;

    GUI.color = new Color ( 1, 1, 1, partialAlpha );

    GUI.Label ( new Rect ( barHeight * 0.33f, textY + offsetY, halfWidth, barHeight ), levelString );

    // stars
    float starScale = m_scale * 0.08f;
    float starDstX = m_scale * 10f;
    float starWidthScaled = m_starTexture.width * starScale;
    float starGap = starWidthScaled * 0.1f;
    float starHeightScaled = m_starTexture.height * starScale;

    GUI.color = new Color ( 1, 1, 1, fullAlpha );

    levelStyle.font = m_bigText;

    bool collected;

    collected = m_starComplete;
    GUI.color = new Color ( 1, 1, 1, fullAlpha );
    Texture tx1;
    if ( collected )
    {
      tx1 = m_starTexture;
    }
    else
    {
      tx1 = m_starMissingTexture;
    }
    // Stars are right-aligned: fast ends starDstX from the right edge, with perfect and complete
    // each one star and gap further left. With 1000 px width, star width 20, gap 2 and starDstX
    // 10, they start at 926, 948 and 970.
    float pos1X = ScreenHandler.getScreenWidth () - starDstX - starWidthScaled - starGap - starWidthScaled - starGap - starWidthScaled;
    // Each star is centred vertically in the bar and shifted by the same offsetY, so the stars
    // slide in with the bar.
    float pos1Y = barHeight * 0.5f - starHeightScaled * 0.5f;
    Rect rect1 = new Rect ( pos1X, pos1Y + offsetY, starWidthScaled, starHeightScaled );
    GUI.DrawTexture ( rect1, tx1, ScaleMode.StretchToFill, true );

    collected = m_starPerfect;
    GUI.color = new Color ( 1, 1, 1, fullAlpha );
    Texture tx3;
    if ( collected )
    {
      tx3 = m_starTexture;
    }
    else
    {
      tx3 = m_starMissingTexture;
    }
    float pos3X = ScreenHandler.getScreenWidth () - starDstX - starWidthScaled - starGap - starWidthScaled;
    float pos3Y = barHeight * 0.5f - starHeightScaled * 0.5f;
    Rect rect3 = new Rect ( pos3X, pos3Y + offsetY, starWidthScaled, starHeightScaled );
    GUI.DrawTexture ( rect3, tx3, ScaleMode.StretchToFill, true );

    collected = m_starFast;
    GUI.color = new Color ( 1, 1, 1, fullAlpha );
    Texture tx5;
    if ( collected )
    {
      tx5 = m_starTexture;
    }
    else
    {
      tx5 = m_starMissingTexture;
    }
    float pos5X = ScreenHandler.getScreenWidth () - starDstX - starWidthScaled;
    float pos5Y = barHeight * 0.5f - starHeightScaled * 0.5f;
    Rect rect5 = new Rect ( pos5X, pos5Y + offsetY, starWidthScaled, starHeightScaled );
    GUI.DrawTexture ( rect5, tx5, ScaleMode.StretchToFill, true );

  }
};
