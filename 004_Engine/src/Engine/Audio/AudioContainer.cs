/*
 * Manages one group of short sounds. Each Play takes a BaseAudio from the pool, files it under a
 * new integer handle counted up from 1 (so 0 can mean nothing was played) and applies the group's
 * volume and mute. MAX_AUDIO_COUNT caps the number of concurrent sounds per URL. Update ticks
 * every live audio each frame and returns finished ones to the pool, which also lowers that URL's
 * count. SaveMute and RestoreMute let AudioSystem silence the group temporarily.
 */
using Engine.Pool;
using System.Collections.Generic;
using VFS;
using UnityEngine;

namespace Engine.Audio
{
    public sealed class AudioContainer : AudioSystem.ISaveRestoreSoundListener, IBaseAudioListener
    {
        /// <summary>
        /// Static, so every container shares it. With the value 5, a sixth simultaneous play of one
        /// URL returns 0 until one of the five is removed.
        /// </summary>
        public static int MAX_AUDIO_COUNT = 5;
        bool _mute = false;
        bool _isSaving = false;
        bool _saveMute = false;
        float _volume = 0.5f;
        /// <summary>
        /// Next handle to hand out; handles are never reused within a container.
        /// </summary>
        int _handleIndex = 1;
        Dictionary<int, BaseAudio> _data = new Dictionary<int, BaseAudio>();
        /// <summary>
        /// Live sounds per URL; an entry is removed when its count falls to zero.
        /// </summary>
        Dictionary<string, int> _playCount = new Dictionary<string, int>();
        /// <summary>
        /// Scratch list for Update, kept as a field so it is reused between frames.
        /// </summary>
        List<BaseAudio> _needClearData = new List<BaseAudio>();

        BaseAudio CreateAudio(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return null;
            }
            var audio = BaseAudio.FromPool();
            _data[_handleIndex] = audio;
            audio.SetHandle(_handleIndex);
            audio.SetListener(this);
            ++_handleIndex;
            return audio;
        }

        public int Play(string url, int loopCount = 1, bool fadeIn = false, float pausePos = 0f)
        {
            
            if (!CanPlaySound(url))
            {
                return 0;
            }

            BaseAudio audio = CreateAudio(url);
            if (audio == null)
            {
                return 0;
            }
            
            audio.SetURL(url);
            PlayCountChange(url, 1);

            // Group volume, mute and start position are applied before Play and Load are called.
            audio.SetVolume(_volume);
            audio.SetMute(_mute);
            audio.SetPausePosition(pausePos);

            audio.Play(loopCount, fadeIn);
            audio.Load();

            return audio.GetHandle();
        }

        bool CanPlaySound(string url)
        {
            int count = 0;
            _playCount.TryGetValue(url, out count);
            if (count >= MAX_AUDIO_COUNT)
            {
                return false;
            }
            return true;
        }

        public void PlayCountChange(string url, int changeCount)
        {
            int count;
            bool containUrl = _playCount.TryGetValue(url, out count);
            // Example: two live plays give a count of 2; one removal leaves 1, and the second
            // removes the entry.
            count += changeCount;
            if (containUrl)
            {
                if (count <= 0)
                {
                    _playCount.Remove(url);
                }
                else
                {
                    _playCount[url] = count;
                }
            }
            else
            {
                _playCount[url] = count;
            }
        }

        public void SetVolume(float value)
        {
            // An unchanged value skips the loop over live audios.
            if (_volume == value)
            {
                return;
            }
            _volume = value;
            foreach (var audio in _data.Values)
            {
                audio.SetVolume(_volume);
            }
        }

        public void SetMute(bool value)
        {
            if (_mute == value)
            {
                return;
            }

            _mute = value;
            foreach (var audio in _data.Values)
            {
                audio.SetMute(_mute);
            }
        }

        public void RemoveAudioByHandle(int handle)
        {
            BaseAudio audio = null;
            _data.TryGetValue(handle, out audio);
            if (audio == null)
            {
                return;
            }
            RemoveAudio(audio);
        }

        public void RemoveAudio(BaseAudio baseAudio)
        {
            if (baseAudio == null)
            {
                return;
            }
            // The count is lowered and the handle dropped before the audio goes back to the pool,
            // so the caller must not use this BaseAudio afterwards.
            PlayCountChange(baseAudio.GetURL(), -1);
            _data.Remove(baseAudio.GetHandle());
            BaseAudio.ToPool(baseAudio);
        }

        #region IBaseAudioListener
        public void OnPlayComplete(BaseAudio baseAudio) { }
        public void OnStop(BaseAudio baseAudio) { }
        #endregion

        public void CollectUsePath(HashSet<string> usePathContainer)
        {
            foreach (var audio in _data.Values)
            {
                if (audio != null)
                {
                    usePathContainer.Add(audio.GetURL());
                }
            }
        }

        public void Update(float frameTime)
        {
            foreach (var audio in _data.Values)
            {
                audio.Update(frameTime);
                if (audio.IsDead())
                {
                    _needClearData.Add(audio);
                }
            }
            // Removal happens after the first loop because changing _data while enumerating its
            // Values would throw.
            foreach (var audio in _needClearData)
            {
                RemoveAudio(audio);
            }
            if (_needClearData.Count > 0)
            {
                _needClearData.Clear();
            }
        }

        public void SaveMute()
        {
            // A second SaveMute before RestoreMute is ignored, so the first saved state survives
            // nested calls.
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
            // Restores the state saved by SaveMute, even if SetMute changed the mute in between.
            this.SetMute(_saveMute);
        }
    }
}
