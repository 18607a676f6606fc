/*
 * Walks the switch between building and play, checking what a round changes and what stopping it
 * puts back. StartGame and StopGame toggle Game.state, the building and in-game GUIs and the start
 * button's hiden flag. Stopping refills weapon ammo and clears spawned thumbtacks, and the next
 * StartGame restores a damaged ragdoll.
 */
using UnityEngine;
using Xunit;

public class RoundTest
{
    [Fact]
    public void StartButtonPlaysARoundAndStopGoesBackToBuilding()
    {
        GUIManager gui = Scene.Load();
        GameObject revolver = Weapons.Drop(Weapons.Revolver(), new Vector3(-8f, 0f, 0f));
        GameObject holder = Weapons.Drop(Weapons.ThumbtackHolder(), new Vector3(0f, 4.5f, 0f));
        BaseWeapon weapon = revolver.GetComponent<BaseWeapon>();

        gui.StartGame();
        Assert.Equal("play", Game.state);
        Assert.True(gui.GetIngameGUI().gameObject.activeInHierarchy);
        Assert.False(gui.GetBuildingGUI().gameObject.activeInHierarchy);
        Assert.True(gui.GetBuildingGUI().transform.Find("b_StartGame").GetComponent<Animator>().GetBool("hiden"));
        // Sixty steps of 1/30 give the revolver time to spend all its ammo (state 8) and the
        // holder time to drop five thumbtacks.
        Host.Steps(60, 1f / 30f);
        Assert.Equal(0, weapon.m_ammo);
        Assert.Equal(8, weapon.GetState());
        Assert.Equal(5, holder.GetComponentsInChildren<Thumbtack>().Length);

        gui.GetIngameGUI().StopGame();
        Host.Step();
        Assert.Equal("build", Game.state);
        Assert.True(gui.GetBuildingGUI().gameObject.activeInHierarchy);
        Assert.False(gui.GetIngameGUI().gameObject.activeInHierarchy);
        Assert.False(gui.GetBuildingGUI().transform.Find("b_StartGame").GetComponent<Animator>().GetBool("hiden"));
        // Stopping refills the weapon to m_maxAmmo and removes every thumbtack the holder spawned.
        Assert.Equal(weapon.m_maxAmmo, weapon.m_ammo);
        Assert.Empty(holder.GetComponentsInChildren<Thumbtack>());
    }

    [Fact]
    public void TheNextRoundStartsWithAWholeRagdoll()
    {
        GUIManager gui = Scene.Load();
        Ragdoll ragdoll = Game.instance.GetRagdoll();
        gui.StartGame();
        // A damage of 150 to GUT_01 is enough to kill that part, so the next round must revive it.
        ragdoll.DealDamage((int)RagdollPart.PartType.GUT_01, 150f, ATT.SAW, Vector2.zero, false, null);
        gui.GetIngameGUI().StopGame();

        gui.StartGame();
        Assert.False(ragdoll.GetPartByType((int)RagdollPart.PartType.GUT_01).isDead);
        Assert.Equal(0f, ragdoll.totalDamage);
        // The next StartGame revives the part, zeroes totalDamage and resets the total shown by
        // the damage GUI to 0.
        Assert.Equal("0", gui.transform.Find("DamageGUI/total").GetComponent<UnityEngine.UI.Text>().text);
    }
}
