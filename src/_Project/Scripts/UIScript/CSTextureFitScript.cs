/*
 * Crops this UITexture's UV rect so that the capture camera's render texture keeps its aspect
 * ratio inside the object's scaled size.
 */
using UnityEngine;

public class CSTextureFitScript : MonoBehaviour 
{
    protected UITexture        m_Texture;

    void Start () 
    {
        GameObject g = GameObject.FindGameObjectWithTag("CaptureCamera");

        float aspect = (float)g.camera.targetTexture.width / (float)g.camera.targetTexture.height;
        /// by aspect ratio
        m_Texture = this.GetComponent<UITexture>();
        float bili = this.transform.localScale.x / this.transform.localScale.y;
        // Example: a 400 by 400 scale with a 1024 by 512 target gives aspect 2, newWidth 800, uv
        // 0.5 and offset 0.25, so only the middle half is shown horizontally. The other branch
        // crops height the same way, and equal ratios leave the rect as it is.
        if (bili < aspect)
        {
            float newWidth = this.transform.localScale.y * aspect;
            float uv = this.transform.localScale.x / newWidth;
            float offset = (1f - uv) * 0.5f;

            m_Texture.uvRect = new Rect(offset, 0, uv, 1);
        }
        else if (bili > aspect)
        {
            float newHeight = this.transform.localScale.x / aspect;
            float uv = this.transform.localScale.y / newHeight;
            float offset = (1f - uv) * 0.5f;

            m_Texture.uvRect = new Rect(0, offset, 1, uv);
        }
        else
        {

        }
    }
}
