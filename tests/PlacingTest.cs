/*
 * Tests how PlacementGrid places, selects, sells and deletes weapons. Each weapon takes the
 * placement of the side it is dropped on. Selling refunds the weapon's price, which the tests set
 * through the private m_price field, and deleting only removes the weapon. Placement is refused
 * when the weapon's mode bit mask excludes the side or the player cannot pay. The last test loads
 * the CHALLANGE mode to check the block and disco tracking.
 */
using UnityEngine;
using Xunit;

public class PlacingTest
{
    [Fact]
    public void ADroppedWeaponTakesThePlacementOfItsSideAndCanBeSold()
    {
        Scene.Load();
        PlacementGrid grid = Game.instance.placementGrid;
        GameObject floor = Weapons.Drop(Weapons.Revolver(), new Vector3(1f, -4.5f, 0f));
        GameObject right = Weapons.Drop(Weapons.Revolver(), new Vector3(8.5f, 1f, 0f));
        GameObject ceiling = Weapons.Drop(Weapons.Revolver(), new Vector3(-2f, 4.8f, 0f));

        // Dropping on the floor, the right wall and the ceiling gives placements 1, 3 and 4.
        Assert.Equal(1, floor.GetComponent<GridElement>().GetMyPlacement());
        Assert.Equal(3, right.GetComponent<GridElement>().GetMyPlacement());
        Assert.Equal(4, ceiling.GetComponent<GridElement>().GetMyPlacement());
        Assert.Equal(3, grid.GetPlacedObjects().Count);

        grid.SelectObject(right);
        // Selecting a weapon switches on its outline child.
        Assert.True(right.transform.Find("outline").gameObject.activeSelf);
        int euros = PlayerMoney.GetEuros();
        // m_price is set just before selling, and the refund matches that value (euros + 25). So
        // the sale reads the price at sale time.
        Host.SetField(right.GetComponent<GridElement>(), "m_price", 25);
        grid.TrySellSelectedWeapon();
        Host.Step();
        Assert.Equal(euros + 25, PlayerMoney.GetEuros());
        Assert.True(right == null);
        Assert.Equal(2, grid.GetPlacedObjects().Count);

        // DeleteObject removes the floor revolver as well, leaving only the ceiling one placed.
        grid.DeleteObject(floor);
        Host.Step();
        Assert.True(floor == null);
        Assert.Single(grid.GetPlacedObjects());
    }

    [Fact]
    public void SelectionIsIgnoredWhileAPanelIsOpen()
    {
        Scene.Load();
        PlacementGrid grid = Game.instance.placementGrid;
        GameObject weapon = Weapons.Drop(Weapons.Revolver(), new Vector3(1f, -4.5f, 0f));

        // While selection is ignored, SelectObject selects nothing, so TrySellSelectedWeapon has
        // nothing to sell.
        grid.IgnoreSelection();
        grid.SelectObject(weapon);
        Assert.Null(grid.GetSelectedObject());
        grid.TrySellSelectedWeapon();
        Assert.Single(grid.GetPlacedObjects());

        grid.StopIgnoreSelection();
        grid.SelectObject(weapon);
        Assert.Same(weapon, grid.GetSelectedObject());
    }

    [Fact]
    public void AWeaponGoesOnlyWhereItsModeAllowsAndWhenItCanBePaid()
    {
        Scene.Load();
        PlacementGrid grid = Game.instance.placementGrid;
        GameObject weapon = Object.Instantiate(Weapons.Revolver());
        Host.Step();
        // Bits 2 and 3 are the allowed mode. With this mask the floor spot is refused and the
        // left-wall spot at x -8.5 is accepted.
        weapon.GetComponent<GridElement>().SetMyPlacementMode(1 << 2 | 1 << 3);
        Assert.False(grid.PlaceObject(weapon, new Vector3(0f, -4.5f, 0f)));
        Assert.True(grid.PlaceObject(weapon, new Vector3(-8.5f, 0f, 0f)));

        GameObject dear = Object.Instantiate(Weapons.Revolver());
        // A price one euro above the player's balance makes the weapon unaffordable. Placement
        // fails and fires the WeaponInfo animator's no_money trigger.
        Host.SetField(dear.GetComponent<GridElement>(), "m_price", PlayerMoney.GetEuros() + 1);
        Host.Step();
        Assert.False(grid.PlaceObject(dear, new Vector3(0f, -4.5f, 0f)));
        Assert.Contains("no_money", GUIManager.instance.GetBuildingGUI().transform.Find("WeaponInfo").GetComponent<Animator>().triggerHistory);
        Assert.Single(grid.GetPlacedObjects());
    }

    [Fact]
    public void TheBlockAndTheDiscoAreTrackedAndDungeonWeaponsKnown()
    {
        Scene.Load(GameMode.MODE.CHALLANGE);
        PlacementGrid grid = Game.instance.placementGrid;
        GameObject prefab = Weapons.Prefab("block", typeof(BaseWeapon), ATT.BLOCK_LAB);
        GameObject block = Weapons.Drop(prefab, new Vector3(0f, -4.5f, 0f));
        GameObject disco = Weapons.Drop(Weapons.Prefab("disco", typeof(BaseWeapon), ATT.DISCO_BALL), new Vector3(0f, 4.5f, 0f));

        Assert.Same(block, grid.GetBlock());
        Assert.Same(disco, grid.GetDisco());
        // The grid treats BLOCK as the lab id but not BLOCK_LAB itself.
        Assert.False(grid.IsWeapoinIdLab(ATT.BLOCK_LAB));
        Assert.True(grid.IsWeapoinIdLab(ATT.BLOCK));
        Assert.True(block.GetComponent<BaseWeapon>().isDungeon);
        // A second block is refused.
        Weapons.Drop(prefab, new Vector3(3f, -4.5f, 0f));
        Assert.Same(block, grid.GetBlock());
        Assert.Equal(2, grid.GetPlacedObjects().Count);

        grid.DeleteObject(block);
        // Deleting the tracked block clears GetBlock to null.
        Assert.Null(grid.GetBlock());
    }
}
