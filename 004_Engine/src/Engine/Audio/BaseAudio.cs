/*
 * Plays one audio clip per instance, looked up by URL and borrowed from a pooled set of objects.
 * Load takes a cached clip from AssetBundleManager, or requests it through AssetLoadManager and
 * finishes in the load callbacks. PlayImpl only starts the source once a clip exists, so Play and
 * Load may be called in either order. Update must be called every frame: it drives fade-in and
 * fade-out through the self volume, and it detects a sound that ends on its own, reporting it to
 * the listener. FromPool, ToPool and Reset recycle instances and hand the borrowed AudioSource
 * back to AudioSystem.
 */
using Engine;
using UnityEngine;
using VFS;
using Engine.Audio;
using System.Collections;
using System.Collections.Generic;

namespace Engine.Audio
{
    /**
     * @brief 处理音频的类，只能播放一个声音!
     */
    public sealed class BaseAudio
    {
        /// <summary>
        /// Load lifecycle values kept in _state. Only STATE_DEAD is read back, through IsDead, and
        /// only Update sets it, when a sound ends on its own.
        /// </summary>
        private const int STATE_NONE = 0;
        private const int STATE_LOADING = 1;
        private const int STATE_FINISH = 2;
        private const int STATE_FAILED = 3;
        private const int STATE_DEAD = 4;

        private const int PLAYSTATE_NONE = 0;
        private const int PLAYSTATE_STOP = 1;
        private const int PLAYSTATE_FADE_IN = 2;
        private const int PLAYSTATE_FADE_OUT = 3;
        private const int PLAYSTATE_PLAY = 4;

        /// <summary>
        /// Self-volume change per second of frameTime, so a full fade takes about three seconds.
        /// For example, a 0.5 s frame moves the self volume by about 0.167.
        /// </summary>
        private const float FADE_SPEED = 0.33333334f;

        private string _url;
        private AudioClip _clip;
        private AudioSourceItem _audioItem;

        /// <summary>
        /// _volume is the caller's level and _selfVolume is the fade multiplier. The source plays
        /// at their product, e.g. 0.5 × 0.4 = 0.2, and UpdateSoundVolumeImpl writes 0 while muted.
        /// </summary>
        private float _volume = 1.0f;
        private bool _mute = false;
        private float _selfVolume = 1.0f;

        private bool _playing = false;
        /// <summary>
        /// 1 plays once and 0 loops forever. PlayImpl turns only 0 into AudioSource.loop.
        /// </summary>
        private int _loopCount = 1;

        /// <summary>
        /// Id assigned by the owner and returned by GetHandle; nothing in this class interprets it.
        /// </summary>
        private int _handle = 0;

        /// <summary>
        /// Start offset in seconds that PlayImpl applies to the source. Pause records it, and any
        /// Stop without pause resets it to 0.
        /// </summary>
        private float _pausePosition = 0.0f;

        private IBaseAudioListener _listener = null;

        private int _state = 0;
        private int _playState = 0;

        //-----------------------public-------------------------------------

        public BaseAudio()
        {
        }

        public void SetURL(string value)
        {
            _url = value;
        }

        public string GetURL()
        {
            return _url;
        }

        public void SetListener(IBaseAudioListener value)
        {
            _listener = value;
        }

        // 加载资源
        public void Load()
        {
            // A cached clip plays at once. Otherwise the load callbacks call CreateSound and
            // PlayImpl when the clip arrives.
            _state = STATE_LOADING;

            AudioClip clip = AssetBundleManager.Instance().GetAudio(_url);
            if (clip != null)
            {
                this.CreateSound(clip);
                PlayImpl();
            }
            else
            {
                // URLs containing ".dat" are loaded as bundles, and LoadAudioAsync then extracts
                // the clip from the bundle. Any other URL is requested directly as audio.
                if (_url.Contains(".dat"))
                {
                    AssetLoadManager.Instance().LoadBundle(_url, OnLoadAudioBundleComplete);
                }
                else
                {
                    AssetLoadManager.Instance().LoadAudio(_url, OnLoadAudioComplete);
                }
            }
        }

        public void Play(int loopCount = 1, bool fadeIn = false)
        {
            // A repeated Play is ignored while the sound is playing. During a fade-out, Play takes
            // the sound back to fade-in or play and restarts it through PlayImpl.
            if (_playing && _playState != PLAYSTATE_FADE_OUT)
            {
                return;
            }

            // Other counts are logged but still stored. Since PlayImpl loops only on 0, a count of
            // 3 plays once.
            if (loopCount != 1 && loopCount != 0)
            {
                Module.Log.Error("BaseAudio.Play with count not implement");
            }

            _playing = true;
            _loopCount = loopCount;

            if (fadeIn)
            {
                _playState = PLAYSTATE_FADE_IN;
                _selfVolume = 0.0f;
            }
            else
            {
                _playState = PLAYSTATE_PLAY;
                _selfVolume = 1.0f;
            }

            // Does nothing while the clip is still loading; the load callbacks call PlayImpl again
            // later.
            PlayImpl();
        }


        //------------------private method------------------------

        private void OnLoadAudioBundleComplete(string url, AssetBundle asset, object param1, object param2, object param3)
        {
            // A missing bundle returns without touching _state, so the sound stays in
            // STATE_LOADING.
            if (asset == null)
            {
                return;
            }

            // BaseAudio cannot start coroutines itself, so the bundle extraction runs through
            // ResourceManager's StartCoroutine.
            ResourceManager.Instance().StartCoroutine(LoadAudioAsync(url, asset, param1));

        }

        private IEnumerator LoadAudioAsync(string path, AssetBundle ab, object param1)
        {
            // 文件名
            int np = path.LastIndexOf('/') + 1;
            int np2 = path.LastIndexOf('.');

            // The asset name is the file name without its extension. For example,
            // "sound/ui/click.dat" gives np = 9 and np2 = 14, hence "click".
            string mainAssetName = path.Substring(np, np2 - np);

            if (!ab)
            {
                _state = STATE_FAILED;
                yield break;
            }

            AssetBundleRequest request = ab.LoadAsync(mainAssetName, typeof(AudioClip));
            yield return request;

            if (ab == null || request == null || request.asset == null)
            {
                _state = STATE_FAILED;
                yield break;
            }

            AudioClip clip = request.asset as AudioClip;

            // Caching the clip lets a later Load of the same URL take the immediate path.
            AssetBundleManager.Instance().AddAudioClip(path, clip);

            this.OnLoadAudioComplete(path, clip, param1);

        }

        private void OnLoadAudioComplete(string url, AudioClip audio, object param1)
        {
            if (audio == null)
            {
                _state = STATE_FAILED;
                return;
            }

            // A result for a URL other than the current one is dropped, e.g. once Reset has
            // cleared _url.
            if (_url != url)
            {
                return;
            }

            CreateSound(audio);

            PlayImpl();
        }

        private void CreateSound(AudioClip clip)
        {
            // 若传进来的音频组件不存在则重新获取
            if (clip == null)
            {
                // Without a clip argument, the cache is queried again for the current URL. If that
                // also fails, the sound is marked failed and never plays.
                clip = AssetBundleManager.Instance().GetAudio(_url, true);
                if (clip == null)
                {
                    _state = STATE_FAILED;
                    return;
                }
            }

            _state = STATE_FINISH;
            _clip = clip;
        }

        private void PlayImpl()
        {
            if (_clip == null)             // 没有准备好的声音源
            {
                return;
            }

            // The source is borrowed from AudioSystem on first play and kept until Reset hands it
            // back.
            if (_audioItem == null)             // 特效源
            {
                _audioItem = AudioSystem.Instance().CreateAudioSource();
            }

            AudioSource audio = _audioItem.audioSource;
            if (audio == null)
            {
                return;
            }

            // Every setting is reapplied on each call, so Resume and replays pick up the current
            // volume, mute, start offset and looping.
            audio.clip = _clip;
            audio.mute = _mute;
            audio.volume = _volume * _selfVolume;
            audio.time = _pausePosition;
            audio.loop = _loopCount == 0;

            audio.Play();

        }

        private void SetSelfVolume(float value)
        {
            // Equal values are skipped, so repeated calls leave the source untouched.
            if (_selfVolume == value)
            {
                return;
            }
            _selfVolume = value;
            UpdateSoundVolumeImpl();
        }

        // 设置声音
        public void SetVolume(float value)
        {
            if (_volume == value)
            {
                return;
            }

            _volume = value;

            UpdateSoundVolumeImpl();
        }

        // 设置mute
        public void SetMute(bool value)
        {
            if (_mute == value)
            {
                return;
            }
            _mute = value;
            // The source may not exist yet while the clip loads; PlayImpl applies _mute once the
            // source is created.
            if (_audioItem != null && _audioItem.audioSource != null)
            {
                _audioItem.audioSource.mute = _mute;
            }

            UpdateSoundVolumeImpl();
        }

        public void SetPausePosition(float pos)
        {
            _pausePosition = pos;
        }

        // 暂停
        public void Pause(bool fade = false)
        {
            if (_audioItem != null)
            {
                // The item's current time becomes the resume point, and Stop is told to keep it.
                _pausePosition = _audioItem.audio.time;
            }

            Stop(fade, true);
        }

        // 重新播放
        public void Resume(bool fade = false)
        {
            // Without fade the sound returns straight to PLAYSTATE_PLAY at full self volume.
            if (fade)
            {
                // With fade, the self volume is left where it is and Update raises it from there,
                // e.g. from 0 after a faded Pause.
                _playState = PLAYSTATE_FADE_IN;
            }
            else
            {
                _playState = PLAYSTATE_PLAY;
                _selfVolume = 1.0f;
            }

            _playing = true;

            PlayImpl();
        }

        public void SetHandle(int value)
        {
            _handle = value;
        }

        public int GetHandle()
        {
            return _handle;
        }

        private void UpdateSoundVolumeImpl()
        {
            // Before a source exists there is nothing to update; PlayImpl applies the stored
            // values later.
            if (_audioItem == null)
            {
                return;
            }

            _audioItem.audioSource.volume = _mute ? 0.0f : _volume * _selfVolume;
        }

        // 更新
        public void Update(float frameTime)
        {
            switch (_playState)
            {
                case PLAYSTATE_FADE_IN:
                    // Example: a self volume of 0.9 with a 0.5 s frame gives about 1.067. That is
                    // clamped to 1 and switches the state to PLAYSTATE_PLAY.
                    float inVolume = _selfVolume + FADE_SPEED * frameTime;
                    if (inVolume >= 1.0f)
                    {
                        inVolume = 1.0f;
                        _playState = PLAYSTATE_PLAY;
                    }

                    SetSelfVolume(inVolume);
                    break;
                case PLAYSTATE_FADE_OUT:
                    float outVolume = _selfVolume - FADE_SPEED * frameTime;
                    SetSelfVolume(outVolume);
                    if (outVolume <= 0)
                    {
                        outVolume = 0;
                        SetSelfVolume(outVolume);
                        // Set to PLAY first so the following Stop(false, true) does not return early on
                        // the fade-out check and actually stops the source.
                        _playState = PLAYSTATE_PLAY;
                        this.Stop(false, true);
                    }
                    break;
                case PLAYSTATE_PLAY:            // 自然状态下的播放完成
                    // The sound has ended naturally if the source stopped while still flagged as
                    // playing. The null check keeps a still-loading sound, which has no source
                    // yet, from counting as finished.
                    if (_audioItem != null && _playing && !_audioItem.audioSource.isPlaying)
                    {
                        _state = STATE_DEAD;
                        _playState = PLAYSTATE_STOP;
                        if (_listener != null)
                        {
                            _listener.OnPlayComplete(this);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        public bool IsDead()
        {
            return _state == STATE_DEAD;
        }

        public bool IsPlayComplete()
        {
            return _playState == PLAYSTATE_STOP;
        }

        /// <summary>
        /// With fadeOut, an active sound only switches to fade-out and returns false; Update stops
        /// it once the self volume reaches 0. Otherwise the sound stops at once, calls OnStop and
        /// returns true.
        /// </summary>
        public bool Stop(bool fadeOut = false, bool pause = false)
        {
            if (fadeOut && _playState == PLAYSTATE_FADE_OUT)              // 正在fade out
            {
                return false;
            }

            if (fadeOut && _playState != PLAYSTATE_STOP && _playState != PLAYSTATE_NONE)
            {
                _playState = PLAYSTATE_FADE_OUT;
                if (!pause)
                {
                    _pausePosition = 0f;
                }
                return false;
            }

            _playState = PLAYSTATE_STOP;
            _playing = false;

            if (!pause)
            {
                _pausePosition = 0f;
            }

            if (_audioItem != null)
            {
                _audioItem.audioSource.Stop();
            }

            if (_listener != null)
            {
                _listener.OnStop(this);
            }

            return true;
        }

        private static List<BaseAudio> pool = new List<BaseAudio>();
        /// <summary>
        /// Pops the most recently returned instance. A new instance is reset before use, as pooled
        /// ones were reset in ToPool.
        /// </summary>
        public static BaseAudio FromPool()
        {
            BaseAudio ret;
            if (pool.Count > 0)
            {
                ret = pool[pool.Count - 1];
                pool.RemoveAt(pool.Count - 1);
            }
            else
            {
                ret = new BaseAudio();
                ret.Reset();
            }

            return ret;
        }

        public static void ToPool(BaseAudio asset)
        {
            if (asset == null)
            {
                return;
            }

            // Reset runs before the duplicate check, so an instance already in the pool still
            // gives back its source. The check then keeps a single entry per object.
            asset.Reset();
            if (pool.IndexOf(asset) != -1)
            {
                return;
            }
            pool.Add(asset);
        }

        /// <summary>
        /// Returns the object to an unloaded, silent state and gives the source back to
        /// AudioSystem. The listener and loop count are kept.
        /// </summary>
        public BaseAudio Reset()
        {
            _state = STATE_NONE;
            _playState = STATE_NONE;
            _url = "";
            _clip = null;
            _volume = 1.0f;
            _mute = false;
            _selfVolume = 1.0f;
            _handle = 0;
            _playing = false;
            _pausePosition = 0.0f;

            if (_audioItem != null)
            {
                AudioSystem.Instance().ReleaseAudioSource(_audioItem);
                _audioItem = null;
            }

            return this;
        }
    }
}
