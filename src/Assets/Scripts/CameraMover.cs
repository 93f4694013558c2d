/*
 * Keeps the camera at a fixed offset from the helicopter returned by HeliSpawnerScript, looking at
 * it. Once GameMonitorScript reports a positive end-of-game time, it sets the field of view
 * through dalberenUtility.easeOut over 0.6 seconds, passing the original value and half of it.
 * LateUpdate copies the result to an optional second camera.
 */
using UnityEngine;


public class CameraMover : MonoBehaviour {
    public float m_distanceFromChopper = 4.65f;
    public Vector3 m_cameraOffsetDirection = new Vector3( 1.0f, 0.6f, -1.0f );
    public Camera m_subCamera = null;
    private Vector3 m_originalOffset;
    private GameObject m_heliGO;
    private GameMonitorScript m_gameMonitorScript;

    private float m_originalFOV;

    void Start () {
        m_heliGO = HeliSpawnerScript.getHeli();
        m_cameraOffsetDirection.Normalize();
        // The offset is computed once from a unit direction times the distance. For example, (1,
        // 0.6, -1) normalises to about (0.65, 0.39, -0.65), giving roughly (3.03, 1.82, -3.03) at
        // 4.65.
        m_originalOffset = m_cameraOffsetDirection*m_distanceFromChopper;
        m_gameMonitorScript = GameObject.Find( "GameMonitor" ).GetComponent("GameMonitorScript" ) as GameMonitorScript;
        m_originalFOV = camera.fieldOfView;
    }
	void Update () {
        if ( null != m_heliGO ) {
            transform.position = m_heliGO.transform.position + m_originalOffset;
            transform.LookAt( m_heliGO.transform.position );
        }

        float endOfGameTime = m_gameMonitorScript.getEndOfGameTime();
        // A zero or negative time leaves the field of view untouched.
        if ( endOfGameTime > 0 ) {
            float endOfGameTriggerTime = 0.6f;
			endOfGameTime = Mathf.Clamp( endOfGameTime, 0, endOfGameTriggerTime );
			float k = endOfGameTime/(endOfGameTriggerTime);
			float zoomFactor = 1.0f;
			float subphase = 1.0f + k*zoomFactor;
			float zoomedInFOV = m_originalFOV * (1.0f/subphase);
			float zoomedOutFOV = m_originalFOV * ( 1.0f/( 1.0f + 1.0f*zoomFactor ) );

            zoomedInFOV = dalberenUtility.easeIn( endOfGameTime, m_originalFOV, zoomedOutFOV, endOfGameTriggerTime );
            // Time is clamped to 0.6, so after that the field of view stays at the curve's final
            // value.
            zoomedInFOV = dalberenUtility.easeOut( endOfGameTime, m_originalFOV, zoomedOutFOV, endOfGameTriggerTime );

            camera.fieldOfView = zoomedInFOV;
        }
	}

    void LateUpdate() {
        if ( m_subCamera != null ) {
            // Done in LateUpdate so the sub camera gets the value set in this frame's Update.
            m_subCamera.fieldOfView = camera.fieldOfView;
        }
    }
}
