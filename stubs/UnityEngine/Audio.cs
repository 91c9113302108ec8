// Stand-in for UnityEngine's audio (no sound device): an AudioSource that plays a clip is written
// as a line "sound: <clip name>" to standard output, unless it is muted or AudioListener has the
// sound off (volume 0 or paused); isPlaying follows the clip's length in simulated time.
using System;

namespace UnityEngine
{
    public static class AudioListener
    {
        /// <summary>The master volume; 0 silences every source.</summary>
        public static float volume { get; set; } = 1f;

        /// <summary>While true every source is silent.</summary>
        public static bool pause { get; set; }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;

        [NonSerialized]
        private bool playing;
        [NonSerialized]
        private double playStart;
        [NonSerialized]
        private double oneShotEnd = -1;

        /// <summary>From Play until the clip's length has passed (until Stop when looping), or
        /// while a PlayOneShot clip lasts.</summary>
        public bool isPlaying
        {
            get
            {
                if (!IsActive)
                {
                    return false;
                }
                double now = StandInScheduler.Now;
                bool main = playing && !IsDead(clip) && (loop || now < playStart + clip.length);
                return main || now < oneShotEnd;
            }
        }

        public void Play()
        {
            if (!CanPlay() || IsDead(clip))
            {
                return;
            }
            playing = true;
            playStart = StandInScheduler.Now;
            Announce(clip);
        }

        public void Stop()
        {
            playing = false;
            oneShotEnd = -1;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            if (IsDead(oneShot))
            {
                Debug.LogWarning("PlayOneShot was called with a null AudioClip.");
                return;
            }
            if (!CanPlay())
            {
                return;
            }
            oneShotEnd = Math.Max(oneShotEnd, StandInScheduler.Now + oneShot.length);
            Announce(oneShot);
        }

        private bool CanPlay()
        {
            if (!IsActive)
            {
                Debug.LogWarning("Can not play a disabled audio source (" + name + ")");
                return false;
            }
            return true;
        }

        private bool IsActive
        {
            get { return enabledFlag && !IsDead(owner) && owner.IsLive; }
        }

        private void Announce(AudioClip played)
        {
            if (mute || AudioListener.volume <= 0f || AudioListener.pause)
            {
                return;
            }
            Console.Out.WriteLine("sound: " + played.name);
        }

        private void OnDisable()
        {
            playing = false;
            oneShotEnd = -1;
        }
    }
}
