/*
 * A trigger touched by an object tagged "Water" marks the game as lost, and the next Update loads
 * the "Lose" scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverDetect : MonoBehaviour {

    bool gameOver = false;

	// Update is called once per frame
	void Update () {
        if(gameOver)
            SceneManager.LoadScene("Lose");
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("entrou");
        if (collision.gameObject.tag.Equals("Water"))
            gameOver = true;
    }
}
