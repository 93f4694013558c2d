/*
 * Maps the arrow keys, R, Space and C to accelerator, brake, handbrake, reverse and steering
 * values each frame. At start it makes m_bodyGO the DynamicCameraMover target.
 */
using UnityEngine;

public class CarControlScript : MonoBehaviour {
    public GameObject m_bodyGO;

    public float m_accelerator;
    public float m_brake;
    public float m_handbrake;
    public float m_steering;
    public bool m_reverse = false;
    public float m_visualSteering = 0.0f;

    void Start () {
        m_visualSteering = 0.0f;
        DynamicCameraMover.m_instance.setTarget( m_bodyGO );
    }
    void Update () {

        if (Input.GetKey(KeyCode.UpArrow)) {
            m_accelerator = 1.0f;
        } else {
            m_accelerator = 0.0f;
        }
        // R overrides Up: holding both gives an accelerator of -1 with m_reverse set.
        if (Input.GetKey(KeyCode.R)) {
            m_accelerator = -1.0f;
            m_reverse = true;
        } else {
            m_reverse = false;
        }
        if (Input.GetKey(KeyCode.DownArrow)) {
            m_brake = 1.0f;
        } else {
            m_brake = 0.0f;
        }
        if (Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.C)) {
            m_handbrake = 1.0f;
        } else {
            m_handbrake = 0.0f;
        }

        // Left wins when both arrows are held.
        if (Input.GetKey(KeyCode.LeftArrow) ) {
            m_steering = -1.0f;
        } else if (Input.GetKey(KeyCode.RightArrow)) {
            m_steering = 1.0f;
        } else {
            m_steering = 0.0f;
        }

        // The visual value closes 5% of the remaining gap each frame, so it depends on frame rate.
        // Moving from 0 toward 1, it reads 0.05, then 0.0975, then about 0.143.
        m_visualSteering = Mathf.Lerp(m_visualSteering, m_steering, 0.05f );
	}
}
