/*
 * Keeps a role's per-slot avatar items plus wing, gem and special weapon settings, and applies
 * them to the entity held by AvatarShow. There are twelve slots, where uint.MaxValue means unset.
 * Slot 0 can be replaced by the special weapon, and slot 11 holds the dress item that covers the
 * dress parts when dress display is on. The change methods only store values and mark the show
 * dirty while the entity is missing or inactive, and otherwise apply them at once.
 * CreatePlayerAvatar rebuilds from job and sex, then replays the slots, special weapon, wing and
 * gem in that order.
 */
using UnityEngine;
using Module;
using System;
using System.Collections.Generic;
using Data;
using World.AoI;

namespace World
{
    public class RoleAvatarShow : AvatarShow
    {
        /// <summary>
        /// Always 12 entries: uint.MaxValue means never set and 0 means empty.
        /// </summary>
        private List<uint> avatarItems;
        private bool showDress;
        private ushort sex;
        private ushort job;
        private ushort showWing;
        private ushort gemLevel;
        private ushort godWeaponID;
        private ushort godWeaponLevel;
        private bool showGodWeapon;
        private bool useGodWeapon = true;

        public RoleAvatarShow()
        {
            avatarItems = new List<uint>(12);

            for (int i = 0; i < 12; ++i)
            {
                avatarItems.Add(uint.MaxValue);
            }
        }

        private void ClearItems()
        {
            for (int i = 0; i < 12; ++i)
            {
                avatarItems[i] = uint.MaxValue;
            }
        }

        /// <summary>
        /// Slots, wing, gem, sex and job are reset, but the dress flag and the special weapon
        /// settings survive into the next created avatar.
        /// </summary>
        public override void DestroyAvatar()
        {
            base.DestroyAvatar();

            ClearItems();

            showWing = 0;
            gemLevel = 0;

            sex = 0;
            job = 0;
        }

        public void SetSex(ushort sex)
        {
            this.sex = sex;
        }

        public void SetJob(ushort job)
        {
            this.job = job;
        }

        public void CreateMainPlayerAvatar()
        {
            CreatePlayerAvatar(MainPlayer.Instance().GetJob(), MainPlayer.Instance().GetSex());
        }

        /// <summary>
        /// Sex 1 selects the male list and 2 the female one, indexed by job; any other sex returns
        /// before anything is created.
        /// </summary>
        public void CreatePlayerAvatar(ushort job,ushort sex)
        {
            this.job = job;
            this.sex = sex;
            _avatarPath = String.Empty;
            string raw = null;
            switch (this.sex)
            {
                case 2:
                    raw = GlobalStringData.PLAYER_RAWAVATARS_FEMALE[this.job];
                    break;
                case 1:
                    raw = GlobalStringData.PLAYER_RAWAVATARS_MALE[this.job];
                    break;
                default:
                    return;
            }
            CreateAvatar(raw);

            // Slots go first (skipping slot 0 while the special weapon shows), then the special
            // weapon sets slot 0, then wing and gem.
            ShowOriginAvatar();
            ChangeGodWeaponInternal();
            ChangeWingInternal();
            ChangeGemInternal();
        }

        /// <summary>
        /// Change the specific part of the avatar.
        /// </summary>
        /// <param name="slot">the item part</param>
        /// <param name="itemID">item</param>
        public void ChangeAvatar(int slot, uint itemID)
        {
            // While the entity is missing or inactive the value is stored and the show marked
            // dirty, even if unchanged; with an active entity only real changes are applied.
            if (slot >= avatarItems.Count)
            {
                return;
            }
            if (_entity == null || !_entity.gameObject.activeInHierarchy)
            {
                avatarItems[slot] = itemID;
                SetDirty(true);
            }
            else
            {
                if (avatarItems[slot] != itemID)
                {
                    avatarItems[slot] = itemID;
                    if (slot == 0)
                    {
                        // While the special weapon is in use, a new slot 0 item is stored for
                        // later fallback but not shown.
                        if (UseGodWeaponInternal())
                            return;
                    }
                    if (slot == 11)
                    {
                        if (IsShowDress())
                            ShowDressAvatar();
                    }
                    // A dress part covered by the dress item is stored only; ShowDressAvatar keeps
                    // the dress item visible there.
                    if (!IsShowingDressAvatar()||!AvatarHelper.IsDressPart(slot))
                    {
                        AvatarHelper.ChangeAvatar(_entity, slot, itemID, sex, job);
                    }
                }
            }
        }

        /// <summary>
        /// The level is stored in both branches, so a rebuild reapplies it through
        /// ChangeWingInternal.
        /// </summary>
        public void ChangeWing(ushort wingLevel)
        {
            if (_entity == null || !_entity.gameObject.activeInHierarchy)
            {
                showWing = wingLevel;
                SetDirty(true);
            }
            else
            {
                showWing = wingLevel;
                ChangeWingInternal();
            }
        }

        public void ChangeGemLevel(ushort gemLevel)
        {
            if (_entity == null || !_entity.gameObject.activeInHierarchy)
            {
                this.gemLevel = gemLevel;
                SetDirty(true);
            }
            else
            {
                this.gemLevel = gemLevel;
                ChangeGemInternal();
            }
        }

        private void ChangeGemInternal()
        {
            AvatarHelper.ChangeGemDisplay(_entity, job, gemLevel);
        }

        /// <summary>
        /// Level 0 removes the wing; a level with no display entry leaves the current wing as it
        /// is.
        /// </summary>
        private void ChangeWingInternal()
        {
            if (showWing == 0)
            {
                AvatarHelper.ChangeWing(_entity, null);
                return;
            }
            WingDisplay display = WingDisplayData.Instance().GetWingDisplay(job, showWing, true);
            if (display == null)
            {
                return;
            }
            AvatarHelper.ChangeWing(_entity, display.Display);
        }

        private bool IsShowDress()
        {
            return showDress;
        }

        /// <summary>
        /// apply the avatar of the Dress.
        /// </summary>
        /// <param name="on">On show dress, else use normal avatar.</param>
        public void SetShowDress(bool on)
        {
            // Without a dress item only the flag is stored. With one, ShowDressAvatar either
            // applies the dress or, when turning off, restores the regular dress part items.
            if (showDress == on)
                return;
            showDress = on;
            if (HasDressAvatar())
                ShowDressAvatar();
        }

        /// <summary>
        /// In dress mode, dress parts take the slot 11 item even when their own slot is unset.
        /// Other slots skip unset, empty and non-avatar entries. Example: dress on, avatarItems[11]
        /// = 500, and slot 3 a dress part gives slot 3 the item 500.
        /// </summary>
        private void ShowOriginAvatar()
        {
            uint avatarItem;
            bool haveDressAvatar = HasDressAvatar();
            bool godWeaponShowing = UseGodWeaponShowing();
            uint dressAvatar = 0;
            if (haveDressAvatar)
                dressAvatar = avatarItems[11];
			for (int i = 0; i < 12; ++i)
			{
                avatarItem = avatarItems[i];

                if (godWeaponShowing && i == 0)//We don't change the weapon when show god weapon
                    continue;

                if (IsShowDress() && haveDressAvatar && AvatarHelper.IsDressPart(i))//We don't change the dress part when show Dress
                {
                    avatarItem = dressAvatar;
                }
                else
                {
                    if (avatarItem == uint.MaxValue || avatarItem == 0)
                        continue;

                    if (!AvatarHelper.IsAvatarSlot(i))
                        continue;
                }
                AvatarHelper.ChangeAvatar(_entity, i, avatarItem, sex, job);
			}
        }

        /// <summary>
        /// Check whether a dress item is equipped.
        /// </summary>
        /// <returns></returns>
        private bool HasDressAvatar()
        {
            if (avatarItems.Count < 12)
                return false;
            uint dress = avatarItems[11];
            return dress != 0 && dress != uint.MaxValue;
        }

        private bool UseGodWeaponShowing()
        {
            // Same condition as UseGodWeaponInternal.
            return godWeaponID != 0 && showGodWeapon;
        }

        /// <summary>
        /// refresh the Dress fx for the job/sex changed.
        /// </summary>
        private void OnDressShowingPropChange()
        {
            if (IsShowDress())
                ShowDressAvatar();
        }

        private bool IsShowingDressAvatar()
        {
            return IsShowDress() && HasDressAvatar();
        }

        /// <summary>
        /// Update the Dress.
        /// </summary>
        private void ShowDressAvatar()
        {
            // The local showDress is true only when dress display is on and a dress item is
            // equipped.
            if (_entity == null)
                return;

            bool showDress = IsShowingDressAvatar();
            bool godWeaponShowing = UseGodWeaponInternal();
            for (int i = 0; i < 12; ++i)
			{
                if (i == 0 && godWeaponShowing)
                    continue;
                if (AvatarHelper.IsDressPart(i))
                {
                    uint avatar;
                    if(showDress)
                    {
                        avatar = avatarItems[11];
                    }
                    else
                    {
                        avatar = avatarItems[i];
                    }
                    if (avatar == 0 || avatar == uint.MaxValue)
                    {
                        // Without dress, an unset or empty dress part is cleared with 0; with
                        // dress the part is left untouched.
                        if (!showDress)
                            AvatarHelper.ChangeAvatar(_entity, i, 0, sex, job);
                    }
                    else
                    {
                        AvatarHelper.ChangeAvatar(_entity, i, avatar, sex, job);
                    }
                }
			}
        }

        /// <summary>
        /// Each special weapon setter ignores an unchanged value and otherwise refreshes slot 0 at
        /// once, even with no entity yet.
        /// </summary>
        public void SetGodWeponID(ushort weaponID)
        {
            if (godWeaponID == weaponID)
                return;
            godWeaponID = weaponID;
            ChangeGodWeaponInternal();
        }

        public void SetGodWeaponLevel(ushort level)
        {
            if (godWeaponLevel == level)
                return;
            godWeaponLevel = level;
            ChangeGodWeaponInternal();
        }

        public void ShowGodWeapon(bool show)
        {
            if (showGodWeapon == show)
                return;
            showGodWeapon = show;
            ChangeGodWeaponInternal();
        }

        private bool UseGodWeaponInternal()
        {
            return godWeaponID != 0 && showGodWeapon;
        }

        private void ChangeGodWeaponInternal()
        {
            // useGodWeapon is refreshed even without an entity. Without the special weapon, slot 0
            // falls back to the stored item; the unset marker is passed on as 0 (empty).
            useGodWeapon = UseGodWeaponInternal();
            if (null == _entity)
                return;

            if (useGodWeapon)
            {
                AvatarHelper.ChangeGodWeapon(_entity, godWeaponID, godWeaponLevel, sex);
            }
            else
            {
                uint weaponID = avatarItems[0] == uint.MaxValue ? 0 : avatarItems[0];
                AvatarHelper.ChangeAvatar(_entity, 0, weaponID, sex, job);
            }
        }
    }
}
