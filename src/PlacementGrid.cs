using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The build grid: a weapon dropped on it takes the placement of the nearest side of the room
/// (1 floor, 2 left wall, 3 right wall, 4 ceiling) and is placed. The selected weapon can be sold
/// back for its price. The block and the disco ball are tracked, since only one of each may stand.
/// </summary>
public class PlacementGrid : MonoBehaviour
{
    public static float X_CHECK_POS_1 = 0f;

    /// <summary>
    /// The dungeon's weapons: the _LAB variants of the lab's weapons and the medieval ones. Every
    /// other id is a lab weapon.
    /// </summary>
    private static readonly int[] DUNGEON_WEAPONS = { ATT.BLOCK_LAB, ATT.HOOK_STATIC_LAB, ATT.MINE_LAB, ATT.SPIDER_WEB_LAB, ATT.ROBIN_HAY_LAB,
        ATT.FISH_LAB, ATT.MINIGUN_LAB, ATT.SHEEP_LAB, ATT.TESLA_COIL_LAB, ATT.SAW_LAB, ATT.SPRING_LAB, ATT.SPRING_LAB_L, ATT.SPRING_LAB_R,
        ATT.TELEPORT_LAB, ATT.FORCE_FIELD, ATT.FAT_AXE, ATT.SCALE_SMALL, ATT.SCALE_BIG, ATT.BALLISTA, ATT.SPEAR, ATT.ARROW_GOBLIN,
        ATT.SAW_TILE, ATT.FINGER, ATT.DRAGON_FIRE, ATT.DRAGON_FROST, ATT.MADMAN };

    [SerializeField]
    private Rect m_room = new Rect(-9f, -5f, 18f, 10f);

    private List<GameObject> m_placed = new List<GameObject>();
    private GameObject m_selectedWeapon;
    private GameObject m_block;
    private GameObject m_disco;
    private bool m_ignoreSelection = false;

    public List<GameObject> GetPlacedObjects()
    {
        return m_placed;
    }

    /// <summary>
    /// A new weapon out of the build panel, made ready before its first frame: a portal is paired,
    /// a saw-path node takes the next id, and a tesla coil gets its linked main coil, which the
    /// player places next.
    /// </summary>
    public GameObject CreateObject(GameObject prefab)
    {
        GameObject obj = Instantiate(prefab);
        Teleport teleport = obj.GetComponent<Teleport>();
        if (teleport != null)
            GameObject.Find("Managers").GetComponent<TeleportManager>().AddTeleport(teleport);
        SawPathNodePlacer node = obj.GetComponent<SawPathNodePlacer>();
        if (node != null)
            node.AddId(SawTilesManager.instance.NextId());
        Tesla tesla = obj.GetComponent<Tesla>();
        if (tesla != null)
        {
            tesla.connectedLightning = Instantiate(prefab);
            Tesla main = tesla.connectedLightning.GetComponent<Tesla>();
            main.connectedLightning = obj;
            main.SetAsMain();
        }
        return obj;
    }

    /// <summary>
    /// Drops a weapon at position. It is placed, and Place() runs, only where its placement mode
    /// allows that side, no other block or disco ball stands for one, and the player can pay its
    /// price; short of money, the weapon info blinks.
    /// </summary>
    public bool PlaceObject(GameObject obj, Vector3 position)
    {
        GridElement element = obj.GetComponent<GridElement>();
        int id = element.GetWeaponType();
        bool block = id == ATT.BLOCK || id == ATT.BLOCK_LAB;
        element.SetMyPlacement(PlacementAt(position));
        if (!element.CanBePlaced() || block && m_block != null || id == ATT.DISCO_BALL && m_disco != null)
            return false;
        if (PlayerMoney.GetEuros() < element.price)
        {
            BuildingGUI.instance.NoMoneyBlink();
            return false;
        }

        PlayerMoney.AddEuros(-element.price);
        obj.transform.position = position;
        m_placed.Add(obj);
        if (block)
            m_block = obj;
        if (id == ATT.DISCO_BALL)
            m_disco = obj;
        WeaponsCounter.OnPlaced(id);

        BaseWeapon weapon = obj.GetComponent<BaseWeapon>();
        if (weapon != null)
            weapon.Place();
        return true;
    }

    /// <summary>
    /// The side of the room nearest to position.
    /// </summary>
    private int PlacementAt(Vector3 position)
    {
        float[] distances = { position.y - m_room.yMin, position.x - m_room.xMin, m_room.xMax - position.x, m_room.yMax - position.y };
        int placement = 0;
        for (int i = 1; i < distances.Length; i++)
        {
            if (distances[i] < distances[placement])
                placement = i;
        }
        return placement + 1;
    }

    /// <summary>
    /// Takes a weapon off the grid: a portal leaves its pair, and a tesla coil takes its twin along.
    /// </summary>
    public void DeleteObject(GameObject obj)
    {
        m_placed.Remove(obj);
        Teleport teleport = obj.GetComponent<Teleport>();
        if (teleport != null)
            GameObject.Find("Managers").GetComponent<TeleportManager>().RemoveTeleport(teleport);
        WeaponsCounter.OnRemoved(obj.GetComponent<GridElement>().GetWeaponType());
        if (obj == m_block)
            m_block = null;
        if (obj == m_disco)
            m_disco = null;
        if (obj == m_selectedWeapon)
            m_selectedWeapon = null;
        Tesla tesla = obj.GetComponent<Tesla>();
        if (tesla != null && tesla.GetDestroyConnected())
        {
            // The twin is deleted without taking this coil along again.
            tesla.GetConnectedPart().GetComponent<Tesla>().ResetDestroyConnected();
            DeleteObject(tesla.GetConnectedPart());
        }
        Destroy(obj);
    }

    /// <summary>
    /// Selects a placed weapon, unless selection is ignored while a panel is open.
    /// </summary>
    public void SelectObject(GameObject obj)
    {
        if (m_ignoreSelection)
            return;

        DeselectObject();
        m_selectedWeapon = obj;
        BaseWeapon weapon = obj.GetComponent<BaseWeapon>();
        if (weapon != null)
            weapon.Selected();
    }

    public void DeselectObject()
    {
        if (m_selectedWeapon == null)
            return;

        BaseWeapon weapon = m_selectedWeapon.GetComponent<BaseWeapon>();
        if (weapon != null)
            weapon.Deselected();
        m_selectedWeapon = null;
    }

    public GameObject GetSelectedObject()
    {
        return m_selectedWeapon;
    }

    public void IgnoreSelection()
    {
        m_ignoreSelection = true;
    }

    public void StopIgnoreSelection()
    {
        m_ignoreSelection = false;
    }

    public GameObject GetBlock()
    {
        return m_block;
    }

    public GameObject GetDisco()
    {
        return m_disco;
    }

    /// <summary>
    /// Sells the selected weapon back for its price, and a placed tesla twin that goes with it for
    /// its own; nothing happens while none is selected.
    /// </summary>
    public void TrySellSelectedWeapon()
    {
        if (m_selectedWeapon == null)
            return;

        PlayerMoney.AddEuros(m_selectedWeapon.GetComponent<GridElement>().price);
        Tesla tesla = m_selectedWeapon.GetComponent<Tesla>();
        if (tesla != null && m_placed.Contains(tesla.GetConnectedPart()))
            PlayerMoney.AddEuros(tesla.GetConnectedPart().GetComponent<GridElement>().price);
        DeleteObject(m_selectedWeapon);
    }

    public bool IsWeapoinIdLab(int id)
    {
        return System.Array.IndexOf(DUNGEON_WEAPONS, id) < 0;
    }

    /// <summary>
    /// Shows or hides the placement zones; centerToo also covers the centre of the room.
    /// </summary>
    public void SetZonesVisible(bool visible, bool centerToo = true)
    {
        Transform zones = transform.Find("zones");
        zones.gameObject.SetActive(visible);
        zones.Find("center").gameObject.SetActive(visible && centerToo);
    }
}
