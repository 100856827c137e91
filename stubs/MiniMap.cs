// Stand-in for the minimap package: the map keeps the object it follows, an item keeps whether its icon shows.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
}

public class bl_MiniMapItem : MonoBehaviour
{
    public bool isVisible = true;
    public void ShowItem() { isVisible = true; }
    public void HideItem() { isVisible = false; }
}
