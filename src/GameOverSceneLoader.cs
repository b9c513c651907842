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
        // The menu brings its own music object, so the persistent one is dropped.
        Destroy(GameObject.Find("MusicSource"));
        SceneManager.LoadScene("Choose Music Menu");
    }

}
