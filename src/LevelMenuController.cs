/*
 * Builds the level-select strip from the children of Content. It reads the unlocked level count
 * and a comma-separated star list from PlayerPrefs, and shows a sliding window of four levels
 * placed on the ViewPoints children. Start fills the Levels and Stars arrays, sets the lock and
 * star icons once, then calls LockView. NextLevel, PreviousLevel and SelectLevel only move the
 * shared first and selected indices and call LockView again to redraw. LockView also publishes the
 * chosen level through LevelManager.LevelNumber, which the objective and star scripts read in the
 * level scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
// -----------------------------------------------------------------------------
// Description: LevelMenuController handles the out of game logic of switching between
//              scene. It allows the player to single select, play or go back a level.
//              Also it locks out locked levels and unlocks them when a certain level
//              is completed.
// -----------------------------------------------------------------------------

public class LevelMenuController : MonoBehaviour
{

    // External interfaces.
    public GameObject ViewPoints;
    public GameObject Content;
    public GameObject NextLevelButton, PrevLevelButton,SelectLevelButton;

    /// <summary>
    /// One RectTransform per ViewPoints child; each is a slot that a visible level item is moved
    /// to.
    /// </summary>
    RectTransform[] ViewPointsTransform;
    public GameObject[] Levels;

    /// <summary>
    /// Fixed child positions inside each level item: highlight, button, lock overlay and star
    /// container.
    /// </summary>
    int selected_index = 0;
    int button_index = 1;
    int locks_index = 2;
    int Stars_index = 3;

    /// <summary>
    /// first is the 1-based number of the leftmost visible level, and selected is the 1-based
    /// number of the highlighted one.
    /// </summary>
    int first = 1;
    int selected = 1;
    int levelsUnlocked;
    public int[] Stars;

    public GameObject[] AudioObjects;
    [HideInInspector]
    public AudioSource[] _AudioSources;



    // Use this for initialization
    void Start()
    {
        // An isSoundOff value of 0 unmutes each source and 1 mutes it; any other stored value
        // leaves the source as it is.
        _AudioSources = new AudioSource[AudioObjects.Length];
        for (int i = 0; i < AudioObjects.Length; i++)
        {
            _AudioSources[i] = AudioObjects[i].GetComponent<AudioSource>();
            if (PlayerPrefs.GetInt("isSoundOff") == 0)
            {
                _AudioSources[i].mute = false;
            }
            else if (PlayerPrefs.GetInt("isSoundOff") == 1)
            {
                _AudioSources[i].mute = true;
            }
        }



        // A fresh install starts with only level 1 unlocked.
        if (!PlayerPrefs.HasKey("LevelsUnlocked"))
            PlayerPrefs.SetInt("LevelsUnlocked", 1);

        Debug.Log("LevelsUnlocked: " + PlayerPrefs.GetInt("LevelsUnlocked"));
        levelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked");

        ViewPointsTransform = new RectTransform[ViewPoints.transform.childCount];
        for(int i = 0; i < ViewPointsTransform.Length; i++)
        {
            ViewPointsTransform[i] = ViewPoints.transform.GetChild(i).GetComponent<RectTransform>();
        }

        // Both arrays are sized by the number of level items under Content, so Stars is indexed by
        // level number minus one.
        Levels = new GameObject[Content.transform.childCount];
        Stars = new int[Levels.Length];


        
        if (PlayerPrefs.HasKey("StarsUnlocked"))
        {
            // Split String into Array
            int i = 0;
            string scoresString = PlayerPrefs.GetString("StarsUnlocked");
            // Entries that fail to parse are skipped without advancing i, so the nth valid number
            // goes to level n.
            string[] words = scoresString.Split(',');
            foreach (string word in words)
            {
                int currentValue;
                if (Int32.TryParse(word, out currentValue))
                {
                    Stars[i] = currentValue;
                    i++;
                }
            }
        }
        else
        {
            // With no saved list yet, one zero is written per level, building the string as "0",
            // then "0,0", and so on.
            for (int i = 0; i < Levels.Length; i++)
            {
                Stars[i] = 0;

                if (PlayerPrefs.HasKey("StarsUnlocked"))
                {
                    // Split String into Array
                    string scoresString = PlayerPrefs.GetString("StarsUnlocked");
                    Debug.Log("StarsUnlocked: " + scoresString);
                    PlayerPrefs.SetString("StarsUnlocked", scoresString + "," + Stars[i].ToString());
                }
                else
                {
                    // Store game score using key and it's value.
                    PlayerPrefs.SetString("StarsUnlocked", Stars[i].ToString());
                }
            }
        }
            


        for (int i = 0; i < Levels.Length; i++)
        {
            Levels[i] = Content.transform.GetChild(i).gameObject;
            // Every highlight is hidden here; LockView turns on the one for the selected level.
            Levels[i].transform.GetChild(selected_index).gameObject.SetActive(false);
            

            // Lock or unlock levels.
            Levels[i].transform.GetChild(button_index).gameObject.SetActive(true);
            Levels[i].transform.GetChild(Stars_index).gameObject.SetActive(true);
            GameObject StarsObject;
            StarsObject = Levels[i].transform.GetChild(Stars_index).gameObject;
            // Level i (0-based) is unlocked when it is below levelsUnlocked; with levelsUnlocked
            // 3, indices 0 to 2 show their stars and lose their lock.
            if (i <= levelsUnlocked - 1)
            {
                // Each star slot's first child is the filled star, so a count of 2 fills slots 0
                // and 1. A value outside 0 to 3 leaves the icons untouched.
                if (Stars[i] == 3)
                {
                    StarsObject.transform.GetChild(2).GetChild(0).gameObject.SetActive(true);
                    StarsObject.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
                    StarsObject.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                }
                else if (Stars[i] == 2)
                {
                    StarsObject.transform.GetChild(2).GetChild(0).gameObject.SetActive(false);
                    StarsObject.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
                    StarsObject.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                }
                else if (Stars[i] == 1)
                {
                    StarsObject.transform.GetChild(2).GetChild(0).gameObject.SetActive(false);
                    StarsObject.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
                    StarsObject.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                }
                else if (Stars[i] == 0)
                {
                    StarsObject.transform.GetChild(2).GetChild(0).gameObject.SetActive(false);
                    StarsObject.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
                    StarsObject.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                }

                Levels[i].transform.GetChild(locks_index).gameObject.SetActive(false);


            }
            else
            {
                // Locked levels show no filled stars, whatever their saved count.
                StarsObject.transform.GetChild(2).GetChild(0).gameObject.SetActive(false);
                StarsObject.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
                StarsObject.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                Levels[i].transform.GetChild(locks_index).gameObject.SetActive(true);
            }

            
         }
        
        LockView();
    }

    /// <summary>
    /// Shows the four level items starting at first and hides the rest, moves the highlight to
    /// selected, and sets which navigation buttons appear.
    /// </summary>
    public void LockView()
    {
        NextLevelButton.SetActive(true);
        PrevLevelButton.SetActive(true);
        // Shifts first to 0-based for the comparisons with i; the matching first++ after the loop
        // restores it, so the two must stay paired.
        first--;

        for (int i = 0; i < Levels.Length; i++)
        {
            
            // With first 3 (2 after the shift), indices 2, 3, 4 and 5 take view points 0 to 3
            // through offsetMin.
            if (i == first)
            {
                Levels[i].GetComponent<RectTransform>().offsetMin = ViewPointsTransform[0].GetComponent<RectTransform>().offsetMin;
                Levels[i].SetActive(true);
            }
            else if (i == first + 1)
            {
                Levels[i].GetComponent<RectTransform>().offsetMin = ViewPointsTransform[1].GetComponent<RectTransform>().offsetMin;
                Levels[i].SetActive(true);
            }
            else if (i == first + 2)
            {
                Levels[i].GetComponent<RectTransform>().offsetMin = ViewPointsTransform[2].GetComponent<RectTransform>().offsetMin;
                Levels[i].SetActive(true);
            }
            else if (i == first + 3)
            {
                Levels[i].GetComponent<RectTransform>().offsetMin = ViewPointsTransform[3].GetComponent<RectTransform>().offsetMin;
                Levels[i].SetActive(true);
            }
            else
            {
                Levels[i].SetActive(false);
            }

            if (i == selected - 1)
            {
                Levels[i].transform.GetChild(selected_index).gameObject.SetActive(true);
            }
            else
            {
                Levels[i].transform.GetChild(selected_index).gameObject.SetActive(false);
            }
        }
        first++;

        // Stored for the level scene, which picks the objective and the star slot from it.
        LevelManager.LevelNumber = selected;
        if (selected == 1)
            PrevLevelButton.SetActive(false);

        // Next is hidden only when level 10 is selected.
        if (selected == 10)
            NextLevelButton.SetActive(false);

        SelectLevelButton.SetActive(false);
        // Play is offered only for unlocked levels.
        if (selected <= levelsUnlocked)
            SelectLevelButton.SetActive(true);

    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Scrolls the window one step while it can still move; with 10 levels and 4 view points the
    /// last leftmost value is 7. A selection on the left edge moves with the window. Once the
    /// window stops, the selection itself advances up to the last level.
    /// </summary>
    public void NextLevel()
    {

        if (first != Levels.Length - ViewPointsTransform.Length + 1)
        {
            if (first == selected)
                selected++;

            first++;
        }
        else if (selected != Levels.Length)
        {
            selected++;
        }
        LockView();
    }

    /// <summary>
    /// Mirrors NextLevel: the window scrolls back while first is above 1, dragging along a
    /// selection that sits on the right edge (first + 3 with four view points). At the start, the
    /// selection steps down to level 1.
    /// </summary>
    public void PreviousLevel()
    {
        if (first != 1)
        {
            if (first + ViewPointsTransform.Length -1 == selected)
                selected--;

            first--;
        }
        else if (selected != 1)
        {
            selected--;
        }
        LockView();
    }

    /// <summary>
    /// levelNo is 1-based, matching selected.
    /// </summary>
    public void SelectLevel(int levelNo)
    {
        selected = levelNo;
        LockView();
    }

    public void NextScene()
    {
        // SceneController keeps the scene index in a static field, so a new instance per call
        // still continues from the current scene.
        SceneController sceneController = new SceneController();
        sceneController.NextScene();
    }

    public void PreviousScene()
    {
        SceneController sceneController = new SceneController();
        sceneController.PreviousScene();
    }

}
