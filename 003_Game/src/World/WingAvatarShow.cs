/*
 * Shows a player model wearing the wing for a given job and wing level. UpdateWingLevel first
 * looks up the wing display and does nothing if there is none. It then picks the raw avatar by
 * sex, rebuilds the entity through ShowOriginAvatar and attaches the wing.
 */
using UnityEngine;
using Module;
using System;
using Data;
using World.AoI;

namespace World
{
    public class WingAvatarShow : AvatarShow
    {
        /// <summary>
        /// Any existing entity is removed first, so an empty path leaves no entity at all.
        /// Placement uses the base class's position, rotation and scale, and SpinWithMouse is added
        /// only when dragging is allowed and none exists.
        /// </summary>
        private void ShowOriginAvatar(string avatarPath)
        {
            if(_entity!=null)
            {
                Engine.EntityManager.Instance().RemoveEntity(_entity);
                _entity = null;
            }
            if (string.IsNullOrEmpty(avatarPath))
                return;
            _entity = Engine.EntityManager.Instance().CreateEntity("Model/PlayerRoot",null);
            _entity.SetListener(this);
            _entity.transform.localScale=Vector3.one;
            _entity.transform.localPosition=Vector3.zero;
            _entity.transform.position=_showPos;
            _entity.transform.localEulerAngles=_rotation;
            if(_canDrag && _entity.gameObject.GetComponent<SpinWithMouse>()==null)
            {
                _entity.gameObject.AddComponent<SpinWithMouse>();
            }
            _entity.SetScale(_scale);
            _entity.AddPartials("M_SKELETON", avatarPath, 4);
            _dirty = false;
        }

        public void UpdateWingLevel(ushort job, ushort sex, ushort wingLevel)
        {
            WingDisplay display = WingDisplayData.Instance().GetWingDisplay(job, wingLevel, true);
            if (display == null)
            {
                return;
            }
            _avatarPath = String.Empty;
            string raw = null;
            // Sex 1 is male and 2 female; any other value returns after _avatarPath is cleared,
            // with the existing entity left in place.
            switch (sex)
            {
                case 2:
                    raw = GlobalStringData.PLAYER_RAWAVATARS_FEMALE[job];
                    break;
                case 1:
                    raw = GlobalStringData.PLAYER_RAWAVATARS_MALE[job];
                    break;
                default:
                    return;
            }
            ShowOriginAvatar(raw);
            AvatarHelper.ChangeWing(_entity, display.Display);
        }
    }
}
