/*
 * Swaps the player's vehicle on landing: a chopper touching the pad requests a truck at the truck
 * spawn point, and a truck requests a chopper at the chopper spawn point. After one swap the pad
 * is disarmed until a chopper or truck leaves its trigger.
 */
using UnityEngine;

public class HelipadScript : MonoBehaviour
{
	public GameObject m_truckSpawnGO;
	public GameObject m_chopperSpawnGO;
	private bool m_active = true;

	void OnCollisionEnter(Collision collision)
	{
		if (m_active == true)
		{
			// Detect collision position.
			foreach (ContactPoint contact in collision.contacts)
			{
				GameObject go = contact.otherCollider.gameObject;
				if (go.tag == "Chopper")
				{
					Debug.Log ("Chopper hit pad.");
					VehicleManagerScript.m_instance.requestTruck(m_truckSpawnGO.transform.position);
					m_active = false;
					break;
				}
				if (go.tag == "Truck")
				{
					Debug.Log ("Truck hit pad.");
					VehicleManagerScript.m_instance.requestChopper(m_chopperSpawnGO.transform.position);
					m_active = false;
					break;
				}
			}
		}
    }

    void OnTriggerExit(Collider other)
    {
        Debug.Log("OnTriggerExit!");
        if (other.tag == "Chopper" || other.tag == "Truck")
        {
            Debug.Log("Player exited!");
            // Re-arms the pad so the next vehicle to arrive can swap again.
            m_active = true;
        }
    }
}
