using UnityEngine;
using UnityEngine.SceneManagement;

public class ToOtherSceneScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // GetKey fires on every frame the key is held, so the load may be requested more than
        // once.
        if (Input.GetKey(KeyCode.Return) || Input.GetKey(KeyCode.KeypadEnter))
        {
            SceneManager.LoadScene("Choose Music Menu");
        }
	}
}
