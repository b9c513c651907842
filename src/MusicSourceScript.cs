/*
 * Keeps its AudioSource alive across scene loads and hands it the assigned clip for other scripts.
 */
using UnityEngine;

public class MusicSourceScript : MonoBehaviour {
    public AudioSource source;
    public AudioClip music;

	// Use this for initialization
	void Start () {
        source = this.gameObject.GetComponent<AudioSource>();
        DontDestroyOnLoad(gameObject);
        source.clip = music;
        
    }

   
}
