using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Splits a wall collider where a teleport portal faces it, leaving the gap. Lives on the scene's
/// "walls"; Restore makes the walls whole again.
/// </summary>
public class WallManager : MonoBehaviour
{
    private List<BoxCollider2D> m_addedParts = new List<BoxCollider2D>();
    private Dictionary<BoxCollider2D, Rect> m_wholeWalls = new Dictionary<BoxCollider2D, Rect>();

    /// <summary>
    /// The floor and the ceiling (placements 1 and 4) are split along x, the side walls along y:
    /// the wall keeps the part before the gap of the given width around position, a new collider
    /// takes the part after it.
    /// </summary>
    public void Divide(int placement, Vector3 position, float width, BoxCollider2D wall)
    {
        if (!m_wholeWalls.ContainsKey(wall))
        {
            m_wholeWalls[wall] = new Rect(wall.offset, wall.size);
        }
        BoxCollider2D after = gameObject.AddComponent<BoxCollider2D>();
        m_addedParts.Add(after);

        Vector2 gap = transform.InverseTransformPoint(position);
        Vector2 min = wall.offset - wall.size / 2f;
        Vector2 max = wall.offset + wall.size / 2f;
        if (placement == 1 || placement == 4)
        {
            SetBox(wall, min, new Vector2(gap.x - width / 2f, max.y));
            SetBox(after, new Vector2(gap.x + width / 2f, min.y), max);
        }
        else
        {
            SetBox(wall, min, new Vector2(max.x, gap.y - width / 2f));
            SetBox(after, new Vector2(min.x, gap.y + width / 2f), max);
        }
    }

    public void Restore()
    {
        m_addedParts.ForEach(x => Destroy(x));
        m_addedParts.Clear();
        foreach (KeyValuePair<BoxCollider2D, Rect> wall in m_wholeWalls)
        {
            wall.Key.offset = wall.Value.position;
            wall.Key.size = wall.Value.size;
        }
        m_wholeWalls.Clear();
    }

    private static void SetBox(BoxCollider2D box, Vector2 min, Vector2 max)
    {
        box.offset = (min + max) / 2f;
        box.size = max - min;
    }
}
