// Builds the five scenes in code from the game's scripts, as the scene files would: objects, names, tags,
// layers, children, the fields each script reads, and the buttons wired to the scripts' public methods.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using EVP;

/// <summary>
/// A named touch target on a GameObject; any of Click, Hold and Drag may be null, and Host.Execute
/// checks the one its command needs.
/// </summary>
public class Button
{
    public string Name;
    public GameObject Object;
    public Action Click;
    public Action<bool> Hold;
    public Action<float> Drag;
}

public static class Scenes
{
    /// <summary>
    /// Shared by every scene; each builder clears it first, so only the loaded scene's buttons
    /// exist, and registration order decides which same-named button Host.Find returns.
    /// </summary>
    public static readonly List<Button> Buttons = new List<Button>();

    public static void Register()
    {
        // Index is the scene number; Host loads 0 first.
        Engine.Scenes[0] = Splash;
        Engine.Scenes[1] = MainMenu;
        Engine.Scenes[2] = LevelSelect;
        Engine.Scenes[3] = Objective;
        Engine.Scenes[4] = Game;
    }

    static GameObject Make(string name, GameObject parent = null, params Type[] components)
    {
        GameObject made = new GameObject(name, components);
        if (parent != null) made.transform.SetParent(parent.transform);
        return made;
    }

    /// <summary>
    /// The position is local and set after parenting, so it is relative to the parent; with a null
    /// parent it is the world position.
    /// </summary>
    static GameObject Make(string name, GameObject parent, Vector3 position, params Type[] components)
    {
        GameObject made = Make(name, parent, components);
        made.transform.localPosition = position;
        return made;
    }

    static Button AddButton(string name, GameObject parent, Action click = null, Action<bool> hold = null)
    {
        Button button = new Button { Name = name, Object = Make(name, parent), Click = click, Hold = hold };
        Buttons.Add(button);
        return button;
    }

    static AudioSource Audio(string name, GameObject parent = null)
    {
        return Make(name, parent, typeof(AudioSource)).GetComponent<AudioSource>();
    }

    static void Splash()
    {
        // Clearing first drops the buttons of the previous scene, whose objects are no longer
        // present.
        Buttons.Clear();
        Make("Splash", null, typeof(SplashController));
    }

    static void MainMenu()
    {
        Buttons.Clear();
        MainMenuController menu = Make("MainMenu", null, typeof(MainMenuController)).GetComponent<MainMenuController>();
        // The camera object carries the menu's AudioSource.
        menu.Camera = Audio("Main Camera").gameObject;
        menu.SettingScreen = Make("SettingScreen");
        menu.ExitScreen = Make("ExitScreen");
        AddButton("play", null, menu.Play);
        AddButton("settings", null, () => menu.Settings(false));
        AddButton("exit", null, menu.Exit);
        AddButton("rate-us", null, menu.RateUs);
        AddButton("more-apps", null, menu.MoreApps);
        AddButton("game1", null, menu.Game1);
        AddButton("game2", null, menu.Game2);
        AddButton("game3", null, menu.Game3);
        menu.RemoveAdsButton = Make("RemoveAdsButton");
        // The buttons parented to SettingScreen or ExitScreen can only be found while that panel
        // is active.
        AddButton("settings-close", menu.SettingScreen, () => menu.Settings(true));
        // The button on show while sounds are on turns them off, and the other way round.
        menu.SoundsOnButton = AddButton("sound-off", menu.SettingScreen, menu.TurnOffSounds).Object;
        menu.SoundsOffButton = AddButton("sound-on", menu.SettingScreen, menu.TurnOnSounds).Object;
        // The steering names also appear in the game scene's pause panel; they never clash because
        // each scene clears the list.
        AddButton("steering-wheel", menu.SettingScreen, () => menu.SetSteeringMode(0));
        AddButton("steering-buttons", menu.SettingScreen, () => menu.SetSteeringMode(1));
        AddButton("steering-tilt", menu.SettingScreen, () => menu.SetSteeringMode(2));
        AddButton("exit-yes", menu.ExitScreen, menu.DoExit);
        AddButton("exit-no", menu.ExitScreen, menu.DontExit);
    }

    static void LevelSelect()
    {
        Buttons.Clear();
        LevelMenuController menu = Make("LevelMenu", null, typeof(LevelMenuController)).GetComponent<LevelMenuController>();
        menu.AudioObjects = new[] { Audio("Main Camera").gameObject };
        menu.ViewPoints = Make("ViewPoints");
        for (int i = 0; i < 4; i++)
            Make("ViewPoint " + (i + 1), menu.ViewPoints, typeof(RectTransform)).GetComponent<RectTransform>().offsetMin = new Vector2(i * 200, 0);
        menu.Content = Make("Content");
        for (int level = 1; level <= 10; level++)
        {
            // Each item gets Highlight, its button, Lock and Stars with three slots, each holding
            // one Star; Host.Show reads exactly this shape.
            GameObject item = Make("Level " + level, menu.Content, typeof(RectTransform));
            Make("Highlight", item);
            // Copied per iteration because the for variable is shared by all iterations; capturing
            // level directly would make every button select level 11.
            int number = level;
            AddButton("level" + level, item, () => menu.SelectLevel(number));
            Make("Lock", item);
            GameObject stars = Make("Stars", item);
            for (int star = 1; star <= 3; star++)
                Make("Star", Make("Slot " + star, stars));
        }
        // The menu receives these objects so it can show or hide its own navigation buttons.
        menu.NextLevelButton = AddButton("next", null, menu.NextLevel).Object;
        menu.PrevLevelButton = AddButton("previous", null, menu.PreviousLevel).Object;
        menu.SelectLevelButton = AddButton("select", null, menu.NextScene).Object;
        AddButton("back", null, menu.PreviousScene);
    }

    static void Objective()
    {
        Buttons.Clear();
        ObjectiveManager manager = Make("ObjectiveManager", null, typeof(ObjectiveManager)).GetComponent<ObjectiveManager>();
        manager.AudioObjects = new[] { Audio("Main Camera").gameObject };
        manager.ObjectiveUI = Make("ObjectiveUI");
        for (int level = 1; level <= 10; level++)
            Make("Objective " + level, manager.ObjectiveUI);
        AddButton("ok", null, manager.ok);
        manager.LoadingScreenUI = Make("LoadingScreen");
        for (int tip = 1; tip <= 3; tip++)
            Make("Tip " + tip, manager.LoadingScreenUI);
    }

    /// <summary>Every level has the same ground plan: the crushers at the origin with their tray behind them,
    /// each vehicle's spawn point and a parking spot 30 units ahead of it. In level 5 the car waits in the tray.</summary>
    static void Game()
    {
        Buttons.Clear();
        GameObject camera = Make("Main Camera", null, typeof(AudioSource), typeof(VehicleCameraController));
        // One object carries all four level scripts, so CrusherController and CraneController find
        // the SoundManager through GetComponentInParent on the LevelController's own object.
        GameObject managerObject = Make("GameManager", null, typeof(GameManager), typeof(SoundManager), typeof(StarController), typeof(LevelController));
        GameManager gameManager = managerObject.GetComponent<GameManager>();
        LevelController level = managerObject.GetComponent<LevelController>();
        level.Camera = camera;
        // ParkingMarker reads VehicleStandardInput.target from this object to learn which vehicle
        // the player drives.
        GameObject vehicleManager = Make("VehicleManager", null, typeof(MyVehicleController), typeof(VehicleStandardInput));
        level._MyVehicleManagerObject = vehicleManager;

        SoundManager sound = managerObject.GetComponent<SoundManager>();
        sound.Camera = camera;
        sound.CarEngineAudioSource = Audio("CarEngine", managerObject);
        sound.TruckEngineAudioSource = Audio("TruckEngine", managerObject);
        sound.CarCrushingAudioSource = Audio("CarCrushing", managerObject);
        sound.CraneOperatingAudioSource = Audio("CraneOperating", managerObject);
        // The camera's source plus the four engine and machine sources.
        sound._AudioSources = new[] { camera.GetComponent<AudioSource>(), sound.CarEngineAudioSource, sound.TruckEngineAudioSource,
            sound.CarCrushingAudioSource, sound.CraneOperatingAudioSource };
        // The clips are only named objects.
        sound.AchievementSound = new AudioClip { name = "Achievement" };
        sound.LevelCompleteClip = new AudioClip { name = "LevelComplete" };
        sound.CarCrusherOn = new AudioClip { name = "CarCrusherOn" };
        sound.CraneMove = new AudioClip { name = "CraneMove" };

        // Vehicles: a drivable one carries the vehicle parts; each reports hits to the StarController.
        Func<string, GameObject, int, Type[], GameObject> vehicle = (name, parent, layer, extra) =>
        {
            // Every vehicle gets a Rigidbody, a 2 by 2 by 4 collider and a HitChecker pointed at
            // the manager and vehicle-manager objects, plus the extra types passed in.
            GameObject made = Make(name, parent, new[] { typeof(Rigidbody), typeof(Collider), typeof(HitChecker) }.Concat(extra).ToArray());
            made.layer = layer;
            made.GetComponent<Collider>().size = new Vector3(2, 2, 4);
            made.GetComponent<HitChecker>().LevelObject = managerObject;
            made.GetComponent<HitChecker>().vehicleManagerObject = vehicleManager;
            // Only drivable vehicles carry VehicleViewConfig, so only they get a LookAt point 1
            // unit above them.
            if (made.GetComponent<VehicleViewConfig>() != null)
                made.GetComponent<VehicleViewConfig>().lookAtPoint = Make("LookAt", made, new Vector3(0, 1, 0)).transform;
            return made;
        };
        Type[] drivable = { typeof(VehicleController), typeof(VehicleViewConfig) };
        Func<string, GameObject> crusher = name =>
        {
            // The PlayerController lets CrusherController reach the level through LevelObject.
            GameObject made = Make(name, null, typeof(CrusherController), typeof(PlayerController));
            made.GetComponent<PlayerController>().LevelObject = managerObject;
            // The car is pulled to this point, 1 unit above the crusher.
            made.GetComponent<CrusherController>().center = Make("Center", made, new Vector3(0, 1, 0)).transform;
            // The tray sits 5 units behind the crusher; the tag is what CraneController looks up
            // to place a lifted car.
            Make("Tray", made, new Vector3(0, 0, -5)).tag = "CrusherTrayArea";
            return made;
        };
        // Both crushers are built at the origin, since Make without a position leaves it unset.
        level.m_CrusherObjects = new[] { crusher("CarCrusher"), crusher("CarCrusher 2") };
        GameObject trailer = Make("CrusherTrailer");
        Make("Trailer", trailer);
        vehicle("Truck", trailer, 9, drivable);
        // m_CrusherMoveable[0] is the drivable Crusher and [1] is the trailer holding the drivable
        // Truck, both on layer 9.
        level.m_CrusherMoveable = new[] { vehicle("Crusher", null, 9, drivable), trailer };
        // Both drivable crushers wait apart until a level moves one to its spawn point.
        trailer.transform.position = new Vector3(-40, 0, 0);
        level.m_CrusherMoveable[0].transform.position = new Vector3(40, 0, 0);
        // The crane is drivable and also carries CraneController and a PlayerController; the Crane
        // tag is what CraneParked checks on entry.
        level.m_Crane = vehicle("Crane", null, 9, drivable.Concat(new[] { typeof(CraneController), typeof(PlayerController) }).ToArray());
        level.m_Crane.tag = "Crane";
        level.m_Crane.GetComponent<PlayerController>().LevelObject = managerObject;
        level.m_Dumper = vehicle("Dumper", null, 9, drivable);
        level.m_CarParent = Make("Cars");
        level.m_CarMoveable = Make("DrivableCars");
        for (int i = 1; i <= 3; i++)
        {
            // Three plain cars under Cars and three drivable ones under DrivableCars, all on layer
            // 8, tagged Car and carrying VehicleDamage.
            vehicle("Car " + i, level.m_CarParent, 8, new[] { typeof(VehicleDamage) }).tag = "Car";
            vehicle("Drivable Car " + i, level.m_CarMoveable, 8, drivable.Concat(new[] { typeof(VehicleDamage) }).ToArray()).tag = "Car";
        }
        // A 10-wide barrier at z -10, behind the tray at z -5.
        Make("Barrier", null, new Vector3(0, 0, -10), typeof(Collider)).GetComponent<Collider>().size = new Vector3(10, 2, 1);

        level.LevelObject = Make("Levels");
        for (int number = 1; number <= 10; number++)
        {
            // Level objects sit at the origin, so their local spawn and parking positions are
            // world positions as well.
            GameObject levelObject = Make("Level " + number, level.LevelObject);
            Make("CrusherSpawn", levelObject, new Vector3(0, 0, 0));
            Make("CraneSpawn", levelObject, new Vector3(8, 0, -25));
            // Level 5 spawns the car at (0, 0, -5), the tray position of a crusher at the origin;
            // the others use (-15, 0, -20), whose parking spot is 30 ahead at z 10.
            Make("CarSpawn", levelObject, number == 5 ? new Vector3(0, 0, -5) : new Vector3(-15, 0, -20));
            Make("DumperSpawn", levelObject, new Vector3(25, 0, -20));
            string[] parkings = { "CrusherParking", "CraneParking", "CarParking", "DumperParking" };
            Vector3[] spots = { new Vector3(0, 0, 30), new Vector3(8, 0, -5), new Vector3(-15, 0, 10), new Vector3(25, 0, 10) };
            for (int i = 0; i < 4; i++)
            {
                // Index 1, CraneParking, gets CraneParked and the other three get ParkingMarker;
                // all are 4-unit trigger boxes whose scripts reach the level through
                // PlayerController.
                Type marker = i == 1 ? typeof(CraneParked) : typeof(ParkingMarker);
                GameObject parking = Make(parkings[i], levelObject, spots[i], typeof(Collider), typeof(PlayerController), typeof(bl_MiniMapItem), marker);
                parking.GetComponent<Collider>().size = new Vector3(4, 4, 4);
                parking.GetComponent<Collider>().isTrigger = true;
                parking.GetComponent<PlayerController>().LevelObject = managerObject;
            }
        }

        // Game screen: controls, minimap, view frame, stars and the menus.
        MyVehicleController controls = vehicleManager.GetComponent<MyVehicleController>();
        controls.gameManagerObject = managerObject;
        level.VehicleUI = Make("VehicleUI");
        // Race and brake only have Hold handlers and gear only a Click, so "press gear" or "click
        // race" report that no such button is on screen.
        AddButton("race", level.VehicleUI, null, controls.Race);
        AddButton("brake", level.VehicleUI, null, controls.Brake);
        AddButton("gear", level.VehicleUI, controls.ToggleDirection);
        controls.ForwardGearUI = Make("ForwardGear", level.VehicleUI);
        controls.ReverseGearUI = Make("ReverseGear", level.VehicleUI);
        controls.SteeringWheelUI = Make("SteeringWheel", level.VehicleUI);
        foreach (string wheelName in new[] { "CarWheel", "TruckWheel" })
        {
            SteeringWheel wheel = Make(wheelName, controls.SteeringWheelUI, typeof(SteeringWheel)).GetComponent<SteeringWheel>();
            // Each foreach iteration has its own wheel variable, so each lambda releases its own
            // wheel; pressing does nothing, since Drag marks the wheel as held.
            Button button = AddButton("wheel", wheel.gameObject, null, isPressed => { if (!isPressed) wheel.Release(); });
            // Set after AddButton because AddButton takes no drag handler.
            button.Drag = wheel.Drag;
        }
        controls.SteeringButtonsUI = Make("SteeringButtons", level.VehicleUI);
        AddButton("left", controls.SteeringButtonsUI, null, controls.ButtonLeftSteering);
        AddButton("right", controls.SteeringButtonsUI, null, controls.ButtonRightSteering);
        level.CrusherUI = Make("CrusherUI");
        // level.m_Crusher is read when the button is clicked, so the crush goes to whichever
        // crusher the level has chosen by then.
        AddButton("crush", level.CrusherUI, () => level.m_Crusher.GetComponent<CrusherController>().Crush());
        level.CraneUI = Make("CraneUI");
        AddButton("lift", level.CraneUI, null, level.m_Crane.GetComponent<CraneController>().Lift);
        AddButton("lower", level.CraneUI, null, level.m_Crane.GetComponent<CraneController>().Lower);
        level._MinimapObject = Make("MiniMap", null, typeof(bl_MiniMap));
        level._MinimapCanvasObject = Make("MiniMapCanvas");
        level._CameraViewFrame = Make("CameraViewFrame");
        Make("View", level._CameraViewFrame);

        StarController stars = managerObject.GetComponent<StarController>();
        // One best time per level, in level order from 1 to 10.
        stars.BestTime = new float[] { 40, 40, 40, 40, 50, 90, 90, 40, 40, 120 };
        stars.TimerObject = Make("Timer");
        // Built at the root; Host.Show tells it apart from the level-select Stars by its null
        // parent.
        stars.Stars = Make("Stars");
        for (int i = 1; i <= 3; i++)
            Make("Star " + i, stars.Stars);

        AddButton("pause", null, gameManager.Pause);
        GameObject pause = Make("PauseScreen");
        AddButton("resume", pause, gameManager.Resume);
        AddButton("restart", pause, gameManager.Restart);
        AddButton("main-menu", pause, gameManager.GotoMainMenu);
        AddButton("steering-wheel", pause, () => gameManager.SetSteeringMode(0));
        AddButton("steering-buttons", pause, () => gameManager.SetSteeringMode(1));
        AddButton("steering-tilt", pause, () => gameManager.SetSteeringMode(2));
        GameObject rateUs = Make("RateUsScreen");
        AddButton("like", rateUs, gameManager.RateUsLikeIt);
        AddButton("dismiss", rateUs, gameManager.RateUsDismiss);
        GameObject complete = Make("LevelCompleteScreen");
        stars.LevelCompleteStarUI = Make("LevelCompleteStars", complete);
        for (int i = 1; i <= 3; i++)
            Make("Star", Make("Slot " + i, stars.LevelCompleteStarUI), typeof(Animator));
        GameObject last = Make("LastLevelCompleteScreen");
        foreach (GameObject screen in new[] { complete, last })
        {
            // Both end screens share restart, main-menu, rate-us and game1 to game3; only the
            // normal one has next-level, and Find picks the visible screen's copy.
            if (screen == complete) AddButton("next-level", screen, gameManager.GotoNextLevel);
            AddButton("restart", screen, gameManager.Restart);
            AddButton("main-menu", screen, gameManager.GotoMainMenu);
            AddButton("rate-us", screen, gameManager.RateUs);
            AddButton("game1", screen, gameManager.Game1);
            AddButton("game2", screen, gameManager.Game2);
            AddButton("game3", screen, gameManager.Game3);
        }
        gameManager.Screens = new[] { pause, rateUs, complete, last }
            .Select(screen => new _Screens { _ScreenName = (ScreenName)Enum.Parse(typeof(ScreenName), screen.name), ScreenObject = screen }).ToArray();
        // Called only after Screens is assigned.
        gameManager.LockScreens(ScreenName.none);
    }
}
