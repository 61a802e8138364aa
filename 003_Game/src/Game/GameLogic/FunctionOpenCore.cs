/*
 * Base for each kind of step in the function-open flow. The dialog and id are set first, then
 * UpdateFunctionButton fills the dialog's button. A trigger closes the tutorial mask and runs
 * HandleButtonFly, which subclasses use to tween the button toward a target object. FlyToTarget
 * converts that target into dialog space, and a null target ends the flow at once through
 * FunctionOpenLogic.
 */
using Data;
using Game.UI;
using Module;
using UnityEngine;

namespace Game.GameLogic
{
    public class FunctionOpenCore
    {
        /// <summary>
        /// Scratch vector shared by every instance and reused on each fly; it is passed by ref to
        /// the tween.
        /// </summary>
        private static Vector3 _cachePosition = Vector3.one;
        protected FunctionOpenDialog _functionDialog;
        protected int _functionID;

        public FunctionOpenCore()
        {
        }

        public virtual void SetFunctionDialog(FunctionOpenDialog dialog)
        {
            _functionDialog = dialog;
        }

        public void SetFunctionID(int id)
        {
            _functionID = id;
        }

        public virtual void UpdateFunctionButton()
        {
        }

        public void OnTriggerFunctionButton()
        {
            TutorialLogic.Instance().CloseMaskDialog();
            HandleButtonFly();
        }

        protected virtual void HandleButtonFly()
        {
        }

        public virtual void OnFlyTargetComplete()
        {
        }

        protected void FlyToTarget(GameObject target)
        {
            if (target == null)
            {
                Log.Error("FunctionOpenLogic.FlyToTarget null target");
                FunctionOpenLogic.Instance().OnTweenToTargetComplete();
                return;
            }
            _cachePosition.Set(0f, 0f, 0f);
            _cachePosition = target.transform.TransformPoint(_cachePosition);
            _cachePosition = _functionDialog.transform.InverseTransformPoint(_cachePosition);
            _functionDialog.TweenToTarget(ref _cachePosition);
        }
    }
}
