/*
 * Plays a single background track through one pooled BaseAudio that is kept for the object's
 * lifetime. Play does not start the track itself: it stores the URL, loop count and fade, then
 * stops the audio. The track actually starts in OnStop, which restarts the stored URL with the
 * current volume and mute whenever a URL is set. Stop clears the URL first so no restart follows.
 * SaveMute and RestoreMute follow the same nested-call pattern as AudioContainer.
 */
using UnityEngine;
using VFS;
namespace Engine.Audio
{
    public sealed class BackgroundMusic : AudioSystem.ISaveRestoreSoundListener, IBaseAudioListener
    {
        BaseAudio _audio;
        string _url;
        int _loopCount;
        bool _fade;

        /// <summary>
        /// Starts at 0f; every restart reapplies the latest value.
        /// </summary>
        float _volume = 0f;
        bool _mute = false;
        bool _isSaving = false;
        bool _saveMute = false;

        public BackgroundMusic()
        {
            _audio = BaseAudio.FromPool();
            _audio.SetListener(this);
        }

        public string GetURL()
        {
            return _url;
        }

        public void Play(string url, int loopCount = 0, bool fade = false)
        {
            // Asking for the current URL again does nothing, so the track is not restarted.
            if (_url == url)
            {
                return;
            }
            _url = url;
            _loopCount = loopCount;
            _fade = fade;
            // The new track is started from OnStop, using the settings stored above.
            _audio.Stop(_fade, false);
        }

        #region IBaseAudioListener
        public void OnPlayComplete(BaseAudio baseAudio)
        {
        }
        #endregion

        public void Pause(bool fade = false)
        {
            _audio.Pause(fade);
        }
        public void Resume(bool fade = false)
        {
            _audio.Resume(fade);
        }

        public void Stop(bool fade = false)
        {
            // The URL is cleared before stopping, so OnStop finds no URL and does not restart.
            _url = null;
            _audio.Stop(fade, false);
        }

        public void SetMute(bool value)
        {
            _mute = value;
            _audio.SetMute(value);
        }

        public void SetVolume(float value)
        {
            _volume = value;
            _audio.SetVolume(value);
        }

        #region IBaseAudioListener
        public void OnStop(BaseAudio baseAudio)
        {
            // While a URL is set, any stop of the audio restarts the stored track.
            if (string.IsNullOrEmpty(_url))
            {
                return;
            }
            this.PlaySoundImpl();
        }
        #endregion

        void PlaySoundImpl()
        {
            // The audio is reset first, then URL, volume and mute are reapplied so each restart
            // uses the latest settings.
            _audio.Reset();

            _audio.SetURL(_url);
            _audio.SetVolume(_volume);
            _audio.SetMute(_mute);

            _audio.Play(_loopCount, _fade);
            _audio.Load();
        }

        public void Update(float frameTime)
        {
            _audio.Update(frameTime);
        }

        #region ISaveRestoreSoundListener
        public void SaveMute()
        {
            // Nested SaveMute calls are ignored until RestoreMute, so the first saved state
            // survives them.
            if (_isSaving)
            {
                return;
            }

            _isSaving = true;
            _saveMute = _mute;
            if (!_mute)
            {
                this.SetMute(true);
            }
        }

        public void RestoreMute()
        {
            if (!_isSaving)
            {
                return;
            }

            _isSaving = false;
            this.SetMute(_saveMute);
        }
        #endregion
    }
}
