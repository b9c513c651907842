/*
 * Loads the scene named GGJ whenever LoadMain is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadMainGame : MonoBehaviour {

    public void LoadMain()
    {
        SceneManager.LoadScene("GGJ");
    }
}
