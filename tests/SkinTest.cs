/*
 * Checks that the scene's skin maps a part index and a level to the right sprite. It also checks
 * that the outline switcher shows only the child named after the current skin. The skin lookups go
 * through GetSprite(part, level), which the test matches against the skin's named sprite arrays.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SkinTest
{
    [Fact]
    public void TheSceneSkinGivesSpritesByPartAndLevel()
    {
        GUIManager gui = Scene.Load();
        Skin skin = SkinManager.instance.skin;
        gui.CreateIconBody();
        Assert.Same(skin.GetSprite(6, 0), gui.transform.Find("icon_part(Clone)/part").GetComponent<Image>().sprite);
        // GetSprite(5, level) reads armR1, and GetSprite(9, level) reads legL0, each at that
        // level's index.
        Assert.Same(skin.armR1[2], skin.GetSprite(5, 2));
        Assert.Same(skin.legL0[1], skin.GetSprite(9, 1));
    }

    [Fact]
    public void OutlineShowsOnlyTheCurrentSkin()
    {
        Scene.Load();
        GameObject outline = new GameObject("outline", typeof(OutlineSkinSwitcher));
        GameObject zombi = new GameObject("Zombi");
        GameObject normal = new GameObject("Default");
        zombi.transform.SetParent(outline.transform);
        normal.transform.SetParent(outline.transform);
        normal.SetActive(false);

        // CheckSkin activates Default and deactivates Zombi, so Default is the current skin in the
        // loaded scene.
        outline.GetComponent<OutlineSkinSwitcher>().CheckSkin();
        Assert.True(normal.activeSelf);
        Assert.False(zombi.activeSelf);
    }
}
