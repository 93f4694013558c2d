/*
 * Sets its renderer's material alpha to m_alpha once at Start, and leaves the red, green and blue
 * values as they were.
 */
using UnityEngine;

//----------------------------------------------------------------------------------------------------------------
public class SetShadowAlpha : MonoBehaviour {

    public float m_alpha = 1.0f;

    //----------------------------------------------------------------------------------------------------------------
    void Start () {

        // set the pixel-alpha of the shadow blob
        Color shadowColor = renderer.material.color; // Shader: "flux/diffuse/alpha"
        // Reading renderer.material gives this renderer its own material instance, so other
        // objects that use the same material are not changed.
        shadowColor.a = m_alpha;
        renderer.material.color = shadowColor;

    }
}
