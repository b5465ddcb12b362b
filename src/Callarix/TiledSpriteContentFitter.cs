/*
 * Snaps a tiled Image's RectTransform to a whole number of tiles plus the sprite borders, after
 * the standard ContentSizeFitter has sized it. On each axis the base fitter runs first. The pass
 * then reads the sprite's border and rect, scales pixels by 100 over pixelsPerUnit, and rounds the
 * remaining span up to full tiles. Images that are not Tiled, and images without a sprite, keep
 * the base fitter's size.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Callarix {
[RequireComponent(typeof(Image))]
[ExecuteInEditMode]
public class TiledSpriteContentFitter : ContentSizeFitter {
    /// <summary>
    /// Cached component lookups, filled lazily by the properties below; not serialized, so they are
    /// resolved again through GetComponent whenever they are null.
    /// </summary>
    [System.NonSerialized]
    private RectTransform m_Rect;
    [System.NonSerialized]
    private Image m_Image;
    private RectTransform rectTransform {
        get {
            if (m_Rect == null)
                m_Rect = GetComponent<RectTransform>();
            return m_Rect;
        }
    }
    private Image image {
        get {
            if (m_Image == null)
                m_Image = GetComponent<Image>();
            return m_Image;
        }
    }

    public override void SetLayoutHorizontal() {
        base.SetLayoutHorizontal();
        if (image.type != Image.Type.Tiled) { return; }
        if (image.sprite == null) { return; }

        Vector4 border = image.sprite.border;

        float absBorderX = border.x + border.z;
        float tileWidth = image.sprite.rect.width - absBorderX; // This should always be standard tile size

        // Border is measured in pixels, we need to find the real size
        float pixelConversion = 100 / image.sprite.pixelsPerUnit;

        absBorderX = (absBorderX * pixelConversion);
        tileWidth = (tileWidth * pixelConversion);

        float contentWidth = rectTransform.rect.width;

        float remainingWidth = contentWidth - absBorderX;
        // Example at 100 pixels per unit: a 96-pixel sprite with 16-pixel left and right borders
        // gives 32 border and 64 tile. A 300-wide rect leaves 268, and 268/64 = 4.19 rounds up to
        // 5, so the width becomes 32 + 320 = 352.
        float tileCount = Mathf.Ceil(remainingWidth / tileWidth);

        float tiledWidth = absBorderX + (tileCount * tileWidth);

        rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, tiledWidth);


    }

    public override void SetLayoutVertical() {
        base.SetLayoutVertical();
        if (image.type != Image.Type.Tiled) { return; }
        if (image.sprite == null) { return; }

        Vector4 border = image.sprite.border;

        // Sprite borders are ordered left, bottom, right, top, so y and w are the vertical pair.
        float absBorderY = border.y + border.w;
        float tileHeight = image.sprite.rect.height - absBorderY;

        // Border is measured in pixels, we need to find the real size
        float pixelConversion = 100 / image.sprite.pixelsPerUnit;

        absBorderY = (absBorderY * pixelConversion);
        tileHeight = (tileHeight * pixelConversion);

        float contentHeight = rectTransform.rect.height;

        float remainingHeight = contentHeight - absBorderY;
        float tileCount = Mathf.Ceil(remainingHeight / tileHeight);

        float tiledHeight = absBorderY + (tileCount * tileHeight);

        rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, tiledHeight);
    }
}

}
