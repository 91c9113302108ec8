/*
 * Each public method starts a coroutine that waits fadeTime seconds, then loads a scene by build
 * index or quits; the index is read from the active scene when the method is called, before the
 * wait.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Fades the screen out, then loads the next, previous or same scene by build index, or quits.
/// </summary>
public class ScreenFaderSingleton : Singleton<ScreenFaderSingleton>
{
    /// <summary>
    /// Seconds waited before any load or quit.
    /// </summary>
    public float fadeTime = 0.5f;

    public void FadeAndLoadNextLevel()
    {
        // From Play, build index 1, this loads index 2, the Test scene.
        StartCoroutine(FadeAndLoad(SceneManager.GetActiveScene().buildIndex + 1));
    }

    public void FadeAndLoadPreviousLevel()
    {
        StartCoroutine(FadeAndLoad(SceneManager.GetActiveScene().buildIndex - 1));
    }

    public void FadeAndReloadLevel()
    {
        StartCoroutine(FadeAndLoad(SceneManager.GetActiveScene().buildIndex));
    }

    public void FadeAndQuitApplication()
    {
        StartCoroutine(FadeAndQuit());
    }

    private IEnumerator FadeAndLoad(int buildIndex)
    {
        yield return new WaitForSeconds(fadeTime);
        SceneManager.LoadScene(buildIndex);
    }

    private IEnumerator FadeAndQuit()
    {
        yield return new WaitForSeconds(fadeTime);
        Application.Quit();
    }
}
