/*
 * Plain data handed to hit objects: damage amount and whether the player fired it.
 */
using UnityEngine;

public class BulletDescription {
	public BulletDescription() {

    }
    public int m_damage;
    public bool m_playerBullet;
}
