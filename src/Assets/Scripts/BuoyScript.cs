/*
 * Keeps a rigidbody floating near Y = 0 and tethered to its start position. Below 0.18 it gets
 * lift that rises linearly to 0.9 g at Y = 0, a random sideways jitter, and a downward pull under
 * its centre. Every step, a spring force of distance / 0.6 pulls it toward the anchor. For
 * example, 1.2 units away gives a force of 2.
 */
using UnityEngine;

public class BuoyScript : MonoBehaviour {
    private Vector3 m_anchorPosition;

	void Start () {
        m_anchorPosition = gameObject.transform.position;
	}
	void FixedUpdate () {
        Vector3 pos = gameObject.transform.position;
        float radius = 0.18f;
        if ( pos.y < radius ) {
            float overSubmersion = radius - pos.y;
            float hg = 0.18f; // max submersion with full 1 buoyancy
            Vector3 vforce = new Vector3((Random.value-0.5f)*1.1f, 0, (Random.value-0.5f)*1.1f);
            float magforce = 9.81f * ( overSubmersion / hg ) * 0.9f;
            vforce.y = magforce;
            gameObject.rigidbody.AddForce( vforce, ForceMode.Force );

            Vector3 up = pos - gameObject.transform.up * radius;
            gameObject.rigidbody.AddForceAtPosition( Vector3.up * -1, up, ForceMode.Force );
        }

        Vector3 anchorForce = gameObject.transform.position - m_anchorPosition;
        float anchorLength = anchorForce.magnitude/0.6f;
        Vector3 bungeeForce = -anchorForce.normalized*(anchorLength );

        gameObject.rigidbody.AddForce( bungeeForce, ForceMode.Force );
	}
}
