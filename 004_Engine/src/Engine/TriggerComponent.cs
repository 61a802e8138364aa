using UnityEngine;

namespace Engine
{
    /// <summary>
    /// A part with no resource: once attached and its delay has run out, it hands its property to
    /// the entity's trigger listener (camera shake, flash light, ...).
    /// </summary>
    public class TriggerComponent : EntityComponent
    {
        private IEntityTriggerListener _listener;
        private bool _triggered;

        public TriggerComponent(EntityComponentProperty prop, IEntityTriggerListener listener)
        {
            SetProp(prop);
            _listener = listener;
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
                Trigger();
        }

        protected override void OnDelayFinished()
        {
            Trigger();
        }

        private void Trigger()
        {
            if (_triggered)
                return;
            _triggered = true;
            if (_listener != null)
                _listener.OnTrigger(_prop);
        }
    }
}
