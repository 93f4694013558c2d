/*
 * Each frame, copies position and rotation from source when one is assigned.
 */
using UnityEngine;

public class CopyPositionScript : MonoBehaviour 
{
    public GameObject source;
	
	void Start () {
	}
	
	void Update () 
	{
		if( null != source )
		{
			transform.position = source.transform.position;
			transform.rotation = source.transform.rotation;
		}
	}
}
