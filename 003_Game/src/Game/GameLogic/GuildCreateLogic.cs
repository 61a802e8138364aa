/*
 * Drives guild creation on the client, from opening the creation panel and checking the chosen
 * name and side to sending the build request and reacting to the server's confirmation. A shared
 * instance registers for the build notification when it is constructed. Opening either dialog
 * loads its panel asynchronously the first time and reuses the dialog afterwards. When the
 * creation cost cannot be met, the name and side are kept in fields so that OnBuyFinish can repeat
 * the attempt after an automatic purchase.
 */
using System;
using World;
using World.AoI;
using PKit;
using TELNERIO.Proto;
using World.Guild;
namespace Game.GameLogic
{
    public class GuildCreateLogic:LogicBase,IAutoBuyListener
    {
        #region 静态成员变量
        private const ushort CONSUME_ID=3;
        /// <summary>
        /// Created lazily by Instance(); the constructor registers the NotifyBuildMG handler, so
        /// server confirmations are only received once Instance() or the constructor has run.
        /// </summary>
        private static GuildCreateLogic mInstance=null;
        #endregion
        #region 成员变量
        private UI.GuildCreateDialog mCreateDialog=null;
        private string mGuildName;
        private bool mJoinJustice;
        #endregion
        #region 构造函数
        public GuildCreateLogic()
            : base()
        {
            MessageCenter.Instance().Register<TELNERIO.Proto.OS2C_MG.NotifyBuildMG>(OnNotifyBuildMGHandler);
        }
        public static GuildCreateLogic Instance()
        {
            if (GuildCreateLogic.mInstance == null)
            {
                mInstance = new GuildCreateLogic();
            }
            return mInstance;
        }

        /// <summary>
        /// Runs when the server confirms the new guild: it records the guild under the main
        /// player's role ID, closes the creation panel, switches to the guild view, and shows
        /// message 8206 with the guild name as its only argument.
        /// </summary>
        private void OnNotifyBuildMGHandler(TELNERIO.Proto.OS2C_MG.NotifyBuildMG obj)
        {
            GuildDataManager.Instance().SetGuildData(obj.mg_id,obj.mg_name,MainPlayer.Instance().GetRoleID());
            CloseGuildCreate();
            GuildLogic.Instance().OnJoinGuild();
            GuildLogic.Instance().OpenGuildDialog();
            SystemInfoArgs arg = new SystemInfoArgs(1);
            arg.SetValue(0, obj.mg_name);
            SystemInfoManager.Instance().ShowSystemInfo(8206, arg);
            GuildLogic.Instance().MakeRedPointChange();
        }
        #endregion 
        #region 公共方法
        public void OpenGuildCreateDialog()
        {
            if (mCreateDialog == null)
            {
                // The dialog is only built once the panel load reports progress of 1.0 or more,
                // through LoadCompleted.
                UI.UIAssets.LoadUIPanel("GuildPanel.dat", LoadCompleted);
            }
            else
            {
                InitDialog();
            }
        }
        #endregion
        #region 私有方法
        private void CloseGuildCreate()
        {
            if (mCreateDialog != null)
            {
                mCreateDialog.Close();
            }
        }
        private void LoadCompleted(float process)
        {
            if (process >= 1.0)
            {
                InitDialog();
            }
        }
        private void InitDialog()
        {
            if (mCreateDialog == null)
            {
                mCreateDialog=UI.UIAssets.CreateDialog<UI.GuildCreateDialog>("GuildPanel.dat", "GuildCreateDialog");
                AddDialog(mCreateDialog);
                // Handlers are attached only when the dialog is created, so they are not added
                // twice on later opens.
                mCreateDialog.closeDialogHandle += OnCloseGuildCreateDialog;
                mCreateDialog.disposeHandle += OnDispose;
            }
            mCreateDialog.Show();
            UI.GUIDialogManager.Instance().AddDialog(mCreateDialog,true);
            InitCreateDialog();
        }
        private void OnCloseGuildCreateDialog()
        {
            if (mCreateDialog != null)
            {
                mCreateDialog.SetGuildName(string.Empty);
            }
        }
        private void OnDispose()
        {
            // Clearing the field makes the next OpenGuildCreateDialog load the panel and build a
            // new dialog.
            mCreateDialog = null;
        }
        private void InitCreateDialog()
        {
            if (mCreateDialog == null)
            {
                return;
            }
            // The sign of the faction level decides which side is ticked and enabled. For example,
            // with a level of 3, Justice is ticked and enabled while Evil is unticked and
            // disabled. With a level of 0, both sides are enabled and neither is ticked.
            short faction = MainPlayer.Instance().GetFactionLevel();
            mCreateDialog.SetJoinJusticeCheck(faction > 0);
            mCreateDialog.SetJoinEvilCheck(faction < 0);
            mCreateDialog.EnableJoinJustice(faction >= 0);
            mCreateDialog.EnableJoinEvil(faction <= 0);
            mCreateDialog.SetCreateDesc(Data.GlobalStringData.GUILD_CREATE_DESC);
        }
        public bool CheckGuildName(string guildName)
        {
            // Checks only run when client pre-checks are on; otherwise any name, including null,
            // passes. Every failure shows the same message, 8205.
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                if (string.IsNullOrEmpty(guildName))
                {
                    SystemInfoManager.Instance().ShowSystemInfo(8205);
                    return false;
                }
                guildName = guildName.Trim();
                if (string.IsNullOrEmpty(guildName))
                {
                    SystemInfoManager.Instance().ShowSystemInfo(8205);
                    return false;
                }
                if (!StringValidateManager.Instance().CheckLiteral(guildName, GameConfig.LANG))
                {
                    SystemInfoManager.Instance().ShowSystemInfo(8205);
                    return false;
                }

                if (!StringValidateManager.Instance().CheckForbiddenWord(guildName))
                {
                    SystemInfoManager.Instance().ShowSystemInfo(8205);
                    return false;
                }
            }
            return true;
        }
        public void OnTriggerCreateGuild(string guildName, bool joinJustice)
        {
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                if (!CheckGuildName(guildName))
                {
                    return;
                }

                //阵营是中立的，可以任意选择，
                //阵营不是中立的，只能选择与自己相同或注册阵营为中立的阵营
                if (MainPlayer.Instance().GetFactionLevel() != 0)
                {
                    // A product below zero means the chosen side has the opposite sign to the
                    // player's faction. For example, a level of -2 with Justice chosen gives 1 *
                    // -2 = -2, so the request is rejected with 8202.
                    int join = joinJustice ? 1 : -1;
                    if (join * MainPlayer.Instance().GetFactionLevel() < 0)
                    {
                        SystemInfoManager.Instance().ShowSystemInfo(8202);
                        return;
                    }
                }

                Data.GlobalConfigTemplate globalTemplate = Data.GlobalConfigData.Instance().GetCurConfigTemplate();
                if (globalTemplate != null)
                {
                    // The length is checked on the name as passed in; trimming only happens just
                    // before sending.
                    if (!World.StringValidateManager.Instance().CheckLength(guildName, globalTemplate.MinGuildNameLength, globalTemplate.MaxGuildNameLength, GameConfig.LANG))
                    {

                        SystemInfoManager.Instance().ShowSystemInfo(8205);
                        return;
                    }
                }
                Data.ConsumeTemplate createTemplate = Data.ConsumeTemplateData.Instance().GetConsumeTemplate(CONSUME_ID);
                if(createTemplate!=null)
                {
                     // The name and side are stored before CanConsume so that OnBuyFinish can
                     // retry with them if an automatic purchase is needed.
                     mGuildName=guildName;
                     mJoinJustice=joinJustice;
                    if (!AutoBuyLogic.Instance().CanConsume(createTemplate,this))
                    {
                        return;
                    }
                }
                
            }
            guildName = guildName.Trim();
            TELNERIO.Proto.C2OS_MG.RequestBuildMG proto=new TELNERIO.Proto.C2OS_MG.RequestBuildMG();
            // The side is sent as 1 for Justice and -1 for Evil.
            proto.faction_level=(short)(joinJustice?1:-1);
            proto.name=guildName;
            proto.tenet=string.Empty;
            CommManager.Instance().Send<TELNERIO.Proto.C2OS_MG.RequestBuildMG>(proto);
        }
        public void OnBuyFinish()
        {
            // Runs the whole creation path again, checks included, with the values saved on the
            // last attempt.
            Instance().OnTriggerCreateGuild(mGuildName, mJoinJustice);
        }
        #endregion
        #region 领取门派的
        private UI.GuildPreviewDialog mPreviewDialog=null;
        public void OpenGuildPreviewDialog()
        {
            if (mPreviewDialog == null)
            {
                UI.UIAssets.LoadUIPanel("GuildPanel.dat", LoadPreviewCompleted);
            }
            else
            {
                InitPreviewDialog();
            }
        }
        private void LoadPreviewCompleted(float process)
        {
            if (process >= 1.0)
            {
                InitPreviewDialog();
            }
        }
        private void InitPreviewDialog()
        {
            if (mPreviewDialog == null)
            {
                mPreviewDialog = UI.UIAssets.CreateDialog<UI.GuildPreviewDialog>("GuildPanel.dat", "GuildPreviewDialog");
                // If the dialog cannot be created, nothing is shown and the next open attempts
                // creation again.
                if (mPreviewDialog == null)
                {
                    return;
                }
                AddDialog(mPreviewDialog);
                
                mPreviewDialog.openDialogHandle+=OnPreviewDialogOpen;
                mPreviewDialog.disposeHandle += OnPreviewDialogDispose;
            }
            mPreviewDialog.Show();
        }
        private void OnPreviewDialogOpen()
        {
            // The preview dialog is registered with the dialog manager when it opens, rather than
            // straight after Show as the creation dialog is.
            UI.GUIDialogManager.Instance().AddDialog(mPreviewDialog, true);
        }
        private void OnPreviewDialogDispose()
        {
            mPreviewDialog = null;
        }
       
        #endregion
    }
}
