using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverSceneLoader : MonoBehaviour {

    /// <summary>
    /// Reloads the main game scene with the current music object still alive.
    /// </summary>
    public void PlayAgain()
    {
        
        SceneManager.LoadScene("GGJ");
    }

    public void ReturnToMusicSelect()
    {
        // The lookup result is discarded, so the persistent music object is left as it is.
        GameObject.Find("MusicSource");
        SceneManager.LoadScene("Choose Music Menu");
    }

}
