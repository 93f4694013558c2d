/*
 * Each frame, fades this renderer's material alpha from m_maximumAlpha when the target is at or
 * below m_minimumY to m_minimumAlpha when it is at or above m_maximumY. In between, the alpha is a
 * straight blend by the target's height, and targetGO must be assigned.
 */
using UnityEngine;

//----------------------------------------------------------------------------------------------------------------
public class ShadowScaleAlphaWithHeight : MonoBehaviour {

    public GameObject targetGO;
    public float m_minimumY;
    public float m_maximumY;
    public float m_minimumAlpha;
    public float m_maximumAlpha;

    //----------------------------------------------------------------------------------------------------------------
    void Start () {

    }

    //----------------------------------------------------------------------------------------------------------------
    void Update () {

        // set the pixel-alpha of the shadow blob
        Color shadowColor = renderer.material.color; // Shader: "flux/diffuse/alpha"

        float yAdjust = targetGO.transform.position.y;

        yAdjust -= m_minimumY;

        // Heights below the minimum are treated as the minimum, so the alpha stays at its maximum
        // there.
        yAdjust = Mathf.Max(yAdjust, 0.0f);

        float yRange = m_maximumY - m_minimumY;

        // For example, with a range of 0 to 10 and the target at 5, the ratio is 0.5, giving the
        // average of the two alphas; at 10 or above it clamps to 0 and gives the minimum alpha.
        float yRatio = (yRange - yAdjust) / yRange;

        yRatio = Mathf.Clamp01(yRatio);

        float yOpposite = 1.0f - yRatio;

        yRatio = yRatio*m_maximumAlpha + yOpposite*m_minimumAlpha;
        
        shadowColor.a = yRatio;
        renderer.material.color = shadowColor;

    }
}
