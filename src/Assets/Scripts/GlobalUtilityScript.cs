using UnityEngine;

public class GlobalUtilityScript : MonoBehaviour
{
    // Useful methods.
    // Moves the current value a fraction (timeDelta / inertia) of the way towards the target, so the interpolation is asymptotic to the target value.
    public static float MoveTowardsValue(float target, float current, float timeDelta, float inertia)
    {
        float differenceValue = target - current;
        float interpolation = 1.0f;
        // An inertia of 0.001 or less snaps straight to the target.
        if (inertia > 0.001f)
        {
            // For example, 0.02 / 0.1 = 0.2 closes 20% of the gap. This is not clamped, so a
            // timeDelta larger than inertia overshoots.
            interpolation = timeDelta / inertia;
        }

        return (current + interpolation * differenceValue);
    }

    public static Vector3 MoveTowardsValue(Vector3 target, Vector3 current, float timeDelta, float inertia)
    {
        Vector3 differenceValue = target - current;
        float interpolation = 1.0f;
        if (inertia > 0.001f)
        {
            interpolation = timeDelta / inertia;
        }

        return (current + interpolation * differenceValue);
    }

    public static Quaternion MoveTowardsValue(Quaternion target, Quaternion current, float timeDelta, float inertia)
    {
        float interpolation = 1.0f;
        if (inertia > 0.001f)
        {
            interpolation = timeDelta / inertia;
        }

        // Slerp clamps the fraction to 0..1, so unlike the overloads above this one cannot
        // overshoot.
        return (Quaternion.Slerp(current, target, interpolation));
    }
}
