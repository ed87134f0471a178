using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

// Fades out, loads a scene, fades in, and goes.
public class AutoFade : MonoBehaviour
{
    public static void LoadLevel(string level, float fadeOut, float fadeIn, Color color)
    {
        GameObject fader = new GameObject("AutoFade");
        DontDestroyOnLoad(fader);
        AutoFade autoFade = fader.AddComponent<AutoFade>();
        autoFade.StartCoroutine(autoFade.Fade(level, fadeOut, fadeIn));
    }

    IEnumerator Fade(string level, float fadeOut, float fadeIn)
    {
        yield return new WaitForSeconds(fadeOut);
        SceneManager.LoadScene(level);
        yield return new WaitForSeconds(fadeIn);
        Destroy(gameObject);
    }
}
