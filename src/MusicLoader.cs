/*
 * Loads an audio file whose name is typed into an input field, plays it on a local source and
 * passes the clip to the persistent music object. Update copies the field text each frame, and
 * LoadMusic starts the coroutine that waits until the clip is ready.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class MusicLoader : MonoBehaviour {

    public AudioSource source = null;
    public string musicName;
    AudioClip music = null;
    public InputField inputField;
    public string musicPath = null;
    public MusicSourceScript msource;
    public Text debug;
    public string absolutePath = @"./";
    
	// Use this for initialization
	void Start () {
        if (Application.isEditor)
            absolutePath = @"Assets/";
        // Adds an AudioSource when none was assigned, so PlayMusic has one to play on.
        if (source == null)
        {
            source = gameObject.AddComponent<AudioSource>();
        }
    }
	
	// Update is called once per frame
	void Update () {

        musicName = inputField.text;
		
	}

    public void LoadMusic()
    {
        StartCoroutine(LoadFile());
    }

    IEnumerator LoadFile() {
        var www = new WWW("file://" + Application.dataPath + @"/Resources/" + musicName);
        print("loading " + Application.dataPath + @"/Resources/" + musicName);
        debug.text = Application.dataPath + @"/Resources/" + musicName;
        // Yields each frame until the clip object exists.
        while (www.audioClip == null)
        {
            Debug.Log("loading");
            yield return www;
        }
        var clip = www.audioClip;
        // A second wait holds until the clip reports it is ready to play.
        while (!clip.isReadyToPlay) {
            yield return www;
        }
        print("done loading");
        
        this.music = clip;
        PlayMusic();
        // msource must be assigned; its source is what AudioSourceLoudnessTester measures.
        msource.music = this.music;
        msource.source.clip = this.music;
    }

    void PlayMusic()
    {
        source.clip = music;
        source.Play();
    }

}
