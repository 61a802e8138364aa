/*
 * Runs the fate hunting page on top of a bag page. It has five hunt points, each with an NPC icon,
 * a cost label, an active highlight and a call button, plus labels for money, shared money and
 * remaining count and buttons for auto sale and auto hunt. Each per-point list is filled
 * independently, so a missing child shortens only its list. Icon, call and auto-hunt clicks go to
 * FateLogic, and auto sale goes to FateBagLogic. The logic then updates the page through the
 * highlight setters, the NPC and cost setters and the label setters.
 */
using Engine.UI;
using LitJson;
using System.Collections.Generic;
using System;
using UnityEngine;

namespace Game.UI
{
    public class FateHuntPage : FateBagPage
    {
        /// <summary>
        /// Number of hunt points; it sizes the Awake loop and the two highlight loops.
        /// </summary>
        const int HUNT_POINT_COUNT = 5;

        /// <summary>
        /// These four lists share positions only when every child exists; a missing NPC3 icon would
        /// make NPC4's icon index 2 while its cost label stays at 3.
        /// </summary>
        List<UIItemSlot> _npcIconList = null;
        List<UILabel> _consumeValueList = null;
        List<UIWidget> _npcActiveStateList = null;
        List<UIButton> _npcCallStateList = null;
        // 金币
        UILabel _moneyLabel = null;
        // 友情点
        UILabel _shareMoneyLabel = null;
        UILabel _remainCountLabel = null;
        UIButton _autoSaleBtn = null;
        UIButton _autoHuntBtn = null;

        public FateHuntPage()
        {

        }

        protected override void Awake()
        {
            base.Awake();
            _npcIconList = new List<UIItemSlot>();
            _consumeValueList = new List<UILabel>();
            _npcActiveStateList = new List<UIWidget>();
            _npcCallStateList = new List<UIButton>();
            for(int i = 0; i < HUNT_POINT_COUNT; i++)
            {
                UIItemSlot pointIcon = AddComponentToChild<UIItemSlot>("NPC" + (i + 1));
                if(pointIcon != null)
                {
                    _npcIconList.Add(pointIcon);
                    // All icons share OnTriggerNPCIcon, which finds the clicked icon by its
                    // position in _npcIconList.
                    EventDelegate.Add(pointIcon.onClick, OnTriggerNPCIcon);
                }
                UILabel pointConsume = GetChild<UILabel>("Consume" + (i + 1));
                if(pointConsume != null)
                {
                    _consumeValueList.Add(pointConsume);
                }

                UIWidget npcActiveState = GetChild<UIWidget>("ActiveNPC" + (i + 1));
                if(npcActiveState != null)
                {
                    _npcActiveStateList.Add(npcActiveState);
                }

                UIButton npcCallState = GetChild<UIButton>("CallNPCButton" + (i + 1));
                if(npcCallState != null)
                {
                    // All call buttons share a handler that does not say which one was pressed;
                    // FateLogic decides what is called.
                    EventDelegate.Add(npcCallState.onClick, OnTriggerNPCCall);
                    _npcCallStateList.Add(npcCallState);
                }
            }
            _moneyLabel = GetChild<UILabel>("Money");
            _shareMoneyLabel = GetChild<UILabel>("SMoney");
            _remainCountLabel = GetChild<UILabel>("RemainCount");
            _autoSaleBtn = GetChild<UIButton>("AutoSale");
            _autoHuntBtn = GetChild<UIButton>("AutoHunt");
            if(_autoHuntBtn != null)
            {
                EventDelegate.Add(_autoHuntBtn.onClick, OnTriggerAutoHuntFate);
            }

            if(_autoSaleBtn != null)
            {
                EventDelegate.Add(_autoSaleBtn.onClick, OnTriggerAutoSaleHuntFate);
            }
        }

        /// <summary>
        /// 选中要通过召唤获取的命运
        /// </summary>
        /// <param name="idx"></param>
        public void SetCallNPCIndex(int idx)
        {
            // Only the button at idx stays visible. For example idx 2 shows the third call button,
            // while idx -1 or 5 hides all of them; entries past the list length are skipped.
            for(int i = 0; i < HUNT_POINT_COUNT; i++)
            {
                if(i >= _npcCallStateList.Count)
                {
                    continue;
                }
                _npcCallStateList[i].isVisible = i == idx;
            }
        }
        /// <summary>
        /// 点亮命运的NPC
        /// </summary>
        /// <param name="idx"></param>
        public void SetActiveNPCIndex(int idx)
        {
            // Uses the same single-highlight rule as SetCallNPCIndex, applied to the active
            // markers.
            for(int i = 0; i < HUNT_POINT_COUNT; i++)
            {
                if(i >= _npcActiveStateList.Count)
                {
                    continue;
                }
                _npcActiveStateList[i].isVisible = i == idx;
            }
        }

        void OnTriggerNPCCall()
        {
            GameLogic.FateLogic.Instance().RequestCallNPC();
        }

        public void SetConsume(int idx, string val)
        {
            UILabel consume = GetConsume(idx);
            if(consume == null)
            {
                return;
            }
            // GetConsume has already logged an out-of-range index, so here the value is simply
            // dropped.
            consume.text = val;
        }

        public void SetRemainCount(string val)
        {
            if(_remainCountLabel != null)
            {
                _remainCountLabel.text = val;
            }

        }

        public void SetMoney(string val)
        {
            if(_moneyLabel != null)
            {
                _moneyLabel.text = val;
            }
        }

        public void SetSMoney(string val)
        {
            if(_shareMoneyLabel != null)
            {
                _shareMoneyLabel.text = val;
            }
        }

        /// <summary>
        /// Auto sale belongs to the bag logic, not FateLogic, because it acts on bag contents.
        /// </summary>
        void OnTriggerAutoSaleHuntFate()
        {
            GameLogic.FateBagLogic.Instance().RequestAutoSaleFate();
        }

        void OnTriggerAutoHuntFate()
        {
            GameLogic.FateLogic.Instance().OnTriggerAutoHunt();
        }

        void OnTriggerNPCIcon()
        {
            UIItemSlot slot = UIItemSlot.current;
            if(slot == null)
            {
                return;
            }
            // A negative result means the clicked slot is not one of this page's NPC icons.
            int idx = _npcIconList.IndexOf(slot);
            if(idx < 0)
            {
                return;
            }
            // The index is the icon's list position, which matches hunt point i only when every
            // earlier NPC icon was found.
            GameLogic.FateLogic.Instance().OnTriggerNPC(idx);
        }

        /// <summary>
        /// 设置NPCIcon及数量
        /// </summary>
        /// <param name="idx"></param>
        /// <param name="icon"></param>
        public void SetNPCInfo(int idx, string icon, string count)
        {
            // Icon and count are set together; SetNPCIcon below changes only the icon and leaves
            // the count as it was.
            UIItemSlot npc = GetNPCIcon(idx);
            if(npc == null)
            {
                return;
            }
            npc.SetIcon(icon);
            npc.SetCount(count);
        }

        /// <summary>
        /// 设置NPCIcon
        /// </summary>
        /// <param name="idx"></param>
        /// <param name="icon"></param>
        public void SetNPCIcon(int idx, string icon)
        {
            UIItemSlot npc = GetNPCIcon(idx);
            if(npc == null)
            {
                return;
            }
            npc.SetIcon(icon);
        }

        UIItemSlot GetNPCIcon(int idx)
        {
            // An index at or past Count is logged with its value and returns null, so the setters
            // skip it.
            if(idx >= _npcIconList.Count)
            {
                Module.Log.Error("FateHuntPage.GetNPCIcon index out of range:" + idx);
                return null;
            }
            return _npcIconList[idx];
        }

        UILabel GetConsume(int idx)
        {
            // Same range check as GetNPCIcon, applied to the cost labels.
            if(idx >= _consumeValueList.Count)
            {
                Module.Log.Error("FateHuntPage.GetConsume index out of range:" + idx);
                return null;
            }
            return _consumeValueList[idx];
        }

        public override void Clear()
        {
            // Only the base reset runs, so labels and highlights here keep their last values.
            base.Clear();
        }
    }
}
