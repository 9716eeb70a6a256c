/*
 * Keeps a game mode and a score as static values that any code can read or change.
 */
using UnityEngine;

public static class GlobalStorage 
{
    static int gameMode;
    public static int Mode
    {
        get { return gameMode; }
        set { gameMode = value; }
    }
    static int score;
    public static int Score
    {
        get { return score; }
        set { score = value; }
    }
}
