/*
 * Static globals shared across scenes: a score counter and a default sound volume. The static
 * initializer also reads the high scores and mute flag from PlayerPrefs and loads the screen fader
 * prefab from Resources.
 */
using UnityEngine;

public static class TemporaryGameVars
{
    public static int playerScore = 0;                      // player's score
    public static int highestPlayerScore = PlayerPrefs.GetInt("highestPlayerScore");
    public static float soundVolume = 0.2f;                 // sound volume
    /// <summary>
    /// The cast gives null if the resource is missing or is not a GameObject.
    /// </summary>
    public static GameObject screenFaderPrefab = Resources.Load("Prefab/FaderCanvas(DontDestroyOnLoad)") as GameObject;
    public static int highestScoreAchieved = PlayerPrefs.GetInt("highestScore");
    public static int mutedVolume = PlayerPrefs.GetInt("mutedAudio");
}
