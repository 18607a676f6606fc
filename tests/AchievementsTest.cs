/*
 * Checks the achievement system end to end. Most tests load a scene, fire achievement events
 * through the static Progress, Complete or Inc calls, and let Host step the game so that its own
 * achievement instances, fetched with Find, update. Other tests drive a fresh achievement by hand
 * with Run and read its progress or completed flag straight away. The tests expect events to wait
 * until the next Update reads them, so every assertion comes after at least one step or Update.
 * Completion counts, the progress bar, the skinZombi flag and the platform achievement flags are
 * read back through GameSave, PlayerPrefs and the GUI's TotalAchievementsProgress.
 */
using System;
using UnityEngine;
using Xunit;

public class AchievementsTest
{
    /// <summary>The game's own instance of an achievement.</summary>
    public static T Find<T>() where T : BaseAchievement
    {
        // Reads Game.instance's m_achievements array by name through Host and returns the first
        // entry of type T; if nothing matches, Array.Find gives null and the cast lets it through,
        // so a caller only fails when it touches a member.
        return (T)Array.Find(Host.GetField<BaseAchievement[]>(Game.instance, "m_achievements"), a => a is T);
    }

    /// <summary>A fresh achievement: Init, the events, then one Update.</summary>
    static BaseAchievement Run(BaseAchievement achievement, Action events)
    {
        // Init runs before the events reach the achievement, and the one Update afterwards turns
        // those events into progress or completion, which is why callers read the result with no
        // Host step.
        achievement.Init();
        events();
        achievement.Update();
        return achievement;
    }

    [Fact]
    public void J15_ACompletionDuringPlayIsSavedOnceAndMovesTheBar()
    {
        GUIManager gui = Scene.Load();
        // Four Progress calls complete Achievement207; Host.Steps(3) then runs several updates,
        // and the lab count must still be 1, so a completion may not be counted again on later
        // frames.
        for (int i = 0; i < 4; i++)
        {
            Achievement207.Progress();
        }
        Host.Steps(3);

        Assert.True(Find<Achievement207>().completed);
        Assert.Equal(1, GameSave.GetCompletedLabAchievementNum());
        Assert.Equal(0, GameSave.GetCompletedDungeonAchievementNum());
        // The bar is lab completions over 118: 1 / 118 ≈ 0.00847, compared to five decimal places.
        Assert.Equal(1f / 118f, gui.GetAchievementProgress().GetPrc(), 5);
        // The lab count is expected to come through Host.Reset unchanged.
        Host.Reset();
        Assert.Equal(1, GameSave.GetCompletedLabAchievementNum());
    }

    [Fact]
    public void J16_TheBarIsTheModesShareAndOpensTheZombiSkinAtHalf()
    {
        TotalAchievementsProgress bar = Scene.Load().GetAchievementProgress();
        Assert.Equal(0f, bar.GetPrc());
        // 58 / 118 ≈ 0.49 is just under half, so skinZombi must stay 0; 59 / 118 is exactly 0.5
        // and opens it below.
        PlayerPrefs.SetInt("completedLabAchievements", 58);
        bar.UpdateProgress(false);
        Assert.Equal(0, PlayerPrefs.GetInt("skinZombi"));

        PlayerPrefs.SetInt("completedLabAchievements", 59);
        bar.UpdateProgress(false);
        Assert.Equal(0.5f, bar.GetPrc());
        Assert.Equal(1, PlayerPrefs.GetInt("skinZombi"));
        // UpdateProgress also records 59 as platform achievement 2's progress without opening it;
        // the next test shows 118 opening it.
        Assert.Equal(59, PlayerPrefs.GetInt("steamAchievementProgress2"));
        Assert.False(GameSave.IsSteamAchievementOpened(2));
        bar.Hide();
        Assert.False(bar.gameObject.activeSelf);
        bar.Show();
        Assert.True(bar.gameObject.activeSelf);
    }

    [Fact]
    public void TheLastLabAchievementShowsTheLabMessageOnlyWhenItCompletes()
    {
        GUIManager gui = Scene.Load();
        GameObject message = gui.transform.Find("complete_msg").gameObject;
        // Writing 118 and calling UpdateProgress(false) opens platform achievements 2 and 3 but
        // must not show complete_msg; the message is expected only when a completion made during
        // play reaches 118.
        PlayerPrefs.SetInt("completedLabAchievements", 118);
        gui.GetAchievementProgress().UpdateProgress(false);
        Assert.False(message.activeSelf);
        Assert.True(GameSave.IsSteamAchievementOpened(2));
        Assert.True(GameSave.IsSteamAchievementOpened(3));

        // From 117, two Progress calls complete Achievement226 and the step counts it, reaching
        // 118 and showing only the lab part of the message.
        PlayerPrefs.SetInt("completedLabAchievements", 117);
        Achievement226.Progress();
        Achievement226.Progress();
        Host.Step();
        Assert.True(message.activeSelf);
        Assert.True(message.transform.Find("lab").gameObject.activeSelf);
        Assert.False(message.transform.Find("dungeon").gameObject.activeSelf);
    }

    [Fact]
    public void TheDungeonCountsItsOwnCompletionsAgainst98()
    {
        GUIManager gui = Scene.Load(GameMode.MODE.MEDIEVAL);
        // In MEDIEVAL mode the bar uses the dungeon count over 98: completing Achievement186
        // raises 97 to 98, so GetPrc is 98 / 98 = 1 and platform achievements 57 and 58 open.
        PlayerPrefs.SetInt("completedDungeonAchievements", 97);
        PlayerPrefs.SetInt("completedLabAchievements", 118);
        Achievement186.Complete();
        Host.Step();

        Assert.Equal(98, GameSave.GetCompletedDungeonAchievementNum());
        Assert.Equal(1f, gui.GetAchievementProgress().GetPrc());
        Assert.True(GameSave.IsSteamAchievementOpened(57));
        Assert.True(GameSave.IsSteamAchievementOpened(58));
        // The lab count of 118 was written straight to PlayerPrefs with no lab-mode
        // UpdateProgress, so platform achievement 2 stays closed and only the dungeon message
        // shows.
        Assert.False(GameSave.IsSteamAchievementOpened(2));
        Transform message = gui.transform.Find("complete_msg");
        Assert.True(message.Find("dungeon").gameObject.activeSelf);
        Assert.False(message.Find("lab").gameObject.activeSelf);
    }

    [Fact]
    public void EachCompletionCountsOncePerModeAndAResetStartsThemAgain()
    {
        GUIManager gui = Scene.Load();
        Achievement209.Complete();
        Achievement17.Progress(2);
        Host.Step();
        // ResetAchievements must clear completed and progress, and the extra step shows that the
        // Complete call made before the reset is not replayed afterwards.
        gui.ResetAchievements();
        Assert.False(Find<Achievement209>().completed);
        Host.Step();
        Assert.False(Find<Achievement209>().completed);
        Assert.Equal(0f, Find<Achievement17>().progress);

        // Completed again after the reset, Achievement209 still leaves the lab count at 1;
        // switching to MEDIEVAL and stepping counts the same completion once for the dungeon and
        // leaves the lab count alone.
        Achievement209.Complete();
        Host.Steps(2);
        Assert.Equal(1, GameSave.GetCompletedLabAchievementNum());
        GameMode.SetGameMode(GameMode.MODE.MEDIEVAL);
        Host.Step();
        Assert.Equal(1, GameSave.GetCompletedDungeonAchievementNum());
        Assert.Equal(1, GameSave.GetCompletedLabAchievementNum());
    }

    [Fact]
    public void CountersCountEachCallDistinctOnesOnceAndSignedOnesBothWays()
    {
        // Achievement71 needs five Progress calls: four leave it open and five complete it.
        Assert.False(Run(new Achievement71(), () => { for (int i = 0; i < 4; i++) Achievement71.Progress(); }).completed);
        Assert.True(Run(new Achievement71(), () => { for (int i = 0; i < 5; i++) Achievement71.Progress(); }).completed);
        Assert.True(Run(new Achievement89(), Achievement89.Progress).completed);

        GameObject stake = new GameObject("stake");
        // Achievement90 counts distinct GameObjects: the same stake twice plus one other gives 2,
        // which is short of completion.
        BaseAchievement stakes = Run(new Achievement90(), () => { Achievement90.Progress(stake); Achievement90.Progress(stake); Achievement90.Progress(new GameObject("other")); });
        Assert.Equal(2f, stakes.progress);
        Assert.False(stakes.completed);

        // Achievement165 keeps one signed sum across both kinds: 3 + 2 - 1 = 4 does not complete,
        // and one more goblin makes 5, which does.
        BaseAchievement onRagdoll = Run(new Achievement165(), () => { Achievement165.IncSpider(3); Achievement165.IncGoblin(2); Achievement165.IncSpider(-1); });
        Assert.Equal(4f, onRagdoll.progress);
        Assert.False(onRagdoll.completed);
        Achievement165.IncGoblin(1);
        onRagdoll.Update();
        Assert.True(onRagdoll.completed);

        // The expected 4 is 5 - 2 plus one for the Progress call.
        Assert.Equal(4f, Run(new Achievement211(), () => { Achievement211.Inc(5); Achievement211.Progress(); Achievement211.Inc(-2); }).progress);
    }

    [Fact]
    public void TimedCountersBuildOnlyWhileHeldAndRestartWhenLet()
    {
        Scene.Load();
        Achievement190.IncHands(1);
        // While one hand is held, a 6 second step adds 6 to progress (to three decimals); after
        // letting go, the next step must drop it to 0 rather than keep it.
        Host.Step(6f);
        Assert.Equal(6f, Find<Achievement190>().progress, 3);
        Achievement190.IncHands(-1);
        Host.Step(6f);
        Assert.Equal(0f, Find<Achievement190>().progress);
    }

    [Fact]
    public void DamageSumsAddUpAndEachElementIsCappedAt1000()
    {
        // Achievement168 completes at 500 + 250 = 750 summed damage, while 799 in one call is not
        // enough for Achievement172.
        Assert.True(Run(new Achievement168(), () => { Achievement168.Progress(500f); Achievement168.Progress(250f); }).completed);
        Assert.False(Run(new Achievement172(), () => Achievement172.Progress(799f)).completed);

        // Each element is capped at 1000: fire 2500 counts as 1000, plus ice 500, gives 1500;
        // adding ice 500 and lightning 1000 makes 1000 + 1000 + 1000 = 3000, which completes.
        BaseAchievement elements = Run(new Achievement204(), () => { Achievement204.AddFire(2500f); Achievement204.AddIce(500f); });
        Assert.Equal(1500f, elements.progress);
        Achievement204.AddIce(500f);
        Achievement204.AddLightning(1000f);
        elements.Update();
        Assert.True(elements.completed);
    }

    [Fact]
    public void OneOffsCompleteAndOpenTheirPlatformAchievementOnce()
    {
        Scene.Load();
        Assert.False(GameSave.IsSteamAchievementOpened(59));
        // Completing Achievement171 must open platform achievement 59 within Run's single Update.
        Assert.True(Run(new Achievement171(), Achievement171.Complete).completed);
        Assert.True(GameSave.IsSteamAchievementOpened(59));
        Assert.True(Run(new Achievement25(), Achievement25.Start).completed);
        // With no events, Achievement26 must stay open.
        Assert.False(Run(new Achievement26(), () => { }).completed);

        // OpenSteamAchievement opens only once the second argument reaches the third: 30 of 60
        // stays closed, 60 of 60 opens it, and a later 10 of 60 leaves the stored progress at 60.
        GameSave.OpenSteamAchievement(3, 30, 60, false);
        Assert.False(GameSave.IsSteamAchievementOpened(3));
        GameSave.OpenSteamAchievement(3, 60, 60, false);
        GameSave.OpenSteamAchievement(3, 10, 60, false);
        Assert.True(GameSave.IsSteamAchievementOpened(3));
        Assert.Equal(60, PlayerPrefs.GetInt("steamAchievementProgress3"));
    }

    [Fact]
    public void AWeaponsAttackInARoundReachesTheAchievements()
    {
        GUIManager gui = Scene.Load();
        GameObject wheel = Weapons.Prefab("wheel", typeof(BaseWeapon), ATT.WHEEL);
        // The wheel's m_range is set to 10 before it is dropped at x = -8; after StartGame the
        // round runs one step with the wheel placed, and the Progress call that follows must reach
        // the game's Achievement227 instance.
        Host.SetField(wheel.GetComponent<BaseWeapon>(), "m_range", 10f);
        Weapons.Drop(wheel, new Vector3(-8f, 0f, 0f));
        gui.StartGame();
        Host.Step();
        Achievement227.Progress();
        Host.Step();
        Assert.Equal(1f, Find<Achievement227>().progress);
    }

    [Fact]
    public void ACreaturesBiteReachesTheAchievements()
    {
        GUIManager gui = Scene.Load();
        GameObject web = Weapons.Drop(Weapons.SpiderWeb(), new Vector3(-2f, 4.5f, 0f));
        gui.StartGame();
        // The sensor's OnTriggerEnter2D is sent by hand with the ragdoll's main-body collider,
        // giving the spider its target before Attack; one step then carries the bite to
        // Achievement182.
        web.transform.Find("sensor").SendMessage("OnTriggerEnter2D", Game.instance.GetRagdoll().mainBody.GetComponent<Collider2D>());
        web.GetComponentInChildren<Spider>().Attack();
        Host.Step();
        Assert.Equal(1f, Find<Achievement182>().progress);
    }

    [Fact]
    public void PlacementStepsOf17FollowTheGamesWeaponAttacks()
    {
        Scene.Load();
        // Each Progress(n) is followed by an attack the game reports; after 2, axe, 3, block, 3
        // the progress is expected to be 1, and a further Progress(2) completes the achievement.
        Achievement17.Progress(2);
        Game.instance.OnWeaponAttack(ATT.AXE, null);
        Achievement17.Progress(3);
        Game.instance.OnWeaponAttack(ATT.BLOCK_LAB, null);
        Achievement17.Progress(3);
        Host.Step();
        Assert.Equal(1f, Find<Achievement17>().progress);
        Achievement17.Progress(2);
        Host.Step();
        Assert.True(Find<Achievement17>().completed);
    }

    [Fact]
    public void MultiStepAchievementsKeepOrClearTheirStepsByAttackType()
    {
        Scene.Load();
        Game game = Game.instance;
        // Achievement18 must complete after two Progress calls, even with block, axe and saw
        // attacks around them.
        game.OnWeaponAttack(ATT.BLOCK_LAB, null);
        game.OnWeaponAttack(ATT.AXE, null);
        Achievement18.Progress();
        game.OnWeaponAttack(ATT.BLOCK_LAB, null);
        game.OnWeaponAttack(ATT.SAW_LAB, null);
        Achievement18.Progress();
        Host.Step();
        Assert.True(Find<Achievement18>().completed);

        GameObject wheel = new GameObject("wheel");
        // Three Progress calls on Achievement227, with two attacks by the same wheel object
        // between them, are expected to count 2.
        Achievement227.Progress();
        game.OnWeaponAttack(ATT.WHEEL, wheel);
        Achievement227.Progress();
        game.OnWeaponAttack(ATT.WHEEL, wheel);
        Achievement227.Progress();

        // Two sheep, a barrel and a fish attack are expected to bring Achievement199 to 3;
        // SpringExplotion and one more wheel attack complete it.
        game.OnWeaponAttack(ATT.SHEEP_LAB, null);
        game.OnWeaponAttack(ATT.SHEEP_LAB, null);
        game.OnWeaponAttack(ATT.BARREL, null);
        game.OnWeaponAttack(ATT.FISH_LAB, null);
        Host.Step();

        Assert.Equal(2f, Find<Achievement227>().progress);
        Assert.Equal(3f, Find<Achievement199>().progress);
        Achievement199.SpringExplotion();
        // An attack by a different wheel object must clear Achievement227's progress back to 0.
        game.OnWeaponAttack(ATT.WHEEL, new GameObject("other wheel"));
        Host.Step();
        Assert.True(Find<Achievement199>().completed);
        Assert.Equal(0f, Find<Achievement227>().progress);
    }

    [Fact]
    public void PartsCountOnceAndOnlyAfterTheFirstUpdate()
    {
        RagdollPart[] parts = new GameObject("parts", typeof(RagdollPart), typeof(RagdollPart)).GetComponents<RagdollPart>();
        // A part added before Run's first Update is not counted, so progress is 0; afterwards
        // parts[0] three times and parts[1] once count as 2 distinct parts.
        BaseAchievement achievement = Run(new Achievement212(), () => Achievement212.AddPart(parts[0]));
        Assert.Equal(0f, achievement.progress);
        Achievement212.AddPart(parts[0]);
        Achievement212.AddPart(parts[0]);
        Achievement212.AddPart(parts[1]);
        achievement.Update();
        Assert.Equal(2f, achievement.progress);
    }

    /// <summary>
    /// Achievement208's Update asks the ragdoll about blocks (issue 3), so only its timer's reset by
    /// the game's weapon attacks is covered here.
    /// </summary>
    [Fact]
    public void A208TimerKeepsOnlyThroughBlockAttacks()
    {
        Scene.Load();
        Achievement208 achievement = Find<Achievement208>();
        // m_time is written and read by name through Host; attack id 57 must leave the 5 in place,
        // while a shotgun attack resets it to 0.
        Host.SetField(achievement, "m_time", 5f);
        Game.instance.OnWeaponAttack(57, null);
        Assert.Equal(5f, Host.GetField<float>(achievement, "m_time"));
        Game.instance.OnWeaponAttack(ATT.SHOTGUN, null);
        Assert.Equal(0f, Host.GetField<float>(achievement, "m_time"));
    }
}
