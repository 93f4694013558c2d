/*
 * Drives a dust particle effect under the player's chopper each LateUpdate, reading its state from
 * VehicleManagerScript.m_chopperController. Dust shows only while the chopper has a legal ground
 * position, a dust script reference and an altitude below m_dustMaxHeight. Emission rate and
 * particle speed both grow with rotor power and shrink with height, shaped by m_dustRamp, and the
 * emitter is placed at the ground point plus m_groundOffset.
 */
using UnityEngine;

public class GroundKickupScript : MonoBehaviour
{
    public AnimationCurve m_dustRamp;
    public float m_dustMaxHeight = 5.0f;
    public Vector3 m_groundOffset = new Vector3(0.0f, 0.3f, 0.0f);
    public float m_maximumEmission = 100.0f;
    public float m_minimumSpeed = 1.0f;
    public float m_maximumSpeed = 10.0f;
    public float m_minimumPowerFactor = 0.4f;
    public float m_maximumPowerFactor = 2.0f;

    private void LateUpdate()
    {
        if (VehicleManagerScript.m_chopperController != null)
        {
            HeliController localHeli = VehicleManagerScript.m_chopperController;

            GameObject localHeliAttach = localHeli.m_baseAttachGO;
            // With no attach object nothing is written, so emission keeps its previous value.
            if (localHeliAttach!= null)
            {
                // Update the ground position.
                Vector3 currentHeliPosition = localHeliAttach.transform.position;
                
                if (localHeli.m_groundPositionLegal == true && localHeli.m_dustScript)
                {
                    RaycastHit hitInfo;

                    Vector3 localGroundPosition = localHeli.m_groundPosition;
                    float localAltitude = localHeli.m_altitude;
				
                    if (localAltitude < m_dustMaxHeight)
                    {
                        // Lerp clamps its power input to 0..1, so the factor stays between the
                        // minimum and maximum power factors.
                        float powerFactor = Mathf.Lerp(m_minimumPowerFactor, m_maximumPowerFactor, localHeli.m_power);
                        powerFactor = Mathf.Clamp(powerFactor, m_minimumPowerFactor, m_maximumPowerFactor);
                        // With power 0.5 the factor is 1.2; at altitude 2.5 of 5 that gives 1.2 ×
                        // 0.5 = 0.6, and it fades to zero at the maximum height.
                        float emissionFactor = Mathf.Clamp01(powerFactor * (1.0f - localAltitude / m_dustMaxHeight));
                        
                        // Provide fine control over the dust production.
                        emissionFactor = m_dustRamp.Evaluate(emissionFactor);
                        
                        // With the default 100 maximum, a ramped factor of 0.6 emits 60 particles
                        // per second.
                        particleSystem.emissionRate =  emissionFactor * m_maximumEmission;
                        
                        // Speed scales linearly from 1 at factor 0 to 10 at factor 1 with the
                        // defaults.
                        particleSystem.startSpeed = m_minimumSpeed + emissionFactor * (m_maximumSpeed - m_minimumSpeed);
                        
                        // The emitter is only moved while below the maximum height, so above it
                        // the system stays where it was last placed.
                        transform.position = localGroundPosition + m_groundOffset;
                    }
                    else
                    {
                        particleSystem.emissionRate = 0.0f;
                    }
                }
                else
                {
                    particleSystem.emissionRate = 0.0f;
                }
            }
        }
    }
}
