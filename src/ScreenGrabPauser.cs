/*
 * Freezes the game by setting Time.timeScale to 0 once m_pauseTime seconds of scaled time have
 * passed since Start.
 */
using UnityEngine;


//----------------------------------------------------------------------------------------------------------------
public class ScreenGrabPauser : MonoBehaviour {
    private float time;
    public float m_pauseTime = 0.5f;


    //----------------------------------------------------------------------------------------------------------------
    void Start () {
    time = 0.0f;
    }

    //----------------------------------------------------------------------------------------------------------------
    void Update () {

        time += Time.deltaTime;
        if (time > m_pauseTime)
        {
            // With timeScale at 0, Time.deltaTime is also 0, so time stops growing and this line
            // runs again every frame, keeping the game frozen.
            Time.timeScale = 0;
        }
    }
}
