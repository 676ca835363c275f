/*
 * Pins the thresholds and edge cases that the job tests rely on. The tests set private state,
 * prices and gold directly, then run a tap or a frame and read the result. They cover launch
 * grading, the tap position limit, wing stages, cost and goal growth, and the gold floor.
 */
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    // Thresholds set around the bar's grade at a fixed height: the offsets of good, great and perfect.
    [Theory]
    [InlineData(0, .1f, .2f, 1)]
    [InlineData(.01f, .1f, .2f, 0)]
    [InlineData(-.2f, 0, .1f, 1)]
    [InlineData(-.2f, -.01f, .1f, 2)]
    [InlineData(-.2f, -.1f, 0, 2)]
    [InlineData(-.2f, -.1f, -.01f, 3)]
    public void launchGradeAtAndAroundEachThreshold(float good, float great, float perfect, int grade)
    {
        var launcher = Launcher.instance;
        // Stops the tween on the tone so the position set next stays put during the tap.
        launcher.tone.transform.DOKill();
        launcher.tone.transform.localPosition = new Vector3(0, 7.5f, 0);
        // With y = 7.5, at = (7.5 - 3.3) / 7 = 0.6. Each row sets the thresholds as offsets from
        // that grade.
        float at = (launcher.tone.transform.localPosition.y - 3.3f) / 7f;
        launcher.goodPerecent = at + good;
        launcher.greatPerecent = at + great;
        launcher.perfectPerecent = at + perfect;
        play("tap");
        // The rows expect a grade exactly at the good threshold to count as 1. A grade exactly at
        // the great or perfect threshold stays one grade lower (rows 3 and 5). Any step past a
        // threshold raises the grade.
        Assert.Equal(grade, Launcher.idx);
        Assert.Equal(launcher.getPowersMultipliers()[grade], Launcher.power);
    }

    [Fact]
    public void aTapAtOrBelow462IsIgnoredAndASceneLaunchesOnce()
    {
        play("wait 1", "tap 540 462");
        Assert.True(Launcher.instance.levelStartCanvas.activeSelf);
        // A tap at screen y 462 is ignored and one at 463 launches.
        play("tap 540 463");
        Assert.False(Launcher.instance.levelStartCanvas.activeSelf);
        Assert.Equal(3, Launcher.idx);
        Launcher.instance.tone.transform.localPosition = new Vector3(0, 3.3f, 0);
        play("tap");
        // The tone is moved to 3.3, where the grade offset is 0, yet the second tap leaves idx at
        // 3. So only the first tap in a scene launches.
        Assert.Equal(3, Launcher.idx);
    }

    [Theory]
    [InlineData(30.5f, 0)]
    [InlineData(30, 1)]
    [InlineData(7, 2)]
    [InlineData(-7, 3)]
    [InlineData(-20, 4)]
    public void wingAngleSetsTheTapStage(float angle, int stage)
    {
        launch();
        waitFor(() => player.tapTap.activeSelf);
        typeof(Player).GetField("currentRotation", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(player, angle);
        // One frame lets the player read the forced rotation. Per the rows, 30.5 gives stage 0, 30
        // gives 1, 7 gives 2, -7 gives 3 and -20 gives 4.
        Host.runFrame(1 / 60f);
        Assert.Equal("WingStage" + stage, player.wingStages.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void costsAndGoalHeightsGrowPastTheirTables()
    {
        Assert.Equal(100, UpgradeSystem.instance.getRealCost(1, 0));
        // 400 is four times the level-1 cost of 100, and 750 is three times the level-1 height of
        // 250.
        Assert.Equal(400, UpgradeSystem.instance.getRealCost(4, 0));
        Assert.Equal(250, player.getCurrentLevelHeight(1));
        Assert.Equal(750, player.getCurrentLevelHeight(3));
    }

    [Fact]
    public void goldStartsAt80AndNeverGoesBelowZero()
    {
        Assert.Equal(80, GoldSystem.instance.getGold());
        GoldSystem.instance.changeGold(-100);
        // 80 - 100 is clamped to 0, and the text updates at once.
        Assert.Equal(0, GoldSystem.instance.getGold());
        Assert.Equal("$0", GoldSystem.instance.goldText.text);
    }

    [Fact]
    public void anUpgradeIsClickableOnlyWhenTheGoldCoversItsCost()
    {
        // 80 - 31 = 49, one short of the 50 the first launcher upgrade costs.
        GoldSystem.instance.changeGold(-31);
        play("click LauncherUpgrade");
        Assert.Contains("LauncherUpgrade is not clickable", log.ToString());
        Assert.Equal(49, GoldSystem.instance.getGold());
        // The third child of the button holds the icon, which is black while the upgrade is
        // unaffordable.
        var icon = Object.FindObjectsOfType<UpgradeButton>().First(b => b.name == "LauncherUpgrade").transform.GetChild(2).GetComponent<UnityEngine.UI.Image>();
        Assert.Equal(Color.black, icon.color);
        GoldSystem.instance.changeGold(1);
        // The colour is checked again only after a frame, so the button refreshes per frame, not
        // on the gold change itself.
        play("wait 0.1");
        Assert.Equal(Color.white, icon.color);
        // With exactly 50 the purchase goes through. It saves upgrade level 1 and leaves 0 gold.
        play("click LauncherUpgrade");
        Assert.Equal(1, PlayerPrefs.GetInt("UPGRADE_LEVEL_0"));
        Assert.Equal(0, GoldSystem.instance.getGold());
    }
}
