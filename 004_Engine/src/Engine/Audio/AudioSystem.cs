/*
 * Scene-level audio hub registered as a singleton in Awake. It owns background music, a
 * mutex-sound container, two sound groups (UI and FX) and a pool of AudioSourceItem objects under
 * a container object that survives scene loads. Update ticks all of them each frame with
 * Time.deltaTime. SaveMute and RestoreMute go to the four registered listeners in registration
 * order. Sound IDs resolve to URLs through the listener given to SetListener; without it, the
 * ID-based calls do nothing and return 0, 0f or an empty string.
 */
using Engine.Pool;
using System.Collections.Generic;
using UnityEngine;
using VFS;

namespace Engine.Audio
{
    public sealed class AudioSystem:MonoBehaviour
    {
        /// <summary>
        /// Implemented by the background music, the mutex-sound container and each group container;
        /// AudioSystem calls these on every registered listener in registration order.
        /// </summary>
        public interface ISaveRestoreSoundListener
        {
            void SaveMute();
            void RestoreMute();
        }
        public const int GROUP_UI = 0;
        public const int GROUP_FX = 1;
        public const int GROUP_COUNT = 2;

        /// <summary>
        /// Set in Awake, so Instance returns null before that and afterwards returns the object
        /// whose Awake ran last.
        /// </summary>
        static AudioSystem _inst;
        GameObject _audioContainer;
        GameObjectPool<AudioSourceItem> _audioPool;
        IAudioSystemListener _listener = null;

        AudioContainer[] _data;
        BackgroundMusic _BGM;
        MutexSoundContainer _mutexSound;

        List<ISaveRestoreSoundListener> _saveRestoreMuteListener = new List<ISaveRestoreSoundListener>();

        public AudioSystem()
        {
        }

        public static AudioSystem Instance()
        {
            return _inst;
        }

        public void Awake()
        {
            _inst = this;
            _audioContainer = new GameObject("AudioContainer");
            GameObject.DontDestroyOnLoad(_audioContainer);
            _audioPool = new GameObjectPool<AudioSourceItem>(null, _audioContainer);

            _BGM = new BackgroundMusic();
            this.AddSaveRestoreListener(_BGM);

            _mutexSound = new MutexSoundContainer();
            AddSaveRestoreListener(_mutexSound);
            
            // Indexed by GROUP_UI and GROUP_FX; each group keeps its own volume, mute, handles and
            // per-URL counts.
            _data = new AudioContainer[GROUP_COUNT];
            for (int i = 0; i < GROUP_COUNT; i++)
            {
                _data[i] = new AudioContainer();
                AddSaveRestoreListener(_data[i]);
            }
        }

        void AddSaveRestoreListener(ISaveRestoreSoundListener listener)
        {
            this._saveRestoreMuteListener.Add(listener);
        }

        public void SaveMute()
        {
            foreach (ISaveRestoreSoundListener listener in this._saveRestoreMuteListener)
            {
                if (listener != null)
                {
                    listener.SaveMute();
                }
            }
        }

        public void RestoreMute()
        {
            foreach (ISaveRestoreSoundListener listener in this._saveRestoreMuteListener)
            {
                if (listener != null)
                {
                    listener.RestoreMute();
                }
            }
        }

        public void CollectUsePath(HashSet<string> usePathContainer)
        {
            // The BGM URL is null before any Play and after Stop; a HashSet accepts null as an
            // entry.
            usePathContainer.Add(_BGM.GetURL());
            foreach (var container in _data)
            {
                if (container != null)
                {
                    container.CollectUsePath(usePathContainer);
                }
            }
            _mutexSound.CollectUsePath(usePathContainer);
        }

        public void SetListener(IAudioSystemListener value)
        {
            _listener = value;
        }

        public AudioSourceItem CreateAudioSource()
        {
            // Activated here because AudioSourceItem.Reset deactivates it; hand it back with
            // ReleaseAudioSource.
            AudioSourceItem obj = _audioPool.FromPool();
            obj.gameObject.SetActive(true);
            return obj;
        }

        public void ReleaseAudioSource(AudioSourceItem item)
        {
            this._audioPool.ToPool(item);
        }

        public void PlayBGM(string url, int loopCount = 1, bool fade = false)  { _BGM.Play(url, loopCount, fade); }
        public void StopBGM(bool fade = false) { _BGM.Stop(fade); }
        public void PauseBGM(bool fade = false) { _BGM.Pause(fade); }
        public void ResumeBGM(bool fade = false) { _BGM.Resume(fade); }
        public void SetBGMMute(bool value) { _BGM.SetMute(value); }
        public void SetBGMVolume(float value) { _BGM.SetVolume(value); }

        public void PlayMutexSound(string url) { _mutexSound.Play(url); }

        public void PlayMutexSound(int id)
        {
            // Without a listener the ID cannot be resolved, so nothing plays; the looked-up URL is
            // passed on as is.
            if (_listener == null)
            {
                return;
            }
            string url = _listener.GetSoundURLByID(id);
            PlayMutexSound(url);
        }
        public void SetMutexSoundMute(bool value) { _mutexSound.SetMute(value); }
        public void SetMutexSoudVolume(float value) { _mutexSound.SetVolume(value); }
        public void StopMutexSound() 
        {
            if (_mutexSound != null)
            {
                _mutexSound.StopAllSound();
            }
        }

        public void SetAudioVolume(int type, float value) 
        {
            AudioContainer container = GetAudioContainer(type);
            if (container == null)
            {
                return;
            }
            container.SetVolume(value);
        }
        public void SetAudioMute(int type, bool value)
        {
            AudioContainer container = GetAudioContainer(type);
            if (container == null)
            {
                return;
            }
            container.SetMute(value);
        }

        AudioContainer GetAudioContainer(int type)
        {
            // Only groups 0 and 1 exist; a higher value is logged and gives null, so callers
            // return 0 or do nothing.
            if (type >= GROUP_COUNT)
            {
                Module.Log.Error("AudioSystem.GetAudioContainer index out of range:" + type);
                return null;
            }
            return _data[type];
        }

        /***
        * @pausePos: door.m4a 开门的声音有一段的头部空白。应用该参数把时间变短
        **/
        public int PlaySound(int group, string url, int loopCount = 1, float pausePos = 0f) 
        {
            // Returns 0 for an unknown group, otherwise the group container's handle, which is
            // itself 0 when the sound was refused.
            AudioContainer container = GetAudioContainer(group);
            if (container == null)
            {
                return 0;
            }
            return container.Play(url, loopCount, false, pausePos);
        }
        public int PlaySoundByID(int group, int id, int loopCount = 1, float pausePos = 0f) 
        {
            if (_listener == null)
            {
                return 0;
            }
            string url = _listener.GetSoundURLByID(id);
            // An unresolved ID is logged as an error and returns 0, the same as a refused sound.
            if (string.IsNullOrEmpty(url))
            {
                Module.Log.Error("AudioSystem.PlaySoundByID can't find the sound:" + id);
                return 0;
            }
            return PlaySound(group, url, loopCount, pausePos);
        }
        public void RemoveSoundByHandle(int group, int handle) 
        {
            // Handles are counted per group from 1, so the same number can exist in both groups;
            // the group must match the one the sound was played in.
            AudioContainer container = GetAudioContainer(group);
            if (container == null)
            {
                return;
            }
            container.RemoveAudioByHandle(handle);
        }

        public float GetSoundLength(string url)
        {
            // Length in seconds of the loaded clip; 0 when the URL is empty or no clip is
            // returned.
            if (string.IsNullOrEmpty(url))
            {
                return 0f;
            }

            AudioClip clip = AssetBundleManager.Instance().GetAudio(url, false);
            if (clip == null)
            {
                return 0f;
            }

            return clip.length;
        }

        public float GetSoundLength(int id)
        {
            if (_listener == null)
            {
                return 0f;
            }
            string url = _listener.GetSoundURLByID(id);
            return GetSoundLength(url);
        }

        public string GetSoundURLByID(int id)
        {
            // Returns an empty string rather than null when no listener is set.
            if (_listener == null)
            {
                return "";
            }
            return _listener.GetSoundURLByID(id);
        }

        public void Update()
        {
            float frameTime = Time.deltaTime;
            if (_BGM != null)
            {
                _BGM.Update(frameTime);   
            }
            if (_mutexSound != null)
            {
                _mutexSound.Update(frameTime);
            }
            // Groups are ticked last, after the BGM and the mutex sounds.
            foreach (var container in _data)
            {
                container.Update(frameTime);
            }
        }
    }
}
