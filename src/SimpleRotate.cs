using UnityEngine;

public class SimpleRotate : MonoBehaviour {
	public float speed;
	// Update is called once per frame
	void Update () 
	{
		// Turns `speed` degrees per second about the local up axis, independent of frame rate.
		transform.Rotate(Vector3.up * Time.deltaTime * speed);
	}
}
