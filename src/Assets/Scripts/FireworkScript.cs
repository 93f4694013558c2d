/*
 * Runs a repeating firework cycle. After a random wait, the object jumps to a random point near
 * the object tagged Spawn, restarts every child particle system and rises. After m_duration
 * seconds it stops them and picks a new wait. m_time serves as the clock for both phases and is
 * reset at each switch.
 */
using System;
using UnityEngine;

public class FireworkScript : MonoBehaviour
{
	private Vector3 m_spawnPoint    = Vector3.zero;
	public  float   m_spawnRadius   = 5.0f;
	public  float   m_spawnHeightRand = 1;
	
	private float   m_time;
	private float   m_delay;
	private bool    m_on;
	private System.Random m_rand;
	/// <summary>
	/// Shared by all instances and bumped on each Awake, so every firework gets a differently
	/// seeded generator, and the same order of wakes repeats the same sequences.
	/// </summary>
	private static int seed = 76;
	
	public float m_minimumDelay;
	public float m_maximumDelay     = 5.0f;
	
	public bool  m_firstDelayZero;
	public float m_duration         = 10.0f;
	
	private ParticleSystem[] m_particleSystems;
	
	public float m_initialSpeed     = 5.0f;
	public float m_acceleration     = 5.0f;
	
	private float m_workSpeed;
	
	private void Awake()
	{
		m_rand = new System.Random(seed++);
		m_particleSystems = gameObject.GetComponentsInChildren<ParticleSystem>();
		
		GameObject temp = GameObject.FindGameObjectWithTag("Spawn");
		m_spawnPoint = new Vector3(temp.transform.position.x, temp.transform.position.y, temp.transform.position.z);
	}
	
	void Start ()
	{
		m_time = 0;
		if(m_firstDelayZero)
		{
			m_delay = 0;
		}
		else 
		{
			// Uniform between the two limits; e.g. min 1 and max 5 gives a wait between 1 and 5
			// seconds.
			m_delay = m_minimumDelay + (float)m_rand.NextDouble() * (m_maximumDelay - m_minimumDelay);
		}
		
		m_on = false;
	}
	
	void Update ()
	{		
		m_time += Time.deltaTime;
		
		if(m_on)
		{
			// For the first 2 seconds of flight, speed grows by m_acceleration per second. After
			// that it is multiplied by 0.97 each frame, so the slowdown depends on frame rate.
			if(m_time < 2)
			{
				m_workSpeed += m_acceleration * Time.deltaTime;
			}
			else 
			{
				m_workSpeed *= 0.97f;
			}
			
			transform.position += new Vector3(0, m_workSpeed * Time.deltaTime, 0);
			
			if(m_time > m_duration)
			{
				m_delay = m_minimumDelay + (float)m_rand.NextDouble() * (m_maximumDelay - m_minimumDelay);
				
				m_on = false;
				m_time = 0;
				StopParticles();
			}
		}
		else 
		{
			if(m_time - m_delay > 0)
			{
				m_on = true;
				m_time = 0;
				StartParticles();
			}
		}
	}
	
	private void StartParticles()
	{
		float x = (float)m_rand.NextDouble() * 2 - 1;
		x *= m_spawnRadius;
		
		float z = (float)m_rand.NextDouble() * 2 - 1;
		// Depth spread is a fifth of the sideways spread; with radius 5, x lies in [-5, 5) and z
		// in [-1, 1).
		z *= m_spawnRadius * 0.2f;
		
		// NextDouble() - 1 lies in [-1, 0), so this offset only ever lowers the spawn point, by up
		// to m_spawnHeightRand.
		float y = (float)m_rand.NextDouble() * 1 - 1;
		y *= m_spawnHeightRand;
		transform.position = m_spawnPoint + new Vector3(x, y, z);
		
		foreach(ParticleSystem system in m_particleSystems)
		{
			// Clearing first drops particles left over from the previous burst before the new one
			// plays.
			system.Clear();
			system.Play();
		}
		
		m_workSpeed = m_initialSpeed;
	}
	
	private void StopParticles()
	{
		foreach(ParticleSystem system in m_particleSystems)
		{
			system.Clear();
			system.Stop();
		}
	}
}
