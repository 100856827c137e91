/*
 * Runs a single level from start to finish. At start it reads the chosen level number, activates
 * the matching child of LevelObject and calls the matching LevelN method by name. That method
 * fills m_level with an ordered task list, picks a random car, moves the vehicles to their spawn
 * poses and shows only the ones the level uses. Each frame, while tasks remain, a true
 * taskComplete flag makes ChangeTask point input, camera, minimap, UI panel and parking markers at
 * the next task's vehicle and freeze the others' rigidbodies. When every task is done, Update
 * unlocks the next level, offers the rating screen once and shows the completion screen once.
 */
using EVP;
using UnityEngine;
using UnityEngine.UI;

public class LevelController : MonoBehaviour
{
    private Player currentPlayer = Player.none;
    /// <summary>
    /// The 1-based level being played, copied from LevelManager.LevelNumber in Start. Level 1 maps
    /// to child 0 of LevelObject and to the method Level1.
    /// </summary>
    private int LevelNumber;

    /// <summary>
    /// Parent of the per-level scene roots, one child per level in level order. Its child count is
    /// taken as the total number of levels.
    /// </summary>
    public GameObject LevelObject;

    [Space(8)]
    public GameObject[] m_CrusherObjects;
    /// <summary>
    /// Index 1 is a crusher whose Rigidbody sits on a child rather than on the root, so ChangeTask
    /// and SetRigidbodyConstraints look it up with GetComponentInChildren. Only level 9 uses it.
    /// </summary>
    public GameObject[] m_CrusherMoveable;

    [Space(5)]
    public GameObject m_CarParent;

    /// <summary>
    /// Drivable cars, used by the levels that begin with CarMove (3, 6 and 10).
    /// </summary>
    public GameObject m_CarMoveable;

    /// <summary>
    /// Vehicle references for the current level, filled by SetPlayers. Every later step, from
    /// SetTransforms to ChangeTask, acts on whatever these point to.
    /// </summary>
    [HideInInspector]
    public GameObject m_Crusher;

    public GameObject m_Crane;
    [HideInInspector]
    public GameObject m_Car;

    /// <summary>
    /// Index of the car picked from m_CarMoveable, or -1 when the level took its car from
    /// m_CarParent. A crane task uses it to swap in the m_CarParent child with the same index.
    /// </summary>
    private int wreckedCar = -1;

    public GameObject m_Dumper;

    /// <summary>
    /// Control panels: VehicleUI for driving, CrusherUI for crushing, CraneUI for working the crane
    /// in place. ChangeTask leaves at most one of them on.
    /// </summary>
    public GameObject VehicleUI;
    public GameObject CrusherUI;
    public GameObject CraneUI;

    [Space(10)]
    public GameObject _MyVehicleManagerObject;

    public GameObject _MinimapObject;
    public GameObject _MinimapCanvasObject;
    /// <summary>
    /// Shown only while the camera is in smooth-follow mode. Its first child is handed to the
    /// camera controller.
    /// </summary>
    public GameObject _CameraViewFrame;
    SoundManager soundManager;

    [HideInInspector]
    public Level m_level;

    /// <summary>
    /// Starts true and is cleared once the completion screen has been shown, so Update shows that
    /// screen only once.
    /// </summary>
    public bool isLevelComplete = true;

    /// <summary>
    /// A level number equal to this count is treated as the last level.
    /// </summary>
    private int totalLevels;

    public GameObject Camera;

    [HideInInspector]
    public VehicleCameraController cameraController;

    private GameManager gameManager;

    /// <summary>
    /// Every car in both containers is hidden first so the LevelN method can turn on just its
    /// chosen one. taskComplete is set true so the first Update after the task list exists starts
    /// task 0.
    /// </summary>
    void Start()
    {
        cameraController = Camera.GetComponent<VehicleCameraController>();
        soundManager     = GetComponentInParent<SoundManager>();
        Time.timeScale   = 1;
        gameManager      = GetComponentInParent<GameManager>();

        // Both containers must be active for any of their children to appear. Only the children
        // are switched off.
        m_CarMoveable.SetActive(true);
        m_CarParent.SetActive(true);
        for (int i = 0; i < m_CarParent.transform.childCount; i++)
        {
            m_CarParent.transform.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < m_CarMoveable.transform.childCount; i++)
        {
            m_CarMoveable.transform.GetChild(i).gameObject.SetActive(false);
        }

        taskComplete = true;

        m_level = new Level();

        // If this number has no matching child of LevelObject, ActivateLevels hides every level
        // and invokes no LevelN method.
        LevelNumber = LevelManager.LevelNumber;
        totalLevels = LevelObject.transform.childCount;
        ActivateLevels();
        // Each task later sets its own camera mode in ChangeTask. This sets only the initial view.
        cameraController.mode = VehicleCameraController.Mode.MouseOrbit;

        VehicleUI.SetActive(false);
        CrusherUI.SetActive(false);
        CraneUI.SetActive(false);
    }

    /// <summary>
    /// Read by Update: when true, Update calls ChangeTask once and clears the flag, so each set
    /// advances exactly one task.
    /// </summary>
    [HideInInspector]
    public bool taskComplete;

    /// <summary>
    /// Set only when a level other than the last is completed.
    /// </summary>
    [HideInInspector]
    public bool shouldShowLevelCompleteStars;

    void Update()
    {
        // Nothing runs until a LevelN method has filled the task list.
        if (m_level.m_Tasks == null)
        {
            return;
        }

        // Until Level reports all tasks complete, only the task switch runs, and only on frames
        // where taskComplete is set.
        if (!m_level.areAllTasksComplete)
        {
            if (taskComplete)
            {
                print("taskComplete" + m_level.currentTaskNo);
                ChangeTask();
                taskComplete = false;
            }
        }
        else
        {
            // Unlocks the next level, never past 10 and never lowering a higher saved value.
            // Example: finishing level 4 with 3 unlocked stores 5; finishing level 10 stores
            // nothing.
            if(PlayerPrefs.GetInt("LevelsUnlocked") < LevelNumber + 1 && LevelNumber < 10)
            {
                PlayerPrefs.SetInt("LevelsUnlocked", LevelNumber + 1);
            }
            Debug.Log("ro: "+ gameManager.isRateUsActive);
            // RateUs sets isRateUsActive when it opens the rating screen. That flag holds back the
            // completion screen below, which is rechecked every frame.
            if(!RateUsCalledOnce) {
                Debug.Log("go");
                RateUs();
                RateUsCalledOnce = true;
            }
            // Shows the completion screen once, after the rating flag clears, and the last level
            // gets its own screen. Example: with ten level children, finishing level 10 calls
            // LastLevelComplete instead of LevelComplete.
            if(!gameManager.isRateUsActive && isLevelComplete) {
                Debug.Log( "more");
                soundManager.SetLevelCompleteSound();
                Debug.Log( "lo");
                if (LevelNumber == totalLevels)
                {
                    LastLevelComplete();
                }
                else
                {
                    LevelComplete();
                    shouldShowLevelCompleteStars = true;
                }
                isLevelComplete = false;
            }            
        }
    }
    /// <summary>
    /// Makes RateUs run on the first frame after all tasks are done and never again for this
    /// controller.
    /// </summary>
    bool RateUsCalledOnce;

    /// <summary>
    /// Opens the rating screen after level 3 always, and after level 7 only when no RateUs key is
    /// saved. In every other case isRateUsActive is reset to false at once, so Update can show the
    /// completion screen in the same frame. Reads LevelManager.LevelNumber directly, not the cached
    /// copy.
    /// </summary>
    public void RateUs() {
        Debug.Log("so");
        gameManager.isRateUsActive = true;
        if(LevelManager.LevelNumber == 3) {
            gameManager.RateUsScreen();
        }
        else if(LevelManager.LevelNumber == 7 && !PlayerPrefs.HasKey("RateUs"))
        {
            gameManager.RateUsScreen();
        }
        else
        {
            gameManager.isRateUsActive = false;
        }
    }

    public void LevelComplete()
    {
        Time.timeScale = 1f;
        gameManager.SetActiveScreen(ScreenName.LevelCompleteScreen);
    }

    public void LastLevelComplete()
    {
        gameManager.LockScreens(ScreenName.LastLevelCompleteScreen);
    }

    /// <summary>
    /// Activates only the child at index LevelNumber - 1 and hides the rest. For that child it
    /// initializes m_level and then calls the matching LevelN method. Example: LevelNumber 3
    /// activates child 2 and invokes Level3.
    /// </summary>
    public void ActivateLevels()
    {
        for (int i = 0; i < totalLevels; i++)
        {
            if (i == LevelNumber - 1)
            {
                LevelObject.transform.GetChild(i).gameObject.SetActive(true);
                // m_level is initialized from this child before the LevelN method reads its spawn
                // transforms and parking objects.
                m_level.InitializeLevel(LevelObject.transform.GetChild(i).gameObject);
                SetLevel();
                
            }
            else
            {
                LevelObject.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Each LevelN method calls this with its chosen crusher and car before SetTransforms, which
    /// dereferences all four.
    /// </summary>
    public void SetPlayers(GameObject _crusher, GameObject _crane, GameObject _car, GameObject _dumper)
    {
        m_Crusher = _crusher;
        m_Crane   = _crane;
        m_Car     = _car;
        m_Dumper  = _dumper;
    }

    /// <summary>
    /// Runs after SetTransforms has hidden all four vehicles, so a vehicle whose flag is false
    /// stays hidden even if it was just activated. Example: Level1 activates a random car but sets
    /// hasCar false, so that car ends up hidden.
    /// </summary>
    public void SetCharacters()
    {
        m_Crusher.SetActive(m_level.hasCrusher);
        m_Crane.SetActive(m_level.hasCrane);
        m_Car.SetActive(m_level.hasCar);
        m_Dumper.SetActive(m_level.hasDumper);
    }

    /// <summary>
    /// Moves each vehicle to the level's spawn pose, then hides all four vehicles and every parking
    /// marker. SetCharacters and ChangeTask then start from a blank state.
    /// </summary>
    public void SetTransforms()
    {
        m_Crusher.transform.position = m_level.m_CrusherTransform.position;
        m_Crusher.transform.rotation = m_level.m_CrusherTransform.rotation;
        m_Crane.transform.position = m_level.m_CraneTransform.position;
        m_Crane.transform.rotation = m_level.m_CraneTransform.rotation;
        m_Car.transform.position = m_level.m_CarTransform.position;
        m_Car.transform.rotation = m_level.m_CarTransform.rotation;
        m_Dumper.transform.position = m_level.m_DumperTransform.position;
        m_Dumper.transform.rotation = m_level.m_DumperTransform.rotation;

        m_Crusher.SetActive(false);
        m_Crane.SetActive(false);
        m_Car.SetActive(false);
        m_Dumper.SetActive(false);

        SetParking(m_level.CrusherParking, false);
        SetParking(m_level.CraneParking, false);
        SetParking(m_level.CarParking, false);
        SetParking(m_level.DumperParking, false);

    }

    /// <summary>
    /// Toggles the marker object and, when it carries a bl_MiniMapItem, its minimap icon too. A
    /// marker without one only has its active state changed.
    /// </summary>
    public void SetParking(GameObject _object, bool _isObject)
    {
        _object.SetActive(_isObject);
        if (_object.GetComponent<bl_MiniMapItem>() == null)
        {
            return;
        }
        if (_isObject)
        {
            _object.GetComponent<bl_MiniMapItem>().ShowItem();
        }
        else
        {
            _object.GetComponent<bl_MiniMapItem>().HideItem();
        }
    }

    /// <summary>
    /// Advances currentTaskNo by one and sets up that task. Most branches follow one pattern: show
    /// the task's parking marker, set the camera mode, show one UI panel, point input, minimap and
    /// camera at the task's vehicle, and freeze the rigidbodies of vehicles not in use. The camera
    /// mode must be set before ConfigureCamera, because ConfigureCamera reads it to decide whether
    /// to show the view frame.
    /// </summary>
    public void ChangeTask()
    {
        // A value of -1 is what lets the increment below reach index 0, so the achievement sound
        // is skipped on the first switch and plays on every later one.
        if (m_level.currentTaskNo != -1)
            soundManager.SetAchievementSound();
        print("brrum");
        m_level.currentTaskNo++;
        if (m_level.m_Tasks[m_level.currentTaskNo] == Task.CrusherMove)
        {
            _MinimapCanvasObject.SetActive(true);
            print("brrum1");
            SetParking(m_level.CrusherParking, true);
            SetParking(m_level.CraneParking, false);
            SetParking(m_level.CarParking, false);
            SetParking(m_level.DumperParking, false);

            cameraController.mode = VehicleCameraController.Mode.SmoothFollow;

            VehicleUI.SetActive(true);
            CrusherUI.SetActive(false);
            CraneUI.SetActive(false);

            // Uses the crusher's own VehicleController, or that of its child at index 1 when the
            // root has none.
            _MyVehicleManagerObject.GetComponent<VehicleStandardInput>().target = m_Crusher.GetComponent<VehicleController>();
            _MyVehicleManagerObject.GetComponent<MyVehicleController>().IsInitialized = false;

            if (_MyVehicleManagerObject.GetComponent<VehicleStandardInput>().target == null)
            {
                _MyVehicleManagerObject.GetComponent<VehicleStandardInput>().target = m_Crusher.transform.GetChild(1).GetComponent<VehicleController>();
            }

            // The crusher at m_CrusherMoveable[1] moves through its child Rigidbody, so the
            // minimap follows that child instead of the root.
            if (m_Crusher == m_CrusherMoveable[1])
            {
                _MinimapObject.GetComponent<bl_MiniMap>().m_Target = m_Crusher.GetComponentInChildren<Rigidbody>().gameObject;
            }
            else
            {
                _MinimapObject.GetComponent<bl_MiniMap>().m_Target = m_Crusher;
            }

            ConfigureCamera(m_Crusher);
            SetRigidbodyConstraints(m_Crusher, false);
            SetRigidbodyConstraints(m_Crane, true);
            SetRigidbodyConstraints(m_Car, true);
            SetRigidbodyConstraints(m_Dumper, true);
        }
        else if (m_level.m_Tasks[m_level.currentTaskNo] == Task.CrusherCrush)
        {
            // Crushing happens in place: no marker, no minimap, an orbit camera and the crusher
            // panel. Rigidbody constraints stay as the previous task left them.
            _MinimapCanvasObject.SetActive(false);
            print("brrum2");
            SetParking(m_level.CrusherParking, false);
            SetParking(m_level.CraneParking, false);
            SetParking(m_level.CarParking, false);
            SetParking(m_level.DumperParking, false);

            cameraController.mode = VehicleCameraController.Mode.MouseOrbit;

            VehicleUI.SetActive(false);
            CrusherUI.SetActive(true);
            CraneUI.SetActive(false);

            _MinimapObject.GetComponent<bl_MiniMap>().m_Target = m_Crusher;
            // Links car and crusher both ways and gives the car's damage the crusher's centre
            // point, so the crush acts on whatever car m_Car holds now.
            m_Car.GetComponent<VehicleDamage>().CentrePoint = m_Crusher.GetComponent<CrusherController>().center;
            ConfigureCamera(m_Crusher);

            m_Crusher.GetComponent<CrusherController>().car = m_Car;
            m_Car.GetComponent<VehicleDamage>().m_crusher = m_Crusher;
        }
        else if (m_level.m_Tasks[m_level.currentTaskNo] == Task.CraneOperate)
        {
            print("brrum3");
            // A level that began with a drivable car swaps it for the m_CarParent child at the
            // same index: the driven car is hidden and m_Car now points to its counterpart.
            // Example: Level6 picks moveable car 2, so m_CarParent child 2 becomes m_Car for the
            // crane and crush tasks.
            if (wreckedCar != -1)
            {
                print("yo");
                int _iter = wreckedCar;
                m_Car.SetActive(false);
                for (int i = 0; i < m_CarParent.transform.childCount; i++)
                {
                    if (i == _iter)
                    {
                        m_CarParent.transform.GetChild(i).gameObject.SetActive(true);
                        m_Car = m_CarParent.transform.GetChild(i).gameObject;
                    }
                    else
                    {
                        m_CarParent.transform.GetChild(i).gameObject.SetActive(false);
                    }
                }
            }
            print("mo");

            SetParking(m_level.CrusherParking, false);
            SetParking(m_level.CraneParking, true);
            SetParking(m_level.CarParking, false);
            SetParking(m_level.DumperParking, false);

            // Places the car on the crane's parking spot, then zeroes its roll while keeping pitch
            // and yaw.
            m_Car.transform.position = m_level.CraneParking.transform.position;
            m_Car.transform.rotation = m_level.CraneParking.transform.rotation;
            m_Car.transform.localEulerAngles = new Vector3(m_Car.transform.localEulerAngles.x, m_Car.transform.localEulerAngles.y, 0);

            // ShouldCraneMove chooses between driving the crane (follow camera, minimap, driving
            // panel) and working it in place (orbit camera, crane panel).
            if (m_level.ShouldCraneMove)
            {
                _MinimapCanvasObject.SetActive(true);
                cameraController.mode = VehicleCameraController.Mode.SmoothFollow;
            }
            else
            {
                _MinimapCanvasObject.SetActive(false);
                cameraController.mode = VehicleCameraController.Mode.MouseOrbit;
            }
            
            VehicleUI.SetActive(m_level.ShouldCraneMove);
            CrusherUI.SetActive(false);
            CraneUI.SetActive(!m_level.ShouldCraneMove);

            _MyVehicleManagerObject.GetComponent<MyVehicleController>().IsInitialized = false;
            _MyVehicleManagerObject.GetComponent<VehicleStandardInput>().target = m_Crane.GetComponent<VehicleController>();

            _MinimapObject.GetComponent<bl_MiniMap>().m_Target = m_Crane;

            ConfigureCamera(m_Crane);

            // CraneParked.hasCar is true only when the crane does not drive. The crane also gets
            // the parking object it works with.
            m_level.CraneParking.GetComponent<CraneParked>().hasCar = !m_level.ShouldCraneMove;
            m_Crane.GetComponent<CraneController>().CraneParking = m_level.CraneParking;

            SetRigidbodyConstraints(m_Crusher, true);
            SetRigidbodyConstraints(m_Crane, false);
            // The car is freed along with the crane so it can move during this task.
            SetRigidbodyConstraints(m_Car, false);
            SetRigidbodyConstraints(m_Dumper, true);


        }
        else if (m_level.m_Tasks[m_level.currentTaskNo] == Task.CarMove)
        {
            // Car drive: only the car's marker shows and only the car's rigidbody is free.
            _MinimapCanvasObject.SetActive(true);
            print("brrum4");
            SetParking(m_level.CrusherParking, false);
            SetParking(m_level.CraneParking, false);
            SetParking(m_level.CarParking, true);
            SetParking(m_level.DumperParking, false);

            cameraController.mode = VehicleCameraController.Mode.SmoothFollow;
            
            VehicleUI.SetActive(true);
            CrusherUI.SetActive(false);
            CraneUI.SetActive(false);

            _MyVehicleManagerObject.GetComponent<VehicleStandardInput>().target = m_Car.GetComponent<VehicleController>(); ;

            _MinimapObject.GetComponent<bl_MiniMap>().m_Target = m_Car;

            _MyVehicleManagerObject.GetComponent<MyVehicleController>().IsInitialized = false;
            ConfigureCamera(m_Car);

            SetRigidbodyConstraints(m_Crusher, true);
            SetRigidbodyConstraints(m_Crane, true);
            SetRigidbodyConstraints(m_Car, false);
            SetRigidbodyConstraints(m_Dumper, true);
        }
        else if (m_level.m_Tasks[m_level.currentTaskNo] == Task.DumperMove)
        {
            // Dumper drive: only the dumper's marker shows and only the dumper's rigidbody is
            // free.
            _MinimapCanvasObject.SetActive(true);
            print("brrum5");
            SetParking(m_level.CrusherParking, false);
            SetParking(m_level.CraneParking, false);
            SetParking(m_level.CarParking, false);
            SetParking(m_level.DumperParking, true);

            cameraController.mode = VehicleCameraController.Mode.SmoothFollow;

            VehicleUI.SetActive(true);
            CrusherUI.SetActive(false);
            CraneUI.SetActive(false);

            _MyVehicleManagerObject.GetComponent<VehicleStandardInput>().target = m_Dumper.GetComponent<VehicleController>(); ;
            _MinimapObject.GetComponent<bl_MiniMap>().m_Target = m_Dumper;
            _MyVehicleManagerObject.GetComponent<MyVehicleController>().IsInitialized = false;
            ConfigureCamera(m_Dumper);

            SetRigidbodyConstraints(m_Crusher, true);
            SetRigidbodyConstraints(m_Crane, true);
            SetRigidbodyConstraints(m_Car, true);
            SetRigidbodyConstraints(m_Dumper, false);
        }
        else
        {
            // Task.none, the last entry of every task list, lands here. Markers, panels and the
            // minimap canvas are all turned off, and input and minimap targets are cleared,
            // leaving no vehicle under control.
            _MinimapCanvasObject.SetActive(false);
            print("brrum6");
            SetParking(m_level.CrusherParking, false);
            SetParking(m_level.CraneParking, false);
            SetParking(m_level.CarParking, false);
            SetParking(m_level.DumperParking, false);

            _MyVehicleManagerObject.GetComponent<MyVehicleController>().IsInitialized = false;
            cameraController.mode = VehicleCameraController.Mode.MouseOrbit;

            VehicleUI.SetActive(false);
            CrusherUI.SetActive(false);
            CraneUI.SetActive(false);

            _MyVehicleManagerObject.GetComponent<VehicleStandardInput>().target = null;
            _MinimapObject.GetComponent<bl_MiniMap>().m_Target = null;
            return;
        }
    }

    /// <summary>
    /// Freezes or frees all motion of a vehicle's Rigidbody. The crusher at m_CrusherMoveable[1] is
    /// searched on its children; any other vehicle only on its root. A vehicle with no Rigidbody is
    /// left unchanged. Freeing sets None, so any constraints preset on the body are cleared as
    /// well.
    /// </summary>
    public void SetRigidbodyConstraints(GameObject _object, bool shouldFreeze)
    {
        Rigidbody _rb;
        if (_object == m_CrusherMoveable[1])
        {
            print("YEPIE");
            if (_object.GetComponentInChildren<Rigidbody>() == null)
            {
                print("YEPIE11111");
                return;
            }
            _rb = _object.GetComponentInChildren<Rigidbody>();
        }
        else
        {
            if (_object.GetComponent<Rigidbody>() == null)
            {
                print("YEPIE222222");
                return;
            }
            _rb = _object.GetComponent<Rigidbody>();
        }

        if (shouldFreeze)
        {

            _rb.constraints = RigidbodyConstraints.FreezeAll;
        }
        else
        {
            _rb.constraints = RigidbodyConstraints.None;
        }
    }

    /// <summary>
    /// Builds the method name from the level number and calls it by name. Example: LevelNumber 7
    /// gives Level7; only Level1 to Level10 exist here.
    /// </summary>
    private void SetLevel()
    {
        string levelName = "Level" + LevelNumber;
        Invoke(levelName, 0);
    }


    /// <summary>
    /// Each LevelN method fills the task list, ending with Task.none, and activates one random car
    /// from a container. It passes that car and its crusher to SetPlayers, calls SetTransforms,
    /// sets the has flags, then calls SetCharacters. Level 1 is a single crusher drive.
    /// </summary>
    void Level1()
    {
        print("Moyablue");
        m_level.m_Tasks = new Task[2];
        m_level.m_Tasks[0] = Task.CrusherMove;
        m_level.m_Tasks[1] = Task.none;

        // Random.Range with int bounds excludes the upper one. With 4 cars the index is 0 to 3,
        // and exactly one car is activated.
        int _iter = Random.Range(0, m_CarParent.transform.childCount);
        for (int i = 0; i < m_CarParent.transform.childCount; i++)
        {
            if (i == _iter)
            {
                m_CarParent.transform.GetChild(i).gameObject.SetActive(true);
                SetPlayers(m_CrusherMoveable[0], m_Crane, m_CarParent.transform.GetChild(i).gameObject, m_Dumper);
            }
            else
            {
                m_CarParent.transform.GetChild(i).gameObject.SetActive(false);
            }

        }

        SetTransforms();

        m_level.ShouldCrusherMove = true;

        m_level.hasCrusher = true;
        m_level.hasCrane = false;
        m_level.hasCar = false;
        m_level.hasDumper = true;

        SetCharacters();

        // Hit checking in StarController is turned on for levels 1, 2, 5, 6, 7, 9 and 10.
        GetComponent<StarController>().shouldCheckHit = true;
        print("Moyajojo");


    }

    /// <summary>
    /// Level 2: a single dumper drive, with a random car from m_CarParent placed in the scene.
    /// </summary>
    void Level2()
    {
        m_level.m_Tasks = new Task[2];
        m_level.m_Tasks[0] = Task.DumperMove;
        m_level.m_Tasks[1] = Task.none;

        int _iter = Random.Range(0, m_CarParent.transform.childCount);
        for (int i = 0; i < m_CarParent.transform.childCount; i++)
        {
            if (i == _iter)
            {
                m_CarParent.transform.GetChild(i).gameObject.SetActive(true);
                SetPlayers(m_CrusherMoveable[0], m_Crane, m_CarParent.transform.GetChild(i).gameObject, m_Dumper);
            }
            else
            {
                m_CarParent.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        SetTransforms();

        m_level.hasCrusher = true;
        m_level.hasCrane   = false;
        m_level.hasCar     = false;
        m_level.hasDumper  = true;

        SetCharacters();

        GetComponent<StarController>().shouldCheckHit = true;
    }

    /// <summary>
    /// Level 3: a single drive in a car picked from m_CarMoveable, whose index is kept in
    /// wreckedCar.
    /// </summary>
    void Level3()
    {
        m_level.m_Tasks = new Task[2];
        m_level.m_Tasks[0] = Task.CarMove;
        m_level.m_Tasks[1] = Task.none;

        int _iter = Random.Range(0, m_CarMoveable.transform.childCount);

        for (int i = 0; i < m_CarMoveable.transform.childCount; i++)
        {
            if (i == _iter)
            {
                m_CarMoveable.transform.GetChild(i).gameObject.SetActive(true);
                SetPlayers(m_CrusherMoveable[0], m_Crane, m_CarMoveable.transform.GetChild(i).gameObject, m_Dumper);
            }
            else
            {
                m_CarMoveable.transform.GetChild(i).gameObject.SetActive(false);
            }
        }


        SetTransforms();

        m_level.hasCrusher = true;
        m_level.hasCrane   = false;
        m_level.hasCar     = true;
        m_level.hasDumper  = false;

        SetCharacters();

        // Kept for a later crane task. Level 3 has none, so no swap follows here.
        wreckedCar = _iter;
    }

    /// <summary>
    /// Level 4: a single crane task with the crane driving, so ChangeTask uses the follow camera
    /// and driving panel.
    /// </summary>
    void Level4()
    {
        m_level.m_Tasks = new Task[2];
        m_level.m_Tasks[0] = Task.CraneOperate;
        m_level.m_Tasks[1] = Task.none;

        int _iter = Random.Range(0, m_CarParent.transform.childCount);
        for (int i = 0; i < m_CarParent.transform.childCount; i++)
        {
            if (i == _iter)
            {
                m_CarParent.transform.GetChild(i).gameObject.SetActive(true);
                SetPlayers(m_CrusherObjects[0], m_Crane, m_CarParent.transform.GetChild(i).gameObject, m_Dumper);
            }
            else
            {
                m_CarParent.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        SetTransforms();

        m_level.ShouldCraneMove = true;

        m_level.hasCrusher = true;
        m_level.hasCrane   = true;
        m_level.hasCar     = true;
        m_level.hasDumper  = false;

        SetCharacters();
    }

    /// <summary>
    /// Level 5: crush the random car in place, then drive the dumper.
    /// </summary>
    void Level5()
    {
        m_level.m_Tasks = new Task[3];
        m_level.m_Tasks[0] = Task.CrusherCrush;
        m_level.m_Tasks[1] = Task.DumperMove;
        m_level.m_Tasks[2] = Task.none;


        int _iter = Random.Range(0, m_CarParent.transform.childCount);
        for (int i = 0; i < m_CarParent.transform.childCount; i++)
        {
            if (i == _iter)
            {
                m_CarParent.transform.GetChild(i).gameObject.SetActive(true);
                SetPlayers(m_CrusherObjects[0], m_Crane, m_CarParent.transform.GetChild(i).gameObject, m_Dumper);
            }
            else
            {
                m_CarParent.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        SetTransforms();

        m_level.hasCrusher = true;
        m_level.hasCrane   = false;
        m_level.hasCar     = true;
        m_level.hasDumper  = true;

        SetCharacters();

        GetComponent<StarController>().shouldCheckHit = true;
    }


    /// <summary>
    /// Level 6: drive a car, lift its m_CarParent counterpart with the crane, then crush it.
    /// wreckedCar links the first two tasks.
    /// </summary>
    void Level6()
    {
        m_level.m_Tasks = new Task[4];
        m_level.m_Tasks[0] = Task.CarMove;
        m_level.m_Tasks[1] = Task.CraneOperate;
        m_level.m_Tasks[2] = Task.CrusherCrush;
        m_level.m_Tasks[3] = Task.none;

        int _iter = Random.Range(0, m_CarMoveable.transform.childCount);
        for (int i = 0; i < m_CarMoveable.transform.childCount; i++)
        {
            if (i == _iter)
            {
                m_CarMoveable.transform.GetChild(i).gameObject.SetActive(true);
                SetPlayers(m_CrusherObjects[0], m_Crane, m_CarMoveable.transform.GetChild(i).gameObject, m_Dumper);
            }
            else
            {
                m_CarMoveable.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        SetTransforms();



        m_level.hasCrusher = true;
        m_level.hasCrane   = true;
        m_level.hasCar     = true;
        m_level.hasDumper  = true;

        SetCharacters();

        GetComponent<StarController>().shouldCheckHit = true;


        wreckedCar = _iter;
    }

    /// <summary>
    /// Level 7: crane, crush and dumper tasks, all on a car from m_CarParent.
    /// </summary>
    void Level7()
    {
        m_level.m_Tasks = new Task[4];
        m_level.m_Tasks[0] = Task.CraneOperate;
        m_level.m_Tasks[1] = Task.CrusherCrush;
        m_level.m_Tasks[2] = Task.DumperMove;
        m_level.m_Tasks[3] = Task.none;

        int _iter = Random.Range(0, m_CarParent.transform.childCount);
        for (int i = 0; i < m_CarParent.transform.childCount; i++)
        {
            if (i == _iter)
            {
                m_CarParent.transform.GetChild(i).gameObject.SetActive(true);
                SetPlayers(m_CrusherObjects[0], m_Crane, m_CarParent.transform.GetChild(i).gameObject, m_Dumper);
            }
            else
            {
                m_CarParent.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        SetTransforms();


        m_level.hasCrusher = true;
        m_level.hasCrane   = true;
        m_level.hasCar     = true;
        m_level.hasDumper  = true;

        SetCharacters();

        GetComponent<StarController>().shouldCheckHit = true;
    }

    /// <summary>
    /// Level 8: a single crusher drive with only the crusher shown.
    /// </summary>
    void Level8()
    {
        m_level.m_Tasks = new Task[2];
        m_level.m_Tasks[0]      = Task.CrusherMove;
        m_level.m_Tasks[1]      = Task.none;

        int _iter       = Random.Range(0, m_CarParent.transform.childCount);
        for (int i  = 0; i < m_CarParent.transform.childCount; i++)
        {
            if (i   == _iter)
            {
                m_CarParent.transform.GetChild(i).gameObject.SetActive(true);
                SetPlayers(m_CrusherMoveable[0], m_Crane, m_CarParent.transform.GetChild(i).gameObject, m_Dumper);
            }
            else
            {
                m_CarParent.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        SetTransforms();

        m_level.ShouldCrusherMove = true;

        m_level.hasCrusher = true;
        m_level.hasCrane   = false;
        m_level.hasCar     = false;
        m_level.hasDumper  = false;

        SetCharacters();
    }

    /// <summary>
    /// Level 9: a crusher drive using m_CrusherMoveable[1], whose Rigidbody sits on a child.
    /// </summary>
    void Level9()
    {
        m_level.m_Tasks = new Task[2];
        m_level.m_Tasks[0] = Task.CrusherMove;
        m_level.m_Tasks[1] = Task.none;

        int _iter = Random.Range(0, m_CarParent.transform.childCount);
        for (int i = 0; i < m_CarParent.transform.childCount; i++)
        {
            if (i == _iter)
            {
                m_CarParent.transform.GetChild(i).gameObject.SetActive(true);
                SetPlayers(m_CrusherMoveable[1], m_Crane, m_CarParent.transform.GetChild(i).gameObject, m_Dumper);
            }
            else
            {
                m_CarParent.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        SetTransforms();

        m_level.ShouldCrusherMove = true;

        m_level.hasCrusher = true;
        m_level.hasCrane   = false;
        m_level.hasCar     = false;
        m_level.hasDumper  = false;

        SetCharacters();

        GetComponent<StarController>().shouldCheckHit = true;
    }

    /// <summary>
    /// Level 10 chains all four kinds: drive a car, lift its counterpart, crush it with
    /// m_CrusherObjects[1], then drive the dumper.
    /// </summary>
    void Level10()
    {
        m_level.m_Tasks = new Task[5];
        m_level.m_Tasks[0] = Task.CarMove;
        m_level.m_Tasks[1] = Task.CraneOperate;
        m_level.m_Tasks[2] = Task.CrusherCrush;
        m_level.m_Tasks[3] = Task.DumperMove;
        m_level.m_Tasks[4] = Task.none;

        int _iter = Random.Range(0, m_CarMoveable.transform.childCount);
        for (int i = 0; i < m_CarMoveable.transform.childCount; i++)
        {
            if (i == _iter)
            {
                m_CarMoveable.transform.GetChild(i).gameObject.SetActive(true);
                SetPlayers(m_CrusherObjects[1], m_Crane, m_CarMoveable.transform.GetChild(i).gameObject, m_Dumper);
            }
            else
            {
                m_CarMoveable.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        SetTransforms();

        m_level.hasCrusher = true;
        m_level.hasCrane   = true;
        m_level.hasCar     = true;
        m_level.hasDumper  = true;

        SetCharacters();

        GetComponent<StarController>().shouldCheckHit = true;

        wreckedCar = _iter;
    }

    public void changeCamera(bool shouldOrbit)
    {        
    }

    /// <summary>
    /// Points the camera controller at the vehicle, copying follow and orbit distances from its
    /// VehicleViewConfig when present, then resets the camera. Callers set the mode first: smooth
    /// follow shows _CameraViewFrame and passes its first child to the controller, while any other
    /// mode hides the frame.
    /// </summary>
    void ConfigureCamera(GameObject vehicle)
    {
        if (cameraController != null)
        {
            VehicleViewConfig viewConfig = vehicle.GetComponent<VehicleViewConfig>();
            if (viewConfig != null)
            {
                // When the vehicle's yaw is 180 degrees or more, the look-at point's local
                // rotation, if there is one, is reset to identity. Example: a vehicle facing 270
                // degrees gets its look-at point reset; one facing 90 keeps it.
                if (vehicle.transform.eulerAngles.y >= 180 && viewConfig.lookAtPoint != null)
                {
                    if (vehicle.transform.eulerAngles.y < 360)
                    {
                        Debug.Log("viewConfig.lookAtPoint.localEulerAngles.y: " + viewConfig.lookAtPoint.localEulerAngles.y);

                        viewConfig.lookAtPoint.localRotation = Quaternion.Euler(new Vector3(0,0,0));
                    }
                }

                // Falls back to the vehicle's own transform when the config has no look-at point.
                cameraController.target         = (viewConfig.lookAtPoint != null) ? viewConfig.lookAtPoint : vehicle.transform;
                cameraController.targetFixedPosition = viewConfig.driverView;

                cameraController.smoothFollowSettings.distance = viewConfig.viewDistance;
                cameraController.smoothFollowSettings.height = viewConfig.viewHeight;
                cameraController.smoothFollowSettings.rotationDamping = viewConfig.viewDamping;

                cameraController.orbitSettings.distance = viewConfig.viewDistance;
                cameraController.orbitSettings.minDistance = viewConfig.viewMinDistance;
                cameraController.orbitSettings.minVerticalAngle = viewConfig.viewMinHeight;
            }
            else
            {
                cameraController.target = vehicle.transform;
                cameraController.targetFixedPosition = vehicle.transform;
            }

            // The orbit is reinitialized and the camera reset on every switch, so the view starts
            // fresh on the new target.
            cameraController.InitializeMouseOrbit();
            cameraController.ResetCamera();
            if(cameraController.mode == VehicleCameraController.Mode.SmoothFollow)
            {
                _CameraViewFrame.SetActive(true);
                cameraController.SmoothFollowCamera(_CameraViewFrame.transform.GetChild(0).gameObject);
            }
            else
            {
                _CameraViewFrame.SetActive(false);
            }
        }
    }
}
