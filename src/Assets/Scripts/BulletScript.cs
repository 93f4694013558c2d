/*
 * Copies inspector damage settings into a BulletDescription. After each spawn, it sends that
 * description once, as an onDamage message, to the first object the bullet collides with.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour {
    public int m_damage = 30;
    public bool m_playerBullet = true;
    private bool m_inflictDamage = true;

    public BulletDescription m_bulletDescription = new BulletDescription();

    void Awake () {
        m_bulletDescription.m_damage = m_damage;
        m_bulletDescription.m_playerBullet = m_playerBullet;
    }

    void onSpawn() {
        m_inflictDamage = true;
    }

    void OnCollisionEnter( Collision collision ) { 
        if ( m_inflictDamage ) {
            // After its first hit, the bullet falls under gravity.
            rigidbody.useGravity = true;
            collision.gameObject.SendMessage( "onDamage", m_bulletDescription, SendMessageOptions.DontRequireReceiver );
            m_inflictDamage = false;
        }
    }

}
