using UnityEngine;

public class HookableScript : MonoBehaviour
{
    public GameObject m_hookableGO;

    private Vector3 m_anchor = new Vector3();


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    // Snap the hanging object onto the hook and join it there.
    void OnTriggerEnter(Collider other)
    {
        HookScript hookScript = other.gameObject.GetComponent<HookScript>();

        // Hooking is skipped during the cooldown that follows a release.
        if (hookScript && m_hookableGO && (hookScript.isCoolingDown() == false))
        {
            // If hook is not attaced ... attach it.
            ConfigurableJoint joint = hookScript.gameObject.GetComponent<ConfigurableJoint>();
            // A hook holds only one joint, so a second hookable entering is ignored.
            if (joint == null)
            {
                ConfigurableJoint backupJoint = hookScript.gameObject.AddComponent<ConfigurableJoint>();

                // Move to hook.
                Vector3 closestPoint = m_hookableGO.collider.ClosestPointOnBounds(hookScript.m_attachGO.transform.position);
                Vector3 deltaPosition = hookScript.m_attachGO.transform.position - closestPoint;
                // Moves the load so its nearest bounds point sits on the attach point. For
                // example, attach at y=2 and closest point at y=1.5 lifts it by 0.5.
                m_hookableGO.transform.position += deltaPosition;

                // Store relative positions.
                backupJoint.anchor = hookScript.m_attachGO.transform.localPosition;
                
                // Archor contains the initial offsets.
                backupJoint.autoConfigureConnectedAnchor = true;
                // The move above happens before connecting, so the auto-configured connected
                // anchor keeps the snapped offset.
                backupJoint.xMotion = ConfigurableJointMotion.Locked;
                backupJoint.yMotion = ConfigurableJointMotion.Locked;
                backupJoint.zMotion = ConfigurableJointMotion.Locked;

                // Connect hookable to the joint.
                backupJoint.connectedBody = m_hookableGO.rigidbody;

                hookScript.notifyCreation();
            }
        }
    }
}
