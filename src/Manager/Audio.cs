using UnityEngine;

namespace Manager
{
    /// <summary>
    /// Plays the game's sound effects from Resources/Sounds. Each sound gets its own object in the
    /// current scene, so the menu's music source stays the only AudioSource found there.
    /// </summary>
    public class Audio : Singleton<Audio>
    {
        private AudioSource _repeatSource;

        public void PlaySoundJoin()
        {
            PlayAudio("Join");
        }

        public void PlaySoundDiv()
        {
            PlayAudio("Div");
        }

        public void PlaySoundClick()
        {
            PlayAudio("Click");
        }

        public void PlaySoundHitCard()
        {
            PlayAudio("HitCard");
        }

        /// <summary>
        /// Plays the clip once; its object is removed when the clip ends.
        /// </summary>
        public void PlayAudio(string name)
        {
            var source = CreateSource(name);
            if (source == null) return;
            source.Play();
            Destroy(source.gameObject, source.clip.length);
        }

        /// <summary>
        /// Loops the clip until Stop, replacing any loop already playing.
        /// </summary>
        public void PlayAudioRepeat(string name)
        {
            Stop();
            _repeatSource = CreateSource(name);
            if (_repeatSource == null) return;
            _repeatSource.loop = true;
            _repeatSource.Play();
        }

        public void Stop()
        {
            if (_repeatSource != null)
                Destroy(_repeatSource.gameObject);
            _repeatSource = null;
        }

        /// <summary>
        /// Applies the saved "sound" switch: off silences every sound, music included.
        /// </summary>
        public void ResetSound()
        {
            AudioListener.volume = Switcher.Get("sound") ? 1f : 0f;
        }

        private static AudioSource CreateSource(string name)
        {
            var clip = Resources.Load<AudioClip>("Sounds/" + name);
            if (clip == null) return null;
            var source = new GameObject("Sound " + name).AddComponent<AudioSource>();
            source.clip = clip;
            return source;
        }
    }
}
