/*
 * Turns fire requests into a rate-limited m_fire flag. BulletSystemScript consumes and clears that
 * flag when it launches a bullet from m_spawnGO.
 */
using UnityEngine;

public class BulletGeneratorScript : MonoBehaviour {
    public GameObject m_spawnGO;
    public int m_maximumNumberOfConcurrentBullets = 1;
    public float m_bulletSpawnSpeed = 4;
    public bool m_fire = false;

    private bool m_fireRequest = false;
    private float m_fireTimer = -1;



    public float m_fireCooldownTime = 1.0f;
    public bool m_spawnWithGravityEnabled = false;

    void Awake() {
        // Relies on BulletSystemScript.m_instance already being set when this Awake runs.
        BulletSystemScript.m_instance.registerBulletGenerator(this);
    }


    public void requestFire( bool spawnWithGravityEnabled ) {
        m_fireRequest = true;
        m_spawnWithGravityEnabled = spawnWithGravityEnabled;
    }

    void Update () {
        if ( m_fireTimer < 0 ) {
            if ( m_fireRequest )
            {
                m_fire = true;
                m_fireTimer = m_fireCooldownTime;
            }
        } else {
            m_fireTimer -= Time.deltaTime;
        }

        // Requests last one frame only, so any request made during the cooldown is dropped rather
        // than queued.
        m_fireRequest = false;
    }
}
