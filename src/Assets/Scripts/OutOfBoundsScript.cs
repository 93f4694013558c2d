/*
 * Reports the helicopter leaving this trigger volume. Start caches the heli object from
 * HeliSpawnerScript and finds the GameMonitor and OOBSFXer objects by name. OnTriggerExit acts
 * only when the leaving collider is that heli and the monitor reports active: it logs the event,
 * notifies the monitor and plays the out-of-bounds sound.
 */
using UnityEngine;

public class OutOfBoundsScript : MonoBehaviour
{
	private GameObject			m_heliGO;
	private GameMonitorScript	m_gameMonitorScript;
	private PlayAudio			m_OOBAudioScript;
	
	//=================================================================
	// Start
	//=================================================================
	void Start()
	{
		m_heliGO = HeliSpawnerScript.getHeli();
		m_gameMonitorScript = GameObject.Find("GameMonitor").GetComponent("GameMonitorScript") as GameMonitorScript;
		m_OOBAudioScript = GameObject.Find("OOBSFXer").GetComponent("PlayAudio") as PlayAudio;
	}

	//=================================================================
	// OnTriggerExit
	//	Handle triggers.
	//=================================================================
	void OnTriggerExit(Collider other)
	{
		if( other.gameObject == m_heliGO )
		{
			if( m_gameMonitorScript.isActive() == true )
			{
				string s = string.Format("Out of bounds! {0} {1}", other.gameObject, m_heliGO);
				Debug.Log(s);
				m_gameMonitorScript.notifyOutOfBounds();
				m_OOBAudioScript.TriggerSound();
			}
		}
	}
}
