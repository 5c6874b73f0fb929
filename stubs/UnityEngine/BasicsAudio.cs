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
    /// Plays silently. lastPlayed (the clip's name) and playCount record each Play and PlayOneShot,
    /// so a host can show them. A clip counts as playing until Stop when it loops, else for its
    /// length in game time.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public bool mute;

        public string lastPlayed;
        public int playCount;

        [NonSerialized] private AudioClip playing;
        [NonSerialized] private bool playingLoop;
        [NonSerialized] private float endTime;
        [NonSerialized] private float pausedLeft = -1f;

        public bool isPlaying => playing != null && pausedLeft < 0f && (playingLoop || Time.time < endTime);

        private void Begin(AudioClip c, bool looping)
        {
            lastPlayed = c != null ? c.name : null;
            playCount++;
            playing = c;
            playingLoop = looping;
            endTime = Time.time + (c != null ? c.length : 0f);
            pausedLeft = -1f;
        }

        public void Play()
        {
            if (pausedLeft >= 0f && playing == clip && clip != null)
            {
                endTime = Time.time + pausedLeft;
                pausedLeft = -1f;
                return;
            }
            Begin(clip, loop);
        }

        public void Stop()
        {
            playing = null;
            pausedLeft = -1f;
        }

        public void Pause()
        {
            if (isPlaying) pausedLeft = Math.Max(0f, endTime - Time.time);
        }

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            lastPlayed = clip != null ? clip.name : null;
            playCount++;
        }
    }
}
