/*
 * Pools the particle systems on this object's children and plays a short burst at a requested
 * position. requestSpark only records a position. The next Update takes the next child in
 * round-robin order, moves it there and turns its emission on. Each active child has its emission
 * turned off again once its time passes m_sparkDuration seconds. Only one request is kept between
 * updates, so a second call before Update replaces the first position. The static instance points
 * to the last script whose Start ran.
 */
using UnityEngine;

public class SparkerScript : MonoBehaviour
{
    static public SparkerScript instance = null;

	// Use this for initialization
	void Start ()
    {
        instance = this;

		m_currentSparker = 0;

        m_numberOfSparkers = transform.childCount;
        // Sparker is a struct, so each element is written in place through m_sparkers[cc] rather
        // than through a copy.
        m_sparkers = new Sparker[m_numberOfSparkers];

        for (int cc = 0; cc < m_numberOfSparkers; cc++)
        {
			Transform child = transform.GetChild(cc);
			
            m_sparkers[cc].m_gameObject = child.gameObject;
            m_sparkers[cc].m_particleGenerator = child.gameObject.GetComponent<ParticleSystem>();

            m_sparkers[cc].m_particleGenerator.Play();
			// Each system keeps playing with emission off, so a spark only needs emission switched
			// back on.
			m_sparkers[cc].m_particleGenerator.enableEmission = false;

            m_sparkers[cc].m_time = 0.0f;
            m_sparkers[cc].m_active = false;
		}

        m_sparkRequest = false;

	}

	public struct Sparker
	{
		public GameObject	m_gameObject;
		public ParticleSystem	m_particleGenerator;
		public float		m_time;
		public bool			m_active;
	}

	int						m_numberOfSparkers;
	int						m_currentSparker;
	Sparker[]				m_sparkers;



	bool					m_sparkRequest;
	Vector3					m_requestPosition;
	
	public float			m_sparkDuration;
	
	// Update is called once per frame
	void Update ()
	{
		for (int cc = 0; cc < m_numberOfSparkers; cc++)
        {
            if (m_sparkers[cc].m_active)
            {
                m_sparkers[cc].m_time += Time.deltaTime;

                if (m_sparkers[cc].m_time > m_sparkDuration)
                {
                    m_sparkers[cc].m_active = false;
                    m_sparkers[cc].m_particleGenerator.enableEmission = false;
                }
            }
		}
        
		if (m_sparkRequest == true)
        {
            m_sparkRequest = false;

            // get next one of the particle emitters
            m_currentSparker++;

            // The index is advanced before use and starts at 0, so the first spark uses child 1;
            // with three children the order is 1, 2, 0, 1.
            if (m_currentSparker >= m_numberOfSparkers)
                m_currentSparker = 0;

            m_sparkers[m_currentSparker].m_active = true;
            m_sparkers[m_currentSparker].m_time = 0.0f;

            m_sparkers[m_currentSparker].m_gameObject.transform.position = m_requestPosition;

            m_sparkers[m_currentSparker].m_particleGenerator.Simulate(0.005f, false);
			m_sparkers[m_currentSparker].m_particleGenerator.Play();
			m_sparkers[m_currentSparker].m_particleGenerator.enableEmission = true;
		}
	}

    public void requestSpark(Vector3 position)
    {
        m_sparkRequest = true;
        m_requestPosition = position;
	}
}
