/*
 * Plays data-driven cutscenes on a clock. PlayCutScene loads a CutSceneGroup by id and sets the
 * clock to -0.1. Each Update adds deltatime to the clock and walks the group's templates in list
 * order: it starts every template whose Start was crossed this frame and stops every one whose End
 * was crossed. TriggerCutSceneAction sends each template to a handler by its Action: caption,
 * name, mask or background dialogs, camera moves, scenario units and FX, sound, tutorials or time
 * scale. StopCutSceneAction undoes only a few of these kinds. InterruptCutScene fast-forwards
 * through the rest of the group, and OnCutSceneOver clears the group and tears down dialogs,
 * sounds and scenario objects. Dialogs are created only after the shared UI panel has loaded, so
 * each show path first stores its parameters in fields for the load callback to read.
 */
using Module;
using UnityEngine;
using System.Collections.Generic;
using Game.Control;
using Game.External;
using Data;
using Game.UI;
using ArkCrossEngine;
using Engine.Utility;
using Engine.Pool;
using Engine.Audio;
using World;
using World.AoI;

namespace Game.GameLogic
{
    /// <summary>
    /// Single shared cutscene player. Its state is the current group, its clock, the lazily created
    /// dialogs and the parameters those dialogs read once the panel has loaded.
    /// </summary>
    public class CutSceneLogic : LogicBase
    {
        /// <summary>
        /// Returns the one shared instance and creates it on the first call.
        /// </summary>
        static public CutSceneLogic Instance()
        {
            if (ms_instance == null)
                ms_instance = new CutSceneLogic();

            return ms_instance;
        }

        /// <summary>
        /// Runs once per frame. It first counts down a pending PreUnloadScene delay, then advances
        /// the cutscene clock and fires start and stop events for the templates whose times were
        /// crossed.
        /// </summary>
        public override void Update(float deltatime)
        {
            base.Update(deltatime);

            //预加载时间
            if (m_preDelayCycle > 0)
            {
                // This counts frames, not time. After PreUnloadScene sets it to PreDelayFrame (5),
                // the fifth later Update reaches zero and runs PreDelayHandle once. The value then
                // stays at zero until PreUnloadScene is called again.
                --m_preDelayCycle;
                if (m_preDelayCycle <= 0)
                {
                    PreDelayHandle();
                }
            }

            if (m_cutSceneGroup != null)
            {
                // The frame covers the half-open window from the old clock to this new value.
                // Example: old 0.9, deltatime 0.2, new 1.1. A template with Start 1.0 fires,
                // because 0.9 < 1.0 and 1.1 >= 1.0. A template with Start 0 fires on the first
                // frame, because the clock starts at -0.1.
                float temporalPlayTimestamp = m_cutsceneTimestamp + deltatime;
                bool bOver = false;
                // Keeps the group that was playing when this frame began. An action such as
                // FOLLOW_CUTSCENE or INTERRUPT_FINISH can replace or clear m_cutSceneGroup during
                // the loop, and the check after the loop compares against this value.
                CutSceneGroup playingGroup = m_cutSceneGroup;
                List<CutSceneTemplate> templateList = m_cutSceneGroup.m_cutsceneTemplateList;
                // The list and its count are read once. If an action changes the group mid-loop,
                // the loop still finishes walking this frame's list.
                int totalCount = templateList.Count;
                CutSceneTemplate template = null;

                for (int i = 0; i < totalCount; ++i)
                {
                    template = templateList[i];
                    if (template == null)
                        continue;

                    // Only the last template in the list decides when the group ends, and only if
                    // its End is positive. If the last entry is null or has End <= 0, this path
                    // never ends the group; it must then end through INTERRUPT_FINISH or an
                    // interrupt.
                    if (i == totalCount - 1 && template.End > 0f && temporalPlayTimestamp >= template.End)
                    {
                        bOver = true;
                    }

                    // Stopping at the first template whose Start is still ahead means later
                    // entries are not examined this frame. The loop therefore relies on the list
                    // being in ascending Start order.
                    if (temporalPlayTimestamp < template.Start)
                    {
                        break;
                    }


                    // End <= 0 means the template has no timed stop. When a template's Start and
                    // End both fall inside one frame, this stop runs before the trigger below on
                    // the same pass.
                    if (template.End > 0f && (m_cutsceneTimestamp < template.End) && temporalPlayTimestamp >= template.End)
                    {
                        StopCutSceneAction(template);
                    }

                    if ((m_cutsceneTimestamp < template.Start) && temporalPlayTimestamp >= template.Start)
                    {
                        TriggerCutSceneAction(template);
                    }
                }
              
                // Runs after the loop, so every template crossed in the final frame has already
                // been triggered or stopped before the teardown.
                if (bOver)
                {
                    OnCutSceneOver();
                }

                // If OnCutSceneOver cleared the group, the timestamp is left until PlayCutScene
                // resets it. If a follow-up cutscene started this frame, its -0.1 start value is
                // kept, so the new group starts from the beginning.
                if (m_cutSceneGroup == playingGroup)
                    m_cutsceneTimestamp = temporalPlayTimestamp;
            }
        }

        /// <summary>
        /// Only closes the two background dialogs. Their fields are set to null later, by the
        /// dispose handlers registered in ShowUpBGDlg.
        /// </summary>
        public void CloseBackgroundDialog()
        {
            if (m_upBGDlg != null)
            {
                m_upBGDlg.Close();
            }
            if (m_downBGDlg != null)
            {
                m_downBGDlg.Close();
            }
        }

        /// <summary>
        /// Stores the fade direction and time in fields, because when the panel is not yet loaded,
        /// ShowUpBGDlg runs later from OnLoadUpBGDlgProgress and reads them there.
        /// </summary>
        private void ShowCutSceneUpBGDlg(float fadeTime)
        {
            m_isFadeInMode = true;
            m_fadeTime = fadeTime;
            if (m_upBGDlg == null)
            {
                UIAssets.LoadUIPanel(CSN_UI_PANEL, OnLoadUpBGDlgProgress);
            }
            else
            {
                ShowUpBGDlg();
            }
        }
        /// <summary>
        /// Uses the same path as the show method and differs only in m_isFadeInMode. The dialogs
        /// are shown first and then faded out.
        /// </summary>
        private void HideCutSceneUpBGDlg(float fadeTime)
        {
            m_isFadeInMode = false;
            m_fadeTime = fadeTime;
            if (m_upBGDlg == null)
            {
                UIAssets.LoadUIPanel(CSN_UI_PANEL, OnLoadUpBGDlgProgress);
            }
            else
            {
                ShowUpBGDlg();
            }
        }

        /// <summary>
        /// The panel loader reports progress repeatedly. The dialogs are created only on the call
        /// that reports completion (1 or more).
        /// </summary>
        void OnLoadUpBGDlgProgress(float progress)
        {
            if (progress >= 1f)
            {
                ShowUpBGDlg();
            }
        }

        /// <summary>
        /// Creates the upper and lower background dialogs from the same panel, each at most once
        /// while its field is non-null. It then shows both and fades them in the same direction for
        /// m_fadeTime.
        /// </summary>
        void ShowUpBGDlg()
        {
            if (m_upBGDlg == null)
            {
                m_upBGDlg = UIAssets.CreateDialog<CutSceneBackgroundDialog>(CSN_UI_PANEL, "CutSceneUpBGDialog");
                AddDialog(m_upBGDlg);
                // Once the dialog is disposed, its field is null again, so the next show request
                // reloads the panel and creates a new dialog.
                m_upBGDlg.disposeHandle += new Callback(OnUpBGDlgDispose);
            }

            m_upBGDlg.Show();

            if (m_downBGDlg == null)
            {
                m_downBGDlg = UIAssets.CreateDialog<CutSceneBackgroundDialog>(CSN_UI_PANEL, "CutSceneBottomBGDialog");
                AddDialog(m_downBGDlg);
                m_downBGDlg.disposeHandle += new Callback(OnDownBGDlgDispose);
            }

            m_downBGDlg.Show();

            if (m_isFadeInMode)
            {
                m_upBGDlg.FadeIn(m_fadeTime);
                m_downBGDlg.FadeIn(m_fadeTime);
            }
            else
            {
                m_upBGDlg.FadeOut(m_fadeTime);
                m_downBGDlg.FadeOut(m_fadeTime);
            }
        }

        /// <summary>
        /// Dispose callback for the upper dialog. Clearing the field makes ShowCutSceneUpBGDlg take
        /// the load path again next time.
        /// </summary>
        void OnUpBGDlgDispose()
        {
            m_upBGDlg = null;
        }
        void OnDownBGDlgDispose()
        {
            m_downBGDlg = null;
        }

        /// <summary>
        /// Shows the function dialog, loading the panel first if the dialog has not been created
        /// yet.
        /// </summary>
        private void ShowCutSceneFunctionDlg()
        {
            if (m_functionDlg == null)
            {
                UIAssets.LoadUIPanel(CSN_UI_PANEL, OnLoadFunctionProgress);
            }
            else
            {
                ShowFunctionDlg();
            }
        }
        private void CloseCutSceneFunctionDlg()
        {
            if (m_functionDlg != null)
            {
                m_functionDlg.Close();
            }
        }
        void OnLoadFunctionProgress(float progress)
        {
            if (progress >= 1f)
            {
                ShowFunctionDlg();
            }
        }

        /// <summary>
        /// Creates the function dialog on first use and keeps the reference. No dispose handler is
        /// attached here, so the field stays set after Close.
        /// </summary>
        void ShowFunctionDlg()
        {
            if (m_functionDlg == null)
            {
                m_functionDlg = UIAssets.CreateDialog<CutSceneFunctionDialog>(CSN_UI_PANEL, "CutSceneFunctionDialog");
                AddDialog(m_functionDlg);
            }

            m_functionDlg.Show();
        }

        void OnFunctionDispose()
        {
            m_functionDlg = null;
        }

        /// <summary>
        /// Stores the caption text before showing anything. The text reaches the dialog through
        /// OnOpenCaptionDlg, which reads m_captionContent when the dialog raises its open event.
        /// </summary>
        public void PlayCaption(string content)
        {
            m_captionContent = content;
            if (m_captionDlg == null)
            {
                UIAssets.LoadUIPanel(CSN_UI_PANEL, OnLoadCaptionProgress);
            }
            else
            {
                ShowCaptionDlg();
            }
        }

        private void ClosePlayCaption()
        {
            if (m_captionDlg != null)
            {
                m_captionDlg.Close();
            }
        }

        /// <summary>
        /// Creates and shows the caption dialog only once the panel load reports completion.
        /// </summary>
        void OnLoadCaptionProgress(float progress)
        {
            if (progress >= 1f)
            {
                ShowCaptionDlg();
            }
        }

        /// <summary>
        /// The open and close handlers are attached once, when the dialog is created. Repeated
        /// shows reuse the same subscriptions.
        /// </summary>
        void ShowCaptionDlg()
        {
            if (m_captionDlg == null)
            {
                m_captionDlg = UIAssets.CreateDialog<CutSceneCaptionDialog>(CSN_UI_PANEL, "CutSceneCaptionDialog");
                AddDialog(m_captionDlg);
                m_captionDlg.openDialogHandle += OnOpenCaptionDlg;
                m_captionDlg.closeDialogHandle += OnCloseCaptionDlg;
            }
            m_captionDlg.Show();
        }

        void OnOpenCaptionDlg()
        {
            SetCaptionContent();
        }
        void OnCloseCaptionDlg()
        {
        }

        /// <summary>
        /// The null check covers an open event that arrives after the dialog reference has been
        /// cleared.
        /// </summary>
        void SetCaptionContent()
        {
            if (m_captionDlg != null)
            {
                m_captionDlg.SetCaption(m_captionContent);
            }
        }


        /// <summary>
        /// effect is expected to be one of the four mask constants. FadeMask ignores any other
        /// value, so the dialog is then shown with no fade. The values are stored for the deferred
        /// show path.
        /// </summary>
        public void PlayShowEffect(int effect, float fadeTime)
        {
            m_maskEffectType = effect;
            m_maskEffectFadeTime = fadeTime;
            if (m_maskDlg == null)
            {
                UIAssets.LoadUIPanel(CSN_UI_PANEL, OnLoadMaskProgress);
            }
            else
            {
                ShowEffect();
            }
        }
        public void CloseMaskDialog()
        {
            if (m_maskDlg != null)
            {
                m_maskDlg.Close();
            }
        }

        void OnLoadMaskProgress(float progress)
        {
            if (progress >= 1f)
            {
                ShowEffect();
            }
        }

        /// <summary>
        /// Creates the mask dialog on first use, shows it, then applies the stored effect through
        /// FadeMask.
        /// </summary>
        void ShowEffect()
        {
            if (m_maskDlg == null)
            {
                m_maskDlg = UIAssets.CreateDialog<CutSceneMaskDialog>(CSN_UI_PANEL, "CutSceneMaskDialog");
                AddDialog(m_maskDlg);
            }

            m_maskDlg.Show();
            FadeMask();
        }

        /// <summary>
        /// Stores the name first, so a show that is deferred until the panel loads still displays
        /// it.
        /// </summary>
        public void PlayCutSceneName(string name)
        {
            m_roleName = name;
            if (m_nameDlg == null)
            {
                UIAssets.LoadUIPanel(CSN_UI_PANEL, OnLoadNameProgress);
            }
            else
            {
                ShowCutSceneNameDlg();
            }
        }

        /// <summary>
        /// Fades the name dialog out and leaves it open. CloseCutSceneNameDialog is what closes it.
        /// </summary>
        private void StopPlayCutSceneName()
        {
            if (m_nameDlg != null)
            {
                m_nameDlg.FadeOut();
            }
        }

        void OnLoadNameProgress(float progress)
        {
            if (progress >= 1f)
            {
                ShowCutSceneNameDlg();
            }
        }

        /// <summary>
        /// The order is Show, then SetRoleName with the stored name, then FadeIn.
        /// </summary>
        void ShowCutSceneNameDlg()
        {
            if (m_nameDlg == null)
            {
                m_nameDlg = UIAssets.CreateDialog<CutSceneNameDialog>(CSN_UI_PANEL, "CutSceneNameDialog");
                AddDialog(m_nameDlg);
            }

            m_nameDlg.Show();
            m_nameDlg.SetRoleName(m_roleName);
            m_nameDlg.FadeIn();
        }

        public void CloseCutSceneNameDialog()
        {
            if (m_nameDlg != null)
            {
                m_nameDlg.Close();
            }
        }

        /// <summary>
        /// Maps the stored effect code to one of the four mask dialog fades, all using
        /// m_maskEffectFadeTime. An unknown code does nothing.
        /// </summary>
        void FadeMask()
        {
            if (m_maskDlg != null)
            {
                switch (m_maskEffectType)
                {
                    case ShowEffectToWhite:
                        m_maskDlg.FadeInWhite(m_maskEffectFadeTime);
                        break;
                    case ShowEffectToBlack:
                        m_maskDlg.FadeInBlack(m_maskEffectFadeTime);
                        break;
                    case RollOutWhite:
                        m_maskDlg.FadeOutWhite(m_maskEffectFadeTime);
                        break;
                    case RollOutBlack:
                        m_maskDlg.FadeOutBlack(m_maskEffectFadeTime);
                        break;
                }
            }
        }

        /// <summary>
        /// A cutscene counts as playing exactly while a group is assigned. OnCutSceneOver clears
        /// it.
        /// </summary>
        public bool IsPlayingCutScene()
        {
            return m_cutSceneGroup != null;
        }

        /// <summary>
        /// Starts a cutscene by id. A cutscene that is already running is first fast-forwarded and
        /// ended through InterruptCutScene(false), which also runs OnCutSceneOver.
        /// </summary>
        public void PlayCutScene(int cutsceneId)
        {
            if (m_cutSceneGroup != null)
            {
                InterruptCutScene(false);
                m_cutSceneGroup = null;
            }

            // For an unknown id the method returns with nothing playing, because the previous
            // cutscene has already been ended above.
            CutSceneGroup p = CutSceneData.Instance().GetCutSceneGroup(cutsceneId);
            if (p == null)
            {
                return;
            }

            ExtSDK.Analytics().startTutorial(cutsceneId, Game.External.AnalyticsTutorialType.CUTSCENE);

            m_cutSceneGroup = p;
            // -0.1 rather than 0 lets templates with Start 0 fire on the first Update, since
            // Update needs the old clock to be strictly below Start.
            m_cutsceneTimestamp = -0.1f;
            // Paired with OpenSystemDialogByCutScene in OnCutSceneOver, which reopens the dialogs
            // when the cutscene ends.
            MainUILogic.Instance().CloseSystemDialogByCutScene();
        }

        /// <summary>
        /// Skips ahead in the current cutscene. Templates already started are stopped, and
        /// templates not yet reached are fired, except ADD_FX and SOUND_PLAY. When rightnow is true
        /// and a DIALOG_CONTROL template lies ahead, the skip stops just before that dialog and the
        /// cutscene keeps playing. Otherwise the cutscene ends.
        /// </summary>
        public void InterruptCutScene(bool rightnow)
        {
            if (m_cutSceneGroup == null)
                return;
            // 中断后停掉剧情中所有声音
            AudioSystem.Instance().StopMutexSound();
            List<CutSceneTemplate> templateList = m_cutSceneGroup.m_cutsceneTemplateList;

            // Finds the first DIALOG_CONTROL template in list order whose Start is still ahead of
            // the clock. The skip may pause there, and it also serves as the cut-off for stopping
            // skipped actions.
            CutSceneTemplate tmpDialogTemp = null;
            foreach (CutSceneTemplate template in templateList)
            {
                if (template.Start > m_cutsceneTimestamp && template.Action == CutSceneOperation.DIALOG_CONTROL)
                {
                    tmpDialogTemp = template;
                    break;
                }
            }

            bool bOver = true;
            float tmpLastTimestamp = m_cutsceneTimestamp;
            foreach (CutSceneTemplate template in templateList)
            {
                // This also stops templates that Update already stopped at their End. The stop
                // handlers check for a missing dialog, unit or camera before acting.
                if (template.Start <= m_cutsceneTimestamp)
                {
                    StopCutSceneAction(template);
                }

                if (template.Start > m_cutsceneTimestamp)
                {
                    // The clock is moved to the start of each skipped template. After the loop it
                    // holds the last visited start, which stays below the start of the dialog
                    // template where the loop stopped.
                    if (rightnow && tmpDialogTemp != null && template.Start >= tmpDialogTemp.Start)
                    {
                        // Keeps the group alive, so Update carries on from the adjusted clock.
                        bOver = false;
                        break;
                    }

                    tmpLastTimestamp = template.Start;

                    // Effects and sounds that are skipped over are not started at all.
                    if (IsProtectedCutsceneType(template))
                        continue;

                    TriggerCutSceneAction(template);
                    if(tmpDialogTemp != null)
                    {
                        // Example with the dialog at Start 10: a skipped template with Start 4 and
                        // End 6 is stopped at once. One with End 12 keeps running and is stopped
                        // by Update when the clock passes 12. A template with End 0 compares as
                        // below 10, so it is stopped.
                        if(template.End < tmpDialogTemp.Start)
                        {
                            // 如果在强制对话播放前action就已经执行完了。那么提前结束它了。否则继续执行。
                            StopCutSceneAction(template);
                        }
                    }
                    else
                    {
                        // 没有强制对话定义的话一并停止
                        StopCutSceneAction(template);
                    }
                }
            }
            // When the loop breaks at a dialog, Update resumes from this time. The dialog template
            // then fires once the clock reaches it, because its Start is still strictly greater
            // than the old time.
            m_cutsceneTimestamp = tmpLastTimestamp;

            // Reached after a full skip, when there is no dialog ahead or rightnow is false.
            if (bOver)
            {
                OnCutSceneOver();
            }
        }

        /// <summary>
        /// Marks the actions that a skip in InterruptCutScene must not fire: ADD_FX and SOUND_PLAY.
        /// </summary>
        private bool IsProtectedCutsceneType(CutSceneTemplate template)
        {
            switch (template.Action)
            {
                case CutSceneOperation.ADD_FX:
                case CutSceneOperation.SOUND_PLAY:
                    return true;
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// Always stops the template first. It then fires the template again only for the listed
        /// actions; every other action is only stopped.
        /// </summary>
        private void ReplayCutSceneAction(CutSceneTemplate template)
        {
            if (template == null)
                return;

            StopCutSceneAction(template);

            switch (template.Action)
            {
                case CutSceneOperation.ROLLOUT_MASK:
                case CutSceneOperation.CLOSE_UI:
                case CutSceneOperation.HIDE_UI:
                case CutSceneOperation.HIDE_MASK_CLOSE_BG:
                case CutSceneOperation.TRIGGER_TUTORIAL:
                case CutSceneOperation.DOOP_PLAYER:
                case CutSceneOperation.DESTROY_UNIT:
                case CutSceneOperation.TUTORIAL_COMPLETE:
                case CutSceneOperation.TIMESCALE:
                case CutSceneOperation.SHOW_MAINPLAYER:
                case CutSceneOperation.SHOW_COSTAR:
                case CutSceneOperation.SHOW_NPC:
                    TriggerCutSceneAction(template);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only five actions have stop behaviour; all others do nothing here. GENERATE_NPC and
        /// GENERATE_FX stop the unit action whose id is in StringParam4, and NPC_ACTION_PLAY stops
        /// the action whose id is in StringParam1.
        /// </summary>
        private void StopCutSceneAction(CutSceneTemplate template)
        {
            if (template == null)
                return;

            switch (template.Action)
            {
                case CutSceneOperation.SHOW_CAPTION:
                    ClosePlayCaption();
                    break;
                case CutSceneOperation.ROTATE_CAMERA:
                    StopCamera();
                    break;
                case CutSceneOperation.SHOW_NAME:
                    StopPlayCutSceneName();
                    break;
                case CutSceneOperation.GENERATE_NPC:
                case CutSceneOperation.GENERATE_FX:
                    TriggerRemoveFX(template);
                    break;
                case CutSceneOperation.NPC_ACTION_PLAY:
                    {
                        int actionId = ParseInt(template.StringParam1);
                        StopUnitAciton(template.UniqueID, actionId);
                    }
                    break;
            }
        }

        /// <summary>
        /// Skips the call when no CameraController instance exists.
        /// </summary>
        private void StopCamera()
        {
            if (CameraController.Instance() != null)
            {
                CameraController.Instance().StopCamera();
            }
        }

        /// <summary>
        /// Runs the handler for one template's Action. It reports a manual operation to DebugLogic
        /// first, and logs each action only when m_openLog is true. Actions it does not handle are
        /// logged and ignored.
        /// </summary>
        private void TriggerCutSceneAction(CutSceneTemplate ctt)
        {
            if (ctt == null) return;

            DebugLogic.Instance().OnManualOperating();
            if (m_openLog)
            {
                Log.Info("play cut scene action:" + ctt.Action);
            }

            switch (ctt.Action)
            {
                case CutSceneOperation.CHANGE_MASK:
                    TriggerChangeMask(ctt);
                    break;
                case CutSceneOperation.ROLLOUT_MASK:
                    TriggerRollOutMask(ctt);
                    break;
                case CutSceneOperation.SHOW_CAPTION:
                    PlayCaption(ctt.StringParam1);
                    break;
                case CutSceneOperation.OPEN_UI:
                    TriggerOpenUI(ctt);
                    break;
                case CutSceneOperation.CLOSE_UI:
                    TriggerCloseUI(ctt);
                    break;
                case CutSceneOperation.OPENMASK_SHOW_BG:
                    ShowCutSceneUpBGDlg(ctt.GetDuration());
                    break;
                case CutSceneOperation.HIDE_MASK_CLOSE_BG:
                    HideCutSceneUpBGDlg(ctt.GetDuration());
                    break;
                case CutSceneOperation.HIDE_UI:
                    UI.DialogManager.Instance().ShowLayer(UI.DialogManager.LAYER_MASK, true);
                    break;
                case CutSceneOperation.SHOW_UI:
                    UI.DialogManager.Instance().ShowLayer(UI.DialogManager.LAYER_MASK, false);
                    break;
                case CutSceneOperation.TRIGGER_TUTORIAL:
                    TriggerTutorial(ctt);
                    break;
                // This starts another cutscene from inside Update's loop. PlayCutScene first ends
                // the current group, and Update then sees the changed group and keeps the new -0.1
                // clock.
                case CutSceneOperation.FOLLOW_CUTSCENE:
                    TriggerFollowCutScene(ctt);
                    break;
                case CutSceneOperation.NOOP_PLAYER:
                    MainPlayerController.Instance().ForbidOp(true);
                    break;
                case CutSceneOperation.DOOP_PLAYER:
                    MainPlayerController.Instance().ForbidOp(false);
                    break;
                case CutSceneOperation.JUMP_CAMERA:
                    TriggerJump(ctt);
                    break;
                case CutSceneOperation.TRANSLATE_CAMERA:
                    TriggerTranslate(ctt);
                    break;
                case CutSceneOperation.ROTATE_CAMERA:
                    TriggerRotate(ctt);
                    break;
                case CutSceneOperation.ANIMATE_CAMERA:
                    TriggerAnimation(ctt);
                    break;
                case CutSceneOperation.GENERATE_NPC:
                    TriggerGenerateNPC(ctt);
                    break;
                case CutSceneOperation.NPC_ROTATE:
                    TriggerRotateUnit(ctt);
                    break;
                case CutSceneOperation.NPC_TRANSLATE:
                    TriggerTranslateUnit(ctt);
                    break;
                case CutSceneOperation.NPC_IDLE:
                    TriggerIdleUnit(ctt);
                    break;
                case CutSceneOperation.SHAKE_CAMERA:
                    TriggerCameraShake(ctt);
                    break;
                case CutSceneOperation.NPC_ACTION_PLAY:
                    TriggerPlayUnitAction(ctt);
                    break;
                case CutSceneOperation.ADD_FX:
                    TriggerAddFX(ctt);
                    break;
                case CutSceneOperation.DESTROY_UNIT:
                    TriggerDestroyUnit(ctt);
                    break;
                case CutSceneOperation.CUTSCENE_CHAT:
                    TriggerCutsceneChat(ctt);
                    break;
                case CutSceneOperation.GENERATE_FX:
                    TriggerGenerateFX(ctt);
                    break;
                case CutSceneOperation.SHOW_NAME:
                    TriggerShowName(ctt);
                    break;
                case CutSceneOperation.CHANGE_STATUS:
                    TriggerChangeStatus(ctt);
                    break;
                case CutSceneOperation.TUTORIAL_COMPLETE:
                    TriggerTutorialComplete(ctt);
                    break;
                case CutSceneOperation.TIMESCALE:
                    TriggerTimeScale(ctt);
                    break;
                case CutSceneOperation.SHOW_MAINPLAYER:
                    TriggerShowMainPlayer(ctt);
                    break;
                case CutSceneOperation.HIDE_MAINPLAYER:
                    TriggerHideMainPlayer(ctt);
                    break;
                case CutSceneOperation.SHOW_COSTAR:
                    TriggerShowCostar(ctt);
                    break;
                case CutSceneOperation.HIDE_COSTAR:
                    TriggerHideCostar(ctt);
                    break;
                case CutSceneOperation.SHOW_NPC:
                    TriggerShowNpc(ctt);
                    break;
                case CutSceneOperation.HIDE_NPC:
                    TriggerHideNpc(ctt);
                    break;
                case CutSceneOperation.SOUND_PLAY:
                    TriggerPlaySound(ctt);
                    break;
                case CutSceneOperation.SHOW_BG:
                    ShowCutSceneFunctionDlg();
                    break;
                // Ends the cutscene immediately. Update still walks the remaining entries of the
                // captured list for this frame.
                case CutSceneOperation.INTERRUPT_FINISH:
                    OnCutSceneOver();
                    break;
                default:
                    {
                        Log.Info("CutSceneLogic.PlayCutSceneTemplate not implement:" + ctt.Action);
                    }
                    break;
            }
        }

        /// <summary>
        /// StringParam1 names the sound. InterruptCutScene and OnCutSceneOver stop it through
        /// StopMutexSound.
        /// </summary>
        private void TriggerPlaySound(CutSceneTemplate ctt)
        {
            AudioSystem.Instance().PlayMutexSound(ctt.StringParam1);
        }

        /// <summary>
        /// Shows every NPC through the object manager, not only one unit.
        /// </summary>
        private void TriggerShowNpc(CutSceneTemplate ctt)
        {
            WorldSingleton<AoIObjectManager>.Instance().ShowNPCByCutScene(true);
        }

        /// <summary>
        /// Per-object helper: non-NPC objects, and objects that fail the cast to NPC, are left
        /// alone. The model and the HUD are switched together.
        /// </summary>
        private void ShowNPC(AoIObject aoi)
        {
            if (!aoi.IsNPC())
                return;

            NPC npc = aoi as NPC;
            if (npc != null)
            {
                npc.ShowUnitModelByCutScene(true);
                npc.SetHudVisibleByCutScene(true);
            }
        }

        private void TriggerHideNpc(CutSceneTemplate ctt)
        {
            WorldSingleton<AoIObjectManager>.Instance().ShowNPCByCutScene(false);
        }

        private void HideNPC(AoIObject aoi)
        {
            if (!aoi.IsNPC())
                return;

            NPC npc = aoi as NPC;
            if (npc != null)
            {
                npc.ShowUnitModelByCutScene(false);
                npc.SetHudVisibleByCutScene(false);
            }
        }

        /// <summary>
        /// Shows the main player's model and HUD, and the pet's too when the player has one.
        /// </summary>
        private void TriggerShowMainPlayer(CutSceneTemplate ctt)
        {
            MainPlayer.Instance().ShowUnitModelByCutScene(true);
            MainPlayer.Instance().SetHudVisibleByCutScene(true);
            Pet pet = MainPlayer.Instance().GetPlayerPet();
            if (pet != null)
            {
                pet.ShowUnitModelByCutScene(true);
                pet.SetHudVisibleByCutScene(true);
            }
        }

        /// <summary>
        /// Same as showing the main player, with false: the player's model and HUD are hidden, and
        /// the pet's too if present.
        /// </summary>
        private void TriggerHideMainPlayer(CutSceneTemplate ctt)
        {
            MainPlayer.Instance().ShowUnitModelByCutScene(false);
            MainPlayer.Instance().SetHudVisibleByCutScene(false);
            Pet pet = MainPlayer.Instance().GetPlayerPet();
            if (pet != null)
            {
                pet.ShowUnitModelByCutScene(false);
                pet.SetHudVisibleByCutScene(false);
            }
        }

        /// <summary>
        /// Shows all costars through the object manager.
        /// </summary>
        private void TriggerShowCostar(CutSceneTemplate ctt)
        {
            WorldSingleton<AoIObjectManager>.Instance().ShowCostarByCutScene(true);
        }

        private void TriggerHideCostar(CutSceneTemplate ctt)
        {
            WorldSingleton<AoIObjectManager>.Instance().ShowCostarByCutScene(false);
        }

        /// <summary>
        /// Per-object helper: shows a costar's model and HUD, and its pet's when it has one.
        /// Non-costar objects are skipped.
        /// </summary>
        private void ShowCostar(AoIObject aoi)
        {
            if (!aoi.IsCostar())
                return;

            Costar costar = aoi as Costar;
            if (costar != null)
            {
                costar.ShowUnitModelByCutScene(true);
                costar.SetHudVisibleByCutScene(true);

                Pet pet = costar.GetPlayerPet();
                if (pet != null)
                {
                    pet.ShowUnitModelByCutScene(true);
                    pet.SetHudVisibleByCutScene(true);
                }
            }
        }

        private void HideCostar(AoIObject aoi)
        {
            if (!aoi.IsCostar())
                return;

            Costar costar = aoi as Costar;
            if (costar != null)
            {
                costar.ShowUnitModelByCutScene(false);
                costar.SetHudVisibleByCutScene(false);

                Pet pet = costar.GetPlayerPet();
                if (pet != null)
                {
                    pet.ShowUnitModelByCutScene(false);
                    pet.SetHudVisibleByCutScene(false);
                }
            }
        }

        /// <summary>
        /// Sets Unity's global Time.timeScale. ParseFloat returns 0 on bad input, so a malformed
        /// parameter sets the time scale to 0.
        /// </summary>
        private void TriggerTimeScale(CutSceneTemplate ctt)
        {
            float scale = ParseFloat(ctt.StringParam1);
            Time.timeScale = scale;
        }

        /// <summary>
        /// Stops, on the unit whose id is the template's UniqueID, the action whose id is in
        /// StringParam4. This is the same field the generate handlers pass to SetPendingAcition.
        /// </summary>
        private void TriggerRemoveFX(CutSceneTemplate ctt)
        {
            int id = ParseInt(ctt.StringParam4);
            StopUnitAciton(ctt.UniqueID, id);
        }

        /// <summary>
        /// Does nothing when no scenario object has this id or when it is not a ScenarioObject.
        /// </summary>
        void StopUnitAciton(uint aoi_id, int action_id)
        {
            Unit unit = GetScenarioUnit(aoi_id);
            if (unit == null)
                return;

            ScenarioObject sa = unit as ScenarioObject;
            if (sa == null)
                return;

            sa.StopAction(action_id);
        }

        /// <summary>
        /// StringParam1 is parsed as an unsigned status. A parse failure passes 0.
        /// </summary>
        private void TriggerChangeStatus(CutSceneTemplate ctt)
        {
            Unit unit = GetScenarioUnit(ctt.UniqueID);
            if (unit == null)
                return;

            uint state = ParseUnit(ctt.StringParam1);
            unit.UpdateLogicStatus(state);
        }

        /// <summary>
        /// Marks the tutorial trigger with the id in StringParam1 as complete. An unparsable id
        /// becomes 0.
        /// </summary>
        private void TriggerTutorialComplete(CutSceneTemplate ctt)
        {
            int uiTutorialID = ParseInt(ctt.StringParam1);
            TutorialLogic.Instance().SetTriggerComplete(uiTutorialID, true);
        }

        private void TriggerShowName(CutSceneTemplate ctt)
        {
            PlayCutSceneName(ctt.StringParam1);
        }

        /// <summary>
        /// Sets the chat text from StringParam1 on the scenario unit with the template's UniqueID.
        /// A missing unit is skipped.
        /// </summary>
        private void TriggerCutsceneChat(CutSceneTemplate ctt)
        {
            Unit unit = GetScenarioUnit(ctt.UniqueID);
            if (unit == null)
                return;

            unit.SetChatContent(ctt.StringParam1);
        }

        /// <summary>
        /// Removes the scenario object with the template's UniqueID from the manager.
        /// </summary>
        private void TriggerDestroyUnit(CutSceneTemplate ctt)
        {
            WorldSingleton<ScenarioObjectManager>.Instance().RemoveScenarioObject(ctt.UniqueID);
        }

        /// <summary>
        /// Plays the FX named in StringParam1 on the unit with a fixed value of 1.
        /// </summary>
        private void TriggerAddFX(CutSceneTemplate ctt)
        {
            Unit unit = GetScenarioUnit(ctt.UniqueID);
            if (unit == null)
                return;

            unit.PlayScenarioFX(ctt.StringParam1, 1f);
        }

        /// <summary>
        /// Int32.Parse throws on bad input. The exception is caught and logged, and the unit is not
        /// touched.
        /// </summary>
        private void TriggerPlayUnitAction(CutSceneTemplate ctt)
        {
            try
            {
                int actionId = System.Int32.Parse(ctt.StringParam1);
                Unit unit = GetScenarioUnit(ctt.UniqueID);
                if (unit == null)
                    return;

                unit.PlayScenarioAction(actionId);
            }
            catch (System.Exception e)
            {
                Log.Error("CutSceneLogic.PlayUnitAction " + e.Message);
            }
        }

        private void TriggerIdleUnit(CutSceneTemplate ctt)
        {
            try
            {
                Unit unit = GetScenarioUnit(ctt.UniqueID);
                if (unit == null)
                    return;
                unit.SetMoveByStop();
            }
            catch (System.Exception e)
            {
                Log.Error("CutSceneLogic.IdleUnit " + e.Message);
            }
        }

        /// <summary>
        /// Moves a unit to the x;y;z point in StringParam1 on the ground plane, at a speed chosen
        /// so it arrives in the template's duration. Example: from (0,5,0) to (3,0,4) the distance
        /// is 5 once y is zeroed; over a duration of 2 the speed is 2.5. Float division does not
        /// throw, so a zero duration gives an infinite or NaN speed.
        /// </summary>
        private void TriggerTranslateUnit(CutSceneTemplate ctt)
        {
            try
            {
                Unit unit = GetScenarioUnit(ctt.UniqueID);
                if (unit == null)
                    return;

                Vector3 orgPos = unit.GetLocationEx().pos;
                // The target is parsed into a shared static vector. If parsing fails, the vector
                // keeps whatever the previous handler left there.
                ParseVector3(ctt.StringParam1, ref temporalTranslatePos);
                orgPos.y = 0f;
                temporalTranslatePos.y = 0f;
                float distance = Vector3.Distance(orgPos, temporalTranslatePos);
                float duration = ctt.GetDuration();
                float speed = distance / duration;
                unit.SetSpeed(speed);
                unit.SetMoveByTarget(temporalTranslatePos.x, temporalTranslatePos.z);

                // A StringParam2 value of 0 or an unparsable one skips SetWalkAction.
                int countDown = ParseInt(ctt.StringParam2);
                if (countDown != 0)
                {
                    unit.SetWalkAction(countDown);
                }
            }
            catch (System.Exception e)
            {
                Log.Error("CutSceneLogic.TranslateUnit " + e.Message);
            }
        }

        /// <summary>
        /// Turns the unit to the direction in StringParam1. A parse failure is logged before any
        /// unit lookup.
        /// </summary>
        private void TriggerRotateUnit(CutSceneTemplate ctt)
        {
            try
            {
                float dir = float.Parse(ctt.StringParam1);
                Unit unit = GetScenarioUnit(ctt.UniqueID);
                if (unit == null)
                    return;

                unit.SetFaceToDir(dir);
            }
            catch (System.Exception e)
            {
                Log.Error("CutSceneLogic.RotateUnit " + e.Message);
            }
        }

        /// <summary>
        /// Returns null when no scenario object has this id or when the object is not a Unit.
        /// </summary>
        Unit GetScenarioUnit(ulong aoi_id)
        {
            AoIObject aa = WorldSingleton<ScenarioObjectManager>.Instance().GetScenarioObject(aoi_id);
            if (aa == null)
                return null;

            return aa as Unit;
        }

        /// <summary>
        /// Spawns a scenario NPC. StringParam1 is the NPC type, and 0 spawns nothing. StringParam2
        /// is the position as x;y;z, StringParam3 the direction, StringParam4 the pending action id
        /// and StringParam5 a value passed to SetHudHeight. The type must have both display and
        /// template data, or nothing is created.
        /// </summary>
        private void TriggerGenerateNPC(CutSceneTemplate ctt)
        {
            try
            {
                ushort type = ushort.Parse(ctt.StringParam1);
                if (type == 0) return;  // 0不创建
                NPCDisplay display = NPCDisplayData.Instance().GetNPCDisplay(type);
                if (display == null)
                {
                    return;
                }
                NPCTemplate npc_template = NPCTemplateData.Instance().GetNPCTemplate(type);
                if (npc_template == null)
                {
                    return;
                }

                // The pooled data goes back to the pool right after Assign, so Assign must read
                // everything it needs during the call. It is also returned when creation fails.
                ScenarioObjectData data = SimplePool<ScenarioObjectData>.FromPool();
                ScenarioObject _so = WorldSingleton<ScenarioObjectManager>.Instance().CreateScenarioObject<ScenarioObject>(ctt.UniqueID);
                if (_so == null)
                {
                    SimplePool<ScenarioObjectData>.ToPool(data);
                    return;
                }
                data.aoiID = ctt.UniqueID;
                data.dir = float.Parse(ctt.StringParam3);
                ParseVector3(ctt.StringParam2, ref data.pos);
                data.entityPath = display.ResourceName;
                _so.Assign(data);
                SimplePool<ScenarioObjectData>.ToPool(data);
                _so.SetHudHeight(display.NPCHeadBlood);  // 是否显示头部血条
                _so.SetScenarioName(npc_template.Name); // 设置NPC名称
                int action = int.Parse(ctt.StringParam4);
                _so.SetPendingAcition(action);

                // SetHudHeight is called a second time here, with the parsed StringParam5 value,
                // after the NPCHeadBlood call above.
                float scale = ParseFloat(ctt.StringParam5);
                _so.SetHudHeight(scale);
            }
            catch (System.Exception e)
            {
                Log.Error("CutSceneLogic.GeneratorNPC " + e.Message);
            }
        }

        /// <summary>
        /// Same flow as TriggerGenerateNPC, except that the entity path is taken directly from
        /// StringParam1 and there is no type lookup or name.
        /// </summary>
        private void TriggerGenerateFX(CutSceneTemplate ctt)
        {
            try
            {
                ScenarioObjectData data = SimplePool<ScenarioObjectData>.FromPool();
                ScenarioObject _so = WorldSingleton<ScenarioObjectManager>.Instance().CreateScenarioObject<ScenarioObject>(ctt.UniqueID);
                if (_so == null)
                {
                    SimplePool<ScenarioObjectData>.ToPool(data);
                    return;
                }
                data.aoiID = ctt.UniqueID;
                data.dir = float.Parse(ctt.StringParam3);
                ParseVector3(ctt.StringParam2, ref data.pos);
                data.entityPath = ctt.StringParam1;
                _so.Assign(data);

                SimplePool<ScenarioObjectData>.ToPool(data);
                int action = int.Parse(ctt.StringParam4);
                _so.SetPendingAcition(action);

                float scale = ParseFloat(ctt.StringParam5);
                _so.SetHudHeight(scale);
            }
            catch (System.Exception e)
            {
                Log.Error("CutSceneLogic.GenerateUnit " + e.Message);
            }
        }

        /// <summary>
        /// Places the camera at once. StringParam1 is the position, StringParam2 the forward vector
        /// and StringParam3 the distance. Both vectors use the shared static scratch fields.
        /// </summary>
        private void TriggerJump(CutSceneTemplate ctt)
        {
            try
            {
                ParseVector3(ctt.StringParam1, ref temporalTranslatePos);
                ParseVector3(ctt.StringParam2, ref temporalTranslateForward);
                float dis = float.Parse(ctt.StringParam3);
                CameraController.Instance().JumpCamera(ref temporalTranslatePos, ref temporalTranslateForward, dis);

            }
            catch (System.Exception e)
            {
                Log.Error("CutSceneLogic.JumpCamera :" + e.Message);
            }
        }

        /// <summary>
        /// Like TriggerJump, but the camera moves to the target over the template's duration.
        /// </summary>
        private void TriggerTranslate(CutSceneTemplate ctt)
        {
            try
            {
                ParseVector3(ctt.StringParam1, ref temporalTranslatePos);
                ParseVector3(ctt.StringParam2, ref temporalTranslateForward);
                float dis = float.Parse(ctt.StringParam3);
                CameraController.Instance().LerpToPosition(ref temporalTranslatePos, ref temporalTranslateForward, dis, ctt.GetDuration());
            }
            catch (System.Exception e)
            {
                Log.Error("CutSceneLogic.TranslateCamera " + e.Message);
            }
        }

        /// <summary>
        /// StringParam1 is the shake id and must parse as a ushort. Any parse failure is caught and
        /// logged.
        /// </summary>
        private void TriggerCameraShake(CutSceneTemplate ctt)
        {
            try
            {
                ushort kill = ushort.Parse(ctt.StringParam1);
                WorldSingleton<CameraShakeController>.Instance().ActiveShake(kill);
            }
            catch (System.Exception e)
            {
                Log.Error("CutSceneLogic.ShakeCamera " + e.Message);
            }
        }

        /// <summary>
        /// Looks the scene object up by the name in StringParam1. When none is found it logs and
        /// the camera is not changed.
        /// </summary>
        private void TriggerAnimation(CutSceneTemplate ctt)
        {
            try
            {
                GameObject tmpObj = GameObject.Find(ctt.StringParam1);
                if (tmpObj == null)
                {
                    Log.Error("CutSceneLogic.AnimateCamera can't find the anim object:" + ctt.StringParam1);
                    return;
                }
                CameraController.Instance().AnimationCamera(tmpObj);
            }
            catch (System.Exception e)
            {
                Log.Error("CutSceneLogic.AnimateCamera " + e.Message);
            }
        }

        /// <summary>
        /// StringParam1 is an x;y;z vector and StringParam2 a speed. A bad speed becomes 0 through
        /// ParseFloat.
        /// </summary>
        private void TriggerRotate(CutSceneTemplate ctt)
        {
            try
            {
                ParseVector3(ctt.StringParam1, ref temporalTranslatePos);
                float selfSpeed = ParseFloat(ctt.StringParam2);

                CameraController.Instance().RotateCamera(ref temporalTranslatePos, selfSpeed);
            }
            catch (System.Exception e)
            {
                Log.Error("CutSceneLogic.RotateCamera " + e.Message);
            }
        }

        /// <summary>
        /// Parses "x;y;z" into dest in place and also returns it. Example: "1.5;0;-2" gives (1.5,
        /// 0, -2). A count other than three logs and leaves dest untouched. A component that fails
        /// to parse leaves the components before it already written. A null string throws inside
        /// the try and is logged.
        /// </summary>
        private Vector3 ParseVector3(string content, ref Vector3 dest)
        {
            try
            {
                string[] values = content.Split(str_separator);
                if (values == null || values.Length != 3)
                {
                    Log.Error("CutSceneLogic.ParseVector3 invalid position");
                    return dest;
                }

                dest.x = float.Parse(values[0]);
                dest.y = float.Parse(values[1]);
                dest.z = float.Parse(values[2]);

            }
            catch (System.Exception e)
            {
                Log.Error("CutSceneLogic.ParseVector3 :" + e.Message);
            }
            return dest;
        }

        /// <summary>
        /// Returns 0 and logs when the text does not parse as a float.
        /// </summary>
        float ParseFloat(string content)
        {
            float result = 0f;
            try
            {
                result = float.Parse(content);
            }
            catch (System.Exception e)
            {
                Log.Error("CutSceneLogic.ParseFloat " + e.Message);
            }
            return result;
        }

        /// <summary>
        /// Returns 0 and logs when the text does not parse as an int.
        /// </summary>
        int ParseInt(string str)
        {
            int result = 0;
            try
            {
                result = int.Parse(str);
            }
            catch (System.Exception e)
            {
                Log.Error("CutSceneLogic.ParseInt " + e.Message);
            }
            return result;
        }

        /// <summary>
        /// Parses an unsigned value. Negative, out-of-range or malformed text returns 0 and is
        /// logged.
        /// </summary>
        uint ParseUnit(string str)
        {
            uint result = 0;
            try
            {
                result = uint.Parse(str);
            }
            catch (System.Exception e)
            {
                Log.Error("CutSceneLogic.ParseInt " + e.Message);
            }
            return result;
        }

        /// <summary>
        /// Uses the template's UniqueID as the id of the next cutscene. PlayCutScene ends the
        /// current group before loading the new one.
        /// </summary>
        private void TriggerFollowCutScene(CutSceneTemplate ctt)
        {
            try
            {
                PlayCutScene((int)ctt.UniqueID);
            }
            catch (System.Exception e)
            {
                Log.Error("CutSceneLogic.TriggerPlayCutScene :" + e.Message);
            }
        }
        /// <summary>
        /// Fades the background bars in over the template's duration.
        /// </summary>
        private void TriggerShowPlayerShield(CutSceneTemplate ctt)
        {
            ShowCutSceneUpBGDlg(ctt.GetDuration());
        }
        /// <summary>
        /// Fades the background bars out over the template's duration.
        /// </summary>
        private void TriggerHidePlayer(CutSceneTemplate ctt)
        {
            HideCutSceneUpBGDlg(ctt.GetDuration());
        }

        /// <summary>
        /// Uses the template's UniqueID, cast to int, as the tutorial trigger id.
        /// </summary>
        private void TriggerTutorial(CutSceneTemplate ctt)
        {
            try
            {
                TutorialLogic.Instance().ActiveTriggerByID((int)ctt.UniqueID);
            }
            catch (System.Exception e)
            {
                Log.Error("CutSceneLogic.TriggerTutorial :" + e.Message);
            }
        }

        /// <summary>
        /// StringParam1 is the UI logic id. It is passed to OpenDialog together with false.
        /// </summary>
        private void TriggerOpenUI(CutSceneTemplate ctt)
        {
            try
            {
                uint logicId = System.UInt32.Parse(ctt.StringParam1);
                MainUILogic.Instance().OpenDialog(logicId, false);
            }
            catch (System.Exception e)
            {
                Log.Error("CutSceneLogic.OpenUI :" + e.Message);
            }
        }

        /// <summary>
        /// Closes the dialog whose logic id is in StringParam1. A parse failure is caught and
        /// logged.
        /// </summary>
        private void TriggerCloseUI(CutSceneTemplate ctt)
        {
            try
            {
                uint logicId = System.UInt32.Parse(ctt.StringParam1);
                MainUILogic.Instance().CloseDialog(logicId);
            }
            catch (System.Exception e)
            {
                Log.Error("CutSceneLogic.OpenUI :" + e.Message);
            }
        }

        /// <summary>
        /// A StringParam1 equal to RollOutType ("0") selects ShowEffectToBlack; any other value,
        /// null included, selects ShowEffectToWhite.
        /// </summary>
        private void TriggerChangeMask(CutSceneTemplate ctt)
        {
            int effect = ctt.StringParam1 == RollOutType ? ShowEffectToBlack : ShowEffectToWhite;
            float fadeTime = ctt.GetDuration();
            PlayShowEffect(effect, fadeTime);
        }

        /// <summary>
        /// A StringParam1 equal to "0" selects RollOutBlack; anything else selects RollOutWhite.
        /// </summary>
        private void TriggerRollOutMask(CutSceneTemplate ctt)
        {
            int effect;
            if (ctt.StringParam1 == RollOutType)
            {
                effect = RollOutBlack;
            }
            else
            {
                effect = RollOutWhite;
            }

            float fadeTime = ctt.GetDuration();
            PlayShowEffect(effect, fadeTime);
        }

        /// <summary>
        /// Defers the teardown by PreDelayFrame Update calls instead of doing it now. It has no
        /// effect when no cutscene is playing, and a second call restarts the count.
        /// </summary>
        public void PreUnloadScene()
        {
            if (IsPlayingCutScene())
            {
                m_preDelayCycle = PreDelayFrame;
            }
        }

        /// <summary>
        /// OnCutSceneOver still runs when the cutscene ended during the delay and InterruptCutScene
        /// returned early, so the camera, dialogs, sound and scenario objects are reset either way.
        /// </summary>
        void PreDelayHandle()
        {
            InterruptCutScene(false);
            OnCutSceneOver();
        }

        /// <summary>
        /// The finish analytics call and the clearing of the group happen only when a group is set.
        /// The teardown steps below run on every call, so calling this twice is harmless to the
        /// group state.
        /// </summary>
        private void OnCutSceneOver()
        {
            if(m_cutSceneGroup != null)
            {
                ExtSDK.Analytics().finishTutorial(m_cutSceneGroup.GetID(), Game.External.AnalyticsTutorialType.CUTSCENE);
                m_cutSceneGroup = null;
            }

            CameraController.Instance().ResetCameraToPlayer();
            CloseCutSceneNameDialog();
            CloseBackgroundDialog();
            CloseMaskDialog();
            ClosePlayCaption();
            CloseCutSceneFunctionDlg();
            AudioSystem.Instance().StopMutexSound();
            WorldSingleton<ScenarioObjectManager>.Instance().RemoveAllScenarioObject();
            // Counterpart of CloseSystemDialogByCutScene in PlayCutScene.
            MainUILogic.Instance().OpenSystemDialogByCutScene();
        }

        #region 成员
        /// <summary>
        /// Mask effect codes. PlayShowEffect stores one of them, and FadeMask maps it to a fade on
        /// the mask dialog.
        /// </summary>
        const int ShowEffectToWhite = 0;
        const int ShowEffectToBlack = 1;
        const int RollOutWhite = 2;
        const int RollOutBlack = 3;
        const int PreDelayFrame = 5;       //预延迟帧数
        /// <summary>
        /// Every cutscene dialog is created from this one panel, which is loaded before the first
        /// dialog is created.
        /// </summary>
        const string CSN_UI_PANEL = "ScenarioPanel.dat";
        /// <summary>
        /// Compared with StringParam1 in the mask triggers to choose black instead of white.
        /// </summary>
        const string RollOutType = "0";
        /// <summary>
        /// Separator between the components in ParseVector3 strings.
        /// </summary>
        static readonly char[] str_separator = new char[] { ';' };

        static CutSceneLogic ms_instance = null;
        private bool m_openLog = false;

        CutSceneBackgroundDialog m_upBGDlg = null;
        CutSceneBackgroundDialog m_downBGDlg = null;
        /// <summary>
        /// Read by ShowUpBGDlg, possibly after an asynchronous panel load, to choose the fade
        /// direction and duration.
        /// </summary>
        bool m_isFadeInMode = false;
        float m_fadeTime = 0f;

        CutSceneFunctionDialog m_functionDlg = null;
        CutSceneCaptionDialog m_captionDlg = null;
        string m_captionContent = null;

        CutSceneMaskDialog m_maskDlg = null;
        int m_maskEffectType = 0;
        private float m_maskEffectFadeTime = 1f;

        CutSceneNameDialog m_nameDlg = null;
        string m_roleName = null;

        /// <summary>
        /// Null when idle. IsPlayingCutScene is based on this field.
        /// </summary>
        CutSceneGroup m_cutSceneGroup;
        /// <summary>
        /// Cutscene clock that accumulates Update's deltatime. It starts at -0.1 and
        /// InterruptCutScene can move it forward.
        /// </summary>
        float m_cutsceneTimestamp = 0f;
        /// <summary>
        /// Frames left before PreDelayHandle runs; 0 means no teardown is pending.
        /// </summary>
        int m_preDelayCycle = 0;

        /// <summary>
        /// Shared scratch vectors for the camera and unit handlers, passed by ref. Each handler
        /// writes them before use, but a failed parse leaves the previous contents.
        /// </summary>
        static Vector3 temporalTranslatePos = Vector3.zero;
        static Vector3 temporalTranslateForward = Vector3.zero;
        #endregion
    }
}
