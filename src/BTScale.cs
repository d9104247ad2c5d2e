/*
 * Resizes this UI element each frame to realwidth × realheight, scaled by how the parent compares
 * with a 1032×600 reference.
 */
using UnityEngine;

public class BTScale : MonoBehaviour
{
    public RectTransform parentsize;
    public float realwidth;
    public float realheight;
    // Update is called once per frame
    void Update()
    {
        float widthScale = parentsize.rect.width / 1032f;
        float heightScale = parentsize.rect.height / 600f;

        float scale = 0f;
        // The smaller ratio keeps the aspect: a 2064×900 parent gives 2 and 1.5, so the scale is
        // 1.5.
        if (widthScale < heightScale)
        {
            scale = widthScale;
        }
        else
        {
            scale = heightScale;
        }
        gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2((realwidth * scale), (realheight * scale));
    }
}
