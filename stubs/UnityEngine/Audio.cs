// Stand-in for Unity: AudioClip (samples in memory) and AudioSource (no sound device: play state only).
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        private float[] data = new float[0];

        public int samples { get; private set; }

        public int channels { get; private set; }

        public int frequency { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            int at = offsetSamples * this.channels;
            Array.Copy(data, 0, this.data, at, Math.Min(data.Length, this.data.Length - at));
            return true;
        }

        public bool GetData(float[] data, int offsetSamples)
        {
            int at = offsetSamples * this.channels;
            Array.Copy(this.data, at, data, 0, Math.Min(data.Length, this.data.Length - at));
            return true;
        }

        // A 16-bit PCM RIFF wave: the "fmt " chunk gives the layout, the "data" chunk the samples.
        internal static AudioClip FromWav(byte[] wav)
        {
            int channels = 0;
            int frequency = 0;
            int bits = 0;
            for (int at = 12, size; at + 8 <= wav.Length; at += 8 + size + (size & 1))
            {
                string id = Encoding.ASCII.GetString(wav, at, 4);
                size = BitConverter.ToInt32(wav, at + 4);
                if (id == "fmt ")
                {
                    channels = BitConverter.ToInt16(wav, at + 10);
                    frequency = BitConverter.ToInt32(wav, at + 12);
                    bits = BitConverter.ToInt16(wav, at + 22);
                }
                else if (id == "data" && bits == 16)
                {
                    int count = Math.Min(size, wav.Length - at - 8) / 2;
                    AudioClip clip = Create("", count / channels, channels, frequency, false);
                    for (int i = 0; i < clip.data.Length; i++)
                    {
                        clip.data[i] = BitConverter.ToInt16(wav, at + 8 + i * 2) / 32768f;
                    }
                    return clip;
                }
            }
            throw new InvalidDataException("Not a 16-bit PCM wave");
        }
    }

    public class AudioSource : Behaviour
    {
        private bool paused;

        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public bool mute { get; set; }

        public bool loop { get; set; }

        public bool playOnAwake { get; set; } = true;

        public float spatialBlend { get; set; }

        public bool isPlaying { get; private set; }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            // The one-shot object is never destroyed in this stub, whereas Unity removes it once
            // the clip has finished.
            GameObject go = new GameObject("One shot audio");
            go.transform.position = position;
            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.spatialBlend = 1f;
            source.volume = volume;
            source.Play();
        }

        public void Play()
        {
            this.isPlaying = true;
            this.paused = false;
        }

        /// <summary>
        /// delay is ignored and playback starts at once, whereas Unity waits that many samples,
        /// counted at 44.1 kHz.
        /// </summary>
        public void Play(ulong delay) => this.Play();

        /// <summary>
        /// clip is ignored here, whereas Unity plays the given clip once and leaves the source's
        /// own clip unchanged.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => this.Play();

        public void Pause()
        {
            this.paused |= this.isPlaying;
            this.isPlaying = false;
        }

        public void UnPause()
        {
            this.isPlaying |= this.paused;
            this.paused = false;
        }

        public void Stop()
        {
            this.isPlaying = false;
            this.paused = false;
        }

        private void OnEnable()
        {
            if (this.playOnAwake && this.clip != null)
            {
                this.Play();
            }
        }
    }
}
