/*
 * Drives the out-of-bounds warning on the game monitor as the helicopter crosses this trigger.
 * Leaving the volume calls notifyOutOfBoundsWarning, and entering calls
 * unnotifyOutOfBoundsWarning. The heli object and monitor are looked up once in Start, and
 * colliders other than the heli are ignored.
 */
using UnityEngine;

public class OutOfBoundsWarningScript : MonoBehaviour
{
	private GameObject			m_heliGO;
	private GameMonitorScript	m_gameMonitorScript;
	
	//==========================================================
	// Start
	//==========================================================
	void Start ()
	{
		m_heliGO = HeliSpawnerScript.getHeli();
		m_gameMonitorScript = GameObject.Find("GameMonitor").GetComponent("GameMonitorScript") as GameMonitorScript;
	}

	//==========================================================
	// OnTriggerEnter
	//	Notified when trigger entered.
	//==========================================================
	void OnTriggerEnter(Collider other)
	{
		if( other.gameObject == m_heliGO )
		{
			m_gameMonitorScript.unnotifyOutOfBoundsWarning();
		}
	}

	//==========================================================
	// OnTriggerExit
	//	Notified when trigger exited.
	//==========================================================
	void OnTriggerExit(Collider other)
	{
		if( other.gameObject == m_heliGO )
		{
			m_gameMonitorScript.notifyOutOfBoundsWarning();
		}
	}
}
