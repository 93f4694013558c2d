/*
 * Shows one screen that announces a newly unlocked chopper, then moves the player on. Initialise
 * loads fonts sized to the screen class, takes textures from UnlockMenuSystem.Instance and builds
 * the back button. Enter picks which unlock to present and loads its model through the spawner.
 * Update drives the time-scale curve and waits for a key or the back button. It then reports the
 * unlock as presented and loads either the title screen or the unlock scene again. Draw paints the
 * header, the texts and the buttons.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnlockMenu : BaseMenu
{
    private UnityEngine.Texture m_unpressedBackTexture;
    private UnityEngine.Texture m_dropShadow512x128;
    private UnityEngine.Texture m_blankTexture;

    private dalberenButton m_backButton;
    /// <summary>
    /// Every button that Enter starts, Update polls and Draw paints. Update reads index 0 to tell
    /// when the exit has finished, so the back button must stay first.
    /// </summary>
    private List<dalberenButton> m_buttons;
    /// <summary>
    /// True while input is accepted. Once an exit is triggered it is cleared, and Update then only
    /// lets the buttons play out.
    /// </summary>
    private bool m_active;
    /// <summary>
    /// Menu that Update hands back once the exit has finished. Enter sets it to null and nothing
    /// here assigns it otherwise, so Update then returns null.
    /// </summary>
    private BaseMenu m_returnMenu;

    private UnityEngine.Font m_bigText;
    private UnityEngine.Font m_mediumText;

    /// <summary>
    /// Spawner taken from the object tagged Spawn. It stays null when there is no such object, and
    /// Enter then skips loading the chopper model.
    /// </summary>
    private UnlockHeliSpawnerScript m_unlockScript;

    private int m_scaledButtonHeight = 1; 

    /// <summary>
    /// Which unlock this screen presents. None leaves every switch below on its default branch.
    /// </summary>
    private enum Unlock
    {
        UFO = 0,
        Attack = 1,
        SuperPro = 2,
        NumberOfUnlocks = 3,
        None = 4
    }

    private Unlock m_unlock = Unlock.None;

    public UnlockMenu()
    {
    }

    public override void Initialise()
    {
        ScreenHandler.poke();

        // Small screens get the 40/30 font pair, large screens 80/60, and any other screen type
        // 60/40.
        if(ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeSmall)
        {
            m_bigText = (UnityEngine.Font)Resources.Load("Fonts/Asap40/Asap40");
            m_mediumText = (UnityEngine.Font)Resources.Load("Fonts/Asap30/Asap30");
        } else if(ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeLarge)
        {
            m_bigText = (UnityEngine.Font)Resources.Load("Fonts/Asap80/Asap80");
            m_mediumText = (UnityEngine.Font)Resources.Load("Fonts/Asap60/Asap60");
        }
        else
        {
            m_bigText = (UnityEngine.Font)Resources.Load("Fonts/Asap60/Asap60");
            m_mediumText = (UnityEngine.Font)Resources.Load("Fonts/Asap40/Asap40");
        }

        // These reads need UnlockMenuSystem.Instance to be set, which UnlockMenuSystem does before
        // it calls Initialise.
        m_unpressedBackTexture = UnlockMenuSystem.Instance.g_unpressedBackTexture;
        m_dropShadow512x128 = UnlockMenuSystem.Instance.g_dropShadow512x128;
        m_blankTexture = UnlockMenuSystem.Instance.g_blankTexture;
        

        GameObject heliObj = GameObject.FindGameObjectWithTag("Spawn");
        if (heliObj)
        {
            m_unlockScript = heliObj.GetComponent<UnlockHeliSpawnerScript>();
        }

        m_buttons = new List<dalberenButton>();

        float scale = ScreenHandler.getScale();

        // Sizes are scaled and truncated to whole pixels: at scale 1.5 the margin is 96, the
        // shadow size 24 and the offset 12.
        int buttonMargin = (int)(64 * scale);
        int shadowSize = (int)(16 * scale);
        int shadowOffset = (int)(8 * scale);

        float shadowAlpha = 0.3f;

        // With a 128-pixel texture at scale 1 this is 128. The button's y is then the screen
        // height minus 64 minus 64, and its x is three quarters of the screen width.
        m_scaledButtonHeight = (int)(m_unpressedBackTexture.height*scale);

        //back button
        m_backButton = new dalberenButton(
            m_unpressedBackTexture,
            m_dropShadow512x128,
            ScreenHandler.getScreenWidth() * 3 / 4,
            ScreenHandler.getScreenHeight() - ((m_scaledButtonHeight / 2) + (buttonMargin)),
            shadowSize,
            shadowAlpha,
            shadowOffset
            );

        m_buttons.Add(m_backButton);

        m_backButton.m_scale = scale;
        m_backButton.m_hitScaleX = 1.1f;
        m_backButton.m_hitScaleY = 1.5f;
        m_backButton.SetSpawnDelay(0.5f);
    }

    public override void Enter()
    {
        base.Enter();

        foreach (dalberenButton obj in m_buttons)
        {
            if(obj != null)
            {
                obj.Start();
            }
        }

        // Because this is cleared on each entry, the finished exit hands back null and
        // UnlockMenuSystem leaves this menu without entering another.
        m_returnMenu = null;

        m_active = true;

        

        // Stays Invalid when no chopper qualifies. The spawner is then asked for Invalid, and
        // m_unlock keeps its previous value (None on the first entry).
        ChopperHandler.ChopperType type = ChopperHandler.ChopperType.Invalid;

        // UFO, Attack and SuperPro are checked in that order, and only the first one that is
        // unlocked but not yet shown is presented. With Attack and SuperPro both pending, Attack
        // is shown now and SuperPro on a later load of the unlock scene.
        if (SuperCore.instance().isChopperUnlocked(ChopperHandler.ChopperType.UFO) ==true && SuperCore.instance().hasChopperUnlockBeenShown(ChopperHandler.ChopperType.UFO) == false)
        {
            m_unlock = Unlock.UFO;
            type = ChopperHandler.ChopperType.UFO;
        }
        else if(SuperCore.instance().isChopperUnlocked(ChopperHandler.ChopperType.Attack) == true && SuperCore.instance().hasChopperUnlockBeenShown(ChopperHandler.ChopperType.Attack) == false)
        {
            m_unlock = Unlock.Attack;
            type = ChopperHandler.ChopperType.Attack;
        } 
        else if(SuperCore.instance().isChopperUnlocked(ChopperHandler.ChopperType.SuperPro) == true && SuperCore.instance().hasChopperUnlockBeenShown(ChopperHandler.ChopperType.SuperPro) == false)
        {
            m_unlock = Unlock.SuperPro;
            type = ChopperHandler.ChopperType.SuperPro;
        }

        if(m_unlockScript)
        {
            m_unlockScript.loadChopper(type);
        }

        // Mutes the title music while this screen is up. Update sets it back to 1 only on the path
        // that loads the title screen.
        TitleMusicScript.instance.SetVolume(0.0f);

        RotorRotate.powered = false;
    }

    public override BaseMenu Update(float timeDelta)
    {
        base.Update(timeDelta);

        BaseMenu ret = this;

        // Sets the global Time.timeScale from the curve at the base timer. UnlockMenuSystem
        // measures timeDelta in real time, so menu timing does not follow this scale.
        Time.timeScale = UnlockMenuSystem.Instance.g_timeBendCurve.Evaluate(m_baseTimer);
       

        if (m_active)
        {
            bool exit = false;
            bool changedMenu = false;

            if (changedMenu == false)
            {
                // The left arrow, the listed keys and the Proceed button all dismiss the screen.
                // Only presses made in this frame count.
                bool leftPressed = Input.GetKeyDown(KeyCode.LeftArrow);

                bool press = false;
                press = press || Input.GetKeyDown(KeyCode.RightArrow);

                press = press || Input.GetKeyDown(KeyCode.A);
                press = press || Input.GetKeyDown(KeyCode.Z);
                press = press || Input.GetKeyDown(KeyCode.X);
                press = press || Input.GetKeyDown(KeyCode.C);
                press = press || Input.GetKeyDown(KeyCode.V);
                press = press || Input.GetKeyDown(KeyCode.B);
                press = press || Input.GetKeyDown(KeyCode.N);
                press = press || Input.GetKeyDown(KeyCode.M);

                press = press || Input.GetKeyDown(KeyCode.Space);
                press = press || Input.GetKeyDown(KeyCode.Return);

                press = press || Input.GetKeyDown(KeyCode.D);

                press = press || Input.GetButtonDown("Proceed");

                if (leftPressed || press)
                {
                    exit = true;

                    // The presented chopper is reported before the unshown count is read below.
                    // None reports nothing.
                    switch (m_unlock)
                    {
                        case Unlock.UFO:
                            SuperCore.instance().NotifyUnlockChopperPresentation(ChopperHandler.ChopperType.UFO);
                            break;
                        case Unlock.Attack:
                            SuperCore.instance().NotifyUnlockChopperPresentation(ChopperHandler.ChopperType.Attack);
                            break;
                        case Unlock.SuperPro:
                            SuperCore.instance().NotifyUnlockChopperPresentation(ChopperHandler.ChopperType.SuperPro);
                            break;
                        default:
                            break;
                    }

                    // If no unlock is left unshown, SuperCore is notified, the music is restored
                    // and the title screen loads. Otherwise UnlockScene reloads, and its Enter
                    // picks the next pending unlock.
                    if (SuperCore.instance().getUnshownUnlockCount() == 0)
                    {
                        SuperCore.instance().notifyReturnToOptionsMenu();
                        SuperCore.instance().notifyReturnToMainMenu();
                        SuperCore.instance().notifyRequireMainMenu();
                        TitleMusicScript.instance.SetVolume(1.0f);
                        Application.LoadLevel("TitleScreen");
                    }
                    else
                    {
                        Application.LoadLevel("UnlockScene");
                    }

                    // Makes the button block below skip this frame, so a key press and a
                    // back-button press in one frame cannot both act.
                    changedMenu = true;
                }
            }

            if (changedMenu == false)
            {
                // The first button whose Update returns true ends the loop, so later buttons are
                // not updated that frame. Only the back button runs the same exit steps as the key
                // path.
                foreach (dalberenButton obj in m_buttons)
                {
                    if (obj != null)
                    {
                        if (obj.Update(timeDelta))
                        {
                            if (obj == m_backButton)
                            {
                                exit = true;

                                switch (m_unlock)
                                {
                                    case Unlock.UFO:
                                        SuperCore.instance().NotifyUnlockChopperPresentation(ChopperHandler.ChopperType.UFO);
                                        break;
                                    case Unlock.Attack:
                                        SuperCore.instance().NotifyUnlockChopperPresentation(ChopperHandler.ChopperType.Attack);
                                        break;
                                    case Unlock.SuperPro:
                                        SuperCore.instance().NotifyUnlockChopperPresentation(ChopperHandler.ChopperType.SuperPro);
                                        break;
                                    default:
                                        break;
                                }

                                if (SuperCore.instance().getUnshownUnlockCount() == 0)
                                {
                                    SuperCore.instance().notifyReturnToOptionsMenu();
                                    SuperCore.instance().notifyReturnToMainMenu();
                                    SuperCore.instance().notifyRequireMainMenu();
                                    TitleMusicScript.instance.SetVolume(1.0f);
                                    Application.LoadLevel("TitleScreen");
                                }
                                else
                                {
                                    Application.LoadLevel("UnlockScene");
                                }
                            }

                            break;
                        }
                    }
                }
            }
            
            // Both exit paths end here: each button is asked to exit and input stops. From the
            // next frame the else branch runs instead.
            if(exit)
            {
                foreach (dalberenButton obj in m_buttons)
                {
                    if (obj != null)
                    {
                        obj.RequestExit();
                    }
                }

                m_active = false;
            }
        }
        else
        {
            // Keeps updating the buttons so their exit can play out. Once the first button reports
            // inactive, m_returnMenu is returned in place of this menu.
            foreach (dalberenButton obj in m_buttons)
            {
                if (obj != null)
                {
                    obj.Update(timeDelta);
                }
            }

            if(m_buttons[0].isInactive() == true)
            {
                ret = m_returnMenu;
            }
        }

        

        // Returning this keeps the menu current in UnlockMenuSystem. Any other value, null
        // included, makes the system switch.
        return ret;
    }

    public override void Draw()
    {
        // GetStyle returns the skin's shared Label style, so the font and alignment set here stay
        // on GUI.skin after Draw returns.
        GUIStyle labelStyle = GUI.skin.GetStyle("Label");
        labelStyle.alignment = TextAnchor.MiddleCenter;

        labelStyle.font = m_bigText;

        // The header band covers the top 12% of the screen, so on a 1000-pixel-tall screen top is
        // 120.
        const float areaHeight = 0.12f;

        float top = ScreenHandler.getScreenHeight() * areaHeight;
        
        // The band is drawn at 30% of the base alpha, and the next line resets the colour for the
        // header text.
        GUI.color = new Color(1,1,1,m_baseAlpha*0.3f);
        GUI.DrawTexture(new Rect(0, 0, Screen.width, top), m_blankTexture, ScaleMode.StretchToFill, true);

        GUI.color = new Color(1, 1, 1, m_baseAlpha);

        labelStyle.font = m_bigText;
        labelStyle.alignment = TextAnchor.MiddleLeft;

        // UNLOCK is indented by a quarter of the band height, which is 30 pixels in the 1000-pixel
        // example.
        GUI.Label(new Rect(top*0.25f, 0, ScreenHandler.getScreenWidth(), top), "UNLOCK");


        string title = string.Empty;
        string subtitle = string.Empty;
        string subtitle2 = string.Empty;

        switch (m_unlock)
        {
            case Unlock.UFO:
                title = "UFO Unlocked!";
                subtitle = "You Rule!!";
                subtitle2 = "Well.. that's unusual!";
                break;
            case Unlock.Attack:
                title = "The Wolf Unlocked!";
                subtitle = "You're A Talented Pilot!!";
                subtitle2 = "LOCK ON To Those Target Times!";
                break;
            case Unlock.SuperPro:
                title = "Super Stunt Unlocked!";
                subtitle = "You BEAT Those Target Times??! AMAZING!!";
                subtitle2 = "Try Beating Your Best Times With This!";
                break;
            default:
                break;
        }

        

        // The texts fade in by the appear curve. The value is clamped to 0..1 because a curve can
        // return values outside that range.
        float titleAlpha = UnlockMenuSystem.Instance.g_appearAlphaCurve.Evaluate(m_baseTimer);

        titleAlpha = Mathf.Clamp(titleAlpha, 0, 1);

        GUI.color = new Color(1, 1, 1, titleAlpha);

        labelStyle.font = m_bigText;
        labelStyle.alignment = TextAnchor.MiddleCenter;


        // Rows are fractions of the screen height: the title spans 10–30%, the subtitle 18–38% and
        // subtitle2 66–86%, each centred across the full width.
        GUI.Label(new Rect(0, ScreenHandler.getScreenHeight() * 0.1f, ScreenHandler.getScreenWidth(), ScreenHandler.getScreenHeight() * 0.2f), title);




        labelStyle.font = m_mediumText;
        labelStyle.alignment = TextAnchor.MiddleCenter;

        GUI.Label(new Rect(0, ScreenHandler.getScreenHeight() * 0.66f, ScreenHandler.getScreenWidth(), ScreenHandler.getScreenHeight() * 0.2f), subtitle2);

        labelStyle.font = m_mediumText;
        labelStyle.alignment = TextAnchor.MiddleCenter;

        GUI.Label(new Rect(0, ScreenHandler.getScreenHeight() * 0.18f, ScreenHandler.getScreenWidth(), ScreenHandler.getScreenHeight() * 0.2f), subtitle);

        

        foreach (dalberenButton obj in m_buttons)
        {
            if (obj != null)
            {
                obj.OnGUI();
            }
        }
    }
}
