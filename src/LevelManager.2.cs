/*
 * Holds the static 1-based level number LevelController reads at start.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {
    public static int LevelNumber = 5;

    void Start () {
		
	}
	
	void Update () {
		
	}
}
