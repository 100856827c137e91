/*
 * Plays the levels through Host commands and checks vehicle motion, the current task, screens,
 * sounds and saved progress. Most tests enter a level with OpenLevel, which registers the scenes,
 * builds the objective scene and clicks ok. FinishTasks ends a level without driving it. Positions
 * are read on plain world axes, with no physics beyond the stub engine's box overlaps.
 */
using System.Linq;
using UnityEngine;
using EVP;
using Xunit;

public class PlayTests : GameTest
{
    [Fact]
    public void Level1_FromTheSplashToTheMarkerAndOnToLevel2()
    {
        Host.Start();
        // Follows the whole path from the splash through the level menu. Five seconds of throttle
        // and then two seconds of coasting are expected to reach the crusher parking. That
        // finishes the level, unlocks level 2 and plays all three stars.
        Run("wait 3.1", "click play", "click level1", "click select");
        Assert.True(Shown("Objective 1"));
        Run("click ok", "wait 0.2");
        Assert.Equal(Task.CrusherMove, CurrentTask);
        Assert.True(Shown("VehicleUI") && Shown("CrusherParking"));
        Assert.Equal(Find("Crusher"), Find("MiniMap").GetComponent<bl_MiniMap>().m_Target);

        Run("press race", "wait 5", "release race", "wait 2");
        Assert.True(Shown("LevelCompleteScreen"));
        Assert.False(Shown("VehicleUI"));
        Assert.Equal(2, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.Equal(3, StarsPlayed);

        // Next level returns to scene 3, the objective screen, now showing level 2.
        Run("click next-level");
        Assert.Equal(3, Application.loadedLevel);
        Assert.True(Shown("Objective 2"));
    }

    [Fact]
    public void Drive_RaceBrakeAndReverseGear()
    {
        OpenLevel(1);
        VehicleController crusher = Find("Crusher").GetComponent<VehicleController>();
        Run("press race", "wait 1", "release race");
        Assert.True(crusher.transform.position.z > 1);
        Run("press brake", "wait 1");
        // Braking for a second is expected to bring the speed to exactly 0, not merely near it.
        Assert.Equal(0, crusher.speed);
        float stopped = crusher.transform.position.z;

        // Reverse gear swaps which gear indicator is shown, and the same race input then drives
        // toward -z.
        Run("release brake", "click gear");
        Assert.True(Shown("ReverseGear") && !Shown("ForwardGear"));
        Run("press race", "wait 1");
        Assert.True(crusher.speed < 0);
        Assert.True(crusher.transform.position.z < stopped);

        // A gear change with the throttle held leaves no throttle on the gear left.
        Run("click gear", "wait 2");
        Assert.True(crusher.speed > 0);
    }

    /// <summary>A truck's steering is mirrored, so the same turn moves the crusher to -x and a car to +x.</summary>
    [Theory]
    [InlineData(1, 0, "drag 100", -1)]
    [InlineData(1, 1, "press right", -1)]
    [InlineData(1, 2, "tilt 0.5", -1)]
    [InlineData(3, 0, "drag 100", 1)]
    public void Drive_SteersInEachMode(int level, int mode, string turn, int side)
    {
        // Each row sets the steering mode before the level opens: 0 drags the wheel, 1 presses a
        // button, and 2 tilts the device.
        GameManager.CurrentSteeringMode = mode;
        OpenLevel(level);
        // Picks the car when the level's first task is CarMove and the crusher otherwise, so the
        // level 3 row checks the car.
        GameObject vehicle = Level.m_level.m_Tasks[0] == Task.CarMove ? Level.m_Car : Level.m_Crusher;
        float startX = vehicle.transform.position.x;
        Run(turn, "press race", "wait 1.5");
        Assert.Equal(side, System.Math.Sign(vehicle.transform.position.x - startX));
        // More than 0.5 units of sideways travel are required, so a tiny drift cannot pass on its
        // sign alone.
        Assert.True(System.Math.Abs(vehicle.transform.position.x - startX) > 0.5f);
    }

    [Fact]
    public void Wheel_SpringsBackWhenLetGo()
    {
        OpenLevel(1);
        Run("drag 100", "wait 0.2");
        Assert.True(Find("VehicleManager").GetComponent<VehicleStandardInput>().SteerValue != 0);
        // Letting go of the wheel is expected to bring SteerValue back to exactly 0 within one
        // second.
        Run("release wheel", "wait 1");
        Assert.Equal(0, Find("VehicleManager").GetComponent<VehicleStandardInput>().SteerValue);
    }

    [Fact]
    public void Crush_PullsTheCarToTheCentreThenTheDumperDrives()
    {
        OpenLevel(5);
        Assert.Equal(Task.CrusherCrush, CurrentTask);
        Assert.True(Shown("CrusherUI") && !Shown("VehicleUI"));
        GameObject car = Level.m_Car;
        // Half a second in, the crushing sound plays and the task has not advanced yet. By 3.5 s
        // the car sits at the crusher centre's z and is frozen in place, and the dumper task
        // follows.
        Run("click crush", "wait 0.5");
        Assert.True(Find("CarCrushing").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(Task.CrusherCrush, CurrentTask);

        Run("wait 3");
        Assert.Equal(Find("CarCrusher").GetComponent<CrusherController>().center.position.z, car.transform.position.z);
        Assert.Equal(Task.DumperMove, CurrentTask);
        Assert.False(Find("CarCrushing").GetComponent<AudioSource>().isPlaying);
        Assert.Contains("Sound: Achievement", Printed);
        Assert.Equal(RigidbodyConstraints.FreezeAll, car.GetComponent<Rigidbody>().constraints);
    }

    [Fact]
    public void Crane_LiftsTheCarOverTheTrayAndLowersItIn()
    {
        OpenLevel(7);
        Assert.Equal(Task.CraneOperate, CurrentTask);
        Assert.True(Shown("CraneUI") && !Shown("VehicleUI"));
        GameObject car = Level.m_Car;
        // Lowering before anything is lifted is expected to keep the car on the ground at y 0.
        Run("press lower", "wait 0.5", "release lower");
        Assert.Equal(0, car.transform.position.y);

        Run("press lift", "wait 0.5");
        Assert.True(Find("CraneOperating").GetComponent<AudioSource>().isPlaying);
        // After 4.5 s of lifting, releasing stops the crane sound, but the task advances only once
        // the car is lowered to the tray's z.
        Run("wait 4", "release lift");
        Assert.False(Find("CraneOperating").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(Task.CraneOperate, CurrentTask);
        Run("press lower", "wait 2", "release lower");
        Assert.Equal(GameObject.FindWithTag("CrusherTrayArea").transform.position.z, car.transform.position.z);
        Assert.Equal(0, car.transform.position.y);
        Assert.Equal(Task.CrusherCrush, CurrentTask);
    }

    [Fact]
    public void Crane_DrivenOntoItsParkingInLevel4()
    {
        OpenLevel(4);
        Assert.True(Shown("VehicleUI") && Shown("CraneParking") && !Shown("CraneUI"));
        // Level 4 is about driving the crane itself to its parking; 3 s of throttle and 0.5 s to
        // settle are expected to complete every task.
        Run("press race", "wait 3", "release race", "wait 0.5");
        Assert.True(Level.m_level.areAllTasksComplete);
        Assert.True(Shown("LevelCompleteScreen"));
    }

    [Fact]
    public void InGameMenu_PauseSteeringRestartAndMainMenu()
    {
        OpenLevel(1);
        Run("click pause");
        Assert.True(Shown("PauseScreen"));
        // In the stub engine a timeScale of 0 makes every frame's deltaTime 0, which freezes the
        // level until resume.
        Assert.Equal(0, Time.timeScale);
        Assert.True(Find("TruckEngine").GetComponent<AudioSource>().mute);
        Run("click resume");
        Assert.False(Shown("PauseScreen"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(Find("TruckEngine").GetComponent<AudioSource>().mute);

        Run("click pause", "click steering-buttons");
        // Choosing a steering mode from the pause screen is expected to resume the game, setting
        // timeScale back to 1.
        Assert.Equal(1, Time.timeScale);
        Assert.True(Shown("SteeringButtons") && !Shown("SteeringWheel"));

        GameObject before = Find("GameManager");
        // Restart reloads scene 4 with new objects, so the GameManager is a different instance and
        // the crusher is back at z 0 after being driven.
        Run("press race", "wait 1", "release race", "click pause", "click restart");
        Assert.Equal(4, Application.loadedLevel);
        Assert.NotSame(before, Find("GameManager"));
        Assert.Equal(0, Find("Crusher").transform.position.z);
        Assert.Equal(1, Time.timeScale);

        Run("click pause", "click main-menu");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(1, SceneController.SceneNumber);
    }

    [Fact]
    public void InGameMenu_CompleteScreenLinks()
    {
        OpenLevel(2);
        FinishTasks();
        // FinishTasks leaves the level complete screen showing, and its links are clicked here.
        Run("click game3", "click rate-us");
        Assert.Contains("Opened " + CommonScript.Game3URL, Printed);
        Assert.Contains("Opened " + CommonScript.RateUsURL, Printed);
        Assert.True(PlayerPrefs.HasKey("RateUs"));
    }

    [Fact]
    public void Sound_EngineLoopsWhileRacingAndTheCompleteClipPlays()
    {
        OpenLevel(1);
        Run("press race", "wait 0.5");
        Assert.True(Find("TruckEngine").GetComponent<AudioSource>().isPlaying);
        // Only the driven vehicle's engine source plays: the truck's while race is held, and never
        // the car's.
        Assert.False(Find("CarEngine").GetComponent<AudioSource>().isPlaying);
        Run("release race");
        Assert.False(Find("TruckEngine").GetComponent<AudioSource>().isPlaying);
        FinishTasks();
        // The completion clip is a one-shot, so it shows up as a printed Sound line.
        Assert.Contains("Sound: LevelComplete", Printed);
    }

    [Fact]
    public void Sound_OffInTheMainMenuMutesEveryLaterScene()
    {
        Host.Start();
        Run("wait 3.1", "click settings", "click sound-off");
        Assert.Equal(1, PlayerPrefs.GetInt("isSoundOff"));
        Assert.True(Find("Main Camera").GetComponent<AudioSource>().mute);
        Assert.True(Shown("sound-on") && !Shown("sound-off"));

        // The sound-off choice persists in prefs, so the level opened afterwards is expected to
        // mute every source its SoundManager lists. A muted one-shot prints nothing, so no
        // completion sound appears in the output.
        OpenLevel(1);
        Assert.True(Find("GameManager").GetComponent<SoundManager>()._AudioSources.All(s => s.mute));
        FinishTasks();
        Assert.DoesNotContain("Sound: LevelComplete", Printed);
    }
}
