/*
 * Moves its object each frame while the game monitor reports the game as active or the game is in
 * preview mode, and leaves it still otherwise. Only the first set axis flag counts, in the order
 * up, forward, right, so m_aroundUp, which defaults to true, has to be cleared to use another
 * axis. In local mode the right-axis case sets the local X angle to a sine swing for a rocking
 * motion; every other case turns the object steadily at speed degrees per second.
 */
using UnityEngine;

//----------------------------------------------------------------------------------------------------------------
public class RockInPlay : MonoBehaviour {

    public float speed;
    public float m_maximumDeflection;
    GameMonitorScript m_gameMonitorScript;
    public bool m_aroundUp = true;
    public bool m_aroundForward = false;
    public bool m_aroundRight = false;
    public float m_offset = 0.0f;
    public bool m_localAxes = false;
    /// <summary>
    /// Counts only time that passes while motion is allowed, so the sine swing carries on from
    /// where it stopped after a pause.
    /// </summary>
    private float m_timer;
    // Use this for initialization
    //----------------------------------------------------------------------------------------------------------------
    void Awake()
    {
        m_timer = 0.0f;

        // GameObject.Find returns null when no object named "GameMonitor" exists, so that object
        // must be in the scene when Awake runs.
        m_gameMonitorScript = GameObject.Find ("GameMonitor").GetComponent("GameMonitorScript") as GameMonitorScript;
    }


    //----------------------------------------------------------------------------------------------------------------
    void Update()
    {
        // A missing GameMonitorScript component leaves this reference null, and then the object
        // never moves.
        if (m_gameMonitorScript)
        {
            if (m_gameMonitorScript.isActive() || SuperCore.instance().isPreviewMode())
            {
                m_timer += Time.deltaTime;
                if (m_localAxes)
                {
                    if (m_aroundUp)
                    {
                        transform.Rotate(Vector3.up * Time.deltaTime * speed, Space.Self);
                    }
                    else if (m_aroundForward)
                    {
                        transform.Rotate(Vector3.forward * Time.deltaTime * speed, Space.Self);
                    }
                    else if (m_aroundRight)
                    {
                        // Mathf.Sin takes radians, so speed sets the swing frequency; for example,
                        // speed 2 and deflection 10 give 10 degrees at a timer of about 0.785 s
                        // and repeat about every 3.14 s.
                        transform.localEulerAngles =
                            new Vector3(
                            Mathf.Sin(m_timer * speed) * m_maximumDeflection,
                            transform.localEulerAngles.y,
                            transform.localEulerAngles.z);
                    }
                }
                else
                {
                    // In world mode all three axes turn steadily about the world axis, including
                    // right, which swings in local mode.
                    if (m_aroundUp)
                    {
                        transform.Rotate(Vector3.up, Time.deltaTime * speed, Space.World);
                    }
                    else if (m_aroundForward)
                    {
                        transform.Rotate(Vector3.forward, Time.deltaTime * speed, Space.World);
                    }
                    else if (m_aroundRight)
                    {
                        transform.Rotate(Vector3.right, Time.deltaTime * speed, Space.World);
                    }
                }
                
            }
        }
    }
}
