/*
 * Statistics overlay that writes frame rate and network receive and send rates into one label
 * every half second. Awake registers the static instance and wires the label's button to hide the
 * panel. Start turns on statistics collection in CommManager, which LateUpdate then reads while
 * the label exists.
 */
using UnityEngine;
using Engine;
using Engine.UI;
using Engine.Utility;

using System.Text;

using World;

namespace Game.UI
{
    /// <summary>
    /// FPS(每秒帧率)、MPS(每秒消息包数)
    /// </summary>
    class StatsPanel : UIComponent
    {


        const float FpsUpdateInterval = 0.5f;
        /// <summary>
        /// Set in Awake, so Instance returns null until a panel has woken, and the last panel to
        /// wake wins.
        /// </summary>
        private static StatsPanel s_Instance;



        float m_fFpsNextTime = 0;
        UILabel m_left;
        UIButton copy;
        CommManager comm = null;
        int m_fUpdateFpsFrames = 0;
        StringBuilder fps = new StringBuilder(512);

        public static StatsPanel Instance()
        {
            return s_Instance;
        }
        protected override void Awake()
        {
            base.Awake();
            s_Instance = this;
            m_left = GetChild<UILabel>("Text", true);
            copy = GetChild<UIButton>("Text", true);
            EventDelegate.Add(copy.onClick, OnclickCopy);
        }
        void Start()
        {
            comm = CommManager.Instance();
            comm.SetStatsOpen(true);
        }

        void LateUpdate()
        {
            if (m_left == null)
            {
                return;
            }

            UpdateFps();

        }

        void UpdateFps()
        {
            m_fUpdateFpsFrames++;

            m_fFpsNextTime += Time.unscaledDeltaTime;
            if (m_fFpsNextTime >= FpsUpdateInterval)
            {
                // Frame rate is frames over elapsed unscaled time: 31 frames in 0.52 s gives about
                // 59.6 FPS. Unscaled time keeps the figure independent of Time.timeScale.
                float fps = m_fUpdateFpsFrames / m_fFpsNextTime;
                this.fps.Length = 0;
                this.fps.AppendFormat("Graphics:    {0:0.0} FPS\n\n", fps);

                this.fps.Append("\nNetwork:\n\n");
                // Byte counts from CommManager are divided by 1024 for the KB figures.
                this.fps.AppendFormat("  Recv  {0:0.00} KB/s  {1:0.} MSG/s\n", comm.GetRecvBytes() / 1024f, comm.GetRecvPackets());
                this.fps.AppendFormat("  Send  {0:0.00} KB/s\n", comm.GetSentBytes() / 1024f);
                m_left.text = this.fps.ToString();
                m_fUpdateFpsFrames = 0;
                m_fFpsNextTime = 0f;
            }
        }

        void OnclickCopy()
        {
            ShowPanel(false);
        }

        public void ShowPanel(bool show)
        {
            gameObject.SetActive(show);
        }

        public void TogglePanel()
        {
            ShowPanel(!gameObject.activeSelf);
        }
    }
}
