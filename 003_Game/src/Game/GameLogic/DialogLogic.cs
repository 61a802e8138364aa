/*
 * Drives the NPC option dialog from server NotifyDialog messages. Each message overwrites the
 * target, menu level, text id and option list held in fields. If one of the message's choice
 * entries is marked for auto-trigger, the client answers at once. Otherwise the QuestPanel asset
 * is loaded once and the dialog is shown, and its open handler fills text, portrait and options
 * from that state. Replies go back as NotifyDialogAction with the menu level packed into the
 * option. Update closes the dialog when a type 1 or 3 target fails the range check, and after a
 * close it waits 0.3 seconds before tweening the camera back to walk; a reopen cancels that tween.
 */
using System;
using System.Collections.Generic;
using Data;
using Engine;
using UnityEngine;
using Engine.Utility;
using Engine.Pool;
using Game.UI;
using PKit;
using Network;
using ProtoBuf;
using Game.Control;
using TELNERIO.Proto.Common;
using TELNERIO.Proto.C2SS_Common;
using TELNERIO.Proto.SS2C_Common;
using Google.ProtocolBuffers.Collections;
using World;
using World.AoI;
using Engine.Audio;

namespace Game.GameLogic
{
    public class DialogLogic : LogicBase
    {
        private static DialogLogic instance = null;

        //npc对话需要的属性
        private ushort targetType                              = 0;
        /// <summary>
        /// Zero after a close, which makes ShowOptionDialog skip showing and makes Update skip the
        /// distance check.
        /// </summary>
        private ulong targetId                              = 0;
        /// <summary>
        /// Sent back in the high byte of every option, so it reflects the menu the server last
        /// described.
        /// </summary>
        private ushort menuLevel                              = 0;
        private ushort textId                              = 0;
        /// <summary>
        /// This is the list taken straight from the message, and CloseNPCOptionDialog clears it in
        /// place.
        /// </summary>
        private List<DialogData> dialogDatas     = null;

        /// <summary>
        /// Created once after the panel asset loads, and kept until its dispose event sets it back
        /// to null.
        /// </summary>
        private NPCOptionDialog optionDialog           = null;

        private AvatarShow avatarShow         = new AvatarShow();
        private float avatarScale                = 1.0f;
        private TextParser textParser           = new TextParser();

        private GameObject avatarRoot          = null;
        /// <summary>
        /// Set on dialog close. Update counts pinchWalkTimer down from PinchWalkDelay and tweens
        /// the camera at zero, unless a reopen clears the flag first.
        /// </summary>
        private bool pendingPinchWalk              = false;
        private float pinchWalkTimer          = 0.0f;
        private const float PinchWalkDelay              = 0.3f;

        /// <summary>
        /// The constructor registers the message handler, so no NotifyDialog is handled until this
        /// has been called once.
        /// </summary>
        public static DialogLogic Instance()
        {
            if (null == instance)
                instance = new DialogLogic();
            return instance;
        }

        public DialogLogic()
        {
            MessageCenter.Instance().Register<NotifyDialog>(OnNotifyDialog);
        }

        /// <summary>
        /// 处理和服务器通讯
        /// </summary>
        private void OnNotifyDialog(NotifyDialog msg)
        {
            // Every message replaces the whole conversation state, so options from an earlier menu
            // are not merged.
            targetType = (ushort)msg.target_type;
            targetId = (ulong)msg.target_id;
            menuLevel = (ushort)msg.menu_level;
            textId = (ushort)msg.text_id;
            dialogDatas = msg.datas;

            //客户端会伪装成触发一个操作来执行打开对话框
            //如果是连续的对话，静灵灵的打开关闭对话框会有也面切换的感觉，我们不主动关掉对话框，让伪装出来的操作刷新对话框
            bool hasAuto = TryAutoTrigger();
            if (!hasAuto)
            {
                OpenOptionDialog();
            }
        }

        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);
            // Only target types 1 and 3 are range-checked; if CheckDistance with 2.0 fails, the
            // dialog closes and the state resets.
            if (targetType == 1 || targetType == 3)
            {
                // 距离检查
                if (targetId != 0)
                {
                    if (!World.WorldSingleton<AoIObjectManager>.Instance().CheckDistance(targetId, 2.0f))
                    {
                        CloseNPCOptionDialog();
                    }
                }
            }

            if (pendingPinchWalk)
            {
                // Counts down in seconds. At 60 fps, 0.3 runs out after about 18 frames, and
                // clearing the flag makes the tween fire once.
                pinchWalkTimer -= deltaTime;
                if (pinchWalkTimer <= 0)
                {
                    pendingPinchWalk = false;
                    CameraController.Instance().TweenPinchToWalk();
                }
            }
        }

        public ulong GetTargetID()
        {
            return targetId;
        }

        public void CloseNPCOptionDialog()
        {
            if (optionDialog != null)
                optionDialog.Close();

            // Zeroing these stops the range check, and it makes a later ShowOptionDialog call with
            // no new message show nothing.
            targetType = 0;
            targetId = 0;
            menuLevel = 0;
            textId = 0;
            if (dialogDatas != null)
                dialogDatas.Clear();
        }

        /// <summary>
        /// Sends a reply for the first type 2 entry whose status is 2 or 4, and returns true. Other
        /// entries are ignored, and a null list gives false.
        /// </summary>
        private bool TryAutoTrigger()
        {
            if (null == dialogDatas)
                return false;

            foreach (DialogData data in dialogDatas)
            {
                if (data.type != 2)//目前只触发选择
                    continue;
                if (data.status == 2)
                {
                    SendDialogAction(data.option);
                    return true;
                }else if (data.status == 4)
                {
                    SendDialogAction(data.option);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 格式化客户端提交消息中option的取值
        /// </summary>
        private void SendDialogAction(ushort option)
        {
            NotifyDialogAction message = new NotifyDialogAction();
            message.target_type = targetType;
            message.target_id = targetId;
            // Keeps 8 bits of each value, with the menu level high and the option low; menuLevel 3
            // with option 5 gives 0x0305, which is 773.
            message.option = (ushort)((((menuLevel & 0xFF))<<8)|(option & 0xFF));
            CommManager.Instance().Send(message);
        }

        public void OnTriggerOption(ushort option)
        {
            SendDialogAction(option);
        }

        private void OpenOptionDialog()
        {
            // The first open loads the panel asynchronously, and the dialog is built only once
            // loading reports 1.
            if(optionDialog==null){
                UIAssets.LoadUIPanel("QuestPanel.dat",OnPanelLoadProgress);
            }else{
                ShowOptionDialog();
            }
        }
        
        private void OnPanelLoadProgress(float value)
        {
            if(value>=1){
                ShowOptionDialog();
            }
        }
        private void ShowOptionDialog(){
            // Creation and handler hookup happen once per dialog instance; after a dispose, the
            // next call builds a new one.
            if (optionDialog == null)
            {
                optionDialog = UIAssets.CreateDialog<NPCOptionDialog>("QuestPanel.dat", "NPCOptionDialog");
                AddDialog(optionDialog);
                
                optionDialog.openDialogHandle += OnOptionDialogOpen;
                optionDialog.closeDialogHandle += OnOptionDialogClose;
                optionDialog.disposeHandle += OnDialogDisposed;
            }

            // A close that happens while the panel is loading leaves targetId at 0, so the newly
            // built dialog stays hidden.
            if (targetId == 0)
            {
                return;
            }

            optionDialog.Show();
        }

        /// <summary>
        /// Dropping both references makes the next open reload the panel and re-anchor the
        /// portrait.
        /// </summary>
        private void OnDialogDisposed()
        {
            avatarRoot = null;
            avatarShow.DestroyAvatar();
            optionDialog = null;
        }

        public void StartPendingPinchWalk()
        {
            // No walk tween is queued while the quest accept dialog is showing.
            if (QuestLogic.Instance().IsQuestAcceptDialogShow())
            {
                return;
            }
            pendingPinchWalk = true;
            pinchWalkTimer = PinchWalkDelay;
        }

        public void StopPendingPinchWalk()
        {
            pendingPinchWalk = false;
        }

        private void UpdateAvatarTransform()
        {
            if (optionDialog == null || !optionDialog.IsShow())
            {
                return;
            }

            if (avatarRoot != null && avatarShow != null)
            {
                avatarShow.SetTransformByUI(avatarRoot, avatarScale);
            }
        }

        private void OnOptionDialogOpen()
        {
            GUIDialogManager.Instance().AddDialog(optionDialog, true);
            if (avatarRoot == null)
            {
                // The portrait anchors to the dialog's NpcAvatar object, taken only on the first open
                // after a dispose.
                avatarRoot = optionDialog.NpcAvatar;
                avatarShow.SetCanDrag(false);
            }
            // Content is refreshed before the transform, so the portrait exists and avatarScale
            // holds this NPC's value.
            RefreshDialogContent();
            UpdateAvatarTransform();
            CameraController.Instance().TweenPinchToTalk();
            // Cancels a walk tween queued by the previous close, so chained dialogs keep the talk
            // camera.
            StopPendingPinchWalk();
        }

        private void OnOptionDialogClose()
        {
            HideAvatar();
            StartPendingPinchWalk();
        }

        private void HideAvatar()
        {
            if (avatarShow != null)
                avatarShow.HideAvatar();
        }

        /// <summary>
        /// Returns early, leaving the previous text and options, unless the target is an NPC with
        /// both template and display data.
        /// </summary>
        private void RefreshDialogContent()
        {
            AoIObject player = AoIObjectManager.Instance().GetAoIObject(targetId);
            if (null == player || !player.IsNPC())
                return;
            NPC npc = player as NPC;
            if (null == npc)
                return;
            NPCTemplate template = npc.GetNPCTemplate();
            NPCDisplay display = npc.GetNPCDisplay();
            if (template == null || display == null)
                return;

            if (avatarShow != null)
            {
                // With UI_Scale 0 the avatar is destroyed; any other value loads the display's
                // resource and plays its UI_ACT animation.
                if (display.UI_Scale == 0)
                {
                    avatarShow.DestroyAvatar();
                }
                else
                {
                    avatarShow.CreateAvatar(display.ResourceName);
                    avatarShow.PlayAnimation(display.UI_ACT);
                }
            }
            avatarScale = display.UI_Scale;

            NPCDialogTemplate dialogData = NPCDialogData.Instance().GetDialogTemplate(textId);
            if (dialogData != null)
            {
                string dataInfo = textParser.ParseText(dialogData.Info, null);
                optionDialog.SetChatContent(dataInfo);

                string soundStr = dialogData.Sound;
                // Sound names that are empty, or equal to NULL in any letter case, are skipped.
                if(!string.IsNullOrEmpty(soundStr) && soundStr.ToUpperInvariant() != "NULL"){
                    AudioSystem.Instance().PlayMutexSound(soundStr);
                }
            }
            optionDialog.SetNPCName(template.Name);

            // 移除所有选项
            optionDialog.RemoveAllOption();
            // 加载NPC对白的所有选项
            bool hasOption = false;
            if (dialogDatas != null)
            {
                // Type 2 entries are never listed, and entries whose text template is missing are
                // skipped.
                foreach (DialogData data in dialogDatas)
                {
                    if (2 == data.type)
                        continue;

                    NPCOptionListItemData itemData = SimplePool<NPCOptionListItemData>.FromPool();
                    itemData.option = data.option;

                    NPCDialogTemplate optionText = NPCDialogData.Instance().GetDialogTemplate(data.id);
                    if (optionText == null) {
                        continue;
                    }
                    itemData.content = optionText.Info;
                    optionDialog.AddOption(itemData);

                    hasOption = true;
                }
            }

            // The OK button is shown only when no option was added.
            optionDialog.ShowOKButton(hasOption ? false : true);
        }
    }

}//namespace
