/*
 * Pooled carrier object for one AudioSource. Awake names the object and adds the source. Reset
 * clears the clip, stops playback, deactivates the object and returns itself.
 * AudioSystem.CreateAudioSource reactivates the object after taking it from the pool.
 */
using Engine.Pool;
using UnityEngine;


namespace Engine.Audio
{
    public class AudioSourceItem : MonoBehaviour, IPool
    {
        public AudioSource audioSource;

        public void Awake()
        {
            this.gameObject.name = "AudioSource";
            audioSource = this.gameObject.AddComponent<AudioSource>();
        }

        public IPool Reset()
        {
            if (this.audioSource != null)
            {
                this.audioSource.clip = null;
                this.audioSource.Stop();
            }
            gameObject.SetActive(false);
            return this;
        }
    }
}
