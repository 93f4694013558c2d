/*
 * Hides a bird when a collider tagged Chopper enters its trigger and plays its particle effect.
 * Update then counts down m_deactivationDuration seconds and disables the whole object.
 */
using UnityEngine;

public class BirdScript : MonoBehaviour {
    private bool m_alive = true;
    private float m_timer = -1;

    public float m_deactivationDuration = 3.0f;
    public GameObject m_renderGO;
    public ParticleSystem m_particles;

    void Awake () {
        reset();
    }
    void reset() {
        m_alive = true;
        m_timer = -1;
    }

    void OnTriggerEnter( Collider other ) {
        if ( m_alive && other.tag == "Chopper") {
            m_renderGO.SetActive(false);
            m_particles.Play();

            m_timer = m_deactivationDuration;
            m_alive = false;

            // Turning the collider off stops further trigger hits while the particles play.
            collider.enabled = false;
        }
    }

    void Update () {
        if ( !m_alive ) {
            m_timer -= Time.deltaTime;
            if ( m_timer < 0 ) {
                gameObject.SetActive(false);
            }
        }
    }
}
