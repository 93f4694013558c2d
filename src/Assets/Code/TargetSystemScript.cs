using UnityEngine;

//Holds the target button state that the SuperHeliController sets
public class TargetSystemScript : MonoBehaviour
{
	public static TargetSystemScript m_instance = null;

	//Set when the target button is pressed
	public bool m_targetButtonPressed;

	void Awake()
	{
		m_instance = this;
		m_targetButtonPressed = false;
	}
}
