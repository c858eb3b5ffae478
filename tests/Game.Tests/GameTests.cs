using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    const int Staging = 0, Prep = 1, Stove = 2, Oven = 3, Sink = 6, Special = 7;
    Host host = new Host();
    int facing;

    string Run(params string[] lines)
    {
        return string.Concat(lines.Select(host.Run));
    }

    void Play()
    {
        Run("click Begin", "press Space", "press Space", "press Space");
    }

    string Verdict()
    {
        return Run(Enumerable.Repeat("press Space", 10).ToArray());
    }

    void Turn(int station)
    {
        Run("axis Mouse X " + (11.25 * (station - facing)).ToString(CultureInfo.InvariantCulture));
        facing = station;
    }

    StationInteraction Station(int index)
    {
        return GlobalScript.Globals.Stations[index];
    }

    Food Stage(string style)
    {
        Turn(Staging);
        Run("press Interact", "click " + style, "click Finalize", "click Take");
        return GlobalScript.Globals.heldFood;
    }

    void CheckOff(params int[] tasks)
    {
        Turn(Staging);
        Run("press Interact", "click Station");
        Run(tasks.Select(task => "click Task(Clone) " + task).ToArray());
        Run("click Take");
    }

    void Cook(int station)
    {
        Turn(station);
        Run("press Interact", "click Station");
    }

    string Answer(int station, int wrongBy = 0)
    {
        var keys = new[] { "UpArrow", "LeftArrow", "DownArrow", "RightArrow" };
        return Run("press " + keys[(Station(station).actionIndex + wrongBy) % 4]);
    }

    Transform Camera()
    {
        return GlobalScript.Globals.playerTransform.GetComponent<CharacterMovement>().fpCamera;
    }

    [Fact]
    public void TitleBeginLoadsGameAndQuitQuits()
    {
        Assert.Contains("scene: Game", Run("click Begin"));
        Assert.Contains("quit", new Host().Run("click Quit"));
    }

    [Fact]
    public void EverySceneSetsTheCursorTakesScreenshotsAndQuits()
    {
        Run("wait 0.1");
        Assert.EndsWith("cursor: free", host.screen);
        Run("click Begin", "wait 0.1");
        Assert.EndsWith("cursor: locked", host.screen);
        var path = Run("press Screenshot").Split("Screenshot saved to: ")[1].Split('\n')[0].Trim();
        Assert.True(File.Exists(path));
        File.Delete(path);
        Assert.Contains("quit", Run("press Quit"));
    }

    [Fact]
    public void GameFadesInAndFadeOutLoadsItsScene()
    {
        Assert.Contains("FadePanel: Black", Run("click Begin"));
        Run("wait 2");
        Assert.DoesNotContain("FadePanel", host.screen);
        GlobalScript.Globals.fadePanel.FadeOutTransition("Credits");
        Assert.Contains("FadePanel: Black", Run("wait 0.5"));
        Assert.Contains("scene: Credits", Run("wait 1"));
    }

    [Fact]
    public void IntroShowsEachLineWhilePausedThenStartsTheCountdown()
    {
        Run("click Begin", "wait 0.1");
        Assert.Contains("MessageText: Welcome", host.screen);
        Assert.True(GlobalScript.Globals.isPaused);
        Assert.Contains("counter agent", Run("press Space"));
        Assert.Contains("sound: Music", Run("press Space", "press Space"));
        Assert.DoesNotContain("MessageText", host.screen);
        Assert.False(GlobalScript.Globals.isPaused);
    }

    [Fact]
    public void CountdownShowsHoursAndMinutesAndWarnsFromTenMinutes()
    {
        Play();
        Assert.Contains("Clock: 00:59", Run("wait 0.3"));
        var clock = GlobalScript.Globals.Countdown.target;
        Assert.DoesNotContain("MinuteWarning", Run("wait 577"));
        Assert.Equal("00:11", clock.text);
        Assert.True(clock.color.g > 0.5f);
        Assert.Contains("sound: MinuteWarning", Run("wait 12"));
        Assert.Equal("00:10", clock.text);
        Assert.True(clock.color.r > 0.5f && clock.color.g < 0.1f);
    }

    [Fact]
    public void CountdownStandsStillWhilePausedAndStopTimerResetsIt()
    {
        Play();
        var countdown = GlobalScript.Globals.Countdown;
        countdown.PauseTimer();
        Run("wait 13");
        Assert.Equal("01:00", countdown.target.text);
        countdown.UnpauseTimer();
        Run("wait 13");
        Assert.Equal("00:58", countdown.target.text);
        countdown.StopTimer();
        Run("wait 13");
        Assert.Equal("00:58", countdown.target.text);
        countdown.StartTimer();
        Run("wait 0.3");
        Assert.Equal("00:59", countdown.target.text);
    }

    [Fact]
    public void TimeUpStopsTheMusicClosesThePanelsAndResetsThePitch()
    {
        Play();
        Run("axis Mouse Y 2", "press Interact");
        Assert.Contains("StationName: Staging Table", host.screen);
        Assert.Equal(-8, Camera().localEulerAngles.x);
        Assert.Contains("MessageText: Time's up!", Run("wait 730"));
        Assert.DoesNotContain("StationName", host.screen);
        Assert.False(GlobalScript.Globals.musicSource.isPlaying);
        Assert.Equal(0, Camera().localEulerAngles.x);
    }

    [Fact]
    public void PlayerWalksAndTurnsOnlyWhilePlaying()
    {
        Run("click Begin", "axis Vertical 1");
        var player = GlobalScript.Globals.playerTransform;
        Assert.Equal(0, player.position.z);
        Run("press Space", "press Space", "press Space");
        Assert.Contains("view: Prep Table", Run("axis Mouse X 11.25"));
        Run("press Interact", "axis Vertical 1");
        Assert.Equal(0, player.position.z);
        Run("click Leave", "axis Vertical 1", "axis Horizontal 1", "axis Mouse Y 5");
        Assert.Equal(7.07f, player.position.x, 0.01f);
        Assert.Equal(-20, Camera().localEulerAngles.x);
    }

    [Fact]
    public void ReticleShowsOnlyWhilePlaying()
    {
        Run("click Begin", "wait 0.1");
        Assert.DoesNotContain("Crosshair", host.screen);
        Run("press Space", "press Space", "press Space");
        Assert.Contains("Crosshair", host.screen);
        Run("press Interact");
        Assert.DoesNotContain("Crosshair", host.screen);
    }

    [Fact]
    public void StationPanelShowsAndSwapsTheFood()
    {
        Play();
        var dish = Stage("Blanched");
        Turn(Prep);
        Run("press Interact");
        Assert.Contains("StationName: Prep Table\nHeldFood: Blanched Dish\nStationedFood: Nothing!", host.screen.ReplaceLineEndings("\n"));
        Run("click Station");
        Assert.Same(dish, Station(Prep).stationedFood);
        Assert.Contains("HeldFood: Nothing!\nStationedFood: Blanched Dish", host.screen.ReplaceLineEndings("\n"));
        Run("click Take");
        Assert.Same(dish, GlobalScript.Globals.heldFood);
        Assert.DoesNotContain("StationName", host.screen);
        Run("press Interact", "click Leave", "axis Mouse Y 11.25", "press Interact");
        Assert.False(GlobalScript.Globals.playerIsStationed);
    }

    [Fact]
    public void MatchingArrowInTimeScoresTowardTheTask()
    {
        Play();
        var dish = Stage("Blanched");
        Cook(Special);
        Assert.Contains("Prompt: ", Run("wait 6.1"));
        Answer(Special);
        Assert.Equal(1, dish.currentScore);
        Assert.Equal(1, dish.Task.value);
    }

    [Fact]
    public void LateWrongUnpromptedDoneWrongStationAndWaitingKeysCostAPoint()
    {
        Play();
        var dish = Stage("Blanched");
        Cook(Special);
        Run("wait 6.1", "wait 2.5");
        Answer(Special);
        Assert.Equal(-1, dish.currentScore);
        Run("wait 3.5");
        Answer(Special, 1);
        Assert.Equal(-2, dish.currentScore);
        Assert.Contains("Too Early!", Run("press UpArrow"));
        Assert.Equal(-3, dish.currentScore);
        Run("wait 6");
        Answer(Special);
        Assert.Equal(-4, dish.currentScore);
        Run("click Take");
        Cook(Sink);
        Run("wait 6.1");
        Answer(Sink);
        Assert.Equal(-5, dish.currentScore);
        Run("click Take");
        CheckOff(1, 2, 3, 4);
        Cook(Stove);
        Run("wait 6.1");
        Answer(Stove);
        Assert.Equal(-6, dish.currentScore);
    }

    [Fact]
    public void WaitingTaskLeftAtItsStationScores()
    {
        Play();
        var dish = Stage("Blanched");
        CheckOff(1, 2, 3, 4);
        Cook(Stove);
        Run("click Leave", "wait 6.1");
        Assert.Equal(1, dish.currentScore);
    }

    [Fact]
    public void FoodLeftPastItsAmountElsewhereOrOnAnInteractiveTaskLosesPoints()
    {
        Play();
        var dish = Stage("Blanched");
        CheckOff(1, 2, 3, 4);
        Cook(Stove);
        Run("click Leave", "wait 36.1");
        Assert.Equal(4, dish.currentScore);
        Run("press Interact", "click Take");
        Cook(Oven);
        Run("click Leave", "wait 6.1");
        Assert.Equal(3, dish.currentScore);
        Run("press Interact", "click Take");
        CheckOff(5);
        Cook(Sink);
        Run("click Leave", "wait 6.1");
        Assert.Equal(2, dish.currentScore);
    }

    [Fact]
    public void StagingTurnsTheStyleIntoADishWithItsTasks()
    {
        Play();
        Run("press Interact");
        Assert.Contains("StationedFood: Choose a Style!", host.screen);
        Run("click Blanched", "click Finalize");
        Assert.Contains("StationedFood: Blanched Dish", host.screen);
        Assert.Equal(6, host.screen.Split("Task(Clone): [ ]").Length - 1);
        Run("click Task(Clone) 2", "click Task(Clone) 1");
        Assert.Contains("Task(Clone): [x] Gather 2 pieces of the special ingredient.", host.screen);
        Assert.Equal(5, host.screen.Split("Task(Clone): [ ]").Length - 1);
        Run("click Take");
        Assert.Equal(1, GlobalScript.Globals.heldFood.currentTask);
    }

    [Fact]
    public void FinalizeNeedsAStyleAndTheLastTaskHidesTake()
    {
        Play();
        Run("press Interact", "click Finalize");
        Assert.False(Station(Staging).stationedFood.finalized);
        Run("click Braised", "click Finalize", "click Task(Clone) 1", "click Task(Clone) 2", "click Task(Clone) 3");
        Assert.Contains("Take: [button]", host.screen);
        Run("click Task(Clone) 4");
        Assert.DoesNotContain("Take: [button]", host.screen);
    }

    [Fact]
    public void TimeUpPlaysTheOutroThenTheJudgesReact()
    {
        Play();
        Assert.Contains("MessageText: Time's up!", Run("wait 730"));
        Run("press Space", "press Space");
        Assert.Equal(GlobalScript.Globals.JudgingTarget.position.z, GlobalScript.Globals.playerTransform.position.z);
        Assert.Contains("terrible", Run("press Space"));
    }

    [Theory]
    [InlineData(5, false, "'Oh, goodness this is just terrible!'")]
    [InlineData(6, false, "'I hope this doesn't make me sick.'")]
    [InlineData(9, false, "'It was delightful, I suppose. Nothing special.'")]
    [InlineData(18, true, "'It was delightful, I suppose. Nothing special.'")]
    public void JudgesReactToTheAverageScore(int score, bool secondDish, string reaction)
    {
        Play();
        Stage("Blanched").currentScore = score;
        if (secondDish)
        {
            Station(Staging).stationedFood = new Food("Choose a Style!");
        }
        Run("wait 730", "press Space", "press Space");
        Assert.Contains(reaction, Run("press Space"));
    }

    [Fact]
    public void LowScoreEndsInDeathAndCredits()
    {
        Play();
        Run("wait 730");
        Assert.Contains("I'm so sorry Sparrow.", Verdict());
        var player = GlobalScript.Globals.playerTransform.gameObject;
        Assert.Equal(LayerMask.NameToLayer("FallThrough"), player.layer);
        Assert.True(player.GetComponent<Rigidbody>().useGravity);
        Assert.Contains("scene: Credits", Run("wait 3"));
    }

    string GoodVerdict()
    {
        Play();
        Stage("Blanched").currentScore = 18;
        return Run("wait 730") + Verdict();
    }

    [Fact]
    public void GoodScoreLetsThePlayerPickTheSpy()
    {
        var verdict = GoodVerdict();
        int spy = GlobalScript.Globals.randJudge;
        Assert.Contains("not even then", verdict.Split("MessageText: '")[spy + 1].Split('\n')[0]);
        Assert.EndsWith("cursor: free", host.screen);
        Assert.Contains("Excellent work Sparrow!", Run("click Judge" + (spy + 1)));
        Assert.Contains("scene: Credits", Run("wait 3"));
    }

    [Fact]
    public void PickingAWrongJudgeEndsInDeath()
    {
        GoodVerdict();
        int wrong = (GlobalScript.Globals.randJudge + 1) % 4;
        Assert.Contains("wrong judge", Run("click Judge" + (wrong + 1)));
        Run("press Space");
        Assert.Equal(LayerMask.NameToLayer("FallThrough"), GlobalScript.Globals.playerTransform.gameObject.layer);
    }

    [Fact]
    public void CreditsRestartLoadsGameAnewAndQuitQuits()
    {
        Play();
        Run("wait 730");
        Verdict();
        Run("wait 3");
        var old = GlobalScript.Globals;
        Assert.Contains("scene: Game", Run("click Restart", "wait 0.1"));
        Assert.NotSame(old, GlobalScript.Globals);
        Assert.Contains("MessageText: Welcome", host.screen);
        Play();
        Run("wait 730");
        Verdict();
        Assert.Contains("quit", Run("wait 3", "click Quit"));
    }
}
