/*
 * Tracks health for an object registered with the bullet system; when damage takes health to zero
 * or below it broadcasts onDeath, and the object deactivates about two seconds later.
 */
using UnityEngine;

public class DamageScript : MonoBehaviour
{
	private bool m_dying;
	public int m_health = 100;
	
	private float m_deathTimer = 2;
	
	public void Awake() 
    {
		// Register with the bullet manager so we can receive damage
	    BulletSystemScript.m_instance.registerDamageableGO(this.gameObject, this);
	}

	
	public void onDamage(BulletDescription bulletDescription)
	{
		// Damage after death is ignored, so onDeath is broadcast once.
		if(m_dying == false)
		{
			m_health -= bulletDescription.m_damage;
			
			if(m_health<=0)
				gameObject.BroadcastMessage("onDeath", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void onDeath()
	{
		m_dying = true;
		m_deathTimer = 2;
	}
	
	public void Update()
	{
		if(m_dying == true)
		{
			m_deathTimer -= Time.deltaTime;
		  
			if(m_deathTimer<0)
			{
				gameObject.SetActive(false);		                    
			}
		}
	}
}
