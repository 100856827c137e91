/*
 * Names the in-game screens that GameManager switches through its Screens array.
 */
public enum ScreenName
{
    none,
    PauseScreen,
    RateUsScreen,
    LevelCompleteScreen,
    LastLevelCompleteScreen
}
