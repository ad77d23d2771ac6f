using UnityEngine;

public static class bl_MiniMapUtils 
{
    /// <summary>
    /// convert global 3d Position to local minimap position
    /// </summary>
    public static Vector3 CalculateMiniMapPosition(Vector3 viewPoint, RectTransform maxAnchor)
    {
        // Centers a 0..1 point on maxAnchor: with size 200x100, (0.75, 0.5) gives (50, 0). The z
        // value becomes zero.
        viewPoint = new Vector2((viewPoint.x * maxAnchor.sizeDelta.x) - maxAnchor.sizeDelta.x * 0.5f, (viewPoint.y * maxAnchor.sizeDelta.y) - maxAnchor.sizeDelta.y * 0.5f);
        return viewPoint;
    }
}
