/*
 * Base logic for one system button: its table template decides visibility from the player's level
 * and finished quests, subclasses override the click and the red point, and the group it belongs
 * to can be marked dirty so it refreshes the shared button data on its next Update.
 */
using UnityEngine;
using Data;
using World;
using AoI = World.AoI;
using Game.UI;

namespace Game.GameLogic
{
    public class SystemButtonCore
    {
        /// <summary>
        /// Static, so setting it shows every button that has a template, bypassing the level and
        /// quest checks.
        /// </summary>
        public static bool forceShowButton = false;

        protected int _systemID;
        protected SystemButtonTemplate _template;

        bool _isHiding;

        SystemButtonCoreGroup _group;

        public SystemButtonCore(int systemID)
        {
            _systemID = systemID;
            _template = SystemButtonData.Instance().GetSystemButton(_systemID);
        }

        public int GetSystemID()
        {
            return _systemID;
        }

        public virtual bool IsShowRedPoint()
        {
            return false;
        }

        public bool IsHiding()
        {
            return _isHiding;
        }

        /// <summary>
        /// 可以屏蔽强制显示的按钮
        /// 如果 forceShowButton 设置为 true，则强制显示按钮，不走条件判定
        /// </summary>
        public virtual bool IsShowButton()
        {
            // Order matters: a missing template hides the button even when forced, and the level
            // gate comes before the quests, so with ActiveLevel 30 a level 29 player never sees
            // it.
            if (_template == null)
            {
                return false;
            }
            else if(forceShowButton)
            {
                return true;
            }

            else if (_template.ActiveLevel > AoI.MainPlayer.Instance().GetLevel())
            {
                return false;
            }


            // 需要条件完成才显示，条件未设置则显示
            System.Collections.Generic.List<ushort> lists = _template.GetQuestIDList();
            if (lists.Count == 0)
            {
                return true;
            }
            else
            {
                //显示列表中任意一个完成即可
                foreach (ushort questID in lists)
                {
                    if (QuestDataManager.Instance().IsQuestFinish(questID))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// 主控按钮的显示隐藏会影响子按钮的组信息
        /// </summary>
        public void SetHiding(bool state)
        {
            // Only stores the flag; it does not mark the group dirty, so callers use
            // MakeGroupDirty when the change must show.
            if (_isHiding == state)
            {
                return;
            }
            _isHiding = state;
        }

        /// <summary>
        /// 子按钮自己更新自己的界面数据
        /// </summary>
        public void UpdateSystemButtonData(SystemButtonItemData data)
        {
            if (_template == null)
            {
                return;
            }
            data.systemID = _systemID;
            // Hidden buttons get empty paths and no red point, and isSubButton keeps whatever the
            // caller set.
            if (_isHiding)
            {
                data.normalPath = string.Empty;
                data.hoverPath = string.Empty;
                data.showRedPoint = false;
            }
            else
            {
                data.isSubButton = true;
                data.normalPath = _template.Resource;
                data.hoverPath = _template.Icon;
                data.showRedPoint = IsShowRedPoint();
            }
        }

        public virtual void OnTriggerClick()
        {
            SystemInfoManager.Instance().ShowSystemInfo((int)SystemFuncType.PI_DEFAULT_FUNC);
        }

        public void SetGroup(SystemButtonCoreGroup group)
        {
            _group = group;
        }

        public void MakeGroupDirty()
        {
            if (_group != null)
            {
                _group.MakeDirty();
            }
        }
    }
}
