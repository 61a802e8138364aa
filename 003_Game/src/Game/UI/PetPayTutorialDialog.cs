/*
 * Tutorial dialog with three pet slots. Awake collects each slot's avatar container and greeting
 * button into two lists in the same order. A button click is turned into its slot index and passed
 * to PetPayTutorialLogic, which can fetch the matching container through GetAvatarContainer.
 */
using Engine;
using UnityEngine;
using System.Collections.Generic;
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
    public class PetPayTutorialDialog : Dialog
    {
        //avtarContiner列表
        private List<GameObject> m_avtarContinerList;

        //打招呼按钮
        private List<UIButton> m_buttonList;

        //界面加载的处理
        protected override void Awake()
        {
            base.Awake();
            m_avtarContinerList = new List<GameObject>();
            m_buttonList = new List<UIButton>();

            //寻找按钮,注册回调
            for (int i = 0; i < 3; i++)
            {
                // Child names count from 1 while list positions count from 0, so slot i = 0 reads
                // TargetPos1 and PetPayTutorialItem1.
                GameObject avatarContainer = GetChildObject(string.Format("AvatarContainer/TargetPos{0}", i + 1), true);
                m_avtarContinerList.Add(avatarContainer);

                UIButton button = GetChild<UIButton>(string.Format("PetPayTutorialItem{0}/Button", (i + 1)), true);
                //绑定事件
                if (button != null)
                {
                    EventDelegate.Add(button.onClick, OnButtonClick);
                }
                // The button is added even when null, so each list position stays aligned with the
                // container of the same slot.
                m_buttonList.Add(button);
            }
        }

        private void OnButtonClick()
        {
            UIButton uiButton = UIButton.current;
            if (uiButton == null)
            {
                return;
            }

            // The clicked button's list position is the slot index; for example, the button under
            // PetPayTutorialItem3 gives 2.
            int index = m_buttonList.IndexOf(uiButton);
            if (index == -1)
            {
                return;
            }

            PetPayTutorialLogic.Instance().OnClickButton(index);
        }

        //获得container
        public GameObject GetAvatarContainer(int index)
        {
            if (m_avtarContinerList == null)
            {
                return null;
            }
            // Returns null before Awake has filled the list, and for any index outside 0 to
            // Count-1, which is 0 to 2 after Awake.
            if (index < 0 || index >= m_avtarContinerList.Count)
            {
                return null;
            }
            return m_avtarContinerList[index];
        }
    }
}
