using UnityEngine;

public class bl_WorldSpace : MonoBehaviour
{
    [Header("Use UI editor Tool for scale the wordSpace")]
    public Color GizmoColor = new Color(1, 1, 1, 0.75f);
	
	void OnDrawGizmosSelected()
    {
        RectTransform Area = this.GetComponent<RectTransform>();
        Vector3 AreaSize = Area.sizeDelta;
        Vector3 selfPos = Area.localPosition;
        Gizmos.color = GizmoColor;
        Gizmos.DrawCube(selfPos, new Vector3(AreaSize.x, 2, AreaSize.y));
        Gizmos.DrawWireCube(selfPos, new Vector3(AreaSize.x, 2, AreaSize.y));
#if UNITY_EDITOR
        UnityEditor.Handles.Label(selfPos, "WORLD SPACE");
#endif
    }
}
