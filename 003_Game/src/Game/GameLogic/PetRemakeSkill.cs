/*
 * Runs the pet skill page: a fixed set of twelve skill slots for the selected pet, one selected
 * slot, a set of locked slots, and one selected skill book from the bag. Clicking an open slot
 * selects it, while clicking a closed slot starts a paid slot expansion that needs confirmation
 * before RequestExpandPetSkillSlots is sent. The lock button toggles the selected slot in
 * nLockSkillList, and the lock cost comes from a formula on the number of locked slots.
 * OnTriggerRemake sends RequestLearnSkill with the selected book's bag index and the template IDs
 * of the locked skills. Leaving the page or cancelling the pet resets the lock list, the skill
 * selection and the book selection.
 */
using System;
using System.Collections.Generic;
using Proto = TELNERIO.Proto;
using TELNERIO.Proto;
using Data;
using Engine.Pool;
using World;
using Module;
using Engine;
using Game.UI;
using World.Item;
using UnityEngine;

namespace Game.GameLogic
{
    public class PetRemakeSkill : PetRemakeCoreBase
    {
        //const代表id，对应策划配置表ID
        const int SKILLMAX = 12;
        /// <summary>
        /// Value of SelSkill when no slot is selected.
        /// </summary>
        const int NO_SELSKILL = -1;
        /// <summary>
        /// Value of SelBookGlobalIndex when no book is selected.
        /// </summary>
        const ushort NO_SELBOOK = ushort.MaxValue;
        const int CONST_ACTIONFORMULA_ID_迷之公式 = 1002;

        PetSkillPage m_Page = null;

        /// <summary>
        /// Slot index of the selected skill, or NO_SELSKILL.
        /// </summary>
        private int SelSkill = 0;
        /// <summary>
        /// Number of slots to expand, kept between the confirmation prompt and its callback.
        /// </summary>
        private int WaitToExtendNum = 0;
        /// <summary>
        /// Slot indexes, not skill IDs, of the locked skills.
        /// </summary>
        List<int> nLockSkillList = new List<int>();
        /// <summary>
        /// Bag global index of the selected book, or NO_SELBOOK.
        /// </summary>
        ushort SelBookGlobalIndex = NO_SELBOOK;  //索引值。
        public PetRemakeSkill()
            : base()
        {
        }

        public void SetPetSkillPage(PetSkillPage page)
        {
            this.m_Page = page;
            this.SetPage(page);
        }

        public override void OnInit()
        {
            base.OnInit();

            // The page gets all SKILLMAX slot rows once at init; later changes only update these
            // rows.
            this.m_Page.RemoveAllSkill();
            AddSkillSlot(true);
        }

        /// <summary>
        /// Pushes an empty row for each of the SKILLMAX slots, either adding it or updating the
        /// existing row.
        /// </summary>
        private void AddSkillSlot(bool _isAdd)
        {
            for (int i = 0; i < SKILLMAX; i++)
            {
                PetSkillListItemData itemData = SimplePool<PetSkillListItemData>.FromPool();
                itemData.slotIndex = i;
                if (_isAdd)
                {
                    this.m_Page.AddSkill(itemData);
                }
                else
                {
                    this.m_Page.UpdateSkill(itemData);
                }
            }
        }



        public override void OnEnter()
        {
            base.OnEnter();

            UpdatePetBookList();
        }

        /// <summary>
        /// Clears locks, skill selection and book selection, so a return to the page starts from
        /// nothing selected.
        /// </summary>
        public override void OnLeave()
        {
            base.OnLeave();

            ClearlSelLockSkillList();

            SelectSkill(NO_SELSKILL);

            SetSelectBookGlobalIndex(NO_SELBOOK);
        }

        /// <summary>
        /// Locks belong to one pet, so they are dropped when the selected pet's info is cleared.
        /// </summary>
        protected override void ClearSelPetInfo()
        {
            base.ClearSelPetInfo();
            ClearlSelLockSkillList();
        }

        protected override void OnCancelSelectPet()
        {
            base.OnCancelSelectPet();

            ClearlSelLockSkillList();

            SelectSkill(NO_SELSKILL);

            SetSelectBookGlobalIndex(NO_SELBOOK);
        }

        private void ClearlSelLockSkillList()
        {
            nLockSkillList.Clear();
            ResetLockConsume();
        }

        //选中导致锁定
        private void AddLockSkill(int _skillIndex)
        {
            // Adding a slot that is already locked does nothing; otherwise the slot row is redrawn
            // with its lock shown.
            if (LockSkill(_skillIndex))
            {
                return;
            }

            nLockSkillList.Add(_skillIndex);

            PetInst _petInst = GetSelectPetInst();

            UpdateOneSkill(_petInst, _skillIndex);
        }

        //取消导致解锁
        private void RemoveLockSkill(int _skillIndex)
        {
            // Only a slot that is locked can be unlocked; its row is then redrawn.
            if (!LockSkill(_skillIndex))
            {
                return;
            }

            nLockSkillList.Remove(_skillIndex);

            PetInst _petInst = GetSelectPetInst();

            UpdateOneSkill(_petInst, _skillIndex);
        }

        /// <summary>
        /// Shows the lock cost for the current number of locked slots.
        /// </summary>
        private void ResetLockConsume()
        {
            string strConsume = string.Format("{0}", GetConsumeValue_LockSkill());
            this.m_Page.SetLockConsume(strConsume);
        }

        private int GetConsumeValue_LockSkill()
        {
            // The formula takes the count of locked slots as its input, so the cost depends only
            // on how many are locked, not which.
            int consumeValue = ActionFormulaData.Instance().GetFormulaResult(CONST_ACTIONFORMULA_ID_迷之公式, nLockSkillList.Count);
            return consumeValue;
        }

        protected override void UpdateSelPetInfo()
        {
            base.UpdateSelPetInfo();

            SetSelectBookGlobalIndex(NO_SELBOOK);

            UpdatePetBookList();
            UpdateSkillAllSlot();
        }

        public void OnTriggerSkill(int _index)
        {
            PetInst _selPetInst = GetSelectPetInst();
            if (_selPetInst == null)
            {
                return;
            }

            // Slots at or beyond the open count are closed; clicking one asks to open every closed
            // slot up to it, for example 6 open slots and a click on slot 8 gives 8 - 6 + 1 = 3.
            int openSlotCount = _selPetInst.GetOpenSkillCount();
            if (_index >= openSlotCount)
            {
                OnTriggerExtendSkill(_index - openSlotCount + 1);
            }
            else
            {
                SelectSkill(_index);
            }

        }

        public void OnTriggerLockButton()
        {
            // Toggles the lock of the selected slot, but only if that slot holds a skill of the
            // selected pet.
            if (SelSkill == -1)
            {
                Log.Error("PetRemakeSkill.OnTriggerLockButton no select skill");
                return;
            }

            //宠物有该技能？
            PetInst _selPetInst = GetSelectPetInst();
            if ( null==_selPetInst)
            {
                return;
            }
            if (SelSkill >= _selPetInst.Skills.Count)
            {
                return;
            }

            if (LockSkill(SelSkill))
            {
                RemoveLockSkill(SelSkill);
            }
            else
            {
                // Locking stops when the limit in CanLockSkill is reached, with a message.
                if (!CanLockSkill())
                {
                    SystemInfoManager.Instance().ShowSystemInfo(9117);
                    return;
                }
                AddLockSkill(SelSkill);
            }

            // The button text and lock cost are refreshed after either a lock or an unlock.
            ResetLockButton();

            ResetLockConsume();
        }

        private bool CanLockSkill()
        {
            PetInst inst = GetSelectPetInst();
            if (null == inst)
            {
                return false;
            }
            // At least one skill must stay unlocked: with 4 skills at most 3 slots can be locked.
            return nLockSkillList.Count < inst.Skills.Count - 1;
        }

        /// <summary>
        /// Slot counts of other pets are ignored; only the selected pet's slots are redrawn.
        /// </summary>
        public void OnPetSkillExtendCountChange(PetInst _petInst)
        {
            if (this._selPetID == _petInst.PetInstID)
            {
                UpdateSkillAllSlot();
            }
        }

        public void OnPetEmptySkillCountChange(PetInst _petInst)
        {
            if (this._selPetID == _petInst.PetInstID)
            {
                UpdateSkillAllSlot();
            }
        }

        private void OnTriggerExtendSkill(int _jumpCount)
        {
            PetInst selPetInst = GetSelectPetInst();
            if (selPetInst == null)
            {
                return;
            }

            // Stored here because the confirmation callback takes no arguments and reads it later.
            WaitToExtendNum = _jumpCount;

            int nMoney = 0;
            int nSMoney = 0;
            GetPetSkillExtendConsume(out nMoney, out nSMoney);
            SystemInfoArgs args = new SystemInfoArgs(1);
            args.SetValue(0, nSMoney);
            // The prompt shows the SMoney cost; the request goes out only if the player confirms.
            SystemInfoManager.Instance().ShowSystemInfo(9122, args, new Callback(ContinueExtendSkill), null);
        }

        /// <summary>
        /// Recomputes the cost at confirm time from WaitToExtendNum and, when pre-checking is on,
        /// refuses if either currency falls short.
        /// </summary>
        private void ContinueExtendSkill()
        {
            PetInst selPetInst = GetSelectPetInst();
            if (selPetInst == null)
            {
                return;
            }

            int nMoney = 0;
            int nSMoney = 0;
            GetPetSkillExtendConsume(out nMoney, out nSMoney);

            if (true== DebugLogic.Instance().GetClientPreCheck())
            {
                if (nMoney > (long)World.AoI.MainPlayer.Instance().GetTotalMoney())
                {
                    SystemInfoManager.Instance().ShowSystemInfo(1005);
                    return;
                }
                if (nSMoney > (long)World.AoI.MainPlayer.Instance().GetTotalSMoney())
                {
                    SystemInfoManager.Instance().ShowSystemInfo(1004);
                    return;
                }
                // When both costs are positive the SMoney amount is logged, since it is assigned
                // last.
                int selType = 0;
                int selNum = (int)EMoneyType.EMT_SMoney;
                if (nMoney > 0)
                {
                    selType = nMoney;
                    selNum = (int)EMoneyType.EMT_Money;
                }
                if (nSMoney > 0)
                {
                    selType = nSMoney;
                    selNum = (int)EMoneyType.EMT_SMoney;
                }
                if (selType > 0)
                {
                    CommercialLogic.Instance().LogConsumeEvent(65029, selType, selNum);
                }
            }

            int nSlotNum = selPetInst.GetSkillExtendCount();

            Proto.C2SS_Pet.RequestExpandPetSkillSlots req = new Proto.C2SS_Pet.RequestExpandPetSkillSlots();
            req.pet_id = this._selPetID;
            // Asks the server to open WaitToExtendNum slots for the selected pet.
            req.operation_num = (ushort)WaitToExtendNum;
            CommManager.Instance().Send(req);
        }

        /// <summary>
        /// Returns false with both costs zero when no pet is selected; otherwise the cost depends
        /// on the slots already expanded and on how many more are asked for.
        /// </summary>
        private bool GetPetSkillExtendConsume(out int nMoney, out int nSMoney)
        {
            nMoney = 0;
            nSMoney = 0;
            PetInst selPetInst = GetSelectPetInst();
            if (selPetInst == null)
            {
                return false;
            }
            int nSlotNum = selPetInst.GetSkillExtendCount();
            ItemLogic.Instance().GetExtendContainerConsume(TELNERIO.Common.ContainerDef.ContainerType.PET_SKILL, nSlotNum, WaitToExtendNum, out nMoney, out nSMoney);
            return true;
        }


        /// <summary>
        /// The old slot is redrawn with SelSkill set to NO_SELSKILL so its row shows as not
        /// selected; then the new slot is drawn selected.
        /// </summary>
        private void SelectSkill(int _skillIndex)
        {
            PetInst pet = GetSelectPetInst();
            if (SelSkill != NO_SELSKILL)
            {
                int _oldSelect = SelSkill;
                SelSkill = NO_SELSKILL;//暂时中止上一个选中
                if (null != pet)
                {
                    UpdateOneSkill(pet, _oldSelect);
                }
            }

            SelSkill = _skillIndex;
            if (SelSkill != NO_SELSKILL && null != pet)
            {
                UpdateOneSkill(pet, SelSkill);
            }

            ResetLockButton();

            UpdateSkillText();
        }

        /// <summary>
        /// Shows the name and texts of the skill in the selected slot, or blanks them when no slot
        /// is selected, the slot is empty or the template is missing.
        /// </summary>
        private void UpdateSkillText()
        {
            bool _isFindSelect = false;
            if (SelSkill != NO_SELSKILL)
            {
                PetInst pet = GetSelectPetInst();
                if ((null!=pet) && (SelSkill < pet.Skills.Count))
                {
                    ushort _selSkill = pet.Skills[SelSkill];
                    SkillTemplate temp = SkillTemplateData.Instance().GetSkillTemplate(_selSkill);
                    if (null != temp)
                    {
                        _isFindSelect = true;
                        this.m_Page.SetSkillName(temp.Name);
                        this.m_Page.SetSkillDesc(temp.Introduction);
                        this.m_Page.SetNextSkillDesc(temp.Summary);
                    }
                }
            }
            if (!_isFindSelect)
            {
                this.m_Page.SetSkillName(string.Empty);
                this.m_Page.SetSkillDesc(string.Empty);
                this.m_Page.SetNextSkillDesc(string.Empty);
            }
        }

        /// <summary>
        /// Same as the last selection returns at once; otherwise the old book row is redrawn
        /// unselected before the new one is drawn selected and its name and description shown.
        /// </summary>
        public void SetSelectBookGlobalIndex(ushort _globalIndex)
        {
            if (SelBookGlobalIndex == _globalIndex)
            {
                return;
            }

            if (SelBookGlobalIndex != NO_SELBOOK)
            {
                ushort oldSel = SelBookGlobalIndex;
                // Cleared first so UpdateOneBook reads the old book as not selected.
                SelBookGlobalIndex = NO_SELBOOK; //暂时中止选中状态
                ItemInst inst = BagManager.Instance().GetItemInstByGlobalIndex(oldSel);
                if (inst != null)
                {
                    UpdateOneBook(inst, true);
                }
            }

            SelBookGlobalIndex = _globalIndex;

            if (SelBookGlobalIndex != NO_SELBOOK)
            {
                ItemInst inst = BagManager.Instance().GetItemInstByGlobalIndex(SelBookGlobalIndex);
                if (inst != null)
                {
                    UpdateOneBook(inst, true);

                    this.m_Page.SetBookName(inst.itemTemplate.Name);
                    this.m_Page.SetBookDesc(inst.itemTemplate.Introduction);
                }
            }
        }

        /// <summary>
        /// Shows unlock for a locked selected slot and lock in every other case.
        /// </summary>
        private void ResetLockButton()
        {
            if (SelSkill == NO_SELSKILL)
            {
                this.m_Page.SetLockButtonText(GlobalStringData.LOCK);
            }
            else
            {
                bool isLock = LockSkill(SelSkill);
                this.m_Page.SetLockButtonText(isLock ? GlobalStringData.UNLOCK : GlobalStringData.LOCK);
            }
        }

        /// <summary>
        /// Redraws all SKILLMAX slots of the selected pet; nothing happens when no pet is selected
        /// or it is no longer found.
        /// </summary>
        private void UpdateSkillAllSlot()
        {
            if (_selPetID != 0)
            {
                PetInst _petInst = PetManager.Instance().GetPetInst(_selPetID);
                if (_petInst == null) return;
                for (int i = 0; i < SKILLMAX; ++i)
                {
                    UpdateOneSkill(_petInst, i);
                }
            }
        }
        /// <summary>
        /// After a skill change the set of learnable books may change, so the book selection is
        /// cleared and the book list rebuilt.
        /// </summary>
        public void OnPetSkillUpdate(PetInst _petInst, int _slotID)
        {
            if (IsCurLogic())
            {
                UpdateOneSkill(_petInst, _slotID);

                if (SelSkill == _slotID)
                {
                    UpdateSkillText();
                }

                SetSelectBookGlobalIndex(NO_SELBOOK);
                UpdatePetBookList();
            }
        }

        /// <summary>
        /// Slots at or beyond the pet's skill count are drawn without a skill template ID.
        /// </summary>
        private void UpdateOneSkill(PetInst _petInst, int _slotID)
        {
            if (_petInst == null)
            {
                return;
            }

            List<ushort> skillList = _petInst.Skills;

            PetSkillListItemData itemData = SimplePool<PetSkillListItemData>.FromPool();
            itemData.slotIndex = _slotID;
            itemData.slotOpen = _slotID < _petInst.GetOpenSkillCount();
            itemData.isSkillLock = LockSkill(_slotID);
            itemData.isSelect = IsSelSkill(_slotID);
            if (_slotID < skillList.Count)
            {
                itemData.skillTemplateID = (ushort)(skillList[_slotID]);
            }
            this.m_Page.UpdateSkill(itemData);
        }


        private bool LockSkill(int _index)
        {
            return nLockSkillList.IndexOf(_index) >= 0;
        }

        private bool IsSelSkill(int _index)
        {
            return _index == SelSkill;
        }

        private bool IsSelBook(ushort _slot)
        {
            return _slot == SelBookGlobalIndex;
        }

        /// <summary>
        /// With pre-checking off every book is allowed; otherwise the book is looked up by bag
        /// global index.
        /// </summary>
        private bool CanLearnSkill(ushort _slot)
        {
            if (DebugLogic.Instance().GetClientPreCheck() == false)
                return true;

            ItemInst inst = BagManager.Instance().GetItemInstByGlobalIndex(_slot);
            if (inst == null)
            {
                return false;
            }
            return CanLearnSkill(inst);
        }

        /// <summary>
        /// Checks whether the selected pet may learn the book's skill, whose template ID is read
        /// from CommonField1 of the book's item template.
        /// </summary>
        private bool CanLearnSkill(ItemInst item, bool bPrompt = true)
        {
            PetInst petInst = GetSelectPetInst();
            if (null == petInst)
                return false;
            SkillTemplate book = SkillTemplateData.Instance().GetSkillTemplate((ushort)item.itemTemplate.CommonField1);
            if (book == null)
            {
                return false;
            }

            List<ushort> learnList = petInst.Skills;
            // A required skill of 0 means no requirement; the loop sets it to 0 once the pet is
            // found to have it.
            ushort needSkillBase = book.GetRequiredSkill(0);
            ushort learnSkillTemplateBase = 0;
            for (int i = 0; i < learnList.Count; ++i)
            {
                learnSkillTemplateBase = (ushort)learnList[i];
                // Empty slots hold 0 and are skipped.
                if (learnSkillTemplateBase == 0)
                {
                    continue;
                }

                if (needSkillBase == learnSkillTemplateBase)
                {
                    needSkillBase = 0;
                }

                // The pet already has exactly this skill.
                if (learnSkillTemplateBase == book.SkillTemplateID)
                {
                    //已掌握
                    if (bPrompt)
                        SystemInfoManager.Instance().ShowSystemInfo(9116);
                    return false;
                }

                SkillTemplate learnSkillTemplate = SkillTemplateData.Instance().GetSkillTemplate(learnSkillTemplateBase);
                if ((null==learnSkillTemplate))
                {
                    continue;
                }
                // The pet already has the same skill base at an equal or higher level: with level
                // 3 known, a level 2 or level 3 book is refused and a level 4 book passes this
                // check.
                if ((learnSkillTemplate.SkillTemplateBase == book.SkillTemplateBase)
                    && (learnSkillTemplate.SkillLevel >= book.SkillLevel))
                {
                    if (bPrompt)
                        SystemInfoManager.Instance().ShowSystemInfo(9116);
                    return false;
                }
            }

            // The required skill was not found among the pet's skills.
            if (needSkillBase != 0)
            {
                if (bPrompt)
                    SystemInfoManager.Instance().ShowSystemInfo(9115);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rebuilds the book list from the bag, keeping only pet books the selected pet can learn,
        /// and notes the first of them.
        /// </summary>
        private void UpdatePetBookList()
        {
            this.m_Page.RemoveAllBook();
            ushort validSelectBook = NO_SELBOOK;
            List<ItemInst> list = BagManager.Instance().Container;
            for (int i = 0; i < list.Count; ++i)
            {
                ItemInst inst = list[i];
                if (inst == null)
                {
                    continue;
                }

                if (inst.itemTemplate == null)
                {
                    continue;
                }
                if (!CheckBookType(inst.itemTemplate))
                {
                    continue;
                }

                if (!CanLearnSkill(inst, false))
                {
                    continue;
                }

                // Remembers the first learnable book in bag order as the default choice.
                if (validSelectBook == NO_SELBOOK)
                {
                    validSelectBook = inst.global_index;
                }

                UpdateOneBook(inst);
            }

            //默认选中第一项
            if (this.SelBookGlobalIndex == NO_SELBOOK && list.Count > 0)
            {
                // With no book selected and a non-empty bag, row 0 is selected and the first
                // learnable book becomes the selection; if none is learnable the selection stays
                // NO_SELBOOK.
                this.m_Page.SelectBook(0);
                SetSelectBookGlobalIndex(validSelectBook);
            }
        }

        /// <summary>
        /// Virtual, so a subclass can change which item templates count as books.
        /// </summary>
        protected virtual bool CheckBookType(ItemTemplate book)
        {
            if (null == book)
            {
                return false;
            }
            return book.IsPetBook();
        }

        /// <summary>
        /// Book changes in the bag are applied only while this logic is the current one.
        /// </summary>
        public void OnPetBookRemove(ushort _slot)
        {
            if (IsCurLogic())
            {
                this.m_Page.RemoveBook(_slot);
            }
        }

        public void OnPetBookUpdate(ItemInst item)
        {
            if (IsCurLogic())
            {
                UpdateOneBook(item, true);
            }
        }

        //生成一个图书list item,并且加入界面的图书列表窗口
        public void OnPetBookAdd(ItemInst item)
        {
            if (IsCurLogic())
            {
                UpdateOneBook(item);
            }
        }

        /// <summary>
        /// Books that are not pet books or cannot be learned are never added or updated; the row is
        /// redrawn when _isUpdate is true and added otherwise.
        /// </summary>
        private void UpdateOneBook(ItemInst item,bool _isUpdate = false)
        {
            if (item == null || item.itemTemplate == null)
            {
                return;
            }

            if (!CheckBookType(item.itemTemplate))
            {
                return;
            }

            if (!CanLearnSkill(item, false))
            {
                return;
            }

            PetBookListItemData itemData = SimplePool<PetBookListItemData>.FromPool();
            itemData.globalIndex = item.global_index;
            itemData.isSelect = IsSelBook(item.global_index);

            if (_isUpdate)
            {
                this.m_Page.UpdateBook(itemData);
            }
            else
            {
                this.m_Page.AddBook(itemData);
            }
        }

        /// <summary>
        /// Needs a selected pet and a selected book; with pre-checking on, the book must be
        /// learnable and the lock cost affordable in SMoney.
        /// </summary>
        public override void OnTriggerRemake()
        {
            PetInst _petInst = GetSelectPetInst();
            if (_petInst == null)
            {
                Module.Log.Error("PetRemakeSkill.OnTriggerRemake no select pet");
                return;
            }

            if (SelBookGlobalIndex == NO_SELBOOK)
            {
                Module.Log.Error("PetRemakeSkill.OnTriggerRemake no select book");
                return;
            }

            if (true == DebugLogic.Instance().GetClientPreCheck())
            {
                if (!CanLearnSkill(SelBookGlobalIndex))
                {
                    return;
                }

                if (GetConsumeValue_LockSkill() > (long)World.AoI.MainPlayer.Instance().GetTotalSMoney())
                {
                    SystemInfoManager.Instance().ShowSystemInfo(1004);
                    return;
                }
            }

            Proto.C2SS_Pet.RequestLearnSkill req = new Proto.C2SS_Pet.RequestLearnSkill();
            req.pet_id = _petInst.PetInstID;
            req.bag_item_slot_id = SelBookGlobalIndex;

            // Locks are sent as skill template IDs taken from the locked slots, and empty slots
            // are skipped even if their index is locked.
            req.lock_skill_list = new List<ushort>();

            List<ushort> skillList = _petInst.Skills;
            for (int i = 0, imax = skillList.Count; i < imax; ++i)
            {
                if ((ushort)(skillList[i])==0)
                {
                    continue;
                }
                if (LockSkill(i))
                {
                    req.lock_skill_list.Add((ushort)(skillList[i]));
                }
            }

            // The lock cost is logged only when it is positive, just before the request is sent.
            int nLockSkillValue = GetConsumeValue_LockSkill();
            if (nLockSkillValue > 0)
            {
                CommercialLogic.Instance().LogConsumeEvent(65030, nLockSkillValue, (int)EMoneyType.EMT_SMoney);
            }
            CommManager.Instance().Send(req);
        }
    }

}
