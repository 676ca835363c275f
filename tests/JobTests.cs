/*
 * Plays whole runs through the test host's commands and checks what the player sees and what is
 * saved. Each test starts from the base class's fresh scene 0, empty PlayerPrefs file and captured
 * console. The tests advance time with "wait" commands or waitFor frame loops, then read Text,
 * TextMesh and component state through FindObjectsOfType. Because that search skips destroyed and
 * inactive objects, a missing object in an assertion means it was removed or hidden.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>One test a job, played through the example's scenes and commands.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void perfectLaunchShowsItsGradeAndPaysAfterTheFlyIn()
    {
        // Gold starts at 80 and is unchanged right after the launch. The payout of 10 comes only
        // after 2.5 more seconds, giving 90.
        launch();
        Assert.Equal("PERFECT!", text("PERFECT"));
        Assert.Equal(80, GoldSystem.instance.getGold());
        play("wait 2.5");
        Assert.Equal(90, GoldSystem.instance.getGold());
        Assert.True(Launcher.instance.fireworks.activeSelf);
    }

    [Fact]
    public void droppedToneHitsThePlankWhichLaunchesThePlayerWithThePower()
    {
        launch();
        play("wait 1");
        // This is an exact float comparison, so the player must sit at precisely y = 1 one second
        // after the launch.
        Assert.Equal(1, player.transform.position.y);
        waitFor(() => player.transform.position.y > 2);
        // The expected speed is 300 * 5 * 0.02 = 30, with 0.02 being the default
        // Time.fixedDeltaTime. The HUD test expects the same "30" on the Speed text.
        Assert.Equal(300 * 5 * 0.02f, velocity.y, 3);
    }

    [Fact]
    public void tapsReachAStageAndItsBoostLiftsThePlayer()
    {
        launch();
        waitFor(() => player.tapTap.activeSelf);
        // Six taps are enough to show the first wing stage. A full boost in the base class uses
        // 14.
        play("tap", "tap", "tap", "tap", "tap", "tap");
        Assert.Equal("WingStage1", player.wingStages.GetComponent<SpriteRenderer>().sprite.name);
        waitFor(() => !player.tapTap.activeSelf);
        float before = velocity.y;
        play("wait 0.1");
        // The speed must rise by more than 5 within a tenth of a second after the tap phase ends.
        Assert.True(velocity.y > before + 5);
    }

    [Fact]
    public void fallingAfterTheLastBoostEndsTheRunAndSavesTheBest()
    {
        launch();
        boost();
        boost();
        boost();
        // PlayerPrefs.GetFloat gives 0 for a missing key. So this holds whether the key is absent
        // or stored as 0.
        Assert.True(player.bestHeight == 0 && PlayerPrefs.GetFloat("BEST_HEIGTH") == 0, "saved before the end");
        waitFor(() => player.levelEndCanvas.activeSelf);
        Assert.True(player.bestHeight > 500);
        Assert.Equal(((int)player.bestHeight).ToString(), text("Score"));
        Assert.Equal(text("Score"), text("BestScore"));
        Assert.Equal("NEW BEST!", text("NewBestBadge"));
        // The stub writes the file only on Save, in the same round-trip "R" format used here. The
        // text match therefore proves that Save ran with this exact value.
        Assert.Contains("BEST_HEIGTH=" + player.bestHeight.ToString("R", System.Globalization.CultureInfo.InvariantCulture), File.ReadAllText(prefsFile));
        Assert.Contains("FB.LogAppEvent Score ", log.ToString());
    }

    [Fact]
    public void crossingTheGoalSavesTheLevelAndTheStartScreenShowsIt()
    {
        launch();
        waitFor(() => player.transform.position.y > 100);
        // Reading the file rather than PlayerPrefs proves that the level values were saved, not
        // just set in memory.
        Assert.Contains("CURRENT_LEVEL=1", File.ReadAllText(prefsFile));
        Assert.Contains("LEVEL_CLEARED=1", File.ReadAllText(prefsFile));
        // y = 250 matches getCurrentLevelHeight(1) in RuleTests, so the next goal label is placed
        // at the next goal height.
        Assert.Contains(Object.FindObjectsOfType<TextMesh>(), m => m.text == "Level 2" && m.transform.position.y == 250);
        waitFor(() => player.transform.position.y > 150);
        Assert.True(Time.fixedDeltaTime >= .01f, "the physics step after the slow motion: " + Time.fixedDeltaTime);
        play("scene 0", "wait 0.1");
        Assert.Equal("2", text("LevelNumber"));
        // GetInt gives 0 both for a stored 0 and for a deleted key.
        Assert.Equal(0, PlayerPrefs.GetInt("LEVEL_CLEARED"));
    }

    [Fact]
    public void flyingThroughAPickupCreditsItsGold()
    {
        launch();
        waitFor(() => GoldSystem.instance.getGold() == 90);
        // A pickup credits 5 here: the fly-in payout brings gold to 90, then the pickup brings it
        // to 95.
        waitFor(() => GoldSystem.instance.getGold() == 95);
        Assert.True(player.transform.position.y > 100);
        // The pickup at y 100 must no longer be found, meaning it was destroyed or made inactive.
        Assert.DoesNotContain(Object.FindObjectsOfType<MoneyCollect>(), m => m.transform.position.y == 100);
    }

    [Fact]
    public void anAffordableUpgradeIsBoughtAndRaisesTheLaunchPower()
    {
        // The first upgrade costs 50 (80 minus 50 leaves 30). The button then shows the next cost,
        // $100, which is getRealCost(1, 0) in RuleTests.
        play("click LauncherUpgrade", "wait 0.1");
        var button = Object.FindObjectsOfType<UpgradeButton>().First(b => b.name == "LauncherUpgrade");
        Assert.Equal("level 1", button.levelText.text);
        Assert.Equal("$100", button.costText.text);
        Assert.Equal(30, GoldSystem.instance.getGold());
        play("tap");
        // One launcher upgrade multiplies the graded power by 1.2. The check is to three decimal
        // places.
        Assert.Equal(Launcher.instance.getPowersMultipliers()[Launcher.idx] * 1.2f, Launcher.power, 3);
    }

    [Fact]
    public void hudFollowsTheFlight()
    {
        Assert.Equal("1", text("LevelNumber"));
        Assert.Equal("$80", text("StartMoney"));
        launch();
        waitFor(() => player.transform.position.y > 50);
        float y = player.transform.position.y;
        Assert.Equal(((int)y).ToString(), text("Height"));
        Assert.Equal("30", text("Speed"));
        Assert.Equal("Level 1", text("LevelLabel"));
        Assert.Equal("100", text("GoalHeight"));
        // Single requires exactly one active RectTransform. Its width must be eight times the
        // current height, within 0.1: at y = 50 that is 400.
        Assert.InRange(Object.FindObjectsOfType<RectTransform>().Single().sizeDelta.x, y * 8 - 0.1f, y * 8 + 0.1f);
    }

    [Fact]
    public void cameraAndSkyFollowThePlayer()
    {
        launch();
        waitFor(() => player.transform.position.y > 20);
        float y = player.transform.position.y;
        Assert.Equal(y, Camera.main.transform.position.y, 3);
        // The sky moves at a fraction of the player's height: at y = 22 it sits at 22 / 1.1 + 0.5
        // = 20.5.
        Assert.Equal(y / 1.1f + 0.5f, Object.FindObjectsOfType<GameController>().Single().skyBG.transform.position.y, 3);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void aRunWithoutAStageEndsAndPlayAgainOrGroundReloadsWithGoldKept(bool playAgain)
    {
        // The key is set only in memory. The stub's PlayerPrefs keeps it without Save.
        PlayerPrefs.SetInt("FIRST_BOOST", 1);
        launch();
        waitFor(() => player.levelEndCanvas.activeSelf);
        var old = Launcher.instance;
        var gold = GoldSystem.instance;
        if (playAgain) play("click PlayAgain");
        else waitFor(() => Launcher.instance != old);
        play("wait 0.1");
        Assert.NotSame(old, Launcher.instance);
        Assert.True(gold.getGold() > 80);
        Assert.Equal("$" + gold.getGold(), text("StartMoney"));
        launch();
        // After the reload, a second launch must still hide the start canvas.
        Assert.False(Launcher.instance.levelStartCanvas.activeSelf);
    }

    [Fact]
    public void soundsPlayTheirSources()
    {
        var sounds = SoundMananger.instance;
        sounds.Play("coin", 1.5f);
        var coin = sounds.sounds.First(s => s.name == "coin").source;
        Assert.True(coin.isPlaying && !coin.loop && coin.pitch == 1.5f);
        Assert.True(sounds.PlayLoop("wind").source.isPlaying && sounds.sounds.First(s => s.name == "wind").source.loop);
        Assert.False(sounds.sounds.First(s => s.name == "launch").source.isPlaying);
    }

    [Fact]
    public void facebookActivatesOnStartAndResumeAndLogsEvents()
    {
        // The base class redirects Console, so Debug.Log output lands in log and can be counted
        // here.
        int activations() => Regex.Matches(log.ToString(), "FB.ActivateApp").Count;
        // Scene start alone activates once. A pause adds nothing, and only the resume adds the
        // second.
        Assert.Equal(1, activations());
        play("pause");
        Assert.Equal(1, activations());
        play("resume");
        Assert.Equal(2, activations());
        FacebookSdkManager.LogCompletedTutorialEvent("intro", true);
        FacebookSdkManager.LogAchievedLevelEvent("2");
        FacebookSdkManager.LogEvent("Score", 12);
        Assert.Contains("FB.LogAppEvent fb_mobile_tutorial_completion {fb_content_id: intro, fb_success: 1}", log.ToString());
        Assert.Contains("FB.LogAppEvent fb_mobile_level_achieved {fb_level: 2}", log.ToString());
        Assert.Contains("FB.LogAppEvent Score 12", log.ToString());
    }

    [Fact]
    public void payMenuComesBackUnpaid()
    {
        play("scene 1", "type gem", "press Call Pay");
        // Host.gui lists what was drawn, in order. The label is shown as is, the text field shows
        // the typed value in brackets, and the button shows its text in angle brackets.
        Assert.Equal(new[] { "Product: ", "[gem]", "<Call Pay>" }, Host.gui);
        Assert.Contains("Cancelled Response: {\"product\": \"gem\"", log.ToString());
    }
}
