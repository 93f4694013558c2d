/*
 * Exposes steering values X and Y through a static instance set in Awake. BoatScript fetches that
 * instance in Start, registers itself in m_boat, and reads getX and getY every physics step.
 */
using UnityEngine;

public class BoatControllerScript : MonoBehaviour {
    public static BoatControllerScript m_instance = null;
    protected float m_X;
    protected float m_Y;
    protected bool m_active;

    public BoatScript m_boat;

    public void Awake() {
        m_instance = this;
    }
    public void reset() {
        m_X = 0;
        m_Y = 0;
        m_active = true;
    }

    public float getX() {
        return m_X;
    }
    public float getY() {
        return m_Y;
    }
    public void activate() {
        m_active = true;
    }
    public void deactivate() {
        m_active = false;
    }
}
