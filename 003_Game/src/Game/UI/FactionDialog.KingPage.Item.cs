/*
 * Shows one king slot with a role name label, a faction name label and an avatar container object.
 * The component only finds these in Awake and sets text. The container is exposed for other code
 * to attach content to, and nothing here fills it.
 */
using Engine;
using Engine.Utility;
using Engine.UI;
using UnityEngine;
namespace Game.UI
{
    /// <summary>
    /// 帮派国王项
    /// </summary>
    public class FactionKingItem : UIComponent
    {
        // 国王角色名字
        private UILabel _RoleName;
        // 国王所属帮派
        private UILabel _FactionName;
        // 人物图标
        private GameObject _AvatarContainer;


        public FactionKingItem()
        {
            
        }

        protected override void Awake()
        {
            base.Awake();

            _RoleName = GetChild<UILabel>("RoleName", true);
            _FactionName = GetChild<UILabel>("FactionName", true);
            // The container is kept as a plain GameObject, not a UI component, so callers can
            // parent other objects under it.
            _AvatarContainer = GetChildObject("AvatarContainer");
        }

        /// <summary>
        /// 人物容器
        /// </summary>
        public GameObject AvatarContainer
        {
            // Returns null when Awake found no AvatarContainer child, or before Awake has run.
            get { return _AvatarContainer; }
        }

        /// <summary>
        /// 设置国王角色名字
        /// </summary>
        public void SetRoleName(string name)
        {
            if (null != _RoleName)
            {
                _RoleName.text = name;
            }
        }

        /// <summary>
        /// 设置国王所属帮派
        /// </summary>
        public void SetFactionName(string name)
        {
            if (null != _FactionName)
            {
                _FactionName.text = name;
            }
        }
    }
}
