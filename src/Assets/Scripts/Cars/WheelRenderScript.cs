using UnityEngine;

public class WheelRenderScript : MonoBehaviour 
{
	// Wheel colliders have their own simulation that isn't great for visuals, so we have them follow a decoy.
	public GameObject g_colliderGO;

	// This decoy is a child of the car, and so always precisely follows the car's position and rotation, which we use for the wheel's up-vector.
	public GameObject g_bodyGO;
	
	// Called once per frame, after all Update calls
	void LateUpdate () 
	{
		// Both references are optional. While either is unset, the visual wheel stays where it is.
		if (null != g_colliderGO && g_bodyGO != null)
		{
			// Follow both the position and the rotation of the wheel collider, and rotate it by the control wheel to give it steering visuals.
			transform.position = g_colliderGO.transform.position;
			// Rotation comes from the body, not the collider, so the collider's spin is never
			// shown. Steering turns about the body's up axis: for example, 0.5 steering × 30 gives
			// 15 degrees.
			transform.rotation = Quaternion.AngleAxis(m_controls.m_visualSteering * m_visualSteer, g_bodyGO.transform.up) * g_bodyGO.transform.rotation;
		}
	}

	public CarControlScript m_controls;
	public float m_visualSteer;
}
