/*
 * Plays sounds one at a time: MutexSoundContainer.Play stops every current sound immediately and
 * then starts a pooled MutexSound. Each MutexSound wraps a pooled BaseAudio and forwards volume,
 * mute, stop and per-frame updates to it. Each new sound gets the next handle from a counter
 * starting at 1, and the container applies its own volume and mute to that sound and to all sounds
 * it holds. Stopped or finished sounds stay in the dictionary until the next Update removes them
 * and returns them to the pool. SaveMute and RestoreMute mute everything temporarily and bring
 * back the earlier mute setting.
 */
using System.Collections.Generic;
namespace Engine.Audio
{

    public sealed class MutexSound : IBaseAudioListener
    {
        private BaseAudio _audio;
        private int _handle = 0;

        /// <summary>
        /// The BaseAudio comes from its pool and stays attached for this object's lifetime, with
        /// this object as its listener; Reset only resets it.
        /// </summary>
        public MutexSound()
        {
            _audio = BaseAudio.FromPool();
            _audio.SetListener(this);
        }

        // 获取资源路径
        public string GetURL()
        {
            if (_audio == null)
            {
                return "";
            }

            return _audio.GetURL();
        }

        // 设置操作句柄
        public void SetHandle(int value)
        {
            _handle = value;
        }

        // 获取操作句柄
        public int GetHandle()
        {
            return _handle;
        }

        // 设置音量
        public void SetVolume(float value)
        {
            if (_audio != null)
            {
                _audio.SetVolume(value);
            }
        }

        // 设置静音
        public void SetMute(bool value)
        {
            if (_audio != null)
            {
                _audio.SetMute(value);
            }
        }

        // 开始播放
        public void Play(string url)
        {
            // Play runs before Load so the sound is already flagged as playing. Load then starts
            // it at once for a cached clip, or when the load finishes.
            _audio.SetURL(url);
            _audio.Play(1, false);
            _audio.Load();
        }

        // 停止播放
        public void Stop(bool fadeOut = true)
        {
            // Fades out by default, so the sound stays in the container until Update finishes the
            // fade.
            if (_audio != null)
            {
                _audio.Stop(fadeOut);
            }
        }

        /// <summary>
        /// Both callbacks are empty; the container polls IsDead and IsPlayComplete instead.
        /// </summary>
        public void OnPlayComplete(BaseAudio baseAudio)
        {
        }

        public void OnStop(BaseAudio baseAudio)
        {
        }

        // 检查是否死掉
        public bool IsDead()
        {
            // A missing BaseAudio counts as dead, so the container drops the entry.
            return _audio == null || _audio.IsDead();
        }

        // 检查播放是否完成
        public bool IsPlayComplete()
        {
            return _audio == null || _audio.IsPlayComplete();
        }

        public void Update(float frameTime)
        {
            if (_audio != null)
            {
                _audio.Update(frameTime);
            }
        }

        private static List<MutexSound> pool = new List<MutexSound>();
        public static MutexSound FromPool()
        {
            MutexSound ret;
            if (pool.Count > 0)
            {
                ret = pool[pool.Count - 1];
                pool.RemoveAt(pool.Count - 1);
            }
            else
            {
                ret = new MutexSound();
                ret.Reset();
            }

            return ret;
        }

        public static void ToPool(MutexSound asset)
        {
            if (asset == null)
            {
                return;
            }

            asset.Reset();
            if (pool.IndexOf(asset) != -1)
            {
                return;
            }
            pool.Add(asset);
        }

        public MutexSound Reset()
        {
            // Only the inner BaseAudio is reset. _handle keeps its old value until CreateSound
            // sets a new one.
            _audio.Reset();
            return this;
        }
    }

    /**
     * @brief 声音互斥的声音类
     */
    public sealed class MutexSoundContainer : AudioSystem.ISaveRestoreSoundListener
    {
        private bool _mute = false;
        /// <summary>
        /// Default volume given to every new sound.
        /// </summary>
        private float _volume = 0.5f;

        private bool _isSaving = false;
        private bool _saveMute = false;

        /// <summary>
        /// Next handle to hand out. Starting at 1 leaves 0 free as the result for a rejected URL.
        /// </summary>
        private int _handleIndex = 1;
        private Dictionary<int, MutexSound> _data = new Dictionary<int, MutexSound>();
        private List<MutexSound> _needClearData = new List<MutexSound>();

        //-----------------------public-------------------------------------

        public MutexSoundContainer()
        {
        }

        public int Play(string url)
        {
            // Empty URLs and the text "NULL", in any letter case, start nothing and return 0.
            if (string.IsNullOrEmpty(url))
            {
                return 0;
            }
            if (url.ToUpperInvariant() == "NULL")
            {
                return 0;
            }

            // Current sounds stop without fading, so only the new sound is heard.
            StopAllSound();

            MutexSound mutexSound = CreateSound(url);

            return mutexSound.GetHandle();
        }

        // 收集声音路径
        public void CollectUsePath(HashSet<string> usePathContainer)
        {
            foreach (MutexSound mutexSound in _data.Values)
            {
                string path = mutexSound.GetURL();
                if (string.IsNullOrEmpty(path))
                {
                    continue;
                }
                usePathContainer.Add(path);
            }
        }

        // 设置音量
        public void SetVolume(float value)
        {
            if (_volume == value)
            {
                return;
            }

            _volume = value;
            foreach (MutexSound mutexSound in _data.Values)
            {
                mutexSound.SetVolume(_volume);
            }
        }

        // 设置静音
        public void SetMute(bool value)
        {
            if (_mute == value)
            {
                return;
            }

            _mute = value;
            foreach (MutexSound mutexSound in _data.Values)
            {
                mutexSound.SetMute(_mute);
            }

        }

        private MutexSound CreateSound(string url)
        {
            MutexSound mutexSound = MutexSound.FromPool();
            mutexSound.SetHandle(_handleIndex);
            // Mute and volume are stored before Play, so the sound starts with the container's
            // settings rather than the pool defaults.
            mutexSound.SetMute(_mute);
            mutexSound.SetVolume(_volume);

            mutexSound.Play(url);

            _data[_handleIndex] = mutexSound;

            ++_handleIndex;

            return mutexSound;
        }

        // 停止所有句柄的声音
        public void StopAllSound()
        {
            foreach (MutexSound mutexSound in _data.Values)
            {
                mutexSound.Stop(false);
            }
        }

        public void Update(float frameTime)
        {
            // Finished sounds are gathered first and removed after the loop, since a Dictionary
            // cannot change while it is enumerated.
            foreach (MutexSound mutexSound in _data.Values)
            {
                mutexSound.Update(frameTime);
                if (mutexSound.IsDead() || mutexSound.IsPlayComplete())
                {
                    _needClearData.Add(mutexSound);
                }
            }

            foreach (MutexSound mutexSound in _needClearData)
            {
                _data.Remove(mutexSound.GetHandle());
                MutexSound.ToPool(mutexSound);
            }

            _needClearData.Clear();
        }

        // 保存全局设置
        public void SaveMute()
        {
            // Nested saves are ignored, so the mute state at the first call is the one restored.
            if (_isSaving)
            {
                return;
            }

            _isSaving = true;
            _saveMute = _mute;
            if (!_mute)
            {
                SetMute(true);
            }
        }

        // 恢复全局设置
        public void RestoreMute()
        {
            // Without an earlier SaveMute there is nothing to restore.
            if (!_isSaving)
            {
                return;
            }

            _isSaving = false;
            SetMute(_saveMute);
        }
    }
}
