/*
 * On deferred-lighting cameras, records the render texture active before rendering and copies the
 * image effect's source into it when the formats match. The source is always blitted to the
 * destination.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CopyToScreenRT : MonoBehaviour
{
	RenderTexture activeRT=null;
	
	void OnPreRender()
	{
		if(camera.actualRenderingPath == RenderingPath.DeferredLighting)
			activeRT = RenderTexture.active;
		else
			activeRT = null;
	}
	
	void OnRenderImage (RenderTexture src, RenderTexture dest)
	{
		if(camera.actualRenderingPath == RenderingPath.DeferredLighting
		   && activeRT)
		{
			if(src.format == activeRT.format)
				Graphics.Blit(src, activeRT);
			else
				Debug.LogWarning("Cant resolve texture, because of different formats!");
		}
		Graphics.Blit(src, dest);
	}
}
