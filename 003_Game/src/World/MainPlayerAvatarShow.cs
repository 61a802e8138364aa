/*
 * Shows the main player's avatar as a RoleAvatarShow. Each instance adds itself to a static list
 * in its constructor, and the static SetAll methods broadcast dress, wing, gem, equipment and
 * special weapon changes to every listed instance. InitMainPlayer copies the current state from
 * the main player and the equipment container. ShowMainPlayer then positions the avatar against
 * the UI container and either rebuilds it when dirty or shows the existing one.
 */
using UnityEngine;
using Engine.Utility;
using Engine;
using System.Collections.Generic;
using Module;
using World.Item;
using World.AoI;
using Data;

namespace World
{
    public class MainPlayerAvatarShow: RoleAvatarShow
    {
        /// <summary>
        /// Entries are added in the constructor and nothing in this class removes them, so every
        /// instance ever constructed receives the broadcasts.
        /// </summary>
        private static List<MainPlayerAvatarShow> shows = new List<MainPlayerAvatarShow>();
        private GameObject avatarContainer = null;

        public MainPlayerAvatarShow()
        {
            shows.Add(this);
        }

        /// <summary>
        /// forceSet only controls the error log; a null container is stored either way, and
        /// UpdateAvatarShowPos then does nothing.
        /// </summary>
        public void SetAvatarContainer(GameObject container, bool forceSet = true)
        {
            if(container == null && forceSet )
            {
                Log.Error("MainPlayerAvatarShow.SetAvatarContainer null container.");
            }

            avatarContainer = container;
        }

        /// <summary>
        /// With no active entity each change below is only stored and marks the show dirty, to be
        /// replayed by CreateMainPlayerAvatar.
        /// </summary>
        public void InitMainPlayer()
        {
            SetShowDress(MainPlayer.Instance().IsShowDress());
            //show equip list
            List<ItemInst> items = EquipManager.Instance().Container;
            ItemInst item;
            ushort id = 0;
			// The container index is the avatar slot; null entries are skipped, so those slots
			// keep their previous value.
			for (ushort i = 0; i < items.Count; ++i)
            {
                item = items[i];
                if(item == null)
                    continue;

                id = item.template_id;

                // Expired items are shown as 0 (empty); for example, an expired item at index 3
                // becomes ChangeAvatar(3, 0).
                if (item.IsExpired())
                    id = 0;

                ChangeAvatar(i, id);
            }
			ChangeGemLevel( (ushort)MainPlayer.Instance().GetTotalGemLevel() );

            ChangeWing((ushort)MainPlayer.Instance().GetWingLevel());
        }

        public void ShowMainPlayer()
        {
            //update arvatar show position
            UpdateAvatarShowPos();   
            if (GetDirty())
            {
                CreateMainPlayerAvatar();
            }
            else
            {
                ShowAvatar();
            }
        }

        public void UpdateAvatarShowPos()
        {
            if (avatarContainer != null)
            {
                SetTransformByUI(avatarContainer, 1.0f);
            }
        }


        /// <summary>
        /// Only bShown is used; bCurrent has no effect here.
        /// </summary>
        public void OnDialogLayerHandle(bool bCurrent, bool bShown)
        {
            if (bShown)//show
            {
                ShowMainPlayer();
            }
            else
            {
                HideAvatar();
            }
        }

        public static void SetAllAvatarShowDress(bool bShow)
        {
            foreach (MainPlayerAvatarShow mainPlayer in shows)
            {
                if (mainPlayer != null)
                    mainPlayer.SetShowDress(bShow);
            }
        }

        public static void SetAllAvatarWingLevel(ushort wingLevel)
        {
            foreach (MainPlayerAvatarShow mainPlayer in shows)
            {
                if (mainPlayer != null)
                    mainPlayer.ChangeWing(wingLevel);
            }
        }

        public static void SetAllAvatarGemLevel(ushort gemLevel)
        {
            foreach (MainPlayerAvatarShow mainPlayer in shows)
            {
                if (mainPlayer != null)
                    mainPlayer.ChangeGemLevel(gemLevel);
            }
        }

        public static void SetAllAvatarEquip(int slot, ushort templateID)
        {
            foreach (MainPlayerAvatarShow mainPlayer in shows)
            {
                if (mainPlayer != null)
                    mainPlayer.ChangeAvatar(slot, templateID);
            }
        }

        public static void SetAllGodWeaponID(ushort id)
        {
            foreach (MainPlayerAvatarShow mainPlayer in shows)
            {
                if (mainPlayer != null)
                    mainPlayer.SetGodWeponID(id);
            }
        }

        public static void SetAllGodWeaponLevel(ushort level)
        {
            foreach (MainPlayerAvatarShow mainPlayer in shows)
            {
                if (mainPlayer != null)
                    mainPlayer.SetGodWeaponLevel(level);
            }
        }

        public static void ShowAllGodWeapon(bool show)
        {
            foreach (MainPlayerAvatarShow mainPlayer in shows)
            {
                if (mainPlayer != null)
                    mainPlayer.ShowGodWeapon(show);
            }
        }
    }
}
