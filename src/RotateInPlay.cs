/*
 * Turns its object about a single axis: once in Awake by m_offset degrees, then each frame at
 * speed degrees per second while the game monitor is active or preview mode is on. m_localAxes
 * picks whether the object's own axes or the world axes are used, and only the first set flag
 * among up, forward and right takes effect. m_aroundUp defaults to true, so it must be cleared to
 * use forward or right.
 */
using UnityEngine;

//----------------------------------------------------------------------------------------------------------------
public class RotateInPlay : MonoBehaviour {

    public float speed;
    GameMonitorScript m_gameMonitorScript;
    public bool m_aroundUp = true;
    public bool m_aroundForward = false;
    public bool m_aroundRight = false;
    public float m_offset = 0.0f;
    public bool m_localAxes = false;
    // Use this for initialization

    //----------------------------------------------------------------------------------------------------------------
    void Awake()
    {
        // An object named "GameMonitor" must exist when Awake runs, because Find's result is used
        // directly.
        m_gameMonitorScript = GameObject.Find("GameMonitor").GetComponent("GameMonitorScript") as GameMonitorScript;

        // The starting offset is applied only once; the default m_offset of 0 leaves the object's
        // rotation as it was.
        if (m_localAxes)
        {
            if (m_aroundUp)
            {
                // Multiplying the axis by the angle gives an Euler vector with that many degrees
                // on a single axis, the local-space way of turning by m_offset.
                transform.Rotate(Vector3.up * m_offset, Space.Self);
            }
            else if (m_aroundForward)
            {
                transform.Rotate(Vector3.forward * m_offset, Space.Self);
            }
            else if (m_aroundRight)
            {
                transform.Rotate(Vector3.right * m_offset, Space.Self);
            }
        }
        else
        {
            if (m_aroundUp)
            {
                transform.Rotate(Vector3.up, m_offset, Space.World);
            }
            else if (m_aroundForward)
            {
                transform.Rotate(Vector3.forward, m_offset, Space.World);
            }
            else if (m_aroundRight)
            {
                transform.Rotate(Vector3.right, m_offset, Space.World);
            }
        }
    }


    //----------------------------------------------------------------------------------------------------------------
    void Update () {

        if (m_gameMonitorScript)
        {
            if (m_gameMonitorScript.isActive() || SuperCore.instance().isPreviewMode())
            {
                // Scaling by Time.deltaTime makes the turn depend on time rather than frame rate;
                // speed 90 gives a quarter turn per second in both modes.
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
                        transform.Rotate(Vector3.right * Time.deltaTime * speed, Space.Self);
                    }
                }
                else
                {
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
