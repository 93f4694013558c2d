/*
 * Chooses between the game camera and an orbiting preview camera at start-up. In preview it
 * circles each tagged location in m_order order. In play mode it switches on the main camera and
 * game sky, then deactivates its own object, so Update runs only in preview.
 */
using UnityEngine;
using System.Collections.Generic;

public class PreviewCameraHandler : MonoBehaviour
{
	private GameObject m_gameSky;
	private GameObject m_previewSky;
	private GameObject m_previewCameraGO;
	private Camera m_previewCamera;

	private List<PreviewCameraLocationData> m_previewCameraLocationData;

	private float m_timer;
	private int m_locationIndex;

	// Use this for initialization
	void Start ()
	{
		m_timer = 0;

		// cameras

		// preview
		m_previewCameraGO = GameObject.FindGameObjectWithTag("PreviewCamera");
		m_previewCamera = m_previewCameraGO.camera;

		// skies
		m_gameSky = GameObject.FindGameObjectWithTag("GameSky");
		m_previewSky = GameObject.FindGameObjectWithTag("PreviewSky");

		// locations
		m_previewCameraLocationData = new List<PreviewCameraLocationData>();

		GameObject[] goArray = GameObject.FindGameObjectsWithTag("PreviewCameraLocation");
		for(int i=0;i<goArray.Length;i++)
		{
			m_previewCameraLocationData.Add(goArray[i].GetComponent<PreviewCameraLocationData>());
		}

		// Sorting by m_order fixes the visiting order whatever order the tag search returns.
		m_previewCameraLocationData.Sort((i1,i2)=>i1.m_order.CompareTo(i2.m_order));

		// deal with preview camera mode
		if(SuperCore.instance().isPlayMode() == true)
		{
			m_previewCameraGO.SetActive(false);
			Camera.main.gameObject.SetActive(true);

			// skies
			if(m_gameSky)
			{
				m_gameSky.SetActive(true);
			}

			if(m_previewSky)
			{
				m_previewSky.SetActive(false);
			}

			// camera controller
			gameObject.SetActive(false);
		}
		else
		{
			Camera.main.gameObject.SetActive(false);
			m_previewCameraGO.SetActive(true);

			// skies
			if(m_gameSky)
			{
				m_gameSky.SetActive(false);
			}
			
			if(m_previewSky)
			{
				m_previewSky.SetActive(true);
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{
		// At least one location must exist, or indexing element 0 throws.
		PreviewCameraLocationData locData = m_previewCameraLocationData[m_locationIndex];
		

		// The angle falls by 360 degrees per revolution time; e.g. a 10-second revolution at timer
		// 2.5 gives initialOffset + 140 − 90.
		float angleNow = locData.m_initialOffset + 140 - m_timer / locData.m_timeForOneRevolution * 360;

		Quaternion rot = Quaternion.AngleAxis(angleNow, Vector3.up);
		// Rotating the forward axis puts the camera m_radius from the target at that angle, then
		// it is lifted by m_height.
		Vector3 pos = rot * new Vector3(0, 0, 1);
		pos *= locData.m_radius;
		pos += new Vector3(0, locData.m_height, 0);
		pos += locData.m_target;
		
		m_previewCamera.transform.position = pos;

		
		m_previewCamera.transform.LookAt(locData.m_target);
		
		m_timer += Time.deltaTime;
		
		if(m_timer > locData.m_duration)
		{
			int locIndexThen = m_locationIndex;
			
			// new location
			m_locationIndex++;
			if(m_locationIndex >= m_previewCameraLocationData.Count )
			{
				m_locationIndex = 0;
			}
			
			// new timer if changed location
			if(m_locationIndex != locIndexThen)
			{
				// With a single location the index wraps back to itself and the timer is not
				// reset, so the orbit keeps turning smoothly.
				m_timer = 0;
			}
		}
	}
}
