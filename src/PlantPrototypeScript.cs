/*
 * Makes a plant jitter when the chopper's ground position is near it. Every frame its rotation
 * becomes its starting rotation times a small random tilt, and the tilt grows as the chopper gets
 * closer, lower and more powered.
 */
using UnityEngine;

public class PlantPrototypeScript : MonoBehaviour
{
    Quaternion originalRotation;

	// Use this for initialization
	void Start ()
    {
        originalRotation = transform.localRotation;
	}
	
	// Update is called once per frame
	void Update ()
    {
        // −1 means no effect; any amount not above 0 restores the starting rotation.
        float amount = -1;

        if (VehicleManagerScript.m_chopperController && VehicleManagerScript.m_chopperController.m_groundPositionLegal)
        {
            Vector3 heliPos = VehicleManagerScript.m_chopperController.m_groundPosition;
            Vector3 plantPos = transform.position;

            Vector3 diff = heliPos - plantPos;

            float dist = diff.magnitude;

            float beginAtDist = 4;
            float fullAtDist = 1.5f;

            float checkValue = 1;
            float maxCheckValue = 6;

            float checkValueScale = 1;
            // Above altitude 1 the effect fades linearly, reaching 0 at altitude 6.
            if (VehicleManagerScript.m_chopperController.m_altitude > checkValue)
            {
                checkValueScale = Mathf.Clamp01(1 - (VehicleManagerScript.m_chopperController.m_altitude - checkValue) / (maxCheckValue - checkValue));
            }

            if (dist < beginAtDist)
            {
                if (dist < fullAtDist)
                {
                    amount = 1;


                }
                else
                {
                    amount = Mathf.Clamp01(1 - (dist - fullAtDist) / (beginAtDist - fullAtDist));
                }

                // Worked case: distance 2.75 gives (2.75 − 1.5) / 2.5 = 0.5, power 0 halves it to
                // 0.25, and altitude 3.5 gives a scale of 0.5, so amount is 0.125.
                amount = checkValueScale * Mathf.Clamp01(Mathf.Lerp(amount * 0.5f, amount, VehicleManagerScript.m_chopperController.m_power));
            }
        }


        if (amount > 0)
        {
            float scale = 3;

            // Each of x, y and z is drawn afresh every frame within ±0.052 times amount, with w
            // fixed at 1.
            transform.localRotation = originalRotation *
                new Quaternion(Random.Range(0.017453292f * -scale * amount, 0.017453292f * scale * amount),
                               Random.Range(0.017453292f * -scale * amount, 0.017453292f * scale * amount),
                               Random.Range(0.017453292f * -scale * amount, 0.017453292f * scale * amount),
                               1);
        }
        else
        {
            transform.localRotation = originalRotation;
        }
    }
}
