using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[CollectionDefinition("engine", DisableParallelization = true)]
public class EngineCollection { }

/// <summary>Every test runs the example's scenes on the one engine, from fresh prefs and statics, and reads what the game printed.</summary>
[Collection("engine")]
public abstract class GameTest : IDisposable
{
    readonly StringWriter printed = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
        SceneController.SceneNumber = 0;
        GameManager.CurrentSteeringMode = 0;
        Time.timeScale = 1;
        Engine.QuitRequested = false;
        Input.acceleration = Vector3.zero;
        Console.SetOut(printed);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(PlayerPrefs.FilePath);
    }

    protected string Printed => printed.ToString();

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Assert.True(Host.Execute(command), command);
    }

    protected static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);

    protected static bool Shown(string name) => GameObject.Find(name) != null;

    protected static LevelController Level => Find("GameManager").GetComponent<LevelController>();

    protected static Task CurrentTask => Level.m_level.m_Tasks[Level.m_level.currentTaskNo];

    protected static int StarsPlayed =>
        Host.Children(Find("LevelCompleteStars")).Count(slot => Host.Children(slot)[0].GetComponent<Animator>().state == "Star_Anim");

    /// <summary>Shows a level's objective screen, as the level menu leaves it.</summary>
    protected static void ShowObjective(int number)
    {
        Scenes.Register();
        LevelManager.LevelNumber = number;
        SceneController.SceneNumber = 3;
        Engine.LoadScene(3);
    }

    /// <summary>Opens a level from its objective screen.</summary>
    protected static void OpenLevel(int number)
    {
        ShowObjective(number);
        Run("click ok", "wait 0.2");
    }

    /// <summary>Completes the tasks left by setting the flag their controls set, for the rules that follow a level's end.</summary>
    protected static void FinishTasks()
    {
        while (!Level.m_level.areAllTasksComplete)
        {
            Level.taskComplete = true;
            Host.Wait(0.1f);
        }
        Host.Wait(0.1f);
    }
}
