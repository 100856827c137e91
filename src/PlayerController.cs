/*
 * Fetches the LevelController on LevelObject at start and exposes it through m_levelController.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{

    public GameObject LevelObject;
    [HideInInspector]
    public LevelController m_levelController;

    // Use this for initialization
    void Start()
    {
        m_levelController = LevelObject.GetComponent<LevelController>();
    }

    // Update is called once per frame
    void Update()
    {


    }
}
