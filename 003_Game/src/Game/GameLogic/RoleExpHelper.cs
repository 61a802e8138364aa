/// <summary>
/// 角色经验助手
/// </summary>

using Sheath;
using UnityEngine;
using World;
using AoI = World.AoI;
using Data;
using Game.UI;

namespace Game.GameLogic
{
    /// <summary>
    /// Drives the experience bar of a RoleExpBarDialog: level and experience changes tween the bar
    /// toward a target fraction in Update, and a gain of several levels plays one full fill per
    /// level.
    /// </summary>
    class RoleExpHelper
    {
        /// <summary>
        /// _level is the newest level given to Init or UpdateLevel, while _curLevel is the level
        /// the bar shows and whose table row sits in _levelExpInfo; _curLevel trails _level during
        /// a multi-level animation.
        /// </summary>
        ushort _level;
        ushort _curLevel;
        /// <summary>
        /// _exp is the experience printed in the text, derived from the bar fraction; _curExp is
        /// the newest real value given to Init or UpdateExp.
        /// </summary>
        long   _exp;
        long   _curExp;

        RoleExpBarDialog _dialog;

        RoleLevelExp _levelExpInfo;

        /// <summary>
        /// _tweenTime is the fraction now drawn and _tweenEndValue the fraction it moves toward
        /// while _beginTween is set.
        /// </summary>
        bool _beginTween;
        float _tweenTime;
        float _tweenEndValue;

        public RoleExpHelper()
        {

        }

        public void SetExpBarDialog(RoleExpBarDialog dia)
        {
            _dialog = dia;

            Init(AoI.MainPlayer.Instance().GetLevel(), AoI.MainPlayer.Instance().GetRoleData().exp);

            AoILogic.Instance().CheckAutoLevelUp();
        }

        /// <summary>
        /// Jumps straight to the given state without animation; both level fields become equal, so
        /// no catch-up fill is pending.
        /// </summary>
        public void Init(ushort level, long exp)
        {
            _SetCurLevel(level);
            _exp = exp;


            _level = level;
            _curExp = exp;

            _RefreshExpValue();
        }

        public void Update(float deltaTime)
        {
            if (_beginTween)
            {
                // At 0.9 with a step of 0.15 and a target of 1.0 the value reaches 1.05, is
                // snapped to 1.0 and the end handler runs.
                float step = deltaTime * GlobalValueData.EXP_MOVE_SPEED;
                _tweenTime += step;
                if (_tweenTime >= _tweenEndValue)
                {
                    _tweenTime = _tweenEndValue;
                    _SetExpTweenValue(_tweenTime);
                    _beginTween = false;
                    OnExpBarTweenEnd();
                }
                else
                {
                    _SetExpTweenValue(_tweenTime);
                }
            }
        }

        void _InitExpBarValue(float value)
        {
            _tweenTime = value;
            _SetExpTweenValue(_tweenTime);
        }

        void _SetBeginTweenValue(float value)
        {
            _beginTween = true;
            _tweenEndValue = value;
        }

        /// <summary>
        /// Clamps to 1, draws the bar and prints the fraction times UpperExp, e.g. 0.25 of 4000
        /// gives 1000; _levelExpInfo must already be loaded.
        /// </summary>
        void _SetExpTweenValue(float value)
        {
            if (_dialog != null)
            {
                if (value > 1)
                {
                    value = 1;
                }
                _dialog.SetExpBar(value, false);

                //经验值计算
                _exp = (long)((float)value * _levelExpInfo.UpperExp);
                string str;
                if (value >= 1)
                {
                    long expValue = _exp;
                    // At a full bar on a level that is a multiple of ROLE_REINCARNATE_LEVEL the
                    // player's real experience is printed instead of the computed one.
                    if (AoI.MainPlayer.Instance().GetRoleData().level % GlobalValueData.ROLE_REINCARNATE_LEVEL == 0)
                    {
                        expValue = AoI.MainPlayer.Instance().GetRoleData().exp;
                    }
                    str = string.Format(GlobalStringData.TWO_VALUE_FORMAT, expValue, _levelExpInfo.UpperExp);
                }
                else
                {
                    str = string.Format(GlobalStringData.TWO_VALUE_FORMAT, _exp, _levelExpInfo.UpperExp);
                }

                _dialog.SetExpText(str);
            }
        }

        private void _SetCurLevel(ushort level)
        {
            if (_curLevel == level)
            {
                return;
            }
            _curLevel = level;
            _levelExpInfo = RoleLevelExpData.Instance().GetRoleLevelExp(_curLevel);
        }

        /// <summary>
        /// Sets text from the player's real experience and sets the bar directly with no tween,
        /// e.g. 3000 of 4000 gives 0.75; values above UpperExp give 1.
        /// </summary>
        void _RefreshExpValue()
        {
            if (_dialog == null) return;

            if (_levelExpInfo == null)
            {
                _levelExpInfo = RoleLevelExpData.Instance().GetRoleLevelExp(AoI.MainPlayer.Instance().GetLevel());
            }

            string expText = string.Format(GlobalStringData.TWO_VALUE_FORMAT, AoI.MainPlayer.Instance().GetRoleData().exp, _levelExpInfo.UpperExp);
            _dialog.SetExpText(expText);

            float value = (float)AoI.MainPlayer.Instance().GetRoleData().exp / (float)_levelExpInfo.UpperExp;
            if (value > 1)
            {
                value = 1;
            }
            _InitExpBarValue(value);
        }

        /// <summary>
        /// A gain animates only when no level catch-up is running; a loss cancels any tween and
        /// resets the bar at once.
        /// </summary>
        public void UpdateExp(long exp)
        {
            if (_curExp == exp)
            {
                return;
            }

            bool bAdd = exp > _curExp;
            _curExp = exp;
            
            if (_curLevel == _level && bAdd)
            {
                _RefreshExpBar();
            }

            if (!bAdd)
            {
                _beginTween = false;
                _RefreshExpValue();
            }
        }

        public void UpdateLevel(ushort level)
        {
            if (_level == level)
            {
                return;
            }
              
            _level = level;
            _RefreshExpBar();
        }

        /// <summary>
        /// The target is 1 while the shown level is behind or experience reaches UpperExp,
        /// otherwise _curExp divided by UpperExp.
        /// </summary>
        void _RefreshExpBar()
        {
            if (_dialog == null) return;

            if (_levelExpInfo == null)
            {
                return;
            }

            bool isMax = _curLevel < _level || _curExp >= _levelExpInfo.UpperExp;
            float value = 0f;
            if (isMax)
            {
                value = 1f;
            }
            else
            {
                value = (float)_curExp / (float)_levelExpInfo.UpperExp;
            }
            _SetBeginTweenValue(value);
        }

        /// <summary>
        /// Steps one level per finished fill: from 10 with _level 12 the bar fills, moves to 11,
        /// empties and fills again, then at 12 tweens to the real ratio; auto level-up is checked
        /// after each tween.
        /// </summary>
        public void OnExpBarTweenEnd()
        {
            
            //动画结束
            if (_curLevel < _level)
            {
                _SetCurLevel((ushort)(_curLevel + 1));
                _ResetExPAndCurValue();
                _RefreshExpBar();
            }
            AoILogic.Instance().CheckAutoLevelUp();
        }

        void _ResetExPAndCurValue()
        {
            _exp = 0;
            _tweenTime = 0;
            _SetExpTweenValue(_tweenTime);
        }
    }
}
