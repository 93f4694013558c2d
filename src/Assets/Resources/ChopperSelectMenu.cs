/*
 * Drives the chopper selection screen. Initialise loads fonts sized to the screen type, shared
 * textures, four buttons and the chopper prefabs. Enter checks the chosen world and level and
 * resets per-visit state. Update runs each frame: it spawns a display model whenever the selected
 * index m_chopper differs from the loaded one m_loadedChopper, then reads keys, the axis and the
 * buttons to change the selection, load the level or go back. Each change of selection is written
 * to SuperCore. Draw describes the loaded model rather than the pending one. After a menu change
 * the buttons are told to exit.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChopperSelectMenu : BaseMenu
{

	private Texture m_unpressedNextTexture;
	private Texture m_unpressedPreviousTexture;
	private Texture m_unpressedPlayTexture;
	private Texture m_unpressedBackTexture;
	private Texture m_dropShadow512x128;
	private Texture m_dropShadow256x128;
	private Texture m_blankTexture;
	
	private dalberenButton m_previousChopperButton;
	private dalberenButton m_nextChopperButton;
	private dalberenButton m_playButton;
	private dalberenButton m_backButton;

	/// <summary>
	/// Holds the four buttons in creation order. Enter, Update and Draw iterate it, and the
	/// inactive branch of Update checks only element 0, the previous-chopper button, to decide that
	/// the exit has finished.
	/// </summary>
	private List<dalberenButton> m_buttons;

	private bool m_active;
	private BaseMenu m_returnMenu;
	private SuperCore m_superCore;
	
	private Font m_bigText;
	private Font m_mediumText;
	private Font m_smallText;
	
	/// <summary>
	/// Level id read from SuperCore. Enter replaces it with the world's first level when it is not
	/// found in the chosen world.
	/// </summary>
	private int m_level = -1;
	/// <summary>
	/// Index of the chopper whose model is currently spawned. A value of -1 means none, which makes
	/// Update spawn m_chopper on its next frame.
	/// </summary>
	private int m_loadedChopper = -1;
	private float m_scale = 1.0f;
	
	private int m_world;
	private int m_levelIndex;
	
	/// <summary>
	/// Selected chopper index, kept in 0..5 by the wrap logic in Update. Indices 3, 4 and 5 select
	/// the UFO, Attack and SuperPro prefabs, and only those three can be locked.
	/// </summary>
	private int m_chopper;
	
	private GameObject m_spawnPoint;

	private Object m_beginnerChopper;
	private Object m_doubleRotorChopper;
	private Object m_proChopper;
	private Object m_superProChopper;
	private Object m_ufoChopper;
	private Object m_attackChopper;
	private GameObject m_heli;
	
	/// <summary>
	/// Set by Update when a model is spawned. Draw reads it to show Locked instead of the name, and
	/// Update reads it to show or remove the play button.
	/// </summary>
	private bool m_unlocked;
	/// <summary>
	/// Seconds since the current model was spawned. DrawLockedMessage fades in over the first 0.6 s
	/// of it.
	/// </summary>
	private float m_chopperTimer;
	
	/// <summary>
	/// Previous Left-Right axis reading, used to turn the analogue axis into one step per push.
	/// </summary>
	private float m_lastLeftRight = 1.0f;
	
	private ChopperSelectMovementScript m_chopperSelectMovementScript; 
	
	public ChopperSelectMenu()
	{
	}
	
	public override void Initialise()
	{
		ScreenHandler.poke();
		
		m_scale = ScreenHandler.getScale();
				
		if( ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeSmall)
		{
			m_bigText = (Font)Resources.Load("Fonts/Asap40/Asap40");
			m_mediumText = (Font)Resources.Load("Fonts/Asap30/Asap30");
			m_smallText = (Font)Resources.Load("Fonts/Asap20/Asap20");
		}
		else if( ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeLarge)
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
		
		m_unpressedNextTexture = MainMenuSystem.Instance.g_unpressedNextTexture;
		m_unpressedPreviousTexture = MainMenuSystem.Instance.g_unpressedPreviousTexture;
		m_unpressedPlayTexture = MainMenuSystem.Instance.g_unpressedPlayTexture;
		m_unpressedBackTexture = MainMenuSystem.Instance.g_unpressedBackTexture;
		m_dropShadow512x128 = MainMenuSystem.Instance.g_dropShadow512x128;
		m_dropShadow256x128 = MainMenuSystem.Instance.g_dropShadow256x128;
		m_blankTexture = MainMenuSystem.Instance.g_blankTexture;
		
		m_buttons = new List<dalberenButton>();
		
		float screenScale = ScreenHandler.getScale();

		// Pixel sizes follow the screen scale. At a scale of 1.5 the bottom offset is 96, shadows
		// are 24 pixels and the shadow offset is 12.
		int horizontalButtonOffsetY = (int)(64.0f * screenScale);		
		int shadowSize = (int)(16.0f * screenScale);		
		int shadowOffset = (int)(8.0f * screenScale);	
	
		float shadowAlpha = 0.3f;

		// Calculate button placement
		float height = MainMenuSystem.Instance.g_unpressedPlayTexture.height;
		height*=m_scale;
		int imageHeight = (int)(m_unpressedNextTexture.height*screenScale);
		
		// Arrow buttons are placed by percentage of the screen. At 1920x1080 the previous button
		// gets (288, 270) and the next button gets (1632, 270).
		m_previousChopperButton = new dalberenButton(m_unpressedPreviousTexture, m_dropShadow256x128, (Screen.width*15)/100, (Screen.height*25)/100, shadowSize, shadowAlpha, shadowOffset );
		m_buttons.Add( m_previousChopperButton );
		m_previousChopperButton.m_hitScaleX = 1.1f;
		m_previousChopperButton.m_hitScaleY = 2.0f;
		
		m_nextChopperButton = new dalberenButton(m_unpressedNextTexture, m_dropShadow256x128, (Screen.width*85)/100,  (Screen.height*25)/100, shadowSize, shadowAlpha, shadowOffset );
		m_buttons.Add( m_nextChopperButton );
		m_nextChopperButton.m_hitScaleX = 1.1f;
		m_nextChopperButton.m_hitScaleY = 2.0f;
		
		// Play and back share one row at three quarters and one quarter of the screen width. For
		// y, a 128-pixel next texture at scale 1 gives 1080 - (64 + 64) = 952.
		m_playButton = new dalberenButton(m_unpressedPlayTexture, m_dropShadow512x128, (ScreenHandler.getScreenWidth()*3)/4, Screen.height - (imageHeight/2 + horizontalButtonOffsetY), shadowSize, shadowAlpha, shadowOffset );
		m_buttons.Add( m_playButton );
		m_playButton.m_scale = screenScale;
		m_playButton.m_hitScaleX = 1.1f;
		m_playButton.m_hitScaleY = 2.0f;
		
		m_backButton = new dalberenButton(m_unpressedBackTexture, m_dropShadow512x128, (ScreenHandler.getScreenWidth()*1/4), Screen.height - (imageHeight/2 + horizontalButtonOffsetY), shadowSize, shadowAlpha, shadowOffset );
		m_buttons.Add( m_backButton );
		m_backButton.m_scale = screenScale;
		m_backButton.m_hitScaleX = 1.1f;
		m_backButton.m_hitScaleY = 2.0f;
		
		
		m_previousChopperButton.m_scale = screenScale;
		m_nextChopperButton.m_scale = screenScale;
		
		m_previousChopperButton.m_multiPress = true;
		m_nextChopperButton.m_multiPress = true;
		
		// The scene must contain an object tagged Spawn; each spawned model takes its position and
		// rotation.
		m_spawnPoint = GameObject.FindGameObjectWithTag("Spawn");
		m_beginnerChopper = Resources.Load("HeliBeginnerPrefab");
		m_proChopper = Resources.Load("HeliProPrefab");
		m_doubleRotorChopper = Resources.Load("HeliChinookBeginnerPrefab");
		m_superProChopper = Resources.Load("HeliSuperProPrefab");
		m_ufoChopper = Resources.Load("HeliUfoPrefab");
		m_attackChopper = Resources.Load("HeliAttackPrefab");
		m_heli = null;
		
		m_unlocked = false;
		
		// Found once here by object name and reused by Enter and Update to reset and animate each
		// spawned model.
		m_chopperSelectMovementScript = GameObject.Find("ChopperMovementObject").GetComponent<ChopperSelectMovementScript>();
	}
	
	public override void Enter()
	{
		base.Enter();
		
		m_superCore = SuperCore.instance();
		m_world = m_superCore.getChosenWorld();

		// A chosen world of -1 is treated as no choice. World 0 is used and stored back, so
		// SuperCore agrees with this menu.
		if( -1 == m_world )
		{
			m_world = 0;
			m_superCore.setChosenWorld( m_world );
		}

		m_level = m_superCore.getChosenLevel();
		
		m_levelIndex = LevelHandler.worldGetLevelIndex( m_world, m_level);
		
		// If the chosen level is not in the chosen world, fall back to the world's first level and
		// store that level id.
		if( -1 == m_levelIndex )
		{
			m_levelIndex = 0;
			m_level = LevelHandler.worldGetLevel( m_world, m_levelIndex );
			m_superCore.setChosenLevel( m_level );
		}
			
		m_chopper = m_superCore.getChosenChopper();
		// Clearing the loaded index and model makes the first Update spawn the chosen chopper.
		// Exit destroys any earlier model.
		m_loadedChopper = -1;
		m_heli = null;
		m_chopperSelectMovementScript.reset();
		
		foreach( dalberenButton button in m_buttons)
		{
			if( null != button )
			{
				button.Start();
			}
		}
		
		m_returnMenu = null;
		m_active = true;
		m_chopperTimer = 0.0f;
		
		// Starting at 1.0 puts the axis gate above 0.5. A stick already held when the screen opens
		// cannot change the selection until it returns within ±0.5.
		m_lastLeftRight = 1.0f;
		
		RotorRotate.powered = false;
	}
	
	public override void Exit()
	{
		
		// Removes the display model from the scene when leaving this menu.
		if( null != m_heli )
		{
			GameObject.Destroy( m_heli );
			m_heli = null;
		}
	}
	
	public override BaseMenu  Update( float timeDelta )
	{
		base.Update( timeDelta );
		
		// Update returns this by default. The back paths return the level-select menu, and the
		// inactive branch returns m_returnMenu.
		BaseMenu ret = this;
		
		if( m_active )
		{
			bool changeMenu = false;
			
			// Update chopper
			if( m_loadedChopper != m_chopper)
			{
				// Remove Current
				if( null != m_heli )
				{
					GameObject.Destroy( m_heli );
					m_heli = null;
					
				}

				// Load new prefab
				Object chopperPrefab = null;
				
				// Assume the model is playable. The three lockable cases clear the flag if
				// SuperCore reports that type as still locked.
				m_unlocked = true;
				
				// The cases run 0, 1, 2, 5, 3, 4. Index 5 is SuperPro, 3 is UFO and 4 is Attack,
				// the same mapping used by the names in Draw and the unlock texts in
				// DrawLockedMessage.
				switch( m_chopper )
				{
				case 0:
					chopperPrefab = m_beginnerChopper;
					break;

				case 1:
					chopperPrefab = m_doubleRotorChopper;
					break;
					
				case 2:
					chopperPrefab = m_proChopper;
					break;
					
				case 5:
					chopperPrefab = m_superProChopper;
					if( !SuperCore.instance().isChopperUnlocked( ChopperHandler.ChopperType.SuperPro ) )
						m_unlocked = false;				
					break;
					
				case 3:
					chopperPrefab = m_ufoChopper;
					if( !SuperCore.instance().isChopperUnlocked( ChopperHandler.ChopperType.UFO ) )
						m_unlocked = false;				
					break;
				
				case 4:
					chopperPrefab = m_attackChopper; 
					if( !SuperCore.instance().isChopperUnlocked( ChopperHandler.ChopperType.Attack ) )
						m_unlocked = false;				
					break;
				
				default:
					break;
				}
				
				m_heli = (GameObject)Instantiate(chopperPrefab,m_spawnPoint.transform.position,m_spawnPoint.transform.rotation);
				
				// The controller is disabled and gravity is turned off, so the display model
				// neither responds to input nor falls. ChopperSelectMovementScript moves it
				// instead.
				HeliController heliController = m_heli.GetComponent("HeliController") as HeliController;
				heliController.enabled = false;
				
				m_heli.rigidbody.useGravity = false;
				
				if( m_unlocked )
				{
					m_playButton.Spawn();
				
				}
				else
				{
					m_playButton.Kill();
					
					// Get all materials, and replace the non-rotor ones..
					Renderer[] renderers = m_heli.GetComponentsInChildren<Renderer>();
					foreach(Renderer renderer in renderers)
					{
						if( !renderer.material.name.Contains("RotorMaterial") )
						{
							if( renderer.material.name.Contains("Canopy") )
							{
								renderer.material.color = new Color( 0.3f, 0.3f, 0.3f, 0.8f );
							}
							else
							{
								renderer.material = MainMenuSystem.Instance.g_lockedChopperMaterial;
							}	
						}
					}
				}
				
				// reset zeroes the motion timer before setChopper records the new model's position
				// and rotation, so the bobbing restarts from the spawn point.
				m_chopperSelectMovementScript.reset();

				m_chopperSelectMovementScript.setChopper( m_heli );
				
				m_loadedChopper = m_chopper;
				
				m_chopperTimer = 0.0f;
			
			}
			else
			{
				// Counts time only while the same model stays loaded. DrawLockedMessage uses it
				// for its fade.
				m_chopperTimer+=Time.deltaTime;
			}
			
			// Check keys
			bool keyPress = false;
			if(!keyPress)
			{
				
				bool goBack = false;
				bool proceed = false;
				bool left = false;
				bool right = false;
				
				float leftRight = Input.GetAxis("Left-Right");
				
				// Edge detection on the analogue axis: a step fires only when last frame's reading
				// was within ±0.5 and this frame's reading goes past it. Readings of 0.2 then 0.9
				// give one right step, and holding 0.9 gives no more.
				if( Mathf.Abs( m_lastLeftRight ) <= 0.5f )
				{
					if( leftRight > 0.5f )
					{			
						right = true;
					}
					else if( leftRight < -0.5f )
					{
						left = true;
					}
				}
				
				m_lastLeftRight = leftRight;
				
				// GetKeyDown and GetButtonDown are true only on the frame of the press, so holding
				// a key proceeds once.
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
				
				goBack |= Input.GetButtonDown( "Back" );
				goBack |= Input.GetKeyDown( KeyCode.Escape );
				goBack |= Input.GetKeyDown( KeyCode.Backspace);

				left |= Input.GetKeyDown( KeyCode.LeftArrow );
				left |= Input.GetButtonDown( "DigitalLeft" );

				right |= Input.GetKeyDown( KeyCode.RightArrow );
				right |= Input.GetButtonDown( "DigitalRight" );
				
				// The index is cast straight to ChopperHandler.ChopperType for the unlock check. A
				// proceed on a locked chopper falls through to the back, left and right checks.
				if( proceed && m_superCore.isChopperUnlocked((ChopperHandler.ChopperType)m_chopper) ) 
				{
					m_superCore.requestPreviewMode();
					Application.LoadLevel( LevelHandler.getLevelSceneName(m_level));
					changeMenu = true;
					keyPress = true;
				}
				
				else if( goBack )
				{
					// Back returns the level-select menu from this same call, while the buttons
					// are asked to exit below.
					ret = MainMenuSystem.Instance.getLevelSelectMenu();
					changeMenu = true;
					keyPress = true;
				}
				
				else if( left )
				{
					// Wraps around the six entries: left from 0 gives -1, which becomes 5, and
					// right from 5 gives 6, which becomes 0. Each step is stored in SuperCore.
					--m_chopper;
					
					if (m_chopper < 0)
					{
						m_chopper = 5;
					}
					
					if (m_chopper > 5)
					{
						m_chopper = 0;
					}

					m_chopper = Mathf.Clamp( m_chopper, 0, 5 );

					m_superCore.setChosenChopper( m_chopper );
					
					keyPress = true;
				}
				else if( right )
				{
					++m_chopper;
					
					if (m_chopper<0)
					{
						m_chopper = 5;
					}
					
					if (m_chopper>5)
					{
						m_chopper = 0;
					}
					
					m_chopper = Mathf.Clamp( m_chopper, 0, 5 );
					
					
					m_superCore.setChosenChopper( m_chopper );
					
					keyPress = true;
				}
			}

			
			// Check Buttons
			if(!keyPress)
			{
				foreach( dalberenButton button in m_buttons )
				{
					if( null != button )
					{
						if( button.Update( timeDelta) )
						{
							// Only next and previous change the index, but the wrap and the
							// SuperCore store run for any pressed button.
							if( button == m_nextChopperButton)
							{
								++m_chopper;
							}
							if( button == m_previousChopperButton )
							{
								--m_chopper;
							}
							
							if (m_chopper<0)
							{
								m_chopper = 5;
							}
							
							if (m_chopper>5)
							{
								m_chopper = 0;
							}
							
							m_chopper = Mathf.Clamp( m_chopper, 0, 5 );
							m_superCore.setChosenChopper( m_chopper );
							
							// Play uses the same unlock check as the proceed keys before loading
							// the level scene.
							if( button == m_playButton && m_superCore.isChopperUnlocked((ChopperHandler.ChopperType)m_chopper) )
							{
								m_superCore.requestPreviewMode();
								Application.LoadLevel( LevelHandler.getLevelSceneName(m_level));
								changeMenu = true;
							}
							
							if( button == m_backButton )
							{
								changeMenu = true;
								ret = MainMenuSystem.Instance.getLevelSelectMenu();
							}
								
							break;
						}
					}
				}
			}
			
			// Any menu change asks every button to exit and switches later frames to the inactive
			// branch.
			if( changeMenu )
			{
				foreach( dalberenButton button in m_buttons )
				{
					if( null != button )
					{
						button.RequestExit();
					}
				}
				m_active = false;
			}				
		}
		else
		{
			// While inactive, the buttons still update so their exit runs. Once the first button
			// reports inactive, the menu returns m_returnMenu, which Enter sets to null.
			foreach( dalberenButton button in m_buttons )
			{
				if( null != button )
				{
					button.Update( timeDelta );
				}
			}

			if( m_buttons[0].isInactive() )
			{
				ret = m_returnMenu;
			}
		}
			
		return ret;
	}
	
	public override void Draw()
	{
		// m_baseAlpha from BaseMenu scales the alpha of the backdrop and the labels.
		GUI.color = new Color( 1.0f, 1.0f, 1.0f, m_baseAlpha );
		
		float width = Screen.width * 1.0f;
		float height = Screen.height * 0.2f;

		// The skin's shared Label style is modified in place, so each label uses whatever font and
		// alignment were set last. The order of the assignments below matters.
		GUIStyle levelTextStyle = GUI.skin.GetStyle("Label");
		levelTextStyle.alignment = TextAnchor.MiddleCenter;
		
		levelTextStyle.font = m_bigText;
		
				
		// Header strip 12% of the screen height tall, drawn at 30% of the base alpha behind the
		// title.
		float backdropHeight = ScreenHandler.getScreenHeight() * 0.12f;
		
		// Nice shade below text
		GUI.color = new Color( 1.0f, 1.0f, 1.0f, m_baseAlpha * 0.3f );
		GUI.DrawTexture(new Rect(0, 0, Screen.width, backdropHeight), m_blankTexture, ScaleMode.StretchToFill, true, 0);
		GUI.color = new Color( 1.0f, 1.0f, 1.0f, m_baseAlpha );
		
		levelTextStyle.font = m_bigText;
		levelTextStyle.alignment = TextAnchor.MiddleLeft;
		GUI.Label( new Rect(backdropHeight*0.25f, 0.00f, ScreenHandler.getScreenWidth(), backdropHeight), "CHOOSE CHOPPER");
		
		// Shows the selection 1-based against the enum count, so index 3 reads as 4 of that count.
		string chopperNumber = string.Format("{0} of {1}", m_chopper+1, (int)ChopperHandler.ChopperType.NumberOfChopperTypes );
			
		GUI.color = new Color( 1.0f, 1.0f, 1.0f, m_baseAlpha * 0.6f );
		levelTextStyle.font = m_smallText;

		levelTextStyle.alignment = TextAnchor.UpperLeft;
		GUI.Label( new Rect(ScreenHandler.getScreenWidth()* 0.025f , ScreenHandler.getScreenHeight()*0.12f, width, height), chopperNumber);	
		
		levelTextStyle.alignment = TextAnchor.MiddleCenter;
		
		string heliName = "";
		string heliDesc = "";
		
		// The texts follow the loaded model, not the pending selection, so they change in the same
		// frame the new model appears. A value of -1 leaves both strings empty.
		switch( m_loadedChopper )
		{
			case 0:
				heliName = "Rookie 1000"; 
				heliDesc = "For beginners. This Chopper can't beat Normal Difficulty Target Times.";
				break;
			case 1:
				heliName = "Twin Spinner"; 
				heliDesc = "Heavy Duty! Twice the fun!!";
				break;
			case 2:
				heliName = "Red Squirrel"; 
				heliDesc = "You can beat all the Target Times in this Chopper.";
				break;
			case 5:
				heliName = "Super Stunt"; 
				heliDesc = "Only serious pilots can control this Chopper.";
				break;
			case 3:
				heliName = "UFO"; 
				heliDesc = "Gus.. is that you..!?";
				break;
			case 4:
				heliName = "The Wolf"; 
				heliDesc = "What's your vector Victor, Over..";
				break;
		}
		
		if( !m_unlocked )
		{
			heliDesc = string.Empty;
			heliName = "Locked";
		}
		
		// Chopper name
		levelTextStyle.font = m_bigText;
		GUI.color = new Color( 1.0f, 1.0f, 1.0f, m_baseAlpha );
		GUI.Label( new Rect(ScreenHandler.getScreenWidth()* 0.5f - width*0.5f, ScreenHandler.getScreenHeight()* 0.25f - height*0.5f, width, height), heliName);

		// Chopper description
		levelTextStyle.font = m_mediumText;
		
		width = ScreenHandler.getScreenWidth() *0.8f;
		GUI.color = new Color( 1.0f, 1.0f, 1.0f, m_baseAlpha * 0.6f );
		GUI.Label( new Rect(ScreenHandler.getScreenWidth()* 0.5f - width*0.5f, ScreenHandler.getScreenHeight()* 0.75f - height*0.5f, width, height),heliDesc);	
		
		foreach( dalberenButton button in m_buttons )
		{
			if( null != button )
			{
				button.OnGUI();
			}
		}
		
		// Colour is reset to opaque white so the locked message applies its own alpha, independent
		// of m_baseAlpha.
		GUI.color = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
		
		if( !m_unlocked )
		{
			DrawLockedMessage();	
		}
	}
	
	private void DrawLockedMessage()

	{
		// Skips drawing while a newly selected chopper is still pending, since m_unlocked still
		// describes the previous model.
		if( m_loadedChopper != m_chopper )
			return;
		
		// Fades in over 0.6 s: at 0.3 s the alpha is 0.5, and from 0.6 s on it stays 1.
		float t = m_chopperTimer / 0.6f;
		t = Mathf.Clamp( t, 0.0f, 1.0f );
		float alpha = t;

		GUIStyle labelAlignmentStyle = GUI.skin.GetStyle("Label");
		labelAlignmentStyle.alignment = TextAnchor.UpperLeft;
		labelAlignmentStyle.font = m_bigText;
		float width = ScreenHandler.getScreenWidth() * 1.0f;
		// Both message lines use the big font's line height as their rectangle height.
		float height = labelAlignmentStyle.lineHeight;
		float offsetY = 0.000f * m_scale;
		float offsetX = 20.0f * m_scale;
		
		float startX = offsetX;
		float startY = offsetY;
		labelAlignmentStyle.font = m_smallText;

		float yOffset = 0.05f;

		GUI.color = new Color( 0.0f, 0.0f, 0.0f, alpha*0.6f );
		// Dark band from 55% to 80% of the screen height behind the message.
		GUI.DrawTexture(new Rect(0, ScreenHandler.getScreenHeight() * (0.5f+yOffset) , Screen.width, ScreenHandler.getScreenHeight()*0.25f), m_blankTexture, ScaleMode.StretchToFill, true, 0);
		
		startX = ScreenHandler.getScreenWidth()* 0.0f;
		startY = ScreenHandler.getScreenHeight() * (0.55f+yOffset);
		string normalString = "Chopper Locked!!";
		string alternateString = string.Empty;
		
		// Only indices 5, 3 and 4 have an unlock condition; the others leave the second line
		// empty.
		switch( m_chopper )
		{
		case 5:
			alternateString = "Get All Stars To Unlock";
			break;
		case 3:
			alternateString = "Get All Easy 'Complete Stars' To Unlock";
			break;
		case 4:
			alternateString = "Get All Easy And Normal 'Perfect Stars' To Unlock";
			break;
		}
			
		labelAlignmentStyle.font = m_bigText;
		labelAlignmentStyle.alignment = TextAnchor.MiddleCenter;
		
		// Each line is drawn twice, black 2 pixels lower and then white on top, to give a drop
		// shadow.
		GUI.color = new Color( 0.0f, 0.0f, 0.0f, alpha ); 
		GUI.Label( new Rect( startX, startY + 2, width, height ), normalString );
		
		GUI.color = new Color( 1.0f, 1.0f, 1.0f, alpha );
		GUI.Label( new Rect( startX, startY, width, height ), normalString );
		
		
		// Unlock condition
		
		startX = ScreenHandler.getScreenWidth()* 0.0f;
		startY = ScreenHandler.getScreenHeight() * (0.62f+yOffset);
		labelAlignmentStyle.font = m_mediumText;
		labelAlignmentStyle.alignment = TextAnchor.MiddleCenter;
		GUI.color = new Color( 0.0f, 0.0f, 0.0f, alpha );
		GUI.Label( new Rect( startX, startY+2, width, height ), alternateString);
		GUI.color = new Color( 1.0f, 1.0f, 1.0f, alpha);
		GUI.Label( new Rect( startX, startY, width, height ), alternateString );
		
	}
	
}
