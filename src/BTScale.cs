using UnityEngine;

public class BTScale : MonoBehaviour
{
    public RectTransform parentsize;
    public float realwidth;
    public float realheight;
    // Update is called once per frame
    void Update()
    {
        // The reference size is 1032 by 600. The smaller ratio is used so the element fits both
        // ways. A parent of 2064 by 900 gives ratios of 2 and 1.5, so the scale is 1.5.
        float currentWidth = parentsize.rect.width / 1032f;
        float currentHeight = parentsize.rect.height / 600f;

        float currentScale = 0f;
        if (currentWidth < currentHeight)
        {
            currentScale = currentWidth;
        }
        else
        {
            currentScale = currentHeight;
        }
        gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2((realwidth * currentScale), (realheight * currentScale));
    }
}
