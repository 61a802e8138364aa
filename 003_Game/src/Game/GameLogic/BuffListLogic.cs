/*
 * Shows the buffs of one target unit in a list dialog and keeps that list current while the dialog
 * is visible. The caller sets the unit with SetTargetID and then opens the dialog. On first open
 * the panel file is loaded asynchronously, and the dialog is created and hooked to its open, close
 * and dispose events only when loading reports full progress. On open, the list is filled from the
 * unit's current buff instances. AddOrUpdateBuff and RemoveBuff change single rows, but only while
 * the dialog is shown.
 */
using System.Collections.Generic;
using PKit;
using Module;
using Engine;
using Game.UI;
using VFS;
using World;
using Data;
using World.AoI;
using Data;

namespace Game.GameLogic
{
    public class BuffListLogic : LogicBase
    {
        public BuffListLogic()
        {

        }

        /// <summary>
        /// Lazily created by Instance; every caller shares this one object and so shares the target
        /// ID and dialog reference.
        /// </summary>
        static BuffListLogic ms_pSelf = null;

        public static BuffListLogic Instance()
        {
            if (ms_pSelf == null)
                ms_pSelf = new BuffListLogic();

            return ms_pSelf;
        }

        /// <summary>
        /// Must be called before OpenBuffListDialog, because OnOpenDialog looks up the unit by this
        /// ID when it fills the list.
        /// </summary>
        public void SetTargetID(ulong nTargetID) { m_nTargetID = nTargetID; }

        public void OpenBuffListDialog()
        {
            if (m_pBuffListDialog == null)
            {
                // The dialog is not created here; the loader reports progress to
                // uipanel_mainprogress, which creates and shows it once loading completes.
                UIAssets.LoadUIPanel("MainUIPanel.dat", uipanel_mainprogress);
            }
            else
            {
                uipanelOver();
            }
        }

        /// <summary>
        /// Progress values below 1 are ignored, so the dialog is created only once, when loading
        /// reports completion.
        /// </summary>
        void uipanel_mainprogress(float progress)
        {
            if (progress >= 1.00f) uipanelOver();
        }

        void uipanelOver()
        {
            if (m_pBuffListDialog == null)
            {
                // Runs once per dialog lifetime. The handlers are hooked before the first Show so
                // that the open, close and dispose events reach this class.
                m_pBuffListDialog = UIAssets.CreateDialog<BuffListDialog>("MainUIPanel.dat", "BuffListDialog");
                m_pBuffListDialog.openDialogHandle += OnOpenDialog;
                m_pBuffListDialog.closeDialogHandle += OnCloseDialog;
                m_pBuffListDialog.disposeHandle += OnDestroyDialog;

                AddDialog(m_pBuffListDialog);
            }
            m_pBuffListDialog.Show();
        }

        public void CloseBuffListDialog()
        {
            // Resetting the target means a later lookup through _GetBuffInstEx searches for ID 0
            // until SetTargetID is called again.
            m_nTargetID = 0;

            if (null != m_pBuffListDialog)
            {
                m_pBuffListDialog.Close();
            }
        }

        private void OnOpenDialog()
        {
            // The old rows are cleared before the refill, so opening again does not duplicate
            // entries.
            m_pBuffListDialog.ClearBuff();
            List<BuffInstEx> pBuffListInst = _GetBuffInstEx();
            if (null != pBuffListInst) 
            {
                foreach (var bufftemp in pBuffListInst)
                {
                    if (null == bufftemp) { continue; }

                    // buff_last_time is passed through as a float; _InitBuffItemData divides it by
                    // 1000.
                    BuffItemData buffItemData = _InitBuffItemData(bufftemp.buff_id, bufftemp.buff_overlie_count, (float)bufftemp.buff_last_time, bufftemp.IsPermanent());
                    if (null == buffItemData) { continue; }

                    if (null != m_pBuffListDialog)
                    {
                        m_pBuffListDialog.AddBuff(buffItemData);
                    }
                }
            } 
        }
        private List<BuffInstEx> _GetBuffInstEx()
        {
            // Returns null when no unit with this ID is found, and the dialog then stays empty.
            World.AoI.Unit pUnit = World.WorldSingleton<World.AoI.AoIObjectManager>.Instance().GetAoIObject<World.AoI.Unit>(m_nTargetID);
            if (null == pUnit) { return null; }

            List<BuffInstEx> pBuffListInst = pUnit.GetAllBuffInst();
            return pBuffListInst;
        }
      
        private void OnDestroyDialog()
        {
            // Dropping the reference makes the next OpenBuffListDialog load the panel again and
            // build a new dialog.
            m_pBuffListDialog = null;
        }

        private void OnCloseDialog()
        {
            if (null != m_pBuffListDialog)
            {
                m_pBuffListDialog.ClearBuff();
            }
        }

        public bool IsShowBuffListDialog()
        {
            if (m_pBuffListDialog != null && m_pBuffListDialog.IsShow())
                return true;
            else
                return false;
        }

        public ulong GetTargetID() { return m_nTargetID; }

        /// <summary>
        /// Does nothing while the dialog is hidden, because OnOpenDialog rebuilds the full list the
        /// next time it opens. bUpdate chooses between changing an existing row and appending a new
        /// one.
        /// </summary>
        public void AddOrUpdateBuff(BuffInstEx buffInstEx, bool bUpdate = false)
        {
            if (IsShowBuffListDialog())
            {
                BuffItemData buffItemData = _InitBuffItemData(buffInstEx.buff_id, buffInstEx.buff_overlie_count, (float)buffInstEx.buff_last_time, buffInstEx.IsPermanent());
                if (null == buffItemData) { return; }

                if (bUpdate)
                {
                    m_pBuffListDialog.UpdateBuff(buffItemData);
                }
                else
                {
                    m_pBuffListDialog.AddBuff(buffItemData);
                }
            }
        }

        public void RemoveBuff(ushort nBuffID)
        {
            if (IsShowBuffListDialog())
            {
                m_pBuffListDialog.RemoveBuff(nBuffID);
            }
        }

        /// <summary>
        /// Returns null when the buff ID has no template, and callers then skip the row. The item
        /// comes from a pool, so overTime is written only for timed buffs; for example, 2500
        /// becomes 2.5. A permanent buff keeps whatever overTime the pooled object already held.
        /// </summary>
        private BuffItemData _InitBuffItemData(ushort nBuffID, uint nOverlieCount, float nOverTime, bool bPermanent)
        {
            var buffTemplate = BuffTemplateData.Instance().GetBuffTemplate(nBuffID);
            if (null == buffTemplate) { return null; }

            BuffItemData buffItemData = Engine.Pool.SimplePool<BuffItemData>.FromPool();
            buffItemData.buffId = nBuffID;
            buffItemData.buffName = buffTemplate.BUFFName;
            buffItemData.overlieCount = nOverlieCount;
            if (bPermanent)
            {
                buffItemData.permanent = true;
            }
            else
            {
                buffItemData.permanent = false;
                buffItemData.overTime = nOverTime / 1000f;
            }
            buffItemData.buffIcon = buffTemplate.BUFFIcon;
            buffItemData.buffDesc = buffTemplate.BUFFEffectDesc;

            return buffItemData;
        }

        private ulong m_nTargetID = 0;
        private BuffListDialog m_pBuffListDialog = null;
    }
}
