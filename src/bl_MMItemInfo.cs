/*
 * Serializable item settings built from either a fixed position or a target transform. Size 12,
 * near-opaque white and the Fade effect are preset.
 */
using UnityEngine;
using System;

[System.Serializable]
public class bl_MMItemInfo
{
    public Vector3 Position;
    public Transform Target;
    public bool Interactable;
    public Sprite Sprite;
    public float Size = 12;
    public Color Color = new Color(1, 1, 1, 0.95f);
    public ItemEffect Effect = ItemEffect.Fade;

    public bl_MMItemInfo(Vector3 position)
    {
        this.Position = position;
    }

    public bl_MMItemInfo(Transform target)
    {
        Target = target;
    }
}
