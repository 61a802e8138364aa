/*
 * Announcement panel laid out in a UITable. It shows a text notice, up to two groups of two
 * downloadable ad images, a join-group button and a close button. Awake collects the groups and
 * images in order and hides every group. SetAdImage then shows the group that holds a given image
 * index and loads the image into it. Every visibility change repositions the table, so hidden
 * groups leave no gap.
 */
using UnityEngine;
using Engine.UI;
using Game.GameLogic;
using System.Collections.Generic;

namespace Game.UI
{
	// 公告面板
    public class NotificationDialog : Dialog
    {
        private UILabel m_NotificationLabel;	// 公告标签
		private UITable m_notificationTable;

        private UIButton m_joinGroupButton; // 加入群组
        private List<UIWidget> _adTextureGroupList;
		private List<UIWWWImage> m_adTexture;

        protected override void Awake()
        {
            base.Awake();
			// 公告显示
			m_notificationTable = GetChild<UITable>("NotificationPanel/Container", true);

            m_NotificationLabel = GetChild<UILabel>("NotificationPanel/Container/Info", true);
            m_joinGroupButton = GetChild<UIButton>("JoinGroupButton", true);
            if (m_joinGroupButton != null)
            {
                EventDelegate.Add(m_joinGroupButton.onClick, OnTriggerJoinGroup);
            }

			// 图片展示
			m_adTexture = new List<UIWWWImage>();
			_adTextureGroupList = new List<UIWidget>();

			// Images are appended group by group. With all four present, indices 0 and 1 are
			// AdTextureGroup1/AdItem1 and AdItem2, and indices 2 and 3 are in AdTextureGroup2. A
			// missing group or item shifts every later index down.
			for (int group_index = 0; group_index < 2; group_index++)
			{
				UIWidget _itemGroup = GetChild<UIWidget>("NotificationPanel/Container/AdTextureGroup" + (group_index + 1), true);
				if (_itemGroup == null)
				{
					continue;
				}
				_adTextureGroupList.Add(_itemGroup);

				for (int col_index = 0; col_index < 2; col_index++)
				{
					UIWWWImage adTexture = AddComponentToChild<UIWWWImage>(string.Format("NotificationPanel/Container/AdTextureGroup{0}/AdItem{1}", group_index + 1, col_index + 1), false);
					if (adTexture != null)
					{
						m_adTexture.Add(adTexture);
					}
				}
			}

			UIButton _backBtn = GetChild<UIButton>("Close02",false);
			if (_backBtn != null)
			{
				EventDelegate.Add(_backBtn.onClick, OnBnClickedClose);
			}

			// All ad groups start hidden; only a group that receives an image through SetAdImage
			// becomes visible.
			HideAllImage();
		}

        public void ShowJoinGroupButton(bool show)
        {
            if (m_joinGroupButton != null)
            {
                m_joinGroupButton.isVisible = show;
            }
        }

        private void OnTriggerJoinGroup()
        {
            LoginNotification.Instance().OnTriggerJoinGroup();
        }

		public void HideAllImage()
		{
			// 隐藏广告
			foreach (UIWidget item in _adTextureGroupList)
			{
				item.isVisible = false;
			}

            if (m_notificationTable != null)
            {
                m_notificationTable.Reposition();
            }
        }

        // 设置一张广告
        public void SetAdImage(int index, string strURL, string clickURl)
		{
			// There are two images per group, so index 3 gives group 3 / 2 = 1, the second group.
			// The helpers below ignore out-of-range group or image indices, so a bad index changes
			// nothing.
			ShowImageGroup(index / 2, true);

			UIWWWImage _Image = GetAdImageByIndex(index);
			if (_Image != null)
			{
				// The click target is set before the texture load is started.
				_Image.SetClickUrl(clickURl);
				_Image.SetTexture(strURL);
			}
		}

		private UIWWWImage GetAdImageByIndex(int index)
		{
			if (index < 0 || index >= m_adTexture.Count)
			{
				return null;
			}

			return m_adTexture[index];
		}

		private void ShowImageGroup(int index, bool show)
		{
			// A group index outside the collected groups is ignored without error.
			if (index < 0 || index >= _adTextureGroupList.Count)
			{
				return;
			}

			// 广告显示
			_adTextureGroupList[index].isVisible = show;

            if (m_notificationTable != null)
            {
                m_notificationTable.Reposition();
            }
        }
		


		/// <summary>
		///  设置展示信息
		/// </summary>
		/// <param name="infoStr"></param>
		public void SetNotificationInfo(string infoStr)
		{
			if (m_NotificationLabel != null)
			{
				m_NotificationLabel.text = infoStr;
			}
		}
	}
}
