/*
 * Drives the level flow as a state machine. When m_nextState differs from m_currentState, Update
 * runs that state's entry actions once. It then runs the current state's per-frame checks, which
 * only set m_nextState, so entries happen on the following frame. Entry actions toggle the time
 * scale, game monitor, helicopter, menus, bounds warning and circles. The checks poll the game
 * monitor for exit, restart, death, bounds, level end and pause. Restart and exit reload scenes
 * instead of changing state.
 */
using System.Collections.Generic;
using UnityEngine;

public class FlowGO : MonoBehaviour
{
	public enum gameState
	{
		// Only present at start
		kStateNull = 0,
		
        kStateInitialWait,
		kStatePreview,
        kStatePreLevel,
        kStatePlaying,
        kStatePaused,
        kStatePostLevelResults,	
		kStatePostLevelDead,
	};
	
    private gameState m_currentState;
    private gameState m_nextState;
	/// <summary>
	/// Real time, not scaled time, so state timing still runs while timeScale is 0 in the pause and
	/// result states.
	/// </summary>
	private float	  m_stateStartTime;
	private float     m_stateTimer;
	private bool	  m_beenTouched;
	
	private HeliController			m_heliController;
	private GameMonitorScript		m_gameMonitorScript;
	private SimpleTouchMonitor		m_touchMonitor;
	private OOBWarning				m_OOBWarning;
	private SuperHeliControllerScript m_superHeliController;
	private PlayAudio m_levelCompleteAudioScript;
	private PlayAudio m_levelCompleteNewHighscoreAudioScript;
	
	/// <summary>
	/// Read through isChopperSFXEnabled; it is set true only on entering Playing.
	/// </summary>
	private bool m_playChopperSFX = false;
	
	private bool m_analyticsSessionInProgress;
	/// <summary>
	/// Holds the level code and the chopper name chosen in Start.
	/// </summary>
	private Dictionary<string, string> m_levelDictionary;
	
	void Start ()
	{
		m_levelDictionary = new Dictionary<string, string>();
		string chopper = string.Empty;
		
		// Maps chopper index 0 to 4 to a name; any other index leaves the string empty.
		if(SuperCore.instance().getChosenChopper() == 0)
		{
			chopper = "beginner";
		}
		if(SuperCore.instance().getChosenChopper() == 1)
		{
			chopper = "pro";
		}
		if(SuperCore.instance().getChosenChopper() == 2)
		{
			chopper = "double_rotor";
		}
		if(SuperCore.instance().getChosenChopper() == 3)
		{
			chopper = "super pro";
		}
		if(SuperCore.instance().getChosenChopper() == 4)
		{
			chopper = "ufo";
		}
		
		m_levelDictionary.Add("level_code", LevelHandler.getLevelCode());
		m_levelDictionary.Add("chopper", chopper);
		
		// Starting at kStateNull with a different next state makes the first Update run the entry
		// actions of PreLevel or Preview.
		m_currentState = gameState.kStateNull;
		if(SuperCore.instance().isPlayMode())
		{
			m_nextState = gameState.kStatePreLevel;
		}
		else
		{
			m_nextState = gameState.kStatePreview;
		}
		
		m_touchMonitor = new SimpleTouchMonitor();

		GameObject temp = HeliSpawnerScript.getHeli();
		// The helicopter may be absent, so every later use checks m_heliController for null.
		if(temp)
		{
			m_heliController = temp.GetComponent("HeliController") as HeliController;	
		}
		else 
		{
			m_heliController = null;
		}
		
		m_gameMonitorScript = GameObject.Find("GameMonitor").GetComponent("GameMonitorScript") as GameMonitorScript;
		GameObject GOtemp = GameObject.FindGameObjectWithTag("OOBWarning");
		m_OOBWarning = GOtemp.GetComponent("OOBWarning") as OOBWarning;

		m_superHeliController = GameObject.Find("SuperHeliController").GetComponent("SuperHeliControllerScript") as SuperHeliControllerScript;

		m_levelCompleteAudioScript = GameObject.Find("LevelCompleteSFXer").GetComponent("PlayAudio") as PlayAudio;
		m_levelCompleteNewHighscoreAudioScript = GameObject.Find("LevelCompleteNewHighscoreSFXer").GetComponent("PlayAudio") as PlayAudio;
		
		m_analyticsSessionInProgress = false;
		m_playChopperSFX = false;
	}

	void Update ()
	{
		// State change?
		if(m_currentState != m_nextState)
		{
			m_currentState = m_nextState;
			m_stateStartTime = Time.realtimeSinceStartup;
			m_stateTimer = 0;
			// Touch state is reset on each entry, before the monitor's first update in the new
			// state.
			m_touchMonitor.reset();
			
			switch(m_currentState)
			{
				case gameState.kStateInitialWait:
				{
					Time.timeScale = 1.0f;
	 				m_gameMonitorScript.deactivate();
					
					if(m_heliController != null)
					{
						m_heliController.deactivate();
					}

					PauseMenuSystem.Instance.Deactivate();
					m_OOBWarning.deactivate();
					ResultsMenuSystem.Instance.Deactivate();
					m_superHeliController.deactivate();
					m_superHeliController.disableCircles();
					m_superHeliController.disableGuideCircles();
					
	        		break;
				}
				
				case gameState.kStatePreLevel:
				{
					Time.timeScale = 1.0f;
	 				m_gameMonitorScript.deactivate();

					if(m_heliController != null)
					{
						m_heliController.deactivate();					
					}
					
					PauseMenuSystem.Instance.Deactivate();
					m_OOBWarning.deactivate();
					ResultsMenuSystem.Instance.Deactivate();
					m_superHeliController.deactivate();
					m_superHeliController.enableGuideCircles();
					
	        		break;
	    		}

				case gameState.kStatePreview:
				{
					Time.timeScale = 1.0f;

					break;
				}
				
	    		case gameState.kStatePlaying:
				{
					Time.timeScale = 1.0f;
					m_gameMonitorScript.activate();

					if(m_heliController != null) 
						{ m_heliController.activate(); }
					
					PauseMenuSystem.Instance.Activate();
					m_OOBWarning.activate();
					m_superHeliController.activate();
					m_superHeliController.enableCircles();
					m_superHeliController.disableGuideCircles();
					m_playChopperSFX = true;
					
					if(!SuperCore.instance().isPreviewMode())
					{
						TimerScript.instance.show();
					}
					
	        		break;
				}
				
	    		case gameState.kStatePaused:
				{
					// Freezing scaled time halts gameplay, while this class keeps running on real
					// time.
					Time.timeScale = 0.0f;
					
					m_gameMonitorScript.deactivate();
					
					if(m_heliController != null)
						{ m_heliController.deactivate(); }
	
					
					m_OOBWarning.deactivate();
					m_superHeliController.deactivate();
					m_superHeliController.disableCircles();
					
					m_playChopperSFX = false;

					TimerScript.instance.hide();
					
	        		break;
				}

	    		case gameState.kStatePostLevelResults:
				{
					Time.timeScale = 0.0f;
					m_gameMonitorScript.deactivate();
					
					
					if(m_heliController != null)
						{ m_heliController.deactivate(); }
	
					m_OOBWarning.deactivate();
					PauseMenuSystem.Instance.Deactivate();
					m_superHeliController.deactivate();
					m_superHeliController.disableCircles();
					m_playChopperSFX = false;
					
					// Sends the total time, whether any collision happened, and the pickup count.
					// getLastWasBest is read afterwards to pick the jingle, so the submit must
					// come first.
					SuperCore.instance().submitTime(m_gameMonitorScript.getTotalLevelTime(),
			   						    			(m_gameMonitorScript.getCollisionCount()>0),
			  						   			    m_gameMonitorScript.getPickupCount(),
			 						   			    true);
					
					if(SuperCore.instance().getLastWasBest())
					{
						m_levelCompleteNewHighscoreAudioScript.TriggerSound();
					}
					else
					{
						m_levelCompleteAudioScript.TriggerSound();
					}
					
					ResultsMenuSystem.Instance.Activate();
					TimerScript.instance.startFade();
					
	        		break;
				}

	    		case gameState.kStatePostLevelDead:
				{
					Time.timeScale = 0.0f;
					m_gameMonitorScript.deactivate();
					if(m_heliController != null)
						{ m_heliController.deactivate(); }
	
					m_OOBWarning.deactivate();
					PauseMenuSystem.Instance.Deactivate();
					m_superHeliController.deactivate();
					m_superHeliController.disableCircles();
					m_playChopperSFX = false;
					
					ResultsMenuSystem.Instance.Activate();
					TimerScript.instance.startFade();
	        		break;
	    		}

	    		default:
	        		break;
			}
		}
		else
		{
			m_stateTimer = Time.realtimeSinceStartup - m_stateStartTime;
		}

		m_touchMonitor.update();

		switch(m_currentState)
		{
			case gameState.kStateNull:
			{
				break;
			}
			
			case gameState.kStateInitialWait:
			{
				// Wait before asking for input			
				if(m_stateTimer > 0.0f)
				{
					// The state timer is 0 on the entry frame, so this waits at least one more
					// frame.
					m_nextState = FlowGO.gameState.kStatePreLevel;
				}
				
				break;
			}

			case gameState.kStatePreLevel:
			{
				bool requestPlaying = false;
				
				// Any touch starts analytics now; the Playing entry actions run on the next frame.
				if(m_touchMonitor.anyTouch())
					{ requestPlaying = true;}

				
				if(requestPlaying)
				{
					m_nextState = gameState.kStatePlaying;
					startLevel();
				}
				
				break;
			}
			
			case gameState.kStatePreview:
			{
				if(m_gameMonitorScript.isExit())
				{
					exitLevel();
				}
				else if(m_gameMonitorScript.isRestart())
				{
					restartLevel();
				}
										
				break;
			}
			
			case gameState.kStatePlaying:
			{
 				// Checks run in priority order: exit, restart, death, out of bounds, level end,
 				// then pause. Only the first match acts this frame.
 				if(m_gameMonitorScript.isExit())
				{
					exitLevel();
				}
				else if(m_gameMonitorScript.isRestart())
				{
					restartLevel();
				}
				else if(m_gameMonitorScript.isDead())
				{
					endAnalytics();
					m_nextState = FlowGO.gameState.kStatePostLevelDead;
				}
				else if(m_gameMonitorScript.isOutOfBounds())
				{
					endAnalytics();
					m_nextState = FlowGO.gameState.kStatePostLevelDead;
				}
				else if(m_gameMonitorScript.isLevelOver())
				{
					endAnalytics();
					m_nextState = FlowGO.gameState.kStatePostLevelResults;
				}
				else if(m_gameMonitorScript.isPaused())
				{
					m_nextState = FlowGO.gameState.kStatePaused;
				}
				
				break;
			}

			case gameState.kStatePaused:
			{
				if(m_gameMonitorScript.isRestart())
				{
					restartLevel();
				}
				else if(m_gameMonitorScript.isExit())
				{
					exitLevel();
				}
				else if(!m_gameMonitorScript.isPaused())
				{
					// Unpausing goes back through the Playing entry actions, which restore time
					// scale 1 and reactivate everything.
					m_nextState = FlowGO.gameState.kStatePlaying;	
				}
				
				if(Input.GetKeyDown(KeyCode.S))
				{
					Application.CaptureScreenshot("d:/screen.png");
				}
					
				break;
			}

			case gameState.kStatePostLevelResults:
			{
				if(m_gameMonitorScript.isRestart())
				{
					restartLevel();
				}
				break;
			}

			case gameState.kStatePostLevelDead:
			{
				if(m_gameMonitorScript.isRestart())
				{
					restartLevel();
				}
				break;
			}

			default:
			{
				break;
			}
		}
		
		MouseCursorScript.Update();
	}
	
	private void startLevel()
	{
		beginAnalytics();
	}

	private void restartLevel()
	{
		endAnalytics();
		// Reloads the current scene; RotorRotate.powered is a static and is reset here by hand.
		Application.LoadLevel(Application.loadedLevel);
		RotorRotate.powered = false;
	}
	
	private void exitLevel()
	{
		endAnalytics();
		Application.LoadLevel("MenuScene");
		RotorRotate.powered = false;
	}
	
	private void beginAnalytics()
	{
		m_analyticsSessionInProgress = true;
	}
	
	/// <summary>
	/// Safe to call repeatedly; several exit paths call it after the session has already ended.
	/// </summary>
	private void endAnalytics()
	{
		if(m_analyticsSessionInProgress)
		{
			m_analyticsSessionInProgress = false;
		}
	}
	
	public bool isChopperSFXEnabled()
	{
		return m_playChopperSFX;
	}
}
