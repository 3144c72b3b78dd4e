/*
 * These xUnit tests drive the Program's Scene through the same typed commands a player would use,
 * then check scene objects, saved PlayerPrefs and captured console output. The constructor
 * rebuilds everything for each test: it clears the static world and the saved values, sets Billing
 * back to unpaid, redirects Console to a StringWriter, builds a new Scene and runs one frame.
 * Several tests set Billing.answersPaid partway through, so that a single test can show both the
 * unpaid and the paid outcome.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test plays the start's scene from an empty world; the world is static, so they run one at a time.
/// </summary>
public class GameTests
{
    readonly Scene scene;
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // Clearing first destroys the previous test's objects, which FindObjectsOfType would
        // otherwise still find and Spawned would still count.
        PlayerLoop.Clear();
        PlayerPrefs.DeleteAll();
        Billing.answersPaid = false;
        // Captures everything written through Console, including Debug.Log and the line the
        // OpenURL stub writes, for PagesOpenTheirAddresses to search.
        System.Console.SetOut(output);
        scene = new Scene();
        // One 0.02 s frame runs Start on every behaviour, as Main does before it reads the first
        // command.
        PlayerLoop.Run(0.02f);
    }

    void Play(params string[] commands)
    {
        foreach (string command in commands)
        {
            scene.Command(command);
        }
    }

    [Fact]
    public void DialogRunsTheCallersActionOnYesAndClosesOnNo()
    {
        int ran = 0;
        MainMenuPopUp.instance.Exit(() => ran++);
        Assert.True(scene.dialog.activeSelf);
        Assert.Equal(("Exit", " Sure! you want to quit ?"), (scene.heading.text, scene.instruction.text));
        Play("yes");
        Assert.Equal(1, ran);
        Assert.False(scene.dialog.activeSelf);

        MainMenuPopUp.instance.Exit(() => ran++);
        Play("no");
        // Still 1, because no closes the dialog without calling the action passed to Exit.
        Assert.Equal(1, ran);
        Assert.False(scene.dialog.activeSelf);
    }

    [Fact]
    public void RemoveAdsSavesOnlyAPaidPurchase()
    {
        Play("RemoveAds", "yes");
        // With Billing unpaid, PurchaseProduct never calls onSuccess, so AdsRemoved keeps GetInt's
        // default of 0, yet yes still closes the dialog.
        Assert.Equal(0, PlayerPrefs.GetInt("AdsRemoved"));
        Assert.False(scene.dialog.activeSelf);

        Billing.answersPaid = true;
        Play("RemoveAds", "yes");
        Assert.Equal(1, PlayerPrefs.GetInt("AdsRemoved"));
    }

    [Theory]
    [InlineData("PrivcyPolicy", "https://privacy.example/home")]
    [InlineData("MoreGames", "https://play.google.com/store/apps/dev?id=DEVELOPER_ID")]
    [InlineData("Rateus", "https://play.google.com/store/apps/details?id=com.example.wavegame")]
    public void PagesOpenTheirAddresses(string option, string address)
    {
        Play(option, "yes");
        // The expected text ends in a bare line feed, so it matches only where the console's
        // newline is a line feed alone.
        Assert.Contains("OpenURL: " + address + "\n", output.ToString());
        Assert.False(scene.dialog.activeSelf);
    }

    [Fact]
    public void WatchingTheVideoAddsTheCashReward()
    {
        PlayerPrefs.SetInt("Cash", 50);
        Play("WatchVideo", "yes");
        // 50 saved plus the scene's cashReward of 100; the Ads stub always reports the video as
        // watched.
        Assert.Equal(150, PlayerPrefs.GetInt("Cash"));
        Assert.False(scene.dialog.activeSelf);
    }

    [Fact]
    public void ZombieModeNoticeHidesYesForItselfOnly()
    {
        Play("ZombiesMode");
        Assert.Equal("Sorry", scene.heading.text);
        Assert.False(scene.yes.gameObject.activeSelf);
        Play("no", "RemoveAds");
        // After no, opening RemoveAds shows yes again, so the hiding applied to the notice only.
        Assert.True(scene.yes.gameObject.activeSelf);

        Billing.answersPaid = true;
        Play("yes");
        Assert.Equal(1, PlayerPrefs.GetInt("AdsRemoved"));
    }

    [Fact]
    public void ZombieModePurchaseUnlocksOnlyWhenPaid()
    {
        Play("PurchaseMode");
        Assert.Equal(0, PlayerPrefs.GetInt(GameConfiguration.zombiesModeKey));

        Billing.answersPaid = true;
        Play("PurchaseMode");
        Assert.Equal(1, PlayerPrefs.GetInt(GameConfiguration.zombiesModeKey));
    }

    [Fact]
    public void OfferShowsNoPanelAfterItsWindowAndCloseHidesBoth()
    {
        Assert.False(scene.xmasPanel.activeSelf || scene.newYearPanel.activeSelf);

        scene.xmasPanel.SetActive(true);
        scene.newYearPanel.SetActive(true);
        Play("OnClickCloseBtn");
        Assert.False(scene.xmasPanel.activeSelf || scene.newYearPanel.activeSelf);
    }

    [Fact]
    public void UnlockAllGrantsEverythingOnlyWhenPaid()
    {
        Play("OnClickOnUnlockAllBtnClicked", "yes");
        // An unpaid attempt writes no key at all, not even zeros.
        Assert.Empty(PlayerPrefs.saved);

        Billing.answersPaid = true;
        Play("OnClickOnUnlockAllBtnClicked", "yes");
        Assert.Equal(new[] { 1, 20, 1, 1, 1, 1 },
            new[] { "AdsRemoved", "LevelsCleared", "Pistol", "Shotgun", "Rifle", GameConfiguration.zombiesModeKey }.Select(key => PlayerPrefs.GetInt(key)));
        Assert.False(scene.dialog.activeSelf);
    }

    [Fact]
    public void WaveSpawnsItsEnemiesAfterItsStartDelay()
    {
        // The constructor's frame plus 95 more puts the clock at 1.92 s, before the first wave's 2
        // s start; the next 0.2 s takes it to 2.12 s.
        PlayerLoop.Run(1.9f);
        Assert.Empty(scene.Spawned());
        Assert.False(scene.waveText.gameObject.activeSelf);

        PlayerLoop.Run(0.2f);
        Assert.Single(scene.Spawned());
        Assert.True(scene.waveText.gameObject.activeSelf);
        Assert.Equal("1", scene.waveText.text);

        // By 6.12 s, all three of the first wave's enemies have appeared.
        PlayerLoop.Run(4f);
        Animator[] spawned = scene.Spawned();
        Assert.Equal(3, spawned.Length);
        Assert.All(spawned, enemy => Assert.Contains((enemy.runtimeAnimatorController.name, enemy.speed), new[] { ("Walk", 0.8f), ("Run", 1.2f), ("Sprint", 1.6f) }));
        Assert.All(spawned, enemy => Assert.Contains(enemy.transform.position.x, new[] { 0f, 15f, -15f }));
    }

    [Fact]
    public void KillsAdvanceTheWavesAndTheLastBossCompletesTheMission()
    {
        PlayerLoop.Run(7f);
        Play("kill Zombie", "kill Zombie", "kill Crawler");
        PlayerLoop.Run(3.1f);
        Assert.Equal("2", scene.waveText.text);
        Assert.Equal(4, scene.Spawned().Length);

        // The last enemy, due within the wave's 2 s gap, is killed at once, while the delay after it still runs.
        for (int frame = 0; frame < 100 && scene.Spawned().Length < 5; frame++)
        {
            // Steps one frame at a time, at most 100 frames or 2 s, and stops as soon as the fifth
            // clone appears.
            PlayerLoop.Run(0.02f);
        }
        Play("kill Zombie", "kill Crawler");
        Animator boss = scene.Spawned().Last();
        Assert.Equal(("Boss(Clone)", "BossRage"), (boss.gameObject.name, boss.runtimeAnimatorController.name));
        Assert.False(scene.missionPanel.activeSelf);

        Play("kill Boss");
        Assert.True(scene.missionPanel.activeSelf);
        // The count is 1 because the constructor emptied PlayerPrefs, so it rises from GetInt's
        // default of 0.
        Assert.Equal(1, PlayerPrefs.GetInt("LevelsCleared"));
        PlayerLoop.Run(2f);
        // Six clones in all: three from the first wave, two from the second and the boss.
        Assert.Equal(6, scene.Spawned().Length);
    }
}
