/*
 * Holds one scene name statically so a scene can go back to it; changeToPreviousLevel loads
 * whatever name was last set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class LevelManager{

    private static string lastLevel;

    public static void setLastLevel(string level) {
        lastLevel = level;
    }

    public static string getLastLevel()
    {
        return lastLevel;
    }
    
    public static void changeToPreviousLevel()
    {
        SceneManager.LoadScene(lastLevel);
    }
}
