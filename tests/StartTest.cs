/*
 * Scene.Load starts the game as a player first sees it: one Game instance in build state, and the
 * build panel on its explosives tab with only the mine unlocked and the start button showing.
 * Passing an iPad device string instead selects the tablet base GUI, and the mobile one is absent
 * from the holder.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTest
{
    [Fact]
    public void StartShowsTheBuildPanelWithMinesOpen()
    {
        GUIManager gui = Scene.Load();
        BuildingGUI building = gui.GetBuildingGUI();

        // The static Game.instance must be the very Game object in the scene, because the other
        // tests reach the game only through that field.
        Assert.Same(Game.instance, Object.FindObjectOfType<Game>());
        Assert.Equal("build", Game.state);
        Assert.True(building.gameObject.activeInHierarchy);
        Assert.False(gui.GetIngameGUI().gameObject.activeInHierarchy);
        Assert.True(building.transform.Find("lab/explosives").gameObject.activeSelf);
        Assert.False(building.transform.Find("lab/fireguns").gameObject.activeSelf);
        Assert.Equal("Explosives", building.transform.Find("CategoryInfo/name").GetComponent<Text>().text);
        // At start the mine is unlocked and the shotgun is not; the button checks below show the
        // same split inside the explosives tab, mine on and barrel off.
        Assert.True(building.IsWeaponOpened(ATT.MINE_LAB));
        Assert.False(building.IsWeaponOpened(ATT.SHOTGUN));
        Assert.True(building.transform.Find("lab/explosives/b_mine").GetComponent<Button>().interactable);
        Assert.False(building.transform.Find("lab/explosives/b_barrel").GetComponent<Button>().interactable);
        Animator start = building.transform.Find("b_StartGame").GetComponent<Animator>();
        Assert.True(start.gameObject.activeSelf);
        // The parameter is spelled "hiden" as the animator defines it; false on an active button
        // means it starts shown.
        Assert.False(start.GetBool("hiden"));
        Assert.False(building.transform.Find("b_StartGame_dungeon").gameObject.activeSelf);
        Assert.NotNull(gui.transform.Find("BaseGUI_holder/BaseGUI_mobile"));
    }

    [Fact]
    public void IpadTakesTheTabletLayout()
    {
        // With this device string GUIManager.IS_IPAD turns true and the tablet layout is chosen,
        // which here means a 100-unit top bar.
        GUIManager gui = Scene.Load(GameMode.MODE.LAB, "iPad8,1");

        Assert.True(GUIManager.IS_IPAD);
        Assert.Same(gui.GetBaseGUI(), gui.transform.Find("BaseGUI_holder/BaseGUI_ipad").GetComponent<BaseGUI>());
        Assert.Null(gui.transform.Find("BaseGUI_holder/BaseGUI_mobile"));
        Assert.Equal(100f, gui.transform.Find("BaseBg/BaseBg_mobile/top_bar").GetComponent<RectTransform>().sizeDelta.y);
    }
}
