/*
 * Rates the current level with up to three stars. It removes one when the timer passes the level's
 * best time and one on the first reported hit, then writes the count into the comma-separated
 * StarsUnlocked list that the level menu reads. Update watches LevelController's flags and, in a
 * block that runs once, saves the stars and schedules the end-screen star animations with Invoke.
 */
using UnityEngine;
using System;
// -----------------------------------------------------------------------------
// Description: This script will control the posting of the stars on the screen at
// the end of each level.
// -----------------------------------------------------------------------------
public class StarController : MonoBehaviour
{

    private int levelNumber;
    /// <summary>
    /// One limit per level, indexed by level number minus one; its length also sets the size of the
    /// saved star list.
    /// </summary>
    public float[] BestTime;
    public GameObject Stars;
    public GameObject LevelCompleteStarUI;
    public GameObject TimerObject;
    private LevelController levelController;

    // Hit detction
    public bool hasHit;
    public bool shouldCheckHit;
    public bool isTimerStar = true;

    private int[] StarsSaved;
    /// <summary>
    /// Starts at 3 and only goes down; it also indexes the next star icon to hide.
    /// </summary>
    private int StarCount = 3;


    private bool callOnce;
    // Use this for initialization
    void Start()
    {


        levelNumber = LevelManager.LevelNumber;



        // Resets the in-game star icons to all shown and the end-screen filled stars to hidden.
        for (int i = 0; i < Stars.transform.childCount; i++)
        {
            Stars.transform.GetChild(i).gameObject.SetActive(true);
        }

        LevelCompleteStarUI.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
        LevelCompleteStarUI.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
        LevelCompleteStarUI.transform.GetChild(2).GetChild(0).gameObject.SetActive(false);

        levelController = GetComponent<LevelController>();





    }

    // Update is called once per frame
    void Update()
    {
        // Measured from level load; isTimerStar stops this from firing twice.
        if (Time.timeSinceLevelLoad >= BestTime[levelNumber - 1] && isTimerStar)
        {
            // From 3, the timer penalty hides child 2, and a hit afterwards hides child 1.
            StarCount--;
            Stars.transform.GetChild(StarCount).gameObject.SetActive(false);
            isTimerStar = false;
        }

        if (hasHit && shouldCheckHit)
        {
            StarCount--;
            Stars.transform.GetChild(StarCount).gameObject.SetActive(false);
            shouldCheckHit = false;
        }



        // callOnce makes this block run on one frame only.
        if (!callOnce && !levelController.isLevelComplete)
        {
            // If the level has been completed ~ update stars saved.
            if (!levelController.isLevelComplete)
            {
                saveStars();
            } 
         
            // If the game is over!
            if (levelController.shouldShowLevelCompleteStars)
            {
                // Star animations start 0.5 s apart, one per star kept; a count of 0 plays none.
                if (StarCount == 3)
                {
                    Invoke("PlayStar1", 0.5f);
                    Invoke("PlayStar2", 1.0f);
                    Invoke("PlayStar3", 1.5f);
                }
                else if (StarCount == 2)
                {
                    Invoke("PlayStar1", 0.5f);
                    Invoke("PlayStar2", 1.0f);

                }
                else if (StarCount == 1)
                {
                    Invoke("PlayStar1", 0.5f);
                }
                    



            }
            
            callOnce = true;
        }

    }

    /// <summary>
    /// Rewrites the saved list with StarCount in the entry for levelNumber.
    /// </summary>
    public void saveStars()
    {
        StarsSaved = new int[BestTime.Length];

        // Creates a list of zeros, one per BestTime entry, if none exists yet.
        if (!PlayerPrefs.HasKey("StarsUnlocked"))
        {
            for (int i = 0; i < StarsSaved.Length; i++)
            {
                StarsSaved[i] = 0;

                if (PlayerPrefs.HasKey("StarsUnlocked"))
                {
                    // Split String into Array
                    string scoresString = PlayerPrefs.GetString("StarsUnlocked");
                    Debug.Log("StarsUnlocked: " + scoresString);
                    PlayerPrefs.SetString("StarsUnlocked", scoresString + "," + StarsSaved[i].ToString());
                }
                else
                {
                    // Store game score using key and it's value.
                    PlayerPrefs.SetString("StarsUnlocked", StarsSaved[i].ToString());
                }
            }
        }

        if (PlayerPrefs.HasKey("StarsUnlocked"))
        {
            // Split String into Array
            int i = 0;
            string scoresString = PlayerPrefs.GetString("StarsUnlocked");
            string newScoresString = string.Empty;
            string[] words = scoresString.Split(',');
            foreach (string word in words)
            {
                int currentValue;
                // Non-numeric entries are dropped from the rebuilt string and do not count toward
                // i.
                if (Int32.TryParse(word, out currentValue))
                {
                    // Entry i belongs to level i + 1; with "3,0,0", level 2 and StarCount 2, the
                    // result is "3,2,0".
                    if (i+1 == levelNumber)
                    {
                        currentValue = StarCount;
                    }

               
                    // No comma comes before the first entry.
                    if (i == 0)
                    {
                        newScoresString += currentValue.ToString();
                    }
                    else
                    {
                        newScoresString = newScoresString + "," +  currentValue.ToString() ;
                    }

                    
                    i++;
                }
            }

            Debug.Log("newStarsUnlocked: " + newScoresString);
            PlayerPrefs.SetString("StarsUnlocked", newScoresString);
        }
    }


    /// <summary>
    /// Shows the first end-screen star and plays its Star_Anim state; PlayStar2 and PlayStar3 do
    /// the same for the next slots.
    /// </summary>
    private void PlayStar1()
    {
        Debug.Log("PlayStar1");
        LevelCompleteStarUI.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
        Animator _animState1 = LevelCompleteStarUI.transform.GetChild(0).GetChild(0).gameObject.GetComponent<Animator>();
        _animState1.Play("Star_Anim");    
    }

    private void PlayStar2()
    {
        Debug.Log("PlayStar2");
        LevelCompleteStarUI.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
        Animator _animState2 = LevelCompleteStarUI.transform.GetChild(1).GetChild(0).gameObject.GetComponent<Animator>();
        _animState2.Play("Star_Anim");
    }

    private void PlayStar3()
    {
        Debug.Log("PlayStar3");
        LevelCompleteStarUI.transform.GetChild(2).GetChild(0).gameObject.SetActive(true);
        Animator _animState3 = LevelCompleteStarUI.transform.GetChild(2).GetChild(0).gameObject.GetComponent<Animator>();
        _animState3.Play("Star_Anim");
    }
}
