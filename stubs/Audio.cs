// Stand-in for the Unity engine's audio, not the engine: a clip is decoded from a local WAV file with
// NAudio and a source keeps its position by the engine's clock. No sound is played out.
using System;
using NAudio.Wave;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        float[] data;
        int channels;

        public int samples { get; private set; }
        public int frequency { get; private set; }
        public bool isReadyToPlay { get; private set; }

        internal void Decode(string path)
        {
            using var reader = new WaveFileReader(path);
            channels = reader.WaveFormat.Channels;
            frequency = reader.WaveFormat.SampleRate;
            data = new float[reader.SampleCount * channels];
            reader.ToSampleProvider().Read(data);
            samples = (int)reader.SampleCount;
            isReadyToPlay = true;
        }

        /// <summary>Fills the buffer from the offset on, wrapping to the start past the end.</summary>
        public bool GetData(float[] buffer, int offsetSamples)
        {
            for (int i = 0; i < buffer.Length; i++)
            {
                buffer[i] = data[(offsetSamples * channels + i) % data.Length];
            }
            return true;
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        bool playing;
        double startTime;

        public int timeSamples
        {
            get
            {
                if (!playing || clip == null) return 0;
                int position = (int)((Engine.time - startTime) * clip.frequency);
                return position < clip.samples ? position : 0;
            }
        }

        public void Play()
        {
            playing = true;
            startTime = Engine.time;
        }

        public void Stop() => playing = false;
    }

    public class WWW
    {
        public readonly AudioClip audioClip = new AudioClip();

        /// <summary>Reads a file:// URL at once; a file that can't be read leaves the clip never ready.</summary>
        public WWW(string url)
        {
            try
            {
                audioClip.Decode(url.Substring("file://".Length));
            }
            catch (Exception)
            {
            }
        }
    }
}
