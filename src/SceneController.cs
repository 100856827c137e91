/*
 * Moves between scenes by build index, keeping the index in a static field shared by every
 * instance.
 */
using System;
using UnityEngine;

// -----------------------------------------------------------------------------
// Description: This script handles all the scene calls in the game.
// -----------------------------------------------------------------------------

public class SceneController
{

    // Index of current scene ~ note this public static int is used on other scripts.
    public static int SceneNumber = 0;

    public void NextScene()
    {

        Debug.Log("Here I am" + SceneNumber);
        // Assigns before loading, so from 0 this loads scene 1. The index matches the loaded scene
        // only while every switch goes through these methods.
        Application.LoadLevel(SceneNumber = SceneNumber + 1);
    }

    public void PreviousScene()
    {
        Debug.Log("Here I am again" + SceneNumber);
        Application.LoadLevel(SceneNumber = SceneNumber - 1);
    }

    public void GotoMainMenu()
    {
        // Build index 1 is treated as the main menu.
        SceneNumber = 1;
        Application.LoadLevel(SceneNumber);
    }
}
