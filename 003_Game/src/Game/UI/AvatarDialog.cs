/*
 * A dialog base that looks up the required "Avatar/AvatarPos" child in Awake and exposes it, so
 * callers can place a model under it.
 */
using UnityEngine;
using Engine.Utility;
using Engine;
using Engine.Utility;
using Engine.Pool;
using Game;
using Game.UI;
using DG.Tweening;
using Data;
using Engine.Transfer;
using EventType = Engine.Events;
using UnityEngine;
using Engine.UI;
using Engine.Events;
//模型界面基类
namespace Game.UI
{
    public class AvatarDialog : Dialog
    {
        private GameObject mAvatarPos;

        protected override void Awake()
        {
            base.Awake();
            mAvatarPos = GetChildObject("Avatar/AvatarPos", true);
        }

        public GameObject AvatarPos
        {
            get { return mAvatarPos; }
        }
    }
}
