/*
 * Combines several SystemButtonCore members under one group button: the group is shown if any
 * member is shown, hidden only if every member is hiding, and has a red point if a shown member
 * has one. MakeDirty from a member sets a flag that the next Update turns into a single refresh
 * through SystemButtonLogic.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.UI;
using Data;
using World;
using Module;

namespace Game.GameLogic
{
    public class SystemButtonCoreGroup
    {
        /// <summary>
        /// Must be set before UpdateSystemButtonData, which writes it as the system ID and loads
        /// the group's template with it.
        /// </summary>
        public ushort groupID;
        List<SystemButtonCore> _subLogicList = new List<SystemButtonCore>();

        SystemButtonTemplate _template;

        bool _needUpdate;

        public SystemButtonCoreGroup()
        {

        }

        /// <summary>
        /// 如果存在子节点，如果任意一个节点都需要显示红点，那么父节点也显示红点
        /// </summary>
        protected virtual bool IsShowRedPoint()
        {
            foreach (SystemButtonCore core in _subLogicList)
            {
                // A member's red point counts only while that member itself is shown.
                if (core.IsShowButton() && core.IsShowRedPoint())
                {
                    return true;
                }
            }
            return false;
        }

        public void AddSubLogic(SystemButtonCore logic)
        {
            if (_subLogicList != null)
            {
                logic.SetGroup(this);
                _subLogicList.Add(logic);
            }
        }

        public void MakeDirty()
        {
            _needUpdate = true;
        }

        public void Update(float deltaTime)
        {
            if (_needUpdate)
            {
                // Clearing the flag first means several MakeDirty calls before one Update lead to
                // a single refresh.
                _needUpdate = false;
                SystemButtonLogic.Instance().UpdateOneSystemGroup(this);
            }
        }

        /// <summary>
        /// 是否有子节点
        /// </summary>
        public bool HasSubLogic()
        {
            // True only with two or more members; a group of one counts as having no sub logic.
            return _subLogicList.Count > 1;
        }

        /// <summary>
        /// 如果任意节点需要显示，则组显示
        /// </summary>
        public bool IsShowButton()
        {
            foreach (SystemButtonCore core in _subLogicList)
            {
                if (core.IsShowButton()) { return true; }
            }
            return false;
        }

        public void UpdateSystemButtonData(SystemButtonItemData data)
        {
            data.systemID = groupID;
            if (_template == null)
            {
                // The template is looked up once and kept; a failed lookup is logged and retried
                // on the next call.
                _template = SystemButtonData.Instance().GetSystemButton(groupID);
            }
            if (_template == null)
            {
                Log.Error("SystemButtonCoreGroup.UpdateSystemButtonData no main template:" + groupID);
                return;
            }

            if (IsHiding())
            {
                data.normalPath = string.Empty;
                data.hoverPath = string.Empty;
                data.showRedPoint = false;
            }
            else
            {
                data.normalPath = _template.Resource;
                data.hoverPath = _template.Icon;
                data.showRedPoint = IsShowRedPoint();
            }
        }

        /// <summary>
        /// 所有的全部隐藏，则当前的也隐藏
        /// </summary>
        protected bool IsHiding()
        {
            // An empty group counts as hiding, because the loop finds no member that is not.
            foreach(SystemButtonCore core in _subLogicList)
            {
                if (!core.IsHiding())
                {
                    return false;
                }
            }
            return true;
        }
    }
}
