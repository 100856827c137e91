/*
 * Who is under control in a level; LevelController starts with none.
 */
public enum Player
{
    none
}
