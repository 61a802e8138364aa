/*
 * Keeps the client's red packet list and the send flow in step with the server. Server notices add
 * packets to the shared red packet manager, and take replies remove them. This class is registered
 * as the manager's listener; its add and remove callbacks refresh the quest button and, only while
 * the list dialog is visible, add or remove one row. The list and send dialogs are created lazily
 * once their panel asset has loaded, and their references are dropped again on disposal. Sending
 * stores the chosen amount and count and asks for confirmation; the request goes out only from the
 * confirmation callback.
 */
using System;

namespace Game.GameLogic
{
    public class RedPacketLogic : LogicBase, World.IRedPacketListener
    {
        /// <summary>
        /// Created lazily by Instance(). Creating it also registers the manager listener and the
        /// network handlers, so each construction would register them again.
        /// </summary>
        private static RedPacketLogic s_instance = null;

        private UI.RedPacketListDialog m_listDialog = null;
        private UI.RedPacketSendDialog m_sendDialog = null;

        /// <summary>
        /// Per-packet amount and packet count saved by OnTriggerSendRedPacket. SendRedPacketNet is
        /// called by the confirmation prompt without arguments, so it reads them from here. A
        /// second trigger before the first is confirmed overwrites them.
        /// </summary>
        private int m_totalSMoney = 0;
        private int m_redPacketCount = 0;

        /// <summary>
        /// Nothing here reacts to red packet notices until Instance() has been called once.
        /// </summary>
        public RedPacketLogic()
        {
	        World.WorldSingleton<World.RedPacketManager>.Instance().SetListener(this);
	        PKit.MessageCenter.Instance().Register<TELNERIO.Proto.OS2C_Common.NotifyRedPacket>(OnNetNotifyRedPacket);
	        PKit.MessageCenter.Instance().Register<TELNERIO.Proto.OS2C_Common.ReplyTakeRedPacket>(OnNetReplyTakeRedPacket);
        }

        public static RedPacketLogic Instance()
        {
            return s_instance ?? (s_instance = new RedPacketLogic());
        }
        /// <summary>
        /// The packet is removed locally whatever the result code, so a failed take also drops it
        /// from the list. Any code other than 1 shows a system message.
        /// </summary>
        private void OnNetReplyTakeRedPacket(TELNERIO.Proto.OS2C_Common.ReplyTakeRedPacket result)
        {
	        World.WorldSingleton<World.RedPacketManager>.Instance().RemoveRedPacket(result.ser_id);
	        if (result.result_code == 1)
	        {
	        }
	        else
	        {
                SystemInfoManager.Instance().ShowSystemInfo(9242);
	        }
        }

        /// <summary>
        /// Only hands the payload to the manager; UI changes are made in the listener callbacks,
        /// not here.
        /// </summary>
        private void OnNetNotifyRedPacket(TELNERIO.Proto.OS2C_Common.NotifyRedPacket packet)
        {
            World.WorldSingleton<World.RedPacketManager>.Instance().AddRedPacket(packet.data);
        }

        /// <summary>
        /// The quest button is refreshed even when the list is closed. A row is added only while
        /// the list is visible, because a hidden list is rebuilt in full by ShowAllRedPackets when
        /// it opens.
        /// </summary>
        public void OnRedPacketAdd(World.RedPacketInst inst)
        {
            QuestLogic.Instance().UpdateRedPacketButton();
            if (IsRedPacketListDialogShow())
            {
                ShowOneRedPacket(inst);
            }
        }
        /// <summary>
        /// Rows are keyed by packet ID, so removal needs no lookup of the instance.
        /// </summary>
        public void OnRedPacketRemove(uint redPacketID)
        {
            QuestLogic.Instance().UpdateRedPacketButton();
	        if ( IsRedPacketListDialogShow() )
	        {
                m_listDialog.RemoveRedPacket(redPacketID);
	        }
        }

        public void OnRedPacketUpdate(World.RedPacketInst inst)
        {

        }

        /// <summary>
        /// While no dialog exists, the panel asset is loaded first and OnLoadListProgress opens the
        /// dialog once loading completes. Later calls reuse the existing dialog.
        /// </summary>
        public void OpenRedPacketListDialog()
        {
            if (null == m_listDialog)
            {
                UI.UIAssets.LoadUIPanel("RequestPanel.dat", OnLoadListProgress);
            }
            else
            {
                ShowRedPacketListDialog();
            }
        }
        private void OnLoadListProgress(float progress)
        {
            // Progress below 1 is ignored; the dialog is created only on the completing report.
            if (progress >= 1.0f)
            {
                ShowRedPacketListDialog();
            }
        }
        private void ShowRedPacketListDialog()
        {
            // If creation fails, the method returns quietly and m_listDialog stays null, so the
            // next open starts the load again. The handlers are attached only on creation: opening
            // fills the list, and disposal clears the reference.
            if (null == m_listDialog)
            {
                m_listDialog = UI.UIAssets.CreateDialog<UI.RedPacketListDialog>("RequestPanel.dat", "RedPacketListDialog");
                if (null == m_listDialog)
                {
                    return;
                }
                AddDialog(m_listDialog);
                m_listDialog.openDialogHandle += OnOpenRedPacketListDialog;
                m_listDialog.disposeHandle += OnCloseRedPacketListDialog;
            }
            m_listDialog.Show();
        }
        private void OnOpenRedPacketListDialog()
        {
            ShowAllRedPackets();
        }
        private void OnCloseRedPacketListDialog()
        {
            // Clearing the reference makes the next OpenRedPacketListDialog reload the panel and
            // recreate the dialog.
            m_listDialog = null;
        }
        /// <summary>
        /// If the manager no longer knows the packet, its stale row is removed and no request is
        /// sent. Otherwise a take request is sent, and its reply is handled by
        /// OnNetReplyTakeRedPacket.
        /// </summary>
        public void OnTriggerGetRedPacket(uint redPacketID)
        {
            World.RedPacketInst inst = World.WorldSingleton<World.RedPacketManager>.Instance().GetRedPacket(redPacketID);
            if (null == inst)
            {
                if (null != m_listDialog)
                {
                    m_listDialog.RemoveRedPacket(redPacketID);
                }
                return;
            }
            TELNERIO.Proto.C2OS_Common.RequestTakeRedPacket packet = new TELNERIO.Proto.C2OS_Common.RequestTakeRedPacket();
	        packet.ser_id = redPacketID;
	        World.CommManager.Instance().Send(packet);
        }
        private void ShowAllRedPackets()
        {
	        if ( !IsRedPacketListDialogShow() )
	        {
		        return;
	        }

	        // Clearing first lets the full list be rebuilt without duplicating rows added while it
	        // was open.
	        m_listDialog.RemoveAllRedPackage();

            var redpackets = World.WorldSingleton<World.RedPacketManager>.Instance().allRedPacket;
            foreach (var pair in redpackets)
            {
                World.RedPacketInst inst = pair.Value;
                ShowOneRedPacket(inst);
            }
        }
        private void ShowOneRedPacket(World.RedPacketInst inst)
        {
	        // Item data comes from a shared pool and is handed to the dialog. The icon table is
	        // indexed by packet type, so the type must be a valid index into it.
	        UI.RedPacketListItemData itemData = Engine.Pool.SimplePool<UI.RedPacketListItemData>.FromPool();
	        itemData.redPacketID = inst.redPacketID;
	        itemData.redPacketIcon = Data.GlobalStringData.RED_PACKET_SPRITE[inst.redPacketType];
	        itemData.redPacketText = GetRedPacketText(inst);
	        m_listDialog.AddRedPacket(itemData);
        }
        /// <summary>
        /// The text depends on the packet type. Type 1 needs exactly one role name and fills in the
        /// name, count, the type's display name and the bound amount. Type 2 needs exactly two
        /// names, and type 3 at least two, joined into one string. Any other name count or type is
        /// logged and gives an empty string, and ShowOneRedPacket still adds the row with that
        /// empty text.
        /// </summary>
        private string GetRedPacketText(World.RedPacketInst inst)
        {
	        string content = string.Empty;
	        switch ( inst.redPacketType )
	        {
		        case 1:
		        {
			        if ( inst.roleName.Count != 1 )
			        {
				        Module.Log.Error("RedPacketLogic.GetRedPacketText normal invalid count:" + inst.roleName.Count);
				        return content;
			        }
			        content = string.Format(Data.GlobalStringData.RED_PACKET_CONTENT[inst.redPacketType], inst.roleName[0], inst.redPacketCount, Data.GlobalStringData.RED_PACKET_NAME[inst.redPacketType],inst.bindSMoney);
		        }
			        break;
		        case 2:
		        {
			        if ( inst.roleName.Count != 2 )
			        {
				        Module.Log.Error( "RedPacketLogic.GetRedPacketText couple invalid count:" + inst.roleName.Count );
				        return content;
			        }
			        content = string.Format( Data.GlobalStringData.RED_PACKET_CONTENT[inst.redPacketType], inst.roleName[0], inst.roleName[1], inst.redPacketCount );
		        }
			        break;
		        case 3:
		        {
			        if ( inst.roleName.Count < 2 )
			        {
				        Module.Log.Error( "RedPacketLogic.GetRedPacketText brotherhood invalid count:" + inst.roleName.Count );
				        return content;
			        }
			        content = string.Format( Data.GlobalStringData.RED_PACKET_CONTENT[inst.redPacketType], World.TextParser.ConnectText(inst.roleName.ToArray()), inst.redPacketCount );
		        }
			        break;
		        default:
			        Module.Log.Error("RedPacketLogic.GetRedPacketText unhandle type:" + inst.redPacketType);
			        break;
	        }
	        return content;
        }
        private bool IsRedPacketListDialogShow()
        {
            return null != m_listDialog && m_listDialog.IsShow();
        }

        /// <summary>
        /// Same lazy loading as the list dialog, but using the confirm panel asset.
        /// </summary>
        public void OpenRedPacketSendDialog()
        {
            if (null == m_sendDialog)
            {
                UI.UIAssets.LoadUIPanel("ConfirmPanel.dat", OnLoadSendProgress);
            }
            else
            {
                ShowRedPacketSendDialog();
            }
        }
        private void OnLoadSendProgress(float progress)
        {
            if (progress >= 1.0f)
            {
                ShowRedPacketSendDialog();
            }
        }
        private void ShowRedPacketSendDialog()
        {
            if (null == m_sendDialog)
            {
                m_sendDialog = UI.UIAssets.CreateDialog<UI.RedPacketSendDialog>("ConfirmPanel.dat", "RedPacketSendDialog");
                if (null == m_sendDialog)
                {
                    return;
                }
                AddDialog(m_sendDialog);
                m_sendDialog.openDialogHandle += OnOpenRedPacketSendDialog;
                // Closing only clears the input, while the reference is dropped on disposal, so a
                // closed but undisposed dialog is reused by the next open.
                m_sendDialog.closeDialogHandle += OnCloseRedPacketSendDialog;
                m_sendDialog.disposeHandle += OnDestroyRedPacketSendDialog;
            }
            m_sendDialog.Show();
        }
        private void OnOpenRedPacketSendDialog()
        {
            UpdateOwnSMoney();
        }
        private void OnCloseRedPacketSendDialog()
        {
            m_sendDialog.ClearInput();
        }
        private void OnDestroyRedPacketSendDialog()
        {
            m_sendDialog = null;
        }
        /// <summary>
        /// Writes the main player's current amount into the send dialog. It does nothing unless
        /// that dialog is visible, so it can be called whenever the amount changes.
        /// </summary>
        public void UpdateOwnSMoney()
        {
            if (null == m_sendDialog || !m_sendDialog.IsShow())
            {
                return;
            }

            m_sendDialog.SetOwnSMoney(World.AoI.MainPlayer.Instance().GetSMoney().ToString());
        }
        /// <summary>
        /// A zero amount or count is ignored. The cost is amount times count: for example, 100 per
        /// packet and 5 packets give 500. The minimum and balance checks run only with client
        /// pre-check enabled. If the checks pass, the values are stored and a confirmation message
        /// showing the cost is raised, with SendRedPacketNet as its callback.
        /// </summary>
        public void OnTriggerSendRedPacket(int totalSMoney, int count)
        {
	        if ( 0 == totalSMoney || 0 == count )
	        {
		        return;
	        }

            int cost = totalSMoney * count;
	        if ( DebugLogic.Instance().GetClientPreCheck() )
	        {
		        if (cost < Data.GlobalValueData.RED_PACKET_MIN)
		        {
			        World.SystemInfoArgs args =new World.SystemInfoArgs(1);
			        args.SetValue(0, Data.GlobalValueData.RED_PACKET_MIN);
                    SystemInfoManager.Instance().ShowSystemInfo(9240, args);
			        return;
		        }

		        if ( cost > World.AoI.MainPlayer.Instance().GetSMoney() )
		        {
                    SystemInfoManager.Instance().ShowSystemInfo(1004);
			        return;
		        }
	        }

	        m_totalSMoney = totalSMoney;
	        m_redPacketCount = count;

	        World.SystemInfoArgs arg2 = new World.SystemInfoArgs(1);
	        arg2.SetValue(0, cost );
            SystemInfoManager.Instance().ShowSystemInfo(9258, arg2, SendRedPacketNet);
        }
        private void SendRedPacketNet()
        {
	        // Builds the request from the values stored at trigger time; the count is cast to uint
	        // for the packet field.
	        TELNERIO.Proto.C2OS_Common.RequestGiveRedPacket packet = new TELNERIO.Proto.C2OS_Common.RequestGiveRedPacket();
	        packet.bind_smoney = m_totalSMoney;
	        packet.count = (uint)m_redPacketCount;
	        World.CommManager.Instance().Send(packet);
        }

    }
}
