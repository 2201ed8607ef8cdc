using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the game as play/ joins it: its scenes, its buttons tapped by name, the frame loop in game time,
// PlayerPrefs in a temporary file, and what the game says collected.
public abstract class Race : IDisposable
{
    protected readonly List<string> said = new List<string>();

    protected Race()
    {
        PlayerPrefs.path = Path.GetTempFileName();
        Engine.Output = said.Add;
        Game.Setup();
    }

    public void Dispose() => File.Delete(PlayerPrefs.path);

    protected static AnimalsController Player => AnimalsController.instance;
    protected static OpponentAnimalController Rival => UnityEngine.Object.FindObjectOfType<OpponentAnimalController>();
    protected static int Scene => SceneManager.GetActiveScene().buildIndex;

    protected static string Form(Component racer) =>
        Enumerable.Range(1, 8).Select(racer.transform.GetChild).First(child => child.gameObject.activeSelf).gameObject.name;

    protected static void Run(float seconds)
    {
        for (float t = 0; t < seconds; t += Game.FrameTime) Engine.Step(Game.FrameTime);
    }

    protected static void RunUntil(Func<bool> done)
    {
        for (float t = 0; !done(); t += Game.FrameTime)
        {
            Assert.True(t < 30, "waited 30 s of game time");
            Engine.Step(Game.FrameTime);
        }
    }

    // Loads a level, taps Start and lets a frame pass.
    protected static void StartLevel(int scene)
    {
        SceneManager.LoadScene(scene);
        Run(0.1f);
        Game.Tap("Start");
        Run(0.02f);
    }

    // Taps what gets the player through: Elephant at the obstacle (after the rival has finished when
    // asked to wait), Tiger once through it; then runs to the wall.
    protected static void ToTheWall(bool waitForRival = false)
    {
        RunUntil(() => Player.speed == 0);
        if (waitForRival) RunUntil(() => InGameManager.instance.GetAnimalPosition() > 0);
        Game.Tap("Elephant");
        RunUntil(() => Player.speed > 1);
        Game.Tap("Tiger");
        RunUntil(() => Player.speed == 0);
    }

    protected static void ToTheFinish(bool waitForRival = false)
    {
        ToTheWall(waitForRival);
        Game.Tap("Man");
        RunUntil(() => !UIManager.instance.animalButtons.activeSelf);
    }
}
