// Stand-in for two pieces of the UGUI minimap package: the item the minimap draws while it is enabled
// (nothing is drawn here), and the effects an item can show.
public class bl_MiniMapItem : UnityEngine.MonoBehaviour { }

public enum ItemEffect { Fade }
