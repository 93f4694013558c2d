/*
 * Floats and drives a rigidbody boat. Each FixedUpdate below the lift line adds upward lift that
 * grows with depth, plus a downward pull at a point under the hull. It then reads X and Y from the
 * shared BoatControllerScript to push forward or back and to steer. LateUpdate records the
 * position, which getPreviousPosition returns.
 */
using UnityEngine;


public class BoatScript : MonoBehaviour {
    public BoatControllerScript m_boatControllerScript = null;
    protected bool m_controlsAreActive = true;
    protected Vector3 m_previousPosition = Vector3.zero;
    public float m_waterLevel;
    public float m_sinkDepth;
    public float m_zeroLiftHeight = 0.4f;
    public float m_maximumLiftG = 2.0f;
    public float m_rightingForce = 1.0f;
    public float m_steerForce = 3.0f;

	void Start () {
        // If no BoatControllerScript has set its static instance, the next line dereferences null
        // and throws.
        m_boatControllerScript = BoatControllerScript.m_instance;
        m_boatControllerScript.m_boat = this;
        m_previousPosition = transform.position;
	}
	void FixedUpdate () {
        Vector3 pos = gameObject.transform.position;
        float zeroLiftHeight = m_waterLevel + m_zeroLiftHeight;
        float sinkDepth = m_waterLevel - m_sinkDepth;

        if ( pos.y < zeroLiftHeight ) {
            float overSubmersion = zeroLiftHeight - pos.y;
            float hg = m_zeroLiftHeight; // max submersion with full zero buoyancy
            Vector3 vforce = new Vector3(0,0,0); // force dir

            // Lift is one g at a full m_zeroLiftHeight of submersion and scales linearly. With the
            // default 0.4 and the boat 0.2 below the lift line, magforce is 9.81 * 0.5 = 4.905. It
            // is clamped to at most m_maximumLiftG g, which is 19.62 by default.
            float magforce = 9.81f * ( overSubmersion / hg );

            magforce = Mathf.Clamp( magforce, 0, m_maximumLiftG * 9.81f );

            vforce.y = magforce;

            gameObject.rigidbody.AddForce( vforce, ForceMode.Force );

            // The downward push is applied half a unit down the boat's local up axis. This tends
            // to turn the hull's local down back toward world down when it tilts.
            Vector3 up = pos - gameObject.transform.up * 0.5f;
            gameObject.rigidbody.AddForceAtPosition( Vector3.up * (-1.0f) * m_rightingForce, up, ForceMode.Force );
        }

        float x = 0;
        float y = 0;
        float direction = 0;

        if ( m_controlsAreActive ) {
            x = m_boatControllerScript.getX();
            y = m_boatControllerScript.getY();
        }
        // take it from input

        if ( y > 0 ) {
            direction = 1.0f;
        }
        if ( y < 0 ) {
            direction = -1.0f;
        }

        y = Mathf.Abs( y ); // top and bottom of the analogue stick are the same
        if ( y > 0 ) {
            float speedBoost = 0.6f;
            // Subtracting a negative offset puts this point 0.8 units ahead of the origin;
            // steering uses the same point.
            Vector3 fpoint = pos - gameObject.transform.forward * (-0.8f);
            // direction only flips the push for reverse. The force is always speedBoost 0.6,
            // whatever the stick deflection.
            Vector3 forward = gameObject.transform.forward*direction;
            forward.Normalize();
            forward *= speedBoost;

            gameObject.rigidbody.AddForceAtPosition( forward, fpoint, ForceMode.Force ); 
        }

        float forwardSpeed = Vector3.Dot( gameObject.rigidbody.velocity, gameObject.transform.forward);
        // Steering scales with signed forward speed, so it is zero when stationary and reverses
        // when going backward. For example, at 5 units/s forward with x = 1, the sideways force is
        // 1 * 1 * m_steerForce = 3.
        float steeringK = forwardSpeed/5.0f;

        Vector3 steerPoint = pos - gameObject.transform.forward * (-0.8f);
        Vector3 steerForce = gameObject.transform.right*x*steeringK*m_steerForce;
        gameObject.rigidbody.AddForceAtPosition( steerForce, steerPoint );
    }

    /// <summary>
    /// Recorded after the frame's updates, so during the next frame this holds the position from
    /// the end of the previous one.
    /// </summary>
    void LateUpdate() {
        m_previousPosition = transform.position;
    }



    public void activateControls() { 
        m_controlsAreActive = true; 
    }
    public void deactivateControls() {
        m_controlsAreActive = false;
    }

    public Vector3 getPreviousPosition() {
        return m_previousPosition;
    }

    public void setControls( BoatControllerScript controls ) {
        m_boatControllerScript = controls;
    }

}
