/*
 * Scrolls the renderer's texture sideways by 0.2 UV units per second and writes the running offset
 * to the named texture property while the renderer is enabled.
 */
using UnityEngine;

public class ScrollingUVs_Layers : MonoBehaviour
{
    public string textureName = "_MainTex";
    private Vector2 uvOffset = Vector2.zero;

    // Update is called once per frame
    void Update()
    {
        uvOffset += (new Vector2(0.2f, 0.0f) * Time.deltaTime);

        if (GetComponent<Renderer>().enabled)
        {
            GetComponent<Renderer>().material.SetTextureOffset(textureName, uvOffset);
        }
    }
}
