/*
 * Adds animation control to a loaded model part. Once the base load callback leaves the component
 * in STATE_FINISHED, the loaded object is handed to AnimationControl.InitState. From then on each
 * Update ticks the control after the model's own update. Playback speed reaches the control as 0
 * while paused and as _playSpeed otherwise, both on pause changes and on ReEnter. The sequence and
 * overlay methods only forward action IDs.
 */
using UnityEngine;
using VFS;

namespace Engine
{
    /// <summary>
    /// The skeleton part: a model whose Animation is driven by an AnimationControl. Actions set
    /// while the part still loads are kept and start once the object is there.
    /// </summary>
    public class SkeletonComponent : ModelComponent
    {
        private AnimationControl _animControl = new AnimationControl();

        protected override int GetLoadPriority()
        {
            return AssetLoadManager.SKELETON_PRIORITY;
        }

        public override void LoadCompleteCallback(string path, AssetBundle ab, object param1, object param2, object param3)
        {
            base.LoadCompleteCallback(path, ab, param1, param2, param3);
            // If the load ends in any other state, InitState is not called for this object.
            if (GetState() == ComponentState.STATE_FINISHED)
                _animControl.InitState(_object);
        }

        public override void Update(float frameTime)
        {
            base.Update(frameTime);
            _animControl.Update(frameTime);
        }

        protected override void UpdatePlaySpeedImpl()
        {
            // Pause takes precedence: while paused the control gets speed 0 whatever _playSpeed
            // is.
            _animControl.SetPlaySpeed(_pause ? 0f : _playSpeed);
        }

        protected override void OnPauseChange()
        {
            UpdatePlaySpeedImpl();
        }

        public override void ReEnter()
        {
            base.ReEnter();
            // The speed is applied again after the base re-entry so the control matches the
            // current pause state.
            UpdatePlaySpeedImpl();
        }

        public override void Reset()
        {
            base.Reset();
            // Reset and ResetAnimation both reset the control; only Reset also resets the base
            // model.
            _animControl.Reset();
        }

        public void ResetAnimation() { _animControl.Reset(); }
        public int GetCurSequence(int layer) { return _animControl.GetCurSequence(layer); }
        public bool HasSequence(int action) { return _animControl.HasSequence(action); }
        public void SwitchSequence(int action) { _animControl.SwitchSequence(action); }
        public void ActiveOnceOverlayAnimation(int action) { _animControl.ActiveOnceOverlayAnimation(action); }
        public void ActiveLoopOverlayAnimation(int action) { _animControl.ActiveLoopOverlayAnimation(action); }
        /// <summary>
        /// The method named DeactiveOverAnimation forwards to DeactiveOverlayAnimation.
        /// </summary>
        public void DeactiveOverAnimation(int action) { _animControl.DeactiveOverlayAnimation(action); }
    }
}
