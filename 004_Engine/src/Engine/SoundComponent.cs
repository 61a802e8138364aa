using UnityEngine;
using Engine.Audio;

namespace Engine
{
    /// <summary>
    /// A sound part: its resource name is a sound id. Once attached and its delay has run out it
    /// plays once in the effects group; disposing it stops the sound.
    /// </summary>
    public class SoundComponent : EntityComponent
    {
        private int _handle;
        private bool _played;

        public SoundComponent(EntityComponentProperty prop)
        {
            SetProp(prop);
        }

        public override void Load()
        {
            SetState(ComponentState.STATE_FINISHED);
        }

        public override Object GetObject()
        {
            return null;
        }

        public override bool CanAttachTo(EntityComponent comp)
        {
            return true;
        }

        public override void InitialProcess(GameObject parent)
        {
            base.InitialProcess(parent);
            if (_delayTime <= 0f)
                Play();
        }

        protected override void OnDelayFinished()
        {
            Play();
        }

        private void Play()
        {
            if (_played)
                return;
            _played = true;
            int id;
            if (!int.TryParse(GetResourceName(), out id))
            {
                Module.Log.Error("SoundComponent.Play invalid sound id:" + GetResourceName());
                return;
            }
            _handle = AudioSystem.Instance().PlaySoundByID(AudioSystem.GROUP_FX, id);
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            if (_handle != 0)
                AudioSystem.Instance().RemoveSoundByHandle(AudioSystem.GROUP_FX, _handle);
            _handle = 0;
        }
    }
}
