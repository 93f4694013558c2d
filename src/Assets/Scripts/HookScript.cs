/*
 * Keeps track of whether the hook holds a load through a ConfigurableJoint added by another
 * script, which calls notifyCreation. The next physics step marks the hook attached. While
 * attached, a hook release from the controller destroys the joint and starts a short cooldown.
 * isCoolingDown reports that cooldown so a fresh joint is not made straight after release.
 */
using UnityEngine;

public class HookScript : MonoBehaviour
{
    public GameObject m_attachGO;
    public SuperHeliControllerScript m_heliController;
    private bool m_attached;
    private bool m_notifyCreate;

    // Cooldown stops us from recreating a backupJoint.
    private float m_cooldown;


    // Use this for initialization
    void Start()
    {
        m_attached = false;
        m_notifyCreate = false;
        // -1 means no cooldown; the floor in FixedUpdate keeps the value from drifting lower.
        m_cooldown = -1.0f;
    }

    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step.
        m_cooldown -= Time.deltaTime;
        m_cooldown = Mathf.Max(m_cooldown, -1.0f);

        if (m_attached == true)
        {
            bool release = false;
            if (m_heliController != null)
            {
                if (m_heliController.getHookRelease() == true)
                {
                    release = true;
                }
            }

            if (release == true)
            {
                // Destroy the joint for release of the hook.
                ConfigurableJoint backupJoint = gameObject.GetComponent<ConfigurableJoint>();
                if (backupJoint != null)
                {
                    Destroy(backupJoint);
                    // With a 0.02 second step the cooldown runs out after about 15 physics steps.
                    m_cooldown = 0.3f;
                }
                // Cleared even when no joint was found, so a release always leaves the hook free.
                m_attached = false;
            }
        }
        else
        {
            if (m_notifyCreate == true)
            {
                // Attachment is recorded one physics step after creation is reported.
                m_attached = true;
                m_notifyCreate = false;
            }
        }
    }

    public void notifyCreation()
    {
        m_notifyCreate = true;
    }

    public bool isCoolingDown()
    {
        if (m_cooldown > 0.0f)
        {
            return (true);
        }
        else
        {
            return (false);
        }
    }
}
