/*
 * Reloads the current level once the left and right mouse buttons have been held together for over
 * one second. Releasing either button resets the count.
 */
using UnityEngine;

public class CheapResetter : MonoBehaviour {
    private float m_resetTimer;

	void Start () {
        m_resetTimer = 0.0f;
	}
	void FixedUpdate () {
        
        bool wantToReset = false;
        if ( Input.GetMouseButton(0) && Input.GetMouseButton(1) ) {
            wantToReset = true;
        }

        if ( wantToReset ) {
            m_resetTimer += Time.deltaTime;
        } else {
            m_resetTimer = 0;
        }
        if ( m_resetTimer > 1.0f ) {
            Application.LoadLevel(Application.loadedLevel);
        }
	}
}
