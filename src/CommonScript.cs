/*
 * Opens store pages. RateUs opens this game's page and saves the RateUs key, which stops the rating
 * screen after level 7; Game1 to Game3 open the pages of other games. The addresses are settings.
 */
using UnityEngine;

public class CommonScript
{
    public static string RateUsURL = "https://example.com/store/this-game";
    public static string Game1URL = "https://example.com/store/game-1";
    public static string Game2URL = "https://example.com/store/game-2";
    public static string Game3URL = "https://example.com/store/game-3";

    public void RateUs()
    {
        Application.OpenURL(RateUsURL);
        PlayerPrefs.SetInt("RateUs", 1);
    }

    public void Game1()
    {
        Application.OpenURL(Game1URL);
    }

    public void Game2()
    {
        Application.OpenURL(Game2URL);
    }

    public void Game3()
    {
        Application.OpenURL(Game3URL);
    }
}
