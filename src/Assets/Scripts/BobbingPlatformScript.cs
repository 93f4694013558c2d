/*
 * Moves the object's local Y on a sine wave around its starting height. m_frequencyIsh acts as
 * cycles per second, and m_phase is a fraction of one period.
 */
using UnityEngine;

public class BobbingPlatformScript : MonoBehaviour {

    public float m_amplitude;
    public float m_frequencyIsh;
    public float m_phase;

	private Vector3 m_originalLocalPosition;
	private float m_time;

    void Start () {
        m_originalLocalPosition = transform.localPosition;
		m_time = 0;
		// Applies the first offset before any frame is drawn.
		Update();
    }
	
	void Update () {
		m_time += Time.deltaTime;
		Vector3 lp = transform.localPosition;

		float period = 1.0f/m_frequencyIsh;
        float val = (m_time+m_phase*period)*6.284f;

		lp.y = m_originalLocalPosition.y + Mathf.Sin(val*m_frequencyIsh)*m_amplitude;
        transform.localPosition = lp;
    }
}
