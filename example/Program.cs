// The host's part: registers the scenes, loads scene 0, runs the frame loop in virtual time and reads typed
// commands from stdin, one a line.
using System;
using System.Linq;
using UnityEngine;
using EVP;

public static class Host
{
    /// <summary>
    /// Length of one virtual frame in seconds; every Engine.Frame call in this host advances time
    /// by this amount, 30 frames to a second.
    /// </summary>
    public const float FrameTime = 1f / 30;

    /// <summary>
    /// Register fills Engine.Scenes before scene 0 is loaded, so index 0 already holds the Splash
    /// builder; one frame then runs before the first command is read.
    /// </summary>
    public static void Start()
    {
        Scenes.Register();
        Engine.LoadScene(0);
        Engine.Frame(FrameTime);
    }

    /// <summary>
    /// Runs whole frames until the summed time reaches seconds, or until a quit is requested;
    /// Wait(1) runs about 30 frames, and float rounding in the sum can add one more, while zero or
    /// a negative value runs none.
    /// </summary>
    public static void Wait(float seconds)
    {
        for (float waited = 0; waited < seconds && !Engine.QuitRequested; waited += FrameTime)
            Engine.Frame(FrameTime);
    }

    /// <summary>The button of that name on screen now; buttons of hidden panels cannot be touched.</summary>
    public static Button Find(string name)
    {
        // Several buttons can share a name (restart, main-menu, wheel), so the first registered
        // one that is active and still present wins; hidden panels make their buttons unreachable.
        return Scenes.Buttons.FirstOrDefault(b => b.Name == name && b.Object.activeInHierarchy && Engine.Objects.Contains(b.Object));
    }

    /// <summary>Runs one command and the frame that follows it; false once the program should end.</summary>
    public static bool Execute(string line)
    {
        // Only the first two words matter: the command and its argument; any further words are
        // ignored.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        string argument = words.Length > 1 ? words[1] : "";
        // Looked up for every command, so for drag, tilt or wait it is normally null and unused.
        Button button = Find(argument);
        float number;
        // Invariant culture makes "0.5" parse the same on any system locale.
        bool hasNumber = float.TryParse(argument, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number);
        switch (words[0])
        {
            case "click" when button?.Click != null: button.Click(); break;
            case "press" when button?.Hold != null: button.Hold(true); break;
            // Lifting the finger reaches a held button even when its panel has gone meanwhile.
            case "release" when Scenes.Buttons.Any(b => b.Name == argument && b.Hold != null && Engine.Objects.Contains(b.Object)):
                // With several held buttons of that name, the visible one is preferred; when none
                // is visible (button is null), the first one still present is released.
                Scenes.Buttons.First(b => b.Name == argument && b.Hold != null && Engine.Objects.Contains(b.Object) && (b.Object.activeInHierarchy || button == null)).Hold(false); break;
            // The two wheel buttons share a name, so the drag reaches whichever one Find returns
            // first.
            case "drag" when hasNumber && Find("wheel") != null: Find("wheel").Drag(number); break;
            case "tilt" when hasNumber: Input.acceleration = new Vector3(number, 0, 0); break;
            case "wait" when hasNumber: Wait(number); return !Engine.QuitRequested;
            // Show only reports and runs no frame.
            case "show": Show(); return true;
            case "quit": return false;
            case "click": case "press": case "release":
                // Lists each name once, since Find(b.Name) == b holds only for the first visible
                // button of each name.
                Console.WriteLine("No button '" + argument + "' on screen. On screen: " + string.Join(", ", Scenes.Buttons.Where(b => Find(b.Name) == b).Select(b => b.Name)));
                return true;
            default:
                Console.WriteLine("Unknown command. Commands: click|press|release <button>, drag <degrees>, tilt <x>, wait <seconds>, show, quit");
                return true;
        }
        // Every other successful command is followed by exactly one frame.
        Engine.Frame(FrameTime);
        return !Engine.QuitRequested;
    }

    public static void Show()
    {
        // Panels reported by name; an object named otherwise never appears in the Panels line.
        string[] screens = { "SettingScreen", "ExitScreen", "PauseScreen", "RateUsScreen", "LevelCompleteScreen", "LastLevelCompleteScreen", "LoadingScreen", "CrusherUI", "CraneUI", "VehicleUI" };
        Console.WriteLine("Scene " + Application.loadedLevel + ", level " + LevelManager.LevelNumber + ", time scale " + Time.timeScale);
        Console.WriteLine("Panels: " + string.Join(", ", Engine.Objects.Where(o => screens.Contains(o.name) && o.activeInHierarchy).Select(o => o.name)));
        LevelController level = Engine.Objects.Select(o => o.GetComponent<LevelController>()).FirstOrDefault(c => c != null);
        // The total uses Length - 1 because task lists end with none; tasks {CrusherMove,
        // CrusherCrush, none} at currentTaskNo 1 print "Task CrusherCrush (2 of 2)".
        if (level != null && level.m_level.m_Tasks != null && level.m_level.currentTaskNo >= 0)
            Console.WriteLine("Task " + level.m_level.m_Tasks[level.m_level.currentTaskNo] + " (" + (level.m_level.currentTaskNo + 1) + " of " + (level.m_level.m_Tasks.Length - 1) + ")");
        foreach (GameObject shown in Engine.Objects.Where(o => o.activeInHierarchy && (o.GetComponent<VehicleController>() != null || o.tag == "Car")))
            Console.WriteLine("  " + shown.name + " at " + shown.transform.position);
        foreach (GameObject parking in Engine.Objects.Where(o => o.activeInHierarchy && o.name.EndsWith("Parking")))
            Console.WriteLine("  marker " + parking.name + " at " + parking.transform.position);
        // parent == null picks the game screen's root Stars object and not the Stars child of a
        // level-select item.
        GameObject stars = Engine.Objects.FirstOrDefault(o => o.name == "Stars" && o.transform.parent == null);
        if (stars != null)
            Console.WriteLine("Stars: " + Children(stars).Count(star => star.activeSelf));
        GameObject removeAds = Engine.Objects.FirstOrDefault(o => o.name == "RemoveAdsButton");
        if (removeAds != null)
            Console.WriteLine("Remove-ads button: " + (removeAds.activeInHierarchy ? "on screen" : "hidden"));
        GameObject content = Engine.Objects.FirstOrDefault(o => o.name == "Content");
        if (content != null)
            Console.WriteLine("Levels: " + string.Join(", ", Children(content).Where(item => item.activeSelf).Select(item => item.name
                + (Child(item, "Lock").activeSelf ? " (locked, " : " (unlocked, ") + Children(Child(item, "Stars")).Count(slot => Children(slot)[0].activeSelf)
                + " stars" + (Child(item, "Highlight").activeSelf ? ", selected)" : ")"))));
        GameObject objectives = GameObject.Find("ObjectiveUI");
        if (objectives != null)
            Console.WriteLine("Objective: " + string.Join(", ", Children(objectives).Where(o => o.activeSelf).Select(o => o.name)));
        GameObject endStars = GameObject.Find("LevelCompleteStars");
        if (endStars != null)
            Console.WriteLine("End-screen stars: " + string.Join(", ", Children(endStars).Select(slot => Children(slot)[0]).Where(star => star.activeSelf)
                .Select(star => star.transform.parent.name + " (" + (star.GetComponent<Animator>().state is string state ? "played " + state : "not played") + ")")));
        AudioSource[] sources = Engine.Objects.Select(o => o.GetComponent<AudioSource>()).Where(s => s != null).ToArray();
        // Muted sources are left out of the playing list and listed on their own line below.
        Console.WriteLine("Sounds playing: " + string.Join(", ", sources.Where(s => s.isPlaying && !s.mute).Select(s => s.name)));
        string[] muted = sources.Where(s => s.mute).Select(s => s.name).ToArray();
        if (muted.Length > 0)
            Console.WriteLine("Sounds muted: " + string.Join(", ", muted));
        // Only keys that already exist are printed.
        Console.WriteLine("Prefs: " + string.Join(", ", new[] { "LevelsUnlocked", "StarsUnlocked", "isSoundOff", "RateUs" }.Where(PlayerPrefs.HasKey).Select(k => k + "=" + PlayerPrefs.GetString(k))));
        Console.WriteLine("Buttons: " + string.Join(", ", Scenes.Buttons.Where(b => Find(b.Name) == b).Select(b => b.Name)));
    }

    public static GameObject[] Children(GameObject parent)
    {
        // Children in transform index order, which is the order the scene builders added them.
        return Enumerable.Range(0, parent.transform.childCount).Select(i => parent.transform.GetChild(i).gameObject).ToArray();
    }

    public static GameObject Child(GameObject parent, string name)
    {
        // First throws InvalidOperationException when no child has that name, so Show relies on
        // the exact child names the builders use.
        return Children(parent).First(child => child.name == name);
    }
}

public static class Program
{
    public static void Main()
    {
        Host.Start();
        string line;
        // The loop ends on a quit request, at end of input (ReadLine gives null) or when Execute
        // returns false; QuitRequested is checked before each read.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && Host.Execute(line)) { }
        Console.WriteLine("Bye.");
    }
}
