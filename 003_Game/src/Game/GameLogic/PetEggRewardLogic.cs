/*
 * Turns a pet-egg draw result into a timed reveal in a reward dialog. The server notification, or
 * the string-array AddReward, fills a show list of pooled reward entries and opens the dialog. The
 * dialog's open handler starts playback, and Update then reveals one entry per interval. On each
 * pet it pauses to show the pet's model in a separate avatar dialog for a fixed time. Skip clicks
 * reveal the rest at once, and closing the dialog prompts each gain once before the entries go
 * back to the pool.
 */
using System.Collections.Generic;
using VFS;
using Game.UI;
using World;
using UnityEngine;
using UnityEngine.UI;
using Engine.Utility;
using PKit;
using Data;
using TELNERIO.Proto;
using TELNERIO.Common.UnitCDDef;

namespace Game.GameLogic
{
	public class PetEggRewardLogic : LogicBase
	{
        private const float REWARD_ITEM_INTERVAL_TIME = 0.2f;

        private static PetEggRewardLogic m_instance = null;

        /// <summary>
        /// True from the dialog opening until Update has dispatched the last entry or a skip is
        /// clicked. While it is true, OnOneRewardTweenFinish keeps the consume button hidden.
        /// </summary>
        private bool m_bPlayingReward;

        /// <summary>
        /// Only a staging list during a draw result. Entries are moved out of it in random order,
        /// so it is empty again when OnNotifyDrawPetEggResult returns. The show list owns the
        /// entries and hands them back to the pool.
        /// </summary>
        private System.Collections.Generic.List<PetEggRewardInst> m_rewardList = new System.Collections.Generic.List<PetEggRewardInst>();
        private System.Collections.Generic.List<PetEggRewardInst> m_rewardListForShow = new System.Collections.Generic.List<PetEggRewardInst>();
        private float m_intervalTime;
        /// <summary>
        /// Seconds left on the current pet model display. While it is above zero, Update reveals
        /// nothing else.
        /// </summary>
        private float m_avatarShowTime;
        /// <summary>
        /// Index of the next entry to reveal. It is not advanced while a pet is on show, so the
        /// displayed pet still sits at this index.
        /// </summary>
        private int m_rewardIndex;
        private int m_CurDrawType;
        private PetEggRewardDialog m_petEggRewardDialog;
        /// <summary>
        /// Set for each server draw result so that OnCloseLogic prompts the gains only once,
        /// whether it runs from the again button or from the dialog closing.
        /// </summary>
        private bool m_hasNewItemInBag = false;

        private RoleAvatarShow m_roleAvatarShow = new RoleAvatarShow();
        private PetAvatarDialog m_petAvatarDialog;
        private PetEggRewardInst m_petEggRewardInstOfAvatarShow;

        public PetEggRewardLogic()
        { 
          // Registration happens when the instance is built, so draw results are handled only
          // after the constructor has run, normally through Instance.
          MessageCenter.Instance().Register<SS2C_Pet.NotifyDrawPetEggResult>(OnNotifyDrawPetEggResult);
        }

        public static PetEggRewardLogic Instance()
        {
            if (m_instance == null)
            {
                m_instance = new PetEggRewardLogic();
            }
            return m_instance;
        }

        public override void Update(float fDeltaTime)
        {      
            base.Update(fDeltaTime);

            // Reveal steps wait while a pet model is on show; the avatar timer below is counted
            // down on its own.
            if (m_bPlayingReward && m_avatarShowTime <= 0f)
            {
                // Ending playback here lets OnOneRewardTweenFinish show the consume button once
                // the last tween finishes.
                if (m_rewardIndex >= m_rewardListForShow.Count)
                {
                    m_bPlayingReward = false;
                    return;
                }

                m_intervalTime -= fDeltaTime;
                if (m_intervalTime <= 0f)
                {
                    PetEggRewardInst rewardInst = m_rewardListForShow[m_rewardIndex];
                    // A pet starts the model display without advancing the index, and the entry is
                    // tweened into the dialog when the display ends. An item is tweened at once.
                    // Any other type is skipped by advancing the index.
                    switch (rewardInst.GetRewardType())
                    {
                        case PetEggRewardInst.TYPE_PET:
                            PlayAvatarOfRewardPet(rewardInst);
                            break;
                        case PetEggRewardInst.TYPE_ITEM:
                            PlayTweenOfOneReward(rewardInst);
                            break;
                        default:
                            m_rewardIndex += 1;
                            break;
                    }
                }
            }
            
            // Example: with a show time of 2 and frames of 0.5 seconds, the fourth frame brings
            // the timer to zero, and OnEndPlayAvatarOfRewardPet tweens the pet and closes the
            // model dialog.
            if (m_avatarShowTime > 0f)
            {
                m_avatarShowTime -= fDeltaTime;
                if (m_avatarShowTime <= 0f)
                {
                    OnEndPlayAvatarOfRewardPet();
                }
            }
        }

        private void StopPlay()
        {
            m_bPlayingReward = false;
            m_rewardIndex = 0;
            ClearRewardListForShow();
        }

        private void PlayTweenOfOneReward(PetEggRewardInst rewardInst)
        {
            AddReward(rewardInst, m_rewardIndex, true);

            m_rewardIndex += 1;
            // Later entries wait PET_EGG_INTERVAL_TIME; only the first reveal after opening waits
            // REWARD_ITEM_INTERVAL_TIME.
            m_intervalTime = GlobalValueData.PET_EGG_INTERVAL_TIME;
        }

        private void PlayAvatarOfRewardPet(PetEggRewardInst rewardInst)
        {
            m_avatarShowTime = GlobalValueData.PET_EGG_AVATAR_SHOW_TIME;

            // This must be set before opening, because UpdateAvatarDialog reads it, possibly
            // later, when the panel finishes loading.
            m_petEggRewardInstOfAvatarShow = rewardInst;
            OpenPetAvatarDialog();
        }

        private void OnEndPlayAvatarOfRewardPet()
        {
            // The pet is still at m_rewardIndex, so this adds it to the reward dialog, moves on,
            // and restarts the interval.
            PlayTweenOfOneReward(m_petEggRewardInstOfAvatarShow);

            m_petEggRewardInstOfAvatarShow = null;

            ClosePetAvatarDialog();
        }

        private void ClearRewardListForShow()
        {
            // Entries go back to the pool here, so nothing may keep references into the show list
            // afterwards.
            foreach (var item in m_rewardListForShow)
            {
                PetEggRewardInst.ToPool(item);
            }

            m_rewardListForShow.Clear();
        }

        private void OnNotifyDrawPetEggResult(SS2C_Pet.NotifyDrawPetEggResult message)
        {
            // A new result discards any previous entries, including ones not yet revealed.
            m_rewardList.Clear();
            ClearRewardListForShow();

            m_hasNewItemInBag = true;

            PetEggRewardInst rewardInst;
            foreach (ushort petID in message.pets)
            {
                // Zero ids are skipped, here and for items below, so they never reach the dialog.
                if (petID == 0)
                {
                    continue;
                }
                rewardInst = PetEggRewardInst.FromPool();
                rewardInst.AddPet(petID);
                m_rewardList.Add(rewardInst);
            }
            foreach (SS2C_Pet.DrawPetEggResultItem item in message.items)
            {
                if (item == null || item.item_template_id == 0)
                {
                    continue;
                }
                rewardInst = PetEggRewardInst.FromPool();
                rewardInst.AddItem(item.item_template_id, item.stack);
                m_rewardList.Add(rewardInst);
            }

            // Random.Range with int arguments excludes the upper bound, so each pass picks one
            // remaining entry with equal chance. With pets A and B and item C, a first pick of 2
            // moves C to the front of the show list.
            while (m_rewardList.Count > 0)
            {
                int nIndex = UnityEngine.Random.Range(0, m_rewardList.Count);
                rewardInst = m_rewardList[nIndex];
                m_rewardList.RemoveAt(nIndex);

                m_rewardListForShow.Add(rewardInst);
            }
            
            // Playback itself starts from the dialog open handler, not here.
            m_rewardIndex = 0;

            OpenPetEggRewardDialog();
        }

        public void OnRoleLevelChange()
        {
            if (IsPetEggRewardDialogVisible())
            {
                UpdateConsume();
            }
        }

        public void OnSmoneyChange()
        {
            if (IsPetEggRewardDialogVisible())
            {
                UpdateConsume();
            }
        }

        public void OnLeaveScene()
        {
            ClosePetAvatarDialog();

            ClosePetEggRewardDialog();
        }

        public void SetCurDrawType(int nIndex)
        {
            m_CurDrawType = nIndex;
            if (IsPetEggRewardDialogVisible())
            {
                UpdateConsume();
            }
        }

        public void OpenPetEggRewardDialog()
        {
            // If the dialog does not exist yet, the panel is loaded and Show runs from the
            // progress callback once progress reaches 1.
            if (m_petEggRewardDialog == null)
            {
                UIAssets.LoadUIPanel("PetPanel.dat", OnLoadingUIPanelProgress);
                return;
            }

            Show();
        }

        private void OnLoadingUIPanelProgress(float progress)
        {
            if (progress >= 1f)
            {
                Show();
            }
        }

        private void Show()
        {
            // Creation and handler wiring happen once per dialog object. OnDispose clears the
            // field, so a later open builds and wires a fresh dialog.
            if (m_petEggRewardDialog == null)
            {
                m_petEggRewardDialog = UIAssets.CreateDialog<PetEggRewardDialog>("PetPanel.dat", "PetEggRewardDialog");
                if (m_petEggRewardDialog == null)
                {
                    return;
                }

                AddDialog(m_petEggRewardDialog);

                m_petEggRewardDialog.NeedTweenAnim = true;
                m_petEggRewardDialog.closeDialogHandle += OnClosePetEggRewardDialog;
                m_petEggRewardDialog.openDialogHandle += OnOpenPetEggRewardDialog;
                m_petEggRewardDialog.disposeHandle += OnDispose;
            }

            m_petEggRewardDialog.Show();
        }

        private void OnDispose()
        {
            m_petEggRewardDialog = null;
        }

        private bool IsPetEggRewardDialogVisible()
        {
            if (m_petEggRewardDialog != null && m_petEggRewardDialog.IsShow())
            {
                return true;
            }

            return false;
        }

        private void ClosePetEggRewardDialog()
        {
            if (m_petEggRewardDialog != null)
            {
                m_petEggRewardDialog.Close();
            }
        }

        private void OnClosePetEggRewardDialog()
        {
            // OnCloseLogic has to run before StopPlay, which returns the show-list entries to the
            // pool and empties the list, leaving nothing to prompt.
            OnCloseLogic();
            StopPlay();

            if (m_petEggRewardDialog != null)
            {
                m_petEggRewardDialog.RemoveAllReward();
                m_petEggRewardDialog.SetVisibleOfButtonConsume(false);
            }
        }

        private void OnOpenPetEggRewardDialog()
        {
            // Playback starts on opening, not on the draw result, so each showing of the dialog
            // resumes reveals from m_rewardIndex.
            m_bPlayingReward = true;
            m_intervalTime = REWARD_ITEM_INTERVAL_TIME;

            m_petEggRewardDialog.RemoveAllReward();
            m_petEggRewardDialog.SetVisibleOfButtonConsume(false);

            UpdateConsume();
        }

        private void UpdateConsume()
        {
            string consumeIcon = PetRemakeLogic.Instance().GetPetEggConsumeIcon(m_CurDrawType);
            // The action id is 40 plus the draw type, so draw type 2 looks up action 42.
            ushort actionID = (ushort)(40 + m_CurDrawType);
            string consumeNumText = CommercialLogic.Instance().GetActionConsumeSimple(actionID, 0);
            m_petEggRewardDialog.SetConsume(consumeIcon, consumeNumText);
        }

        private void AddReward(PetEggRewardInst rewardInst, int nIndex, bool bPlayTween = true)
        {
            // When the dialog is hidden the entry is not added, yet callers still advance the
            // index past it.
            if (!IsPetEggRewardDialogVisible())
            {
                return;
            }

            // Pets get no count, and items get no template data if their template is not found;
            // those fields are not assigned here.
            PetEggRewardItemData data = Engine.Pool.SimplePool<PetEggRewardItemData>.FromPool();
            data.index = nIndex;
            switch (rewardInst.GetRewardType())
            {
                case PetEggRewardInst.TYPE_PET:
                    data.isPet = true;
                    PetTemplate petTemplate = PetTemplateData.Instance().GetPetTemplate(rewardInst.GetID());
                    if (petTemplate != null)
                    {
                        // The quality enum value indexes the colour and sprite tables directly.
                        data.name = GlobalStringData.FormatColorText(petTemplate.PetName, GlobalStringData.PET_QUALITY_COLOR[(int)petTemplate.PetQualityType]);
                        data.quality = GlobalStringData.PET_QUALITY_SPRITE[(int)petTemplate.PetQualityType];
                    }
                    PetDisplay petDisplay = PetDisplayData.Instance().GetPetDisplay(rewardInst.GetID());
                    if (petDisplay != null)
                    {
                        data.icon = petDisplay.Icon;
                    }
                    break;
                case PetEggRewardInst.TYPE_ITEM:
                    data.isPet = false;
                    data.count = rewardInst.GetCount();
                    ItemTemplate itemTemplate = ItemTemplateData.Instance().GetItemTemplate(rewardInst.GetID());
                    if (itemTemplate != null)
                    {
                        data.atlas = UIAssets.GetItemAtlas(itemTemplate);
                        data.icon = itemTemplate.Icon;
                        data.name = GlobalStringData.FormatColorText(itemTemplate.Name, GlobalStringData.ITEM_QUALITY_COLOR[(int)itemTemplate.Quality]);
                        data.quality = GlobalStringData.ITEM_QUALITY_SPRITE[(int)itemTemplate.Quality];
                    }
                    break;
            }

            m_petEggRewardDialog.AddReward(data);
            if(bPlayTween) m_petEggRewardDialog.PlayTweenOfMoveItem(data);
        }

        public void OnClickAgainButton()
        {
            // Prompts the current gains before a new draw request replaces them.
            OnCloseLogic();

            PetRemakeLogic.Instance().OnClickExtractionPetEgg(m_CurDrawType);
        }

        public void OnOneRewardTweenFinish()
        {
            if (IsPetEggRewardDialogVisible() && !m_bPlayingReward)
            {
                m_petEggRewardDialog.SetVisibleOfButtonConsume(true);
            }
        }

        public void OnClickRewardEndPlay()
        {
            m_bPlayingReward = false;
            // Continues from the first unrevealed entry, so nothing already shown is added twice.
            // With five entries and index 2, entries 2 to 4 are added without tweens.
            for (; m_rewardIndex < m_rewardListForShow.Count; m_rewardIndex++)
            {
                PetEggRewardInst rewardInst = m_rewardListForShow[m_rewardIndex];
                if (rewardInst == null)
                {
                    continue;
                }
                AddReward(rewardInst, m_rewardIndex, false);
            }

            m_petEggRewardDialog.SetVisibleOfButtonConsume(true);
        }

        private void OnCloseLogic()
        {
            // The flag makes this a no-op after the first run for a result. AddReward(string[])
            // does not change it.
            if (!m_hasNewItemInBag)
            {
                return;
            }

            m_hasNewItemInBag = false;
            foreach (PetEggRewardInst rewardInst in m_rewardListForShow)
            {
                if (rewardInst == null)
                {
                    continue;
                }

                switch (rewardInst.GetRewardType())
                {
                    case PetEggRewardInst.TYPE_PET:
                        PetLogic.Instance().PromptAddPet(rewardInst.GetID());
                        break;
                    case PetEggRewardInst.TYPE_ITEM:
                        BagLogic.Instance().PromptGetItem(rewardInst.GetID(), rewardInst.GetCount());
                        break;
                }
            }
        }

        public void OpenPetAvatarDialog()
        {
            if (m_petAvatarDialog == null)
            {
                UIAssets.LoadUIPanel("PetPanel.dat", OnLoadingUIPanelProgress_AvatarDialog);
                return;
            }

            Show_AvatarDialog();
        }

        private void OnLoadingUIPanelProgress_AvatarDialog(float progress)
        {
            if (progress >= 1f)
            {
                Show_AvatarDialog();
            }
        }

        private void Show_AvatarDialog()
        {
            if (m_petAvatarDialog == null)
            {
                m_petAvatarDialog = UIAssets.CreateDialog<PetAvatarDialog>("PetPanel.dat", "PetAvatarDialog");
                if (m_petAvatarDialog == null)
                {
                    return;
                }

                AddDialog(m_petAvatarDialog);

                m_petAvatarDialog.closeDialogHandle += OnClosePetAvatarDialog;
                m_petAvatarDialog.disposeHandle += OnDispose_AvatarDialog;
            }

            m_petAvatarDialog.Show();
            UpdateAvatarDialog();
        }

        private void OnDispose_AvatarDialog()
        {
            m_petAvatarDialog = null;
        }

        private void OnClosePetAvatarDialog()
        {
            if (m_roleAvatarShow != null)
            {
                m_roleAvatarShow.HideAvatar();
            }
        }

        private void UpdateAvatarDialog()
        {
            // No pet is pending, for example when the panel finished loading after the display had
            // ended, so the dialog is closed again.
            if (m_petEggRewardInstOfAvatarShow == null)
            {
                ClosePetAvatarDialog();
                return;
            }

            PetTemplate petTemplate = PetTemplateData.Instance().GetPetTemplate(m_petEggRewardInstOfAvatarShow.GetID());
            if (petTemplate != null)
            {
                m_petAvatarDialog.SetName(GlobalStringData.FormatColorText(petTemplate.PetName, GlobalStringData.PET_QUALITY_COLOR[(int)petTemplate.PetQualityType]));
                m_petAvatarDialog.SetQuality(GlobalStringData.PET_QUALITY_SPRITE[(int)petTemplate.PetQualityType]);
            }
            
            PetDisplay petDisplay = PetDisplayData.Instance().GetPetDisplay(m_petEggRewardInstOfAvatarShow.GetID());
            if (m_roleAvatarShow != null && petDisplay != null)
            {
                // Every pet is shown with its PetModel_male model.
                m_roleAvatarShow.CreateAvatar(petDisplay.PetModel_male);
                
                GameObject goAvatarContainer = m_petAvatarDialog.GetAvatarContainer();
                if (goAvatarContainer != null)
                {
                    m_roleAvatarShow.SetTransformByUI(goAvatarContainer, petDisplay.UIModelScale);
                }
            }
        }

        public void ClosePetAvatarDialog()
        {
            if (m_petAvatarDialog != null)
            {
                m_petAvatarDialog.Close();
            }
        }

        public void OnClickAvatarEndPlay()
        {
            // Zeroing the timer keeps Update from calling OnEndPlayAvatarOfRewardPet. The pet on
            // show is still at m_rewardIndex, so OnClickRewardEndPlay adds it along with the rest.
            m_avatarShowTime = 0f;

            ClosePetAvatarDialog();

            OnClickRewardEndPlay();
        }

        public void AddPetEggCD(ushort type, uint nDefaultCD)
        {
            ProtoUnitCD protoCD = new ProtoUnitCD();
            protoCD.type = type;
            protoCD.id = 0;
            protoCD.remain_cd = nDefaultCD;
            // Only the remaining time comes from the caller; the id is fixed at 0 and max_cd at a
            // constant.
            protoCD.max_cd = 2000000;
            World.WorldSingleton<CDManager>.Instance().AddCD(protoCD);
        }

        public void AddReward(string[] arr)
        {
            // Entries are type, id, count triples. Integer division drops a trailing partial
            // triple, so 7 strings give 2 entries.
            int nLength = arr.Length / 3;
            if (nLength <= 0)
            {
                return;
            }

            ClearRewardListForShow();

            for (int i = 0; i < nLength; i++)
            {
                // ushort.Parse throws on text that is not a whole number from 0 to 65535. The
                // entries parsed before that stay in the show list.
                ushort rewardType = ushort.Parse(arr[i * 3]);
                ushort id = ushort.Parse(arr[i * 3 + 1]);
                ushort count = ushort.Parse(arr[i * 3 + 2]);
                PetEggRewardInst rewardInst = PetEggRewardInst.FromPool();
                // Type 0 is a pet, and its count string is parsed but not used; any other type
                // becomes an item.
                if (rewardType == 0)
                {
                    rewardInst.AddPet(id);
                }
                else
                {
                    rewardInst.AddItem(id, count);
                }
                m_rewardListForShow.Add(rewardInst);
            }

            m_rewardIndex = 0;

            OpenPetEggRewardDialog();
        }
    }
}
