/*
 * Provides one static GameObject slot, which is null until something assigns it.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {
    public static GameObject m_cameraToLookAt = null;
}
