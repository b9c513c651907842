using UnityEngine;
using System;
using UnityEngine.SceneManagement;

/// <summary>
/// sample usage for coding examples. Theoratcally can be used as an universal one.
/// </summary>
public class AudioSourceLoudnessTester : MonoBehaviour
{

    /// <summary>
    /// The source audio source. Feed it from the editor approperiatly any using any way you prefer. (drag/drop-find in your awake/start)
    /// </summary>
    public AudioSource audioSource;

    /// <summary>
    /// The calculated loudness. You can use this in your code for any propose
    /// </summary>
    public float clipLoudness;

    /// <summary>
    /// The clip sample data.
    /// </summary>
    private float[] clipSampleData;


    public float updateStep = 0.1f;

    /// <summary>
    /// The sample data length. 
    /// </summary>
    public int sampleDataLenght = 1024;

    private double audioProgress = 0;

    private float timeCounter = 0;

    private float currentUpdateTime = 1024;

    private void Awake()
    {
        // The source comes from the persistent "MusicSource" object carried over from the music
        // menu, so that object must exist when this scene loads.
        this.audioSource = GameObject.Find("MusicSource").GetComponent<MusicSourceScript>().source;
        this.audioSource.Play();
        if (!this.audioSource)
        {
            Debug.LogError(GetType() + ".Awake: there was no audioSource set.");
        }

        clipSampleData = new float[sampleDataLenght];
    }

    void Start () {
		
	}

    void Update()
    {
        try
        {
            this.currentUpdateTime += Time.deltaTime;
            if (this.currentUpdateTime >= this.updateStep)
            {
                this.currentUpdateTime = 0;
            }

            // Reads sampleDataLenght samples starting at the current playback position into the
            // reusable buffer.
            audioSource.clip.GetData(clipSampleData, audioSource.timeSamples);
            // Loudness is the mean absolute sample value of the buffer, so it stays within 0 to 1
            // for normalized audio.
            clipLoudness = 0f;
            foreach (var sample in clipSampleData)
            {
                clipLoudness += Mathf.Abs(sample);
            }
            clipLoudness /= sampleDataLenght;
            // Progress advances by the samples played in this frame, so it tracks playback time.
            audioProgress+= Time.deltaTime * audioSource.clip.frequency;

            // Ends the round half a buffer before the clip's last sample.
            if (audioProgress >= audioSource.clip.samples - 0.5f*sampleDataLenght)
            {
                audioSource.Stop();
                SceneManager.LoadScene("Win");
            }
            Debug.Log(clipLoudness);
        }
        catch(Exception)
        {
            // Any failure reading the clip, such as a missing clip, also counts as a win.
            SceneManager.LoadScene("Win");
        }
    }
}
