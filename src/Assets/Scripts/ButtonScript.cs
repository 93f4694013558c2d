/*
 * Shows an on-screen button that fades in after a one-second wait and follows the left mouse
 * button through a state machine. It fades out after a release inside the button, and any release
 * while it is hidden brings it back. Update computes this frame's hit and touch flags, applies
 * entry actions when the state changed, runs the current state, then stores the touch flag for
 * edge detection. OnGUI draws the face and a label at alpha squared. Both methods also forward to
 * a dalberenButton.
 */
using UnityEngine;

public class ButtonScript : MonoBehaviour {
    private bool m_buttonPressed = false;
    private bool m_wastouched = false;

    public Texture m_unpressedTexture;
    public Texture m_pressedTexture;
    public Texture m_labelTechniqueTexture;

    private float m_alpha = 1;
    private enum state { kstate_null, kstate_initial_wait, kstate_appear, kstate_active, kstate_pressed, kstate_pop_back, kstate_disappear, kstate_inactive };

    /// <summary>
    /// A change is written to m_nextState and takes effect at the top of the next Update, where
    /// entry actions run and m_stateTimer restarts from 0.
    /// </summary>
    private state m_currentState;
	private state m_nextState;
	private float m_stateTimer;

    private dalberenButton button0;

    void Start () {
        button0 = new dalberenButton(m_unpressedTexture, Screen.width / 2, 400);

        button0.Start();

        m_buttonPressed = false;
		m_wastouched = false;

        m_alpha = 1;

        // Starting with different current and next states forces kstate_initial_wait's entry
        // actions on the first Update.
        m_currentState = state.kstate_null;
        m_nextState = state.kstate_initial_wait;
    }

    private bool isPointInButton( Vector3 point ) {
        // The hit box is the unpressed texture drawn 100 pixels from the top, mirrored because
        // mouse Y counts from the bottom. For example, a 64-high texture on a 600-high screen
        // gives textureY 600 - (100 - 32) = 532 and textureY2 468.
        int textureX = Screen.width / 2 - m_unpressedTexture.width / 2;
        int textureX2 = Screen.width / 2 + m_unpressedTexture.width / 2;

        int textureY = Screen.height - (100 - m_unpressedTexture.height / 2 );
        int textureY2 = textureY - m_unpressedTexture.height;

        // hit test with screen space mouse
        if ( ( point.x >= textureX && point.x <= textureX2 ) &&
             ( point.y >= textureY2 && point.y <= textureY ) ) {
		    return true;
	    }
        return false;
    }


    void Update () {
        bool istouched = false;
        bool justtouched = false;
        bool isinbutton = false;
        if ( isPointInButton( Input.mousePosition ) ) {
            isinbutton = true;
        }

        if ( Input.GetMouseButton(0) ) {
            istouched = true;
        } else {
            // justtouched marks the first frame after a release, not a press.
            if ( m_wastouched ) {
                justtouched = true;
            }
        }

        if ( m_currentState != m_nextState ) {
			m_currentState = m_nextState;
			switch ( m_currentState ) {
				case state.kstate_initial_wait : {
					m_alpha = 0;
					m_buttonPressed = false;
				} break;
				case state.kstate_appear : {
					m_alpha = 0;
					m_buttonPressed = false;
				} break;
				case state.kstate_pop_back : {
					m_buttonPressed = false;
				} break;
			}
			// The entering frame adds no time to m_stateTimer.
			m_stateTimer = 0;
		} else {
			m_stateTimer += Time.deltaTime;
		}

		switch ( m_currentState ) {
			case state.kstate_initial_wait : {
				if ( m_stateTimer > 1.0f ) {
					m_nextState = state.kstate_appear;
				}
			} break;
			case state.kstate_appear : {
				// Fades in over 0.3 seconds; at 60 frames per second each frame adds about 0.056.
				m_alpha += (Time.deltaTime/0.3f);
				if ( m_alpha > 1.0f ) {
					m_alpha = 1.0f;
					m_nextState = state.kstate_active;
				}
			} break;
			case state.kstate_active : {
                // A press counts only on the frame the mouse goes down inside the button, so
                // dragging in while already held does nothing.
                if ( isinbutton && istouched && !m_wastouched ) {
					m_buttonPressed = true;
					m_nextState = state.kstate_pressed;
                    audio.Play();
                }
			} break;
			case state.kstate_pressed : {
                // While held, the pressed look follows whether the pointer is over the button,
                // with a sound on each change.
                if ( istouched ) {
                    bool wasPressed = m_buttonPressed;
                    if ( isinbutton ) {
                        m_buttonPressed = true;
                    } else {
                        m_buttonPressed = false;
                    }
                    if ( wasPressed != m_buttonPressed ) {
                        audio.Play();
                    }
				} 
                // A release inside completes the click, while a release outside cancels back to
                // kstate_active.
                if ( justtouched ) {
                    if ( isinbutton ) {

					    m_nextState = state.kstate_pop_back;
                        audio.Play();
                    } else {
					    m_nextState = state.kstate_active;
                        m_buttonPressed = false;
                    }
                }
			} break;
			case state.kstate_pop_back : {
				m_buttonPressed = false;
				if ( m_stateTimer > 0.15f ) {
					m_nextState = state.kstate_disappear;
				}
			} break;
			case state.kstate_disappear : {
                m_alpha -= (Time.deltaTime/0.3f);
				if ( m_alpha < 0 ) {
					m_alpha = 0;
					m_nextState = state.kstate_inactive;
				}
			} break;
			case state.kstate_inactive : {
				// From kstate_inactive, a release anywhere makes the button reappear.
				if ( justtouched ) {
					m_nextState = state.kstate_appear;
				}
			} break;
		}
        m_wastouched = istouched;

        // button0 gets a fixed 1/60-second step rather than Time.deltaTime.
        if ( button0 != null ) { button0.Update( 1.0f/60.0f ); }
	}

	void OnGUI() {
		// Drawing only during Repaint skips the layout and input passes that OnGUI also receives.
		if ( Event.current.type.Equals( EventType.Repaint ) ) {
            Texture t = null;
            int offset = 0;
			if ( m_buttonPressed ) {
                t = m_pressedTexture;
                // The label sits 8 pixels lower when pressed and 3 pixels lower otherwise, moving
                // with the button face.
                offset = 8;
			} else {
                t = m_unpressedTexture;
                offset = 3;
			}

            // Squaring alpha makes fades start slowly: an alpha of 0.5 draws at 0.25 opacity.
            GUI.color = new Color(1,1,1,m_alpha*m_alpha);

            int x = Screen.width / 2 - t.width / 2;
            int y = 100 - t.height / 2;
            GUI.DrawTexture(new Rect(x, y , t.width, t.height), t, ScaleMode.ScaleToFit, true, 0 );
			
            t = m_labelTechniqueTexture;
            x = Screen.width / 2 - t.width / 2;
            y = 100 - t.height / 2;
            GUI.DrawTexture(new Rect(x, y + offset , t.width, t.height), t, ScaleMode.ScaleToFit, true, 0 );

            if ( button0 != null ) { button0.OnGUI(); }
		}
	}
}
