// Stand-in for the Unity engine (UnityEngine): plain state holders and the player loop; no rendering, sound or physics.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A sound asset: a name and a length in seconds.</summary>
    public class AudioClip : Object
    {
        public AudioClip() { }

        public AudioClip(string name, float length = 0f)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; set; }
    }

    /// <summary>
    /// Plays nothing; records what was played. After Play it counts as playing until Stop (loop)
    /// or until its clip's length of Time.time has passed (no clip: not at all).
    /// </summary>
    public class AudioSource : Behaviour
    {
        bool m_playing;
        bool m_paused;
        double m_startTime;

        /// <summary>Every clip given to Play (its clip) or PlayOneShot, in order.</summary>
        public List<AudioClip> played = new List<AudioClip>();
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool playOnAwake { get; set; } = true;
        public float time { get; set; }

        public bool isPlaying
        {
            get
            {
                if (!m_playing || m_paused || clip is null) return false;
                return loop || Time.s_time < m_startTime + clip.length;
            }
        }

        internal override void OnLiveChanged(bool live) => OnEnabledChanged();

        internal override void OnEnabledChanged()
        {
            if (m_enabled && m_gameObject.m_live)
            {
                if (playOnAwake && clip is not null) Play();
            }
            else
            {
                Stop();
            }
        }

        public void Play()
        {
            played.Add(clip);
            m_playing = true;
            m_paused = false;
            m_startTime = Time.s_time;
        }

        public void Stop()
        {
            m_playing = false;
            m_paused = false;
        }

        public void Pause() => m_paused = true;
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
        public void PlayOneShot(AudioClip clip, float volumeScale) => played.Add(clip);
    }
}
