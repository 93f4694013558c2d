/*
 * Removes a gem pickup when anything not tagged NotGemCollider enters its trigger, then tells
 * GameMonitorScript, plays either the normal or the last-gem sound, and asks GemPickupScript for a
 * spark at the gem child's position.
 */
using UnityEngine;

public class PickupScript : MonoBehaviour
{
    GameMonitorScript m_gameMonitorScript;
    PlayAudio m_gemPickupAudioScript;
    PlayAudio m_lastGemPickupAudioScript;
    GameObject m_gemGO;
    void Start ()
    {
        m_gameMonitorScript = GameObject.Find("GameMonitor").GetComponent("GameMonitorScript") as GameMonitorScript;

        m_gemPickupAudioScript = GameObject.Find("PickupSFXer").GetComponent("PlayAudio") as PlayAudio;

        m_lastGemPickupAudioScript = GameObject.Find("LastPickupSFXer").GetComponent("PlayAudio") as PlayAudio;

        // If several children are named pickup, the last one found is used.
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform child = transform.GetChild(i);
            if(child.name == "pickup")
            {
                m_gemGO = child.gameObject;
            }
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("NotGemCollider"))
        {
            return;
        }

        // The active check plus immediate deactivation keep a gem from being counted twice.
        if (gameObject.activeInHierarchy == true)
        {
            gameObject.SetActive(false);

            m_gameMonitorScript.notifyPickup();

            // notifyPickup runs first, so the gem that completes the set plays the last-gem sound.
            if(m_gameMonitorScript.areAllPickupsPickedUp() == true)
            {
                m_lastGemPickupAudioScript.TriggerSound();
            }
            else
            {
                m_gemPickupAudioScript.TriggerSound();
            }

            GemPickupScript.instance.requestSpark(m_gemGO.transform.position);

        }
    }
}
