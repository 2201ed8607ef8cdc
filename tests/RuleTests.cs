/*
 * Checks game rules through the Race harness: each test starts a scene, taps form buttons by name,
 * steps game time, then checks the player's active form, its speed and the strings the game
 * outputs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RuleTests : Race
{
    [Fact]
    public void EachFormSetsItsSpeedAndEveryThirdChangeCallsTheAdHook()
    {
        StartLevel(1);
        var speeds = new (string, float)[] { ("Elephant", 0.5f), ("Shark", 0.5f), ("Bird", 3), ("Snake", 3), ("Man", 3), ("Spider", 2), ("Moose", 2.5f), ("Tiger", 6) };
        foreach (var (form, speed) in speeds)
        {
            Game.Tap(form);
            Assert.Equal((form, speed), (Form(Player), Player.speed));
        }
        // Eight changes give two ad calls, after the third and the sixth; the seventh and eighth
        // do not reach a third.
        Assert.Equal(2, said.FindAll(s => s == "ad: ChangeAnimal").Count);
    }

    [Fact]
    public void BlockedChangesKeepSpeedZeroAndNoAdUntilMooseBreaksThrough()
    {
        StartLevel(1);
        // Speed 0 means the player has stopped at the obstacle.
        RunUntil(() => Player.speed == 0);
        foreach (var form in new[] { "Bird", "Snake", "Spider" })
        {
            Game.Tap(form);
            Run(0.1f);
            // 0f keeps the tuple typed as (string, float) so it compares with Player.speed.
            Assert.Equal((form, 0f), (Form(Player), Player.speed));
        }
        Assert.DoesNotContain("ad: ChangeAnimal", said);
        Game.Tap("Moose");
        Run(0.1f);
        Assert.Equal(2.5f, Player.speed);
    }

    [Theory]
    [InlineData(2, "sound: wood")]
    [InlineData(3, "sound: cart")]
    public void TheObstacleSoundFollowsItsName(int scene, string sound)
    {
        StartLevel(scene);
        RunUntil(() => Player.speed == 0);
        Game.Tap("Elephant");
        Run(0.02f);
        Assert.Equal(3, said.FindAll(s => s == sound).Count);
    }

    [Fact]
    public void PastTheLastSceneSplashAndNextPickARandomSceneInTheirRange()
    {
        PlayerPrefs.SetInt("level1", 4);
        var fromSplash = new HashSet<int>();
        // Setup is repeated so the random pick has several draws; Subset only requires every
        // landed scene to be 1 or 2.
        for (int i = 0; i < 30; i++)
        {
            Game.Setup();
            Run(2.1f);
            fromSplash.Add(Scene);
        }
        Assert.Subset(new HashSet<int> { 1, 2 }, fromSplash);
        SceneManager.LoadScene(3);
        Run(0.02f);
        var fromNext = new HashSet<int>();
        for (int i = 0; i < 20; i++)
        {
            LevelManager.instance.NextLevel();
            Run(0.02f);
            fromNext.Add(Scene);
        }
        Assert.Subset(new HashSet<int> { 1, 2 }, fromNext);
        // The saved 4 plus the twenty NextLevel calls gives 24.
        Assert.Equal(24, PlayerPrefs.GetInt("level1", 1));
    }
}
