using UnityEngine;

public class PowerupHookAttachScript : MonoBehaviour
{
	private GameObject m_attachGO;

	// Use this for initialization
	void Start ()
	{
		// Takes the first direct child tagged AttachPoint. Deeper descendants are not searched,
		// and with no match the hook stays where it is.
		GameObject heli = HeliSpawnerScript.getHeli();
		if(heli)
		{
			// find matching named powerup hook attach point
			for (int i = 0; i < heli.transform.childCount; ++i)
			{
				Transform child = heli.transform.GetChild(i);
				
				GameObject go = child.gameObject;

				// attach point
				if(go.tag == "AttachPoint")
				{
					m_attachGO = go;
					break;
				}
			}
		}
	}
	
	// Update is called once per frame
	void FixedUpdate ()
	{
		if(m_attachGO)
		{
			transform.position = m_attachGO.transform.position;
		}
	}
}
