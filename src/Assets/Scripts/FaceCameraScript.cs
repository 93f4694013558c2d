/*
 * Each frame turns this object to match the rotation of the camera CameraManager holds, doing
 * nothing while none is set.
 */
using UnityEngine;

public class FaceCameraScript : MonoBehaviour
{
	void Update()
	{
		if(CameraManager.m_cameraToLookAt != null)
		{
			transform.LookAt(transform.position + 
							 CameraManager.m_cameraToLookAt.transform.rotation * Vector3.forward, 
							 CameraManager.m_cameraToLookAt.transform.rotation * Vector3.up); 
		}
	}
}
