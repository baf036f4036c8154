/*
 * Blurs the camera image with two material passes per iteration. Pass 0 writes into a temporary
 * texture, and pass 1 writes back into the source, or into the destination on the last iteration.
 */
using UnityEngine;

public class PostProcessingBlur : MonoBehaviour
{
    public Material blurMat;
    public int numberOfIterations = 1;

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        // The temporary texture matches the source size and format, has no depth buffer, and is
        // released after the loop.
        var tempBuff = RenderTexture.GetTemporary(source.width, source.height, 0, source.format);
        for (int i = 0; i < numberOfIterations; i++)
        {
            Graphics.Blit(source, tempBuff, blurMat, 0);
            // discard the previous 
            source.DiscardContents();
            if (i == numberOfIterations - 1)
            {
                Graphics.Blit(tempBuff, destination, blurMat, 1);
            }
            else
            {
                Graphics.Blit(tempBuff, source, blurMat, 1);
                tempBuff.DiscardContents();
            }
        }
        RenderTexture.ReleaseTemporary(tempBuff);
    }
}
