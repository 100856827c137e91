/*
 * Prepares a level scene: it hides the ad banner, applies the saved mute state, shows the
 * objective panel child for LevelManager.LevelNumber and hides the loading screen. ok then loads
 * the next scene and shows a random loading-screen child.
 */
using UnityEngine;
// -----------------------------------------------------------------------------
// Description: This scrip switches objectives on and off in the game.
// -----------------------------------------------------------------------------

public class ObjectiveManager : MonoBehaviour
{
    // External Interfaces
    public GameObject LoadingScreenUI;
    public GameObject ObjectiveUI;




    public GameObject[] AudioObjects;
    [HideInInspector]
    public AudioSource[] _AudioSources;

    // Use this for initialization
    void Start ()
    {
        ConsoliAds.Instance.HideBanner();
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


        LockObjects(ObjectiveUI, LevelManager.LevelNumber);



        LoadingScreenUI.SetActive(false);
    }

    // Update is called once per frame
    void Update ()
    {
    }


    /// <summary>
    /// Activates objectUI and only its child at levelNo - 1; a levelNo outside 1 to childCount
    /// leaves every child hidden.
    /// </summary>
    public void LockObjects(GameObject objectUI, int levelNo)
    {
        objectUI.SetActive(true);
        GameObject[] Objects = new GameObject[objectUI.transform.childCount];
        for (int i = 0; i < objectUI.transform.childCount; i++)
        {
     
            Objects[i] = objectUI.transform.GetChild(i).gameObject;
            if (i == levelNo - 1)
            {
                Objects[i].SetActive(true);
            }
            else
            {
                Objects[i].SetActive(false);
            }
        }
    }

    public void ok()
    {
        SceneController sceneController = new SceneController();
        sceneController.NextScene();
         // Random.Range with int bounds excludes the maximum, so this picks from 1 to childCount.
         LockObjects(LoadingScreenUI, UnityEngine.Random.Range(1, LoadingScreenUI.transform.childCount + 1));     
    }
}
