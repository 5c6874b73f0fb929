// Stand-in for Unity's AudioSource and AudioClip: nothing is heard; the source records what it plays.
using System;

namespace UnityEngine
{
    /// <summary>A blank placeholder sound that lasts length seconds.</summary>
    public class AudioClip : Object
    {
        public float length = 1f;
    }

    /// <summary>
    /// Plays silently. lastPlayed (the clip's name) records each Play and PlayOneShot, so a host can
    /// show it. A clip counts as playing until Stop when it loops, else for its
    /// length in game time.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;

        public string lastPlayed;

        [NonSerialized] private AudioClip playing;
        [NonSerialized] private bool playingLoop;
        [NonSerialized] private float endTime;

        public bool isPlaying => playing != null && (playingLoop || Time.time < endTime);

        public void Play()
        {
            PlayOneShot(clip, volume);
            playing = clip;
            playingLoop = loop;
            endTime = Time.time + (clip != null ? clip.length : 0f);
        }

        public void Stop() => playing = null;

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            lastPlayed = clip != null ? clip.name : null;
        }
    }
}
