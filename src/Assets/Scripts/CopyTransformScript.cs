/*
 * Copies the target's position and rotation in LateUpdate, after Update-driven movement for this
 * frame.
 */
using UnityEngine;

public class CopyTransformScript : MonoBehaviour 
{
	public GameObject	m_targetGO;
	
	void LateUpdate () 
	{
		if( m_targetGO != null )
		{
			this.transform.position = m_targetGO.transform.position;
			this.transform.rotation = m_targetGO.transform.rotation;
		}
	}
}
