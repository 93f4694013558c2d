using UnityEngine;

public class LogoHelicopterManagerScript : MonoBehaviour
{
    public GameObject m_heli;

    // Use this for initialization
    void Start ()
    {
        // m_heli must carry both a HeliController and a rigidbody. Here its controller and gravity
        // are switched off.
        HeliController controller = m_heli.GetComponent( "HeliController" ) as HeliController;

        controller.enabled = false;

        m_heli.rigidbody.useGravity =false;
    }

    // Update is called once per frame
    void Update ()
    {

    }
}
