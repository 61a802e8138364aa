/*
 * Runs the tutorial flow. Game events such as quests, level changes, scene loads, dialogs opening
 * or closing, unlock animations, titles and buffs all pass into ActiveTrigger. ActiveTrigger
 * matches them against trigger templates whose flag is not yet set in TutorialManager and runs
 * each match through DoTriggerAction. Actions can attach tip views to a control of a named dialog,
 * set other triggers' flags (sent to the server and fed back as TRIGGER_COMPLETE events), or open
 * and close bars, dialogs and slots. A tip whose control isn't visible waits in pendingTriggers,
 * and Update retries it every 0.5 s. Clicking the hooked control removes the tip, completes its
 * trigger and chains to NextID. Init must finish loading the panel before any view can be built.
 */
namespace Game.GameLogic
{
	using UnityEngine;
	using System;
	using System.Collections.Generic;

	using Data;
	using World.AoI;
	using World;
	using Control;
	using External;

	using Game.UI;

	using Engine;
	using Engine.UI;
	using VFS;

 	using TELNERIO.Proto.C2SS_Common;

	public class TutorialLogic : LogicBase
	{
		/// <summary>
		/// Seconds between retry passes in Update. Scheduled removals and pending tips are
		/// processed at most once per interval, not every frame.
		/// </summary>
		private const float COMPARE_TIME_INTERVAL = 0.5f;

		/// <summary>
		/// Side selectors for GetTutorialPos: which edge of the parent widget the view is placed
		/// against.
		/// </summary>
		private const int DIR_UP = 1;
		private const int DIR_DOWN = 2;
		private const int DIR_LEFT = 3;
		private const int DIR_RIGHT = 4;

		/// <summary>
		/// Values of ActionParam1 for the OPEN_FUNCTION_BAR and CLOSE_FUNCTION_BAR actions,
		/// dispatched by OpenFunctionBar and CloseFunctionBar.
		/// </summary>
		private const int FUNCBAR_SIMPLE_ROLE_FACE = 1;
		private const int FUNCBAR_ACTIVITY_NOTICE = 2;
		private const int FUNCBAR_QUEST_TRACE = 3;

		/// <summary>
		/// Dialog keys for openDialogFuncs, closeDialogFuncs and closeDialogIDs. They are public so
		/// other code can pass them to IsDialogClose.
		/// </summary>
		public const int DIALOG_AUXBOT = 1;
		public const int DIALOG_QUEST_TRACE = 2;
		public const int DIALOG_SYSTEM_PREDICT = 3;
		public const int DIALOG_WEEK_GIFT = 4;

		/// <summary>
		/// Condition codes compared with a trigger template's Condition in ActiveTrigger.
		/// TRIGGER_COMPLETE is raised by SetTriggerComplete, so one trigger's completion can start
		/// another.
		/// </summary>
		private static class EActiveTiggerType
		{
			public const int NONE = 0;
			public const int LOAD_SCENE = 1;
			public const int QUEST_INIT = 2;
			public const int QUEST_SUBMIT = 3;
			public const int CHARACTER_LEVEL = 4;
			public const int DIALOG_SHOW = 5;
			public const int DIALOG_CLOSED = 6;
			public const int BUFF_GET = 7;
			public const int SYSTEM_UNLOCKED_END = 8;
			public const int ACTIVITY_UNLOCKED_END = 9;
			public const int TAB_UNLOCKED_END = 10;
			public const int SKILL_UNLOCKED_END = 11;
			public const int PET_REINCARNATION = 12;
			public const int DAILY_GOAL = 13;
			public const int QUEST_CONDITION_READY = 14;
			public const int TITLE_ADD = 15;
			public const int TITLE_USE = 16;
			public const int TRIGGER_COMPLETE = 99;
		}

		/// <summary>
		/// Action codes read from a trigger template's Action in DoTriggerAction. Any value without
		/// a case reaches the default branch, which only logs an error.
		/// </summary>
		private static class ETutorialActionType
		{
			public const int SHOW_TUTORIAL = 1;
			public const int TRIGGER_TIP = 2;
			public const int COMPLETE_TIP = 3;
			public const int TRIGGER_COMPLETE = 4;
			public const int TRIGGER_COMPLETE_MUST = 5;
			public const int OPEN_FUNCTION = 6;
			public const int OPEN_FUNCTION_BAR = 7;
			public const int CLOSE_FUNCTION_BAR = 8;
			public const int CLOSE_DIALOG = 11;
			public const int OPEN_DIALOG = 12;
			public const int OPEN_SHORTCUT_SLOT = 13;
			public const int CLOSE_SHORTCUT_SLOT = 14;
			public const int OPEN_TAB = 15;
			public const int OPEN_ACTIVITY = 16;
			public const int OPEN_SYSTEM = 17;
			public const int OPEN_NPCDIALOG = 18;
			public const int OPEN_CUTSCENE = 19;
			public const int CLICK_NPC = 20;
			public const int NEW_COME_SCROLL_TO = 21;
			public const int OPEN_AUXBOT = 22;
			public const int CLOSE_AUXBOT = 23;
		}

		/// <summary>
		/// Scratch vector shared by TriggerChildTutorial and GetTutorialPos. Each use resets it
		/// first, and GetTutorialPos returns it, so the caller must copy the result before the next
		/// call overwrites it.
		/// </summary>
		private static Vector3 buf_local_pos = Vector3.one;

		private static TutorialLogic _instance = null;

		/// <summary>
		/// Countdown to the next retry pass. It starts at 0, so the first Update goes negative and
		/// runs a pass at once.
		/// </summary>
		private float mCompareTime;
		/// <summary>
		/// Root of the loaded tutorial panel. Its named children serve as the view prefabs.
		/// </summary>
		private GameObject tutorialAssets;
		private bool isInit;
		private TutorialMaskDialog maskDialog;
		/// <summary>
		/// Prefab lookup keyed by a template's GIF child path. OnLoadProgress fills it and
		/// GenerateTutorialView clones from it.
		/// </summary>
		private Dictionary<string, GameObject> tutorialPrefabs = new Dictionary<string, GameObject>();
		/// <summary>
		/// Views now on screen. Each view's user data holds its tip ID as a boxed int, and index 0
		/// is the oldest, which CloseTopTutorial treats as the top.
		/// </summary>
		private List<TutorialView> tutorialShowList = new List<TutorialView>();
		/// <summary>
		/// Tip templates waiting for their dialog control to become active. TriggerPendingTutorials
		/// retries them, and IsExistsTutorialByID counts them as existing.
		/// </summary>
		private List<Data.TutorialTipsTemplate> pendingTriggers = new List<Data.TutorialTipsTemplate>();
		/// <summary>
		/// Templates dropped from pendingTriggers after the retry loop ends, so the loop's indices
		/// stay valid while it runs.
		/// </summary>
		private List<Data.TutorialTipsTemplate> pendingRemoveTemplates = new List<Data.TutorialTipsTemplate>();
		/// <summary>
		/// Tip IDs queued by RemoveParentTutorial and removed on the next Update pass. The same ID
		/// can be queued more than once.
		/// </summary>
		private List<int> pendingRemoveTutorialIDs = new List<int>();
		/// <summary>
		/// Scratch list for CompleteTutorialByPath. Matching tips are gathered first because
		/// removing them changes tutorialShowList.
		/// </summary>
		private List<Data.TutorialTipsTemplate> removeMemoList = new List<Data.TutorialTipsTemplate>();
		/// <summary>
		/// Dialog IDs closed by a CLOSE_DIALOG action and not yet reopened by OPEN_DIALOG.
		/// </summary>
		private List<int> closeDialogIDs = new List<int>();
		private Dictionary<int, Callback> openDialogFuncs = new Dictionary<int, Callback>();
		private Dictionary<int, Callback> closeDialogFuncs = new Dictionary<int, Callback>();

		/// <summary>
		/// Lazily built singleton. The first call runs the constructor, which registers the global
		/// UI hooks.
		/// </summary>
		public static TutorialLogic Instance()
		{
			if (_instance == null)
			{
				_instance = new TutorialLogic();
			}
			return _instance;
		}

		/// <summary>
		/// Subscribes to dialog show and hide events and assigns the static UI path and click
		/// callbacks, replacing any earlier ones. Building the dialog map here also creates the
		/// four other logic singletons it binds to.
		/// </summary>
		public TutorialLogic()
		{
			DialogManager dm = DialogManager.Instance();
			dm.dialogShowChange += OnDialogShowChange;
			UIWidgetContainer.pathCallback = ShowControlPath;
			UIButton.globalClickCallback = OnButtonClick;
			InitDialogFuncMap();
		}

		/// <summary>
		/// Resets the session: clears all local trigger flags, pending tips, shown views, recorded
		/// closed dialogs and the pending scroll index.
		/// </summary>
		public override void Clear()
		{
			base.Clear();
			World.TutorialManager.Instance().RemoveAllTrigger();
			pendingTriggers.Clear();
			RemoveAllTutorial();
			closeDialogIDs.Clear();
			ClearPendingScrollIndex();
		}

		/// <summary>
		/// Receives the path of every button click in the game. The auxbot is enabled only for the
		/// two quest paths checked here; any other click disables it.
		/// </summary>
		private void OnButtonClick(string path)
		{
			if (path.Contains("QuestTraceDialog/Container/QuestTracePage/SubPanel/QuestTraceList") 
			 || path.Contains("QuestAcceptDialog/AcceptButton"))
			{
				QuestAuxbotLogic.Instance().EnableAuxbot(true);
			}
			else
			{
				QuestAuxbotLogic.Instance().EnableAuxbot(false);
			}
		}

		/// <summary>
		/// Logs each control path reported by UIWidgetContainer, which helps when writing
		/// ControlPath entries in tip data.
		/// </summary>
		public void ShowControlPath(string path)
		{
			Module.Log.Info(path);
		}

		/// <summary>
		/// Every 0.5 s, scheduled removals run before pending tips are retried in the same pass.
		/// For example, at 60 fps (dt ≈ 0.0167) a pass runs about every 30 frames.
		/// </summary>
		public override void Update(float dt)
		{
			base.Update(dt);

			mCompareTime -= dt;
			if (mCompareTime < 0.0f)
			{
				// The countdown is reset rather than added to, so a long frame causes no catch-up
				// passes.
				mCompareTime = COMPARE_TIME_INTERVAL;
				if (pendingRemoveTutorialIDs.Count > 0)
				{
					InternalRemoveTutorial();
				}
				if (pendingTriggers.Count > 0)
				{
					TriggerPendingTutorials();
				}
			}
		}

		/// <summary>
		/// Each scheduled ID first fires its tip's CompleteTrigger, then destroys its views. The
		/// list is cleared before the loop, so IDs added during this pass wait for the next one.
		/// </summary>
		private void InternalRemoveTutorial()
		{
			if (pendingRemoveTutorialIDs.Count > 0)
			{
				// Works on a copy. DoSpecificAction can set trigger flags, which run more actions
				// that may queue new removals for the next pass.
				List<int> ids = new List<int>(pendingRemoveTutorialIDs);
				pendingRemoveTutorialIDs.Clear();
				foreach (int index in ids)
				{
					DoSpecificAction(index, true);
					InternalRemoveTutorial(index);
				}
			}
		}

		/// <summary>
		/// Walks the list backwards so that RemoveAt(i) shifts no entry that hasn't been visited
		/// yet. With removeMask false the "already pending" check is skipped. A tip whose control
		/// is still missing returns false and stays queued without being re-added; a tip with no
		/// template returns true and is dropped.
		/// </summary>
		private void TriggerPendingTutorials()
		{
			int count = pendingTriggers.Count;
			for (int i = count - 1; i >= 0; --i)
			{
				Data.TutorialTipsTemplate tt = pendingTriggers[i];
				if (tt == null)
				{
					continue;
				}
				if (TriggerTutorialByTemplate(tt.ID, false, false))
				{
					pendingTriggers.RemoveAt(i);
				}
			}
			if (pendingRemoveTemplates.Count > 0)
			{
				foreach (Data.TutorialTipsTemplate tt in pendingRemoveTemplates)
				{
					pendingTriggers.Remove(tt);
				}
				pendingRemoveTemplates.Clear();
			}
		}

		/// <summary>
		/// Retries only the pending tips that belong to the given dialog name, using the same
		/// backward walk and removal rule as TriggerPendingTutorials.
		/// </summary>
		private void RemoveDependecyTriggersByForm(string form)
		{
			int count = pendingTriggers.Count;
			for (int i = count - 1; i >= 0; --i)
			{
				Data.TutorialTipsTemplate tt = pendingTriggers[i];
				if (tt == null)
				{
					continue;
				}
				if (tt.FormName != form)
				{
					continue;
				}
				if (TriggerTutorialByTemplate(tt.ID, false, false))
				{
					pendingTriggers.RemoveAt(i);
				}				
			}
			
		}

		/// <summary>
		/// Index set by a NEW_COME_SCROLL_TO action for other UI code to read; -1 means none. An
		/// action parameter of -1 would therefore look like "no request".
		/// </summary>
		private int pendingScrollIndex = -1;

		public bool HasPendingScrollIndex()
		{
			return (pendingScrollIndex != -1);
		}

		public void ClearPendingScrollIndex()
		{
			pendingScrollIndex = -1;
		}

		public int GetPendingScrollIndex()
		{
			return pendingScrollIndex;
		}

		/// <summary>
		/// When true, logs matched triggers, flag changes with a TutorialManager dump, and closed
		/// tip IDs.
		/// </summary>
		private bool verbose = false;
		public void SetVerbose(bool v)
		{
			verbose = v;
		}

		/// <summary>
		/// Starts an asynchronous panel load. Setup continues in OnLoadProgress only when progress
		/// reaches 100%.
		/// </summary>
		public override void Init()
		{
			base.Init();
			if (!isInit)
			{
				UIAssets.LoadUIPanel("TutorialPanel.dat", OnLoadProgress);
            }
         }

        /// <summary>
        /// On completion, creates the mask dialog if needed and registers one prefab per distinct
        /// GIF name. Empty names and "null" in any case are skipped. If the load runs again, names
        /// already registered keep their first prefab.
        /// </summary>
        private void OnLoadProgress(float percent)
        {
            if(percent >= 1.0f)
            {
                if(maskDialog == null)
                {
                    maskDialog = UIAssets.CreateDialog<TutorialMaskDialog>("TutorialPanel.dat", "TutorialMaskDialog");
                }
                
                tutorialAssets = UIAssets.CreateUIAssets("TutorialPanel.dat");
                if(tutorialAssets != null)
                {
                    Dictionary<int,TutorialTipsTemplate> tempDic = TutorialTipsData.Instance().tipsTemplates;
                    foreach(var tt in tempDic)
                    {
                        Data.TutorialTipsTemplate temp = tt.Value;
                        if (string.IsNullOrEmpty(temp.GIF))
                        {
                            continue;
                        }
                        if (temp.GIF.ToLower() == "null")
                        {
                            continue;
                        }
                        if (tutorialPrefabs.ContainsKey(temp.GIF))
                        {
                            continue;
                        }
                        InitTutorialPrefab(tutorialAssets, temp.GIF);
                    }
                }
            }                      
        }

		private void InitTutorialPrefab(GameObject root, string childPath)
		{
			// FindChild resolves a slash-separated path below the panel root. A missing child is
			// logged, and tips using that GIF later fail in GenerateTutorialView.
			Transform last = root.transform.FindChild(childPath);
			if (last == null)
			{
				Module.Log.Error("TutorialLogic.InitTutorialPrefab can't find the child:" + childPath);
				return;
			}
			if (tutorialPrefabs.ContainsKey(childPath))
			{
				return;
			}
			tutorialPrefabs.Add(childPath, last.gameObject);
		}

		/// <summary>
		/// These OnTrigger wrappers pass the event's ID as the value matched against
		/// ConditionParam1. Events with no ID pass 0, so matching templates need ConditionParam1 =
		/// 0.
		/// </summary>
		public void OnTriggerTitleAdd(ushort titleID)
		{
			ActiveTrigger(EActiveTiggerType.TITLE_ADD, titleID);
		}

		public void OnTriggerTitleUse(ushort titleID)
		{
			ActiveTrigger(EActiveTiggerType.TITLE_USE, titleID);
		}

		public void OnTriggerPetCanReincarnate()
		{
			ActiveTrigger(EActiveTiggerType.PET_REINCARNATION);
		}

		public void OnTriggerNewSkillFlyEnd(int skillID)
		{
			ActiveTrigger(EActiveTiggerType.SKILL_UNLOCKED_END, skillID);
		}

		public void OnTriggerNewTabFlyEnd(int index)
		{
			ActiveTrigger(EActiveTiggerType.TAB_UNLOCKED_END, index);
		}

		public void OnTriggerNewActivityFlyEnd(int index)
		{
			ActiveTrigger(EActiveTiggerType.ACTIVITY_UNLOCKED_END, index);
		}

		public void OnTriggerNewSystemFlyEnd(int index)
		{
			ActiveTrigger(EActiveTiggerType.SYSTEM_UNLOCKED_END, index);
		}

		/// <summary>
		/// Dialog events carry the dialog name, which is matched against ConditionParam2; the
		/// numeric parameter is unused (0).
		/// </summary>
		private void OnDialogShowChange(string name, bool show)
		{
			if (show)
			{
				ActiveTrigger(EActiveTiggerType.DIALOG_SHOW, 0, name);
			}
			else
			{
				ActiveTrigger(EActiveTiggerType.DIALOG_CLOSED, 0, name);
			}
		}

		/// <summary>
		/// Level triggers match with "at or below", so every level change re-evaluates all level
		/// triggers whose flag is still unset.
		/// </summary>
		public void OnTriggerLevelChange()
		{
			ActiveTrigger(EActiveTiggerType.CHARACTER_LEVEL, (int)MainPlayer.Instance().GetLevel());
		} 

		public void OnTriggerSceneLoadComplete()
		{
			ActiveTrigger(EActiveTiggerType.LOAD_SCENE, (int)World.WorldSingleton<World.MapManager>.Instance().GetCurrentMap());
		}

		public void OnTriggerQuestAccept(ushort questID)
		{
			ActiveTrigger(EActiveTiggerType.QUEST_INIT, questID);
		}

		public void OnTriggerQuestFinish(ushort questID)
		{
			ActiveTrigger(EActiveTiggerType.QUEST_SUBMIT, questID);
		}

		public void OnTriggerQuestConditionFinish(ushort questID)
		{
			ActiveTrigger(EActiveTiggerType.QUEST_CONDITION_READY, questID);
		}

		public void OnTriggerBuffAdd(ushort buffID)
		{
			ActiveTrigger(EActiveTiggerType.BUFF_GET, buffID);
		}

		public void OnTriggerDailGoal()
		{
			ActiveTrigger(EActiveTiggerType.DAILY_GOAL);
		}

		/// <summary>
		/// Scans every trigger template for the given condition, applies that condition's parameter
		/// rule, skips templates whose flag is already set, and runs each remaining match in list
		/// order. Actions run inside the loop and can re-enter ActiveTrigger through
		/// SetTriggerComplete.
		/// </summary>
		private void ActiveTrigger(int eType, int param = 0, string param_str = null)
		{
			if (eType == EActiveTiggerType.NONE)
			{
				return;
            }
            List<TutorialTriggerTemplate> list = TutorialTriggerData.Instance().triggerTemplates;
			bool matchParam = false;
			foreach (TutorialTriggerTemplate td in list)
			{
				if (td == null)
				{
					continue;
				}
				if (eType != td.Condition)
				{
					continue;
				}
				matchParam = false;
				switch (eType)
				{
				case EActiveTiggerType.DIALOG_CLOSED:
				case EActiveTiggerType.DIALOG_SHOW:
					// Plain string equality, so a template with a null ConditionParam2 never
					// matches a named dialog.
					if (param_str == td.ConditionParam2)
					{
						matchParam = true;
					}
					break;
				case EActiveTiggerType.CHARACTER_LEVEL:
					// Example: ConditionParam1 = 10 and player level 12 gives 10 <= 12, a match;
					// at level 9 it does not match.
					if (td.ConditionParam1 <= param)
					{
						matchParam = true;
					}
					break;
				default:
					// Exact ID match, e.g. QUEST_SUBMIT with questID 305 matches only templates
					// with ConditionParam1 = 305.
					if (td.Condition == eType && td.ConditionParam1 == param)
					{
						matchParam = true;
					}
					break;
				}
				if (!matchParam)
				{
					continue;
				}
				// This flag check is the only thing that keeps a trigger from firing again. A
				// trigger whose action never sets its own flag runs on every matching event.
				if (World.TutorialManager.Instance().HasTrigger(td.ID))
				{
					continue;
				}
				if (verbose)
				{
					Module.Log.Info(string.Format("match condtion id:{0}, action:{1}", td.ID, td.Action));
				}
				DoTriggerAction(td);
			}
		}

		/// <summary>
		/// Reports the trigger start to analytics, then dispatches on Action with ActionParam1 as
		/// the argument. Casts to ushort keep only the low 16 bits of larger parameters.
		/// </summary>
		private void DoTriggerAction(Data.TutorialTriggerTemplate tt)
		{
			if (tt == null)
			{
				return;
			}
			ExtSDK.Analytics().startTutorial(tt.ID, 1001);
			switch (tt.Action)
			{
				case ETutorialActionType.SHOW_TUTORIAL:
					ScenarioLogic.Instance().ShowScenario(tt.ActionParam1);
					break;
				case ETutorialActionType.TRIGGER_TIP:
					TriggerTutorialByTemplate(tt.ActionParam1);
					break;
				case ETutorialActionType.COMPLETE_TIP:
					ActionRemoveTutorial(tt.ActionParam1);
					break;
				case ETutorialActionType.TRIGGER_COMPLETE:
					SetTriggerComplete(tt.ActionParam1, false);
					break;
				case ETutorialActionType.TRIGGER_COMPLETE_MUST:
					SetTriggerComplete(tt.ActionParam1, true);
					break;
				case ETutorialActionType.OPEN_FUNCTION_BAR:
					OpenFunctionBar(tt.ActionParam1);
					break;
				case ETutorialActionType.CLOSE_FUNCTION_BAR:
					CloseFunctionBar(tt.ActionParam1);
					break;
				case ETutorialActionType.CLOSE_DIALOG:
					CloseFunctionDialog(tt.ActionParam1);
					break;
				case ETutorialActionType.OPEN_DIALOG:
					OpenFunctionDialog(tt.ActionParam1);
					break;
				case ETutorialActionType.OPEN_SHORTCUT_SLOT:
					World.WorldSingleton<World.ShortCutManager>.Instance().OpenSkillSlot((ushort)tt.ActionParam1);
					break;
				case ETutorialActionType.CLOSE_SHORTCUT_SLOT:
					World.WorldSingleton<World.ShortCutManager>.Instance().CloseSkillSlot((ushort)tt.ActionParam1);
					break;
				case ETutorialActionType.OPEN_FUNCTION:
					// The four OPEN_* actions differ only in the first argument they pass to
					// OpenFunction: 1 for a function, 0 for a tab, 2 for an activity, 3 for a
					// system.
					FunctionOpenLogic.Instance().OpenFunction(1, tt.ActionParam1);
					break;
				case ETutorialActionType.OPEN_TAB:
					FunctionOpenLogic.Instance().OpenFunction(0, tt.ActionParam1);
					break;
				case ETutorialActionType.OPEN_ACTIVITY:
					FunctionOpenLogic.Instance().OpenFunction(2, tt.ActionParam1);
					break;
				case ETutorialActionType.OPEN_SYSTEM:
					FunctionOpenLogic.Instance().OpenFunction(3, tt.ActionParam1);
					break;
				case ETutorialActionType.OPEN_NPCDIALOG:
					MainUILogic.Instance().OpenDialogForServer((ushort)tt.ActionParam1);
					break;
				case ETutorialActionType.OPEN_CUTSCENE:
					CutSceneLogic.Instance().PlayCutScene(tt.ActionParam1);
					break;
				case ETutorialActionType.CLICK_NPC:
					DoActionClickNpc(tt.ActionParam1);
					break;
				case ETutorialActionType.NEW_COME_SCROLL_TO:
					// Only stores the index; other code reads it through GetPendingScrollIndex and
					// clears it.
					pendingScrollIndex = tt.ActionParam1;
					break;
				case ETutorialActionType.OPEN_AUXBOT:
					AuxBotLogic.Instance().ForceAuxBot(true);
					break;
				case ETutorialActionType.CLOSE_AUXBOT:
					AuxBotLogic.Instance().ForceAuxBot(false);
					break;
				default:
					Module.Log.Error("TutorialLogic.ActiveTrigger unhandle action:" + tt.Action);
					break;
			}
		}

		/// <summary>
		/// Resolves the NPC template ID to an NPC currently in the area of interest and requests a
		/// click on it. If the NPC isn't loaded, it logs and does nothing, with no retry.
		/// </summary>
		private void DoActionClickNpc(int npcID)
		{
			NPC npc = World.WorldSingleton<AoIObjectManager>.Instance().GetNPCByTemplateID((ushort)npcID);
			if (npc == null)
			{
				Module.Log.Error("TutorialLogic.RequestClickNPC can't find the npc:" + npcID);
				return;
			}
			MainPlayerController.Instance().ForceRequestClickNPC(npc.GetAoIID());
		}

		/// <summary>
		/// Runs one trigger's action by ID, bypassing condition matching and the flag check.
		/// </summary>
		public void ActiveTriggerByID(int triggerID)
		{
			Data.TutorialTriggerTemplate tt = TutorialTriggerData.Instance().GetTriggerTemplate(triggerID);
			if (tt != null)
			{
				DoTriggerAction(tt);
			}
		}

		/// <summary>
		/// Forces a HUD bar on screen by FUNCBAR_ code; unknown codes only log.
		/// </summary>
		private void OpenFunctionBar(int param)
		{
			switch (param)
			{
			case FUNCBAR_SIMPLE_ROLE_FACE:
				RoleDataLogic.Instance().ForceShowSimpleRoleFace(true);
				break;
			case FUNCBAR_QUEST_TRACE:
				QuestLogic.Instance().ForceShowQuestTrace(true);
				break;
			case FUNCBAR_ACTIVITY_NOTICE:
				ActivityNoticeLogic.Instance().ForceTriggerShowNotice(true);
				break;
			default:
				Module.Log.Error("TutorialLogic.OpenFunctionBar unhandle type:" + param);
				break;
			}
		}

		/// <summary>
		/// Mirror of OpenFunctionBar, passing false to hide the same bars.
		/// </summary>
		private void CloseFunctionBar(int param)
		{
			switch (param)
			{
			case FUNCBAR_SIMPLE_ROLE_FACE:
				RoleDataLogic.Instance().ForceShowSimpleRoleFace(false);
				break;
			case FUNCBAR_QUEST_TRACE:
				QuestLogic.Instance().ForceShowQuestTrace(false);
				break;
			case FUNCBAR_ACTIVITY_NOTICE:
				ActivityNoticeLogic.Instance().ForceTriggerShowNotice(false);
				break;
			default:
				Module.Log.Error("TutorialLogic.CloseFunctionBar unhandle type:" + param);
				break;
			}
		}

		/// <summary>
		/// An ID of 0 is ignored. Only on an actual change does it update the local flag and send
		/// RequestSetNewGuideFlag, using the ID as a ushort bit number; finish analytics is
		/// reported only for true. A true call always raises TRIGGER_COMPLETE. For example,
		/// SetTriggerComplete(5, true) when 5 is already set sends nothing, but unset triggers
		/// waiting on completion of 5 still run.
		/// </summary>
		public void SetTriggerComplete(int tgID, bool isComplete)
		{
			if (tgID == 0)
			{
				return;
			}
			bool oldFlag = World.TutorialManager.Instance().HasTrigger(tgID);
            if (oldFlag != isComplete)
            {
				if(isComplete)
				{
					ExtSDK.Analytics().finishTutorial(tgID, 1001);
				}
				World.TutorialManager.Instance().SetTrigger(tgID, isComplete);
				RequestSetNewGuideFlag req = new RequestSetNewGuideFlag();
				req.bit_number = (ushort)tgID;
				req.is_open = isComplete;
				CommManager.Instance().Send(req);			
				if (verbose)
				{
					Module.Log.Info(string.Format("Set Trigger Complete, {0} {1}", tgID, isComplete));
					World.TutorialManager.Instance().DebugOutput();
				}
            }
			if(isComplete)
			{
	            //如果某个trigger被设置为true 则also触发触发condition类型的检测
				ActiveTrigger(EActiveTiggerType.TRIGGER_COMPLETE, tgID);
			}
		}

		/// <summary>
		/// Returns true when the request is finished (shown, already present, or no such template)
		/// and false when it is queued. removeMask true marks an outside request: it skips tips
		/// already shown or pending and reports the start. fromRemove true queues the tip even if
		/// its control is visible, so it appears on a later Update pass.
		/// </summary>
		private bool TriggerTutorialByTemplate(int tgID, bool removeMask = true, bool fromRemove = false)
		{
			if (IsExistsTutorialByID(tgID) && removeMask)
			{
				return true;
			}
			
			Data.TutorialTipsTemplate tipsTemplate = TutorialTipsData.Instance().GetTipsTemplate(tgID);
			if (tipsTemplate == null)
			{
				return true;
			}
			if (removeMask)
			{
				ExtSDK.Analytics().startTutorial(tgID, 1002);
			}
			// safeCheck is false because a missing or hidden control is the normal reason for
			// queuing, not an error.
			GameObject parent = GetTutorialAttachContorl(tipsTemplate.FormName, tipsTemplate.ControlPath, false);
			if (parent == null || fromRemove)
			{
				if (pendingTriggers.IndexOf(tipsTemplate) == -1)
				{
					pendingTriggers.Add(tipsTemplate);
				}
				return false;
			}
			// Schedules every other shown tip for removal on the next pass, which also completes
			// their triggers, then attaches this tip at once.
			RemoveParentTutorial(tgID);
			TriggerChildTutorial(tipsTemplate, parent);
			return true;
		}

		/// <summary>
		/// Follows the NextID chain from to and reports whether sub is reached. Example: 10→11→12→0
		/// gives (10, 12) true and (11, 10) false. A chain must end in 0 or an unknown ID for the
		/// recursion to stop.
		/// </summary>
		private bool IsChildrenTutorial(int to, int sub)
		{
			if (to == sub)
			{
				return true;
			}
			Data.TutorialTipsTemplate tipsTemplate = TutorialTipsData.Instance().GetTipsTemplate(to);
			if (tipsTemplate == null)
			{
				return false;
			}
			if (tipsTemplate.NextID != 0)
			{
				return IsChildrenTutorial(tipsTemplate.NextID, sub);
			}
			return false;
		}

		/// <summary>
		/// Queues the IDs of all shown views except tgID.
		/// </summary>
		private void RemoveParentTutorial(int tgID)
		{
			if(tutorialShowList.Count > 0)
			{
				TutorialView tv = null;
				int tempID = 0;
				for(int i=0; i < tutorialShowList.Count; ++i)
				{
					tv = tutorialShowList[i];
					if( tv == null ||  tv.GetUserData() == null)
					{
						continue;
					}
					tempID = System.Convert.ToInt32(tv.GetUserData());
					if(tempID == tgID)
					{
						continue;
					}
					pendingRemoveTutorialIDs.Add(tempID);
				}
			}
		}

		/// <summary>
		/// triggerAction only decides whether finish analytics is reported; the template's
		/// CompleteTrigger is set either way.
		/// </summary>
		private void DoSpecificAction(int tgID, bool triggerAction = true)
		{
			if (triggerAction)
			{
				ExtSDK.Analytics().finishTutorial(tgID, 1002);
			}
			Data.TutorialTipsTemplate tipsTemplate = TutorialTipsData.Instance().GetTipsTemplate(tgID);
			if (tipsTemplate != null)
			{
				if (tipsTemplate.CompleteTrigger > 0)
				{
					SetTriggerComplete(tipsTemplate.CompleteTrigger, true);
				}
			}
		}

		/// <summary>
		/// A tip counts as existing if it is on screen or waiting in pendingTriggers.
		/// </summary>
		private bool IsExistsTutorialByID(int tgID)
		{
			if (tutorialShowList.Count > 0)
			{
				TutorialView tv = null;
				int id = 0;
				for(int i=0; i < tutorialShowList.Count; ++i)
				{
					tv = tutorialShowList[i];
					if(tv == null || tv.GetUserData() == null)
					{
						continue;
					}
					id = System.Convert.ToInt32(tv.GetUserData());
					if(id == tgID)
					{
						return true;
					}
				}
			}
			if (pendingTriggers.Count > 0)
			{
				Data.TutorialTipsTemplate tt = null;
				for (int i = 0; i < pendingTriggers.Count; ++i)
				{
					tt = pendingTriggers[i];
					if (tt == null)
					{
						continue;
					}
					if (tt.ID == tgID)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Removes at once, unlike the scheduled path. It doesn't set the tip's CompleteTrigger.
		/// </summary>
		private void ActionRemoveTutorial(int tgID)
		{
			InternalRemoveTutorial(tgID);
		}

		/// <summary>
		/// Destroys every view with this ID and its constraint clone, walking backwards so RemoveAt
		/// stays valid. It closes the mask dialog on every call, even when nothing matched or other
		/// tips remain.
		/// </summary>
		private void InternalRemoveTutorial(int tgID)
		{
            ExtSDK.Analytics().finishTutorial(tgID, 1002);
			int count = tutorialShowList.Count;
			for (int i = count - 1; i >= 0; --i)
			{
				TutorialView tv = tutorialShowList[i];
				if (tv == null)
				{
					continue;
				}
				// The unboxing cast needs user data that is a boxed int, as set by
				// TriggerChildTutorial; null user data would throw here.
				if ((int)(tv.GetUserData()) == tgID)
				{
					GameObject clone = tv.GetCloneComponent();
					if (clone != null)
					{
						ResourceManager.Instance().DestroyObject(clone, false);
					}
					ResourceManager.Instance().DestroyObject(tv.gameObject, false);
					tutorialShowList.RemoveAt(i);
				}
			}
			CloseMaskDialog();
		}

		/// <summary>
		/// Destroys all views and clones without firing completion triggers. The clone is detached
		/// from its parent before destruction.
		/// </summary>
		private void RemoveAllTutorial()
		{
			foreach (TutorialView tv in tutorialShowList)
			{
				if (tv == null)
				{
					continue;
				}
				GameObject clone = tv.GetCloneComponent();
				if (clone != null)
				{
					clone.transform.parent = null;
					ResourceManager.Instance().DestroyObject(clone, false);
	               }
				ResourceManager.Instance().DestroyObject(tv.gameObject, false);
			}
			tutorialShowList.Clear();
		}

		public void ShowTutorial(int tutorialID)
		{
			TriggerTutorialByTemplate(tutorialID);
		}

		/// <summary>
		/// Builds a view for the tip and attaches it to the target control. In constraint mode,
		/// other dialogs are closed, the mask is shown, and a copy of the control is placed on the
		/// mask over the original so only that copy takes the click. Otherwise the view goes beside
		/// the control, in the dialog's tutoContainer if it has one. Either way the view is
		/// tracked, anchored to the control with the template margins, and its click is hooked.
		/// </summary>
		private void TriggerChildTutorial(Data.TutorialTipsTemplate tipsTemplate, GameObject parent)
		{
			TutorialView cloneView = GenerateTutorialView(tipsTemplate, parent);
			if (cloneView == null)
			{
				return;
			}
			GameObject otherContainer = null;
			GameObject cThis = null;

			if (tipsTemplate.IsConstraint)
			{
				DialogManager.Instance().CloseAllExcludeDialog();
				OpenMaskDialog();
				// When the mask doesn't exist yet, OpenMaskDialog has only started an asynchronous
				// load, so this path logs and returns.
				if (maskDialog == null)
				{
					Module.Log.Error("TutorialLogic.AttachTutorialToComponent can't open mask");
					return;
				}
				// Enables the original's buttons before cloning so the copy starts enabled.
				UIButton[] buttons = parent.GetComponentsInChildren<UIButton>();
				if (buttons != null)
				{
					foreach (UIButton bt in buttons)
					{
						if (bt != null)
						{
							bt.isEnabled = true;
						}
					}
				}
				otherContainer = maskDialog.gameObject;
				GameObject clone = UnityEngine.Object.Instantiate(parent) as GameObject;
				if (clone == null)
				{
					return;
				}
				cThis = clone;
				clone.name = NGUITools.TrimCloneName(clone.name);
				cloneView.SetCloneComponent(clone);

				NGUITools.AddChildObject(otherContainer, clone);
				AttachConstraint(parent, clone);
				AttachChildComponentData(parent, clone);
				buf_local_pos.Set(0, 0, 0);
				// Takes the target's origin into world space, then into the mask's local space.
				// Example: target at world (100, 50, 0) under an unscaled mask at the world origin
				// gives a clone localPosition of (100, 50, 0).
				buf_local_pos = parent.transform.TransformPoint(buf_local_pos);
				buf_local_pos = otherContainer.transform.InverseTransformPoint(buf_local_pos);
				clone.transform.localPosition = buf_local_pos;
				clone.SetActive(true);
			}
			else
			{
				// Needs the target to have a parent; the view becomes its sibling unless the
				// owning dialog has a tutoContainer.
				otherContainer = parent.transform.parent.gameObject;
				Dialog foundDialog = NGUITools.FindInParents<Dialog>(otherContainer);
				if (foundDialog != null && foundDialog.tutoContainer != null)
				{
					otherContainer = foundDialog.tutoContainer.gameObject;
				}
				cThis = parent;
			}
			cloneView.SetUserData(tipsTemplate.ID);
			NGUITools.AddChildObject(otherContainer, cloneView.gameObject);
			cloneView.gameObject.SetActive(true);
			tutorialShowList.Add(cloneView);

			// Starts the view at its container's origin; the anchor set below then places it
			// relative to the target.
			buf_local_pos.Set(0, 0, 0);
			cloneView.gameObject.transform.localPosition = buf_local_pos;
			cloneView.mouseCapture = true;
			cloneView.SetText(tipsTemplate.Text);
			// Template margins are given as left, top, right, bottom, while AttachRestraint passes
			// them on as left, bottom, right, top. For example, Left = -10, Bottom = -10, Right =
			// 10, Top = 10 makes the view extend 10 px past each edge of the target.
			AttachRestraint(parent.gameObject, cloneView.gameObject, tipsTemplate.Left, tipsTemplate.Top, tipsTemplate.Right, tipsTemplate.Bottom);
			// Hooks the clone in constraint mode, because the clone is what the player clicks
			// above the mask, and the original otherwise.
			AddTutorialAction(cThis, tipsTemplate.IsConstraint);
		}

		/// <summary>
		/// Anchors the child's widget edges to the parent with pixel offsets, adding a UIWidget if
		/// the child has none.
		/// </summary>
		private void AttachRestraint(GameObject parent, GameObject child, int left, int top, int right, int bottom)
		{
			if (parent == null || child == null)
			{
				return;
			}
			UIWidget widget = child.GetComponent<UIWidget>();
			if (widget == null)
			{
				widget = child.AddComponent<UIWidget>();
			}
			widget.SetAnchor(parent, left, bottom, right, top);
		}

		/// <summary>
		/// Zero offsets make the clone cover the original's rect exactly and follow it if it moves.
		/// </summary>
		private void AttachConstraint(GameObject parent, GameObject child)
		{
			UIWidget widget = child.GetComponent<UIWidget>();
			if (widget == null)
			{
				widget = child.AddComponent<UIWidget>();
			}
			widget.SetAnchor(parent, 0, 0, 0, 0);
		}

		/// <summary>
		/// Copies the user data of the original onto the clone, including UIListItem.userData, and
		/// adds the original button's click delegates and state handler to the clone's first button
		/// so a click on the copy does what the original does.
		/// </summary>
		private void AttachChildComponentData(GameObject parent, GameObject child)
		{
			Engine.UI.UIComponent srcT = parent.GetComponent<Engine.UI.UIComponent>();
			Engine.UI.UIComponent cloneT = child.GetComponent<Engine.UI.UIComponent>();
			if (srcT != null && cloneT != null)
			{
				cloneT.SetUserData(srcT.GetUserData());
				if (srcT is UIListItem)
				{
					((UIListItem)cloneT).userData = ((UIListItem)srcT).userData;
				}
			}
			UIButton srcB = parent.GetComponentInChildren<UIButton>();
			if (srcB != null)
			{
				UIButton originB = child.GetComponentInChildren<UIButton>();
				if (originB != null)
				{
					originB.stateChangeHandle = srcB.stateChangeHandle;
					foreach (EventDelegate ed in srcB.onClick)
					{
						EventDelegate.Add(originB.onClick, ed);
					}
					originB.isEnabled = true;
				}
			}
		}

		/// <summary>
		/// Looks on the object itself first and only falls back to children when it has none of the
		/// three types. Only one is hooked, in the order button, then toggle, then item slot.
		/// Constraint tips close on click; other tips complete by control path. With nothing
		/// hookable, the confirm mask is closed and the tip stays up with no hook.
		/// </summary>
		private void AddTutorialAction(GameObject go, bool isConstraint)
		{
			UIButton btn = go.GetComponent<UIButton>();
			UIToggle toggle = go.GetComponent<UIToggle>();
			Engine.UI.UIItemSlot item = go.GetComponent<Engine.UI.UIItemSlot>();
			if (btn == null && toggle == null && item == null)
			{
				btn = go.GetComponentInChildren<UIButton>();
				toggle = go.GetComponentInChildren<UIToggle>();
				item = go.GetComponentInChildren<Engine.UI.UIItemSlot>();
			}
			if (btn != null || toggle != null || item != null)
			{
				if (btn != null)
				{
					btn.enabled = true;
					if (isConstraint)
					{
                        EventDelegate.Add(btn.onClick, OnCLoseButtonClick);
					}
					else
					{
                        EventDelegate.Add(btn.onClick, OnScriptedButtonClick);
					}
				}
				else if (toggle != null)
				{
					toggle.enabled = true;
					if (isConstraint)
					{
                        EventDelegate.Add(toggle.onChange, OnCLoseButtonClick);
					}
					else
					{
                        EventDelegate.Add(toggle.onChange, OnScriptedToggleChange);
					}
				}
				else if (item != null)
				{
					item.enabled = true;
					if (isConstraint)
					{
                        EventDelegate.Add(item.onClick, OnCLoseButtonClick);
					}
					else
					{
                        EventDelegate.Add(item.onClick, OnScriptedItemSlotClick);
					}
				}
			}
			else
			{
				ConfirmDialogManager.Instance().CloseMaskDialog();
				Module.Log.Info("TutorialLogic.AttachTutorialToComponent no button attach?");
			}
		}

		public bool IsShowAnyTutorial()
		{
			return (tutorialShowList.Count > 0);
		}

		/// <summary>
		/// True if any shown tip's template reports that it concerns the given control path.
		/// </summary>
		public bool IsShowTutorialAbountControl(string controlPath)
		{
			if (tutorialShowList.Count > 0)
			{
				int tgID = 0;
				foreach (TutorialView item in tutorialShowList)
				{
					object userdata = item.GetUserData();
					if (userdata == null)
					{
						continue;
					}
					tgID = (int)userdata;
					Data.TutorialTipsTemplate tipsTemplate = TutorialTipsData.Instance().GetTipsTemplate(tgID);
					if (tipsTemplate == null)
					{
						continue;
					}
					if (tipsTemplate.IsAboutControl(controlPath))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Gathers the shown tips about this path, then for each one destroys its views, sets its
		/// CompleteTrigger and queues NextID for a later pass. Example: tip 10 with CompleteTrigger
		/// 200 and NextID 11 loses its view, flag 200 is set and its dependents run, and tip 11
		/// shows on the next pass if its control is active.
		/// </summary>
		public void CompleteTutorialByPath(string curPath)
		{
			if (tutorialShowList.Count > 0)
			{
				int tgID = 0;
				foreach (TutorialView item in tutorialShowList)
				{
					object userdata = item.GetUserData();
					if (userdata == null)
					{
						continue;
					}
					tgID = (int)userdata;
					Data.TutorialTipsTemplate tipsTemplate = TutorialTipsData.Instance().GetTipsTemplate(tgID);
					if (tipsTemplate == null)
					{
						continue;
					}
					if (tipsTemplate.IsAboutControl(curPath))
					{
						removeMemoList.Add(tipsTemplate);
					}
				}
				foreach (Data.TutorialTipsTemplate item in removeMemoList)
				{
					if (item == null)
					{
						continue;
					}
					ActionRemoveTutorial(item.ID);
					if(item.CompleteTrigger > 0)
					{
						SetTriggerComplete(item.CompleteTrigger, true);
					}
					if (item.NextID != 0)
					{
						TriggerTutorialByTemplate(item.NextID, true, true);
					}
				}
				removeMemoList.Clear();
			}
		}

		/// <summary>
		/// Any hooked constraint control closes the oldest shown tip, whichever control was
		/// clicked.
		/// </summary>
		private void OnCLoseButtonClick()
		{
			CloseTopTutorial();
		}

		/// <summary>
		/// UIButton.current is the button raising the click. If it is null, an empty path is passed
		/// on, and whether that matches is up to IsAboutControl.
		/// </summary>
		private void OnScriptedButtonClick()
		{
			string curPath = string.Empty;
			UIButton btn = UIButton.current;
			if (btn != null)
			{
				curPath = btn.GetControlPath();
			}
			CompleteTutorialByPath(curPath);
		}

		private void OnScriptedToggleChange()
		{
			string curPath = string.Empty;
			UIToggle toggle = UIToggle.current;
			if (toggle != null)
			{
				// Only a toggle being switched on completes a tip; switching off is ignored.
				if (!toggle.value)
				{
					return;
				}
				curPath = toggle.GetControlPath();
			}
			CompleteTutorialByPath(curPath);
		}

		private void OnScriptedItemSlotClick()
		{
			string curPath = string.Empty;
			Engine.UI.UIItemSlot item = Engine.UI.UIItemSlot.current;
			if (item != null)
			{
				curPath = item.GetControlPath();
			}
			CompleteTutorialByPath(curPath);
		}

		/// <summary>
		/// Closes the first shown view, sets its CompleteTrigger and shows NextID at once, not
		/// deferred as in CompleteTutorialByPath. An ID of 0 skips the follow-up steps.
		/// </summary>
		private void CloseTopTutorial()
		{
			if (tutorialShowList.Count > 0)
			{
				int tgID = (int)(tutorialShowList[0].GetUserData());
				if (verbose)
				{
					Module.Log.Info("Close Tutorial ID:" + tgID);
				}
				InternalRemoveTutorial(tgID);
				if (tgID != 0)
				{
					Data.TutorialTipsTemplate tipsTemplate = TutorialTipsData.Instance().GetTipsTemplate(tgID);
					if (tipsTemplate != null)
					{
						if (tipsTemplate.CompleteTrigger > 0)
						{
							SetTriggerComplete(tipsTemplate.CompleteTrigger, true);
						}
						if (tipsTemplate.NextID != 0)
						{
							TriggerTutorialByTemplate(tipsTemplate.NextID);
						}
					}
				}
			}
		}

		/// <summary>
		/// Places the child just outside one edge of the parent using the parent's pivotOffset.
		/// Example: DIR_UP with parent height 100, pivot y 0.5 and child height 40 gives y = 50 +
		/// 20 = 70. Child sizes are halved with integer division, so 41 gives 20.
		/// </summary>
		private Vector3 GetTutorialPos(int dir, GameObject parent, TutorialView child)
		{
			buf_local_pos.Set(0, 0, 0);
			UIWidget pw = parent.GetComponent<UIWidget>();
			UIWidget cw = child.GetComponent<UIWidget>();
			if (pw == null || cw == null)
			{
				Module.Log.Error("TutorialLogic.GetTutorialPos can't find widget");
				return buf_local_pos;
			}
			int pwidth = pw.width;
			int pheight = pw.height;
			int cwidth = cw.width;
			int cheight = cw.height;
			Vector2 poffset = pw.pivotOffset;
			switch (dir)
			{
			case DIR_UP:
				{
					buf_local_pos.y = pheight * poffset.y + cheight/2;
				}
				break;
			case DIR_LEFT:
				{
					buf_local_pos.x = -pwidth * poffset.x - cwidth/2;
				}
				break;
			case DIR_DOWN:
				{
					buf_local_pos.y = -pheight * poffset.y - cheight/2;
				}
				break;
			case DIR_RIGHT:
				{
					buf_local_pos.x = pwidth * poffset.x + cwidth/2;
				}
				break;
			default:
				Module.Log.Error("TutorialLogic.GetTutorialPos unhanlde dir:" + dir);
				break;
			}
			return buf_local_pos;
		}

		/// <summary>
		/// Clones the GIF prefab and adds a TutorialView to the clone. A missing UIWidget is only
		/// logged and the view is still returned. The clone has no parent until the caller attaches
		/// it.
		/// </summary>
		private TutorialView GenerateTutorialView(Data.TutorialTipsTemplate tipsTemplate, GameObject parent)
		{
			GameObject originTV = null;
			tutorialPrefabs.TryGetValue(tipsTemplate.GIF, out originTV);
			if (originTV == null)
			{
				Module.Log.Error("TutorialLogic.GenerateTutorialView can't find the prefab:" + tipsTemplate.GIF);
				return null;
			}
			GameObject clone = UnityEngine.Object.Instantiate(originTV) as GameObject;
			if (clone == null)
			{
				Module.Log.Error("TutorialLogic.GenerateTutorialView init failed:" + tipsTemplate.GIF);
				return null;
			}
			TutorialView tv = clone.AddComponent<TutorialView>();
			if (tv == null)
			{
				return null;
			}
			UIWidget widget = clone.GetComponent<UIWidget>();
			if (widget == null)
			{
				Module.Log.Error("TutorialLogic.GenerateTutorialView widge is empty");
			}
			return tv;
		}

		/// <summary>
		/// Returns the control only when the dialog exists, is active in the hierarchy, and the
		/// control at the path exists and is active. safeCheck only turns error logging on or off
		/// and is passed to GetChildObject.
		/// </summary>
		private GameObject GetTutorialAttachContorl(string wndName, string controlPath, bool safeCheck = true)
		{
			Dialog df = DialogManager.Instance().GetDialogByName(wndName);
			if (df == null)
			{
				if (safeCheck)
				{
					Module.Log.Error("TutorialLogic.GetTutorialAttachContorl can't find the dialog:" + wndName);
				}
				return null;
			}
			if (!df.gameObject.activeInHierarchy)
			{
				if (safeCheck)
				{
					Module.Log.Error("TutorialLogic.GetTutorialAttachContorl dialog invisible:" + wndName);
				}
				return null;
			}
			GameObject cmp = df.GetChildObject(controlPath, safeCheck);
			if (cmp == null)
			{
				if (safeCheck)
				{
					Module.Log.Error("TutorialLogic.GetTutorialAttachContorl can't find the path:" + controlPath);
				}
				return null;
			}
			if (!cmp.activeInHierarchy)
			{
				if (safeCheck)
				{
					Module.Log.Error("TutorialLogic.GetTutorialAttachContorl component invisible:" + wndName);
				}
				return null;
			}
			return cmp;
		}

        /// <summary>
        /// With no mask yet, loads the panel and shows the mask when loading completes; otherwise
        /// shows it at once.
        /// </summary>
        public void OpenMaskDialog()
        {
			if(maskDialog == null )
			{				
				UIAssets.LoadUIPanel("TutorialPanel.dat",LoadMaskProcess);
			}
			else
			{
				ShowMaskDlg();
            }            
        }

        /// <summary>
        /// Does nothing if the mask was never created.
        /// </summary>
        public void CloseMaskDialog()
        {
			if(maskDialog != null)
			{
	            maskDialog.Close();
			}
        }

        private void LoadMaskProcess(float percent)
        {
            if (percent >= 1.0f)
            {
				ShowMaskDlg();
            }
        }

		/// <summary>
		/// Creates the mask on first use, then shows it.
		/// </summary>
		private void ShowMaskDlg()
		{			
			if (maskDialog == null)
			{
                maskDialog = UIAssets.CreateDialog<TutorialMaskDialog>("TutorialPanel.dat", "TutorialMaskDialog");

			}
			maskDialog.Show();
		}

		/// <summary>
		/// Binds each DIALOG_ key to methods on the other logic singletons that exist at
		/// construction time.
		/// </summary>
		private void InitDialogFuncMap()
		{
			openDialogFuncs.Add(DIALOG_AUXBOT, AuxBotLogic.Instance().OpenLeftFunctionDialog);
			openDialogFuncs.Add(DIALOG_QUEST_TRACE, QuestLogic.Instance().OpenQuestTraceDialog);
			openDialogFuncs.Add(DIALOG_SYSTEM_PREDICT, SystemPredictLogic.Instance().OpenSystemPredictOnTrigger);
			openDialogFuncs.Add(DIALOG_WEEK_GIFT, WeekGiftLogic.Instance().OpenWeekGiftDialog);

			closeDialogFuncs.Add(DIALOG_AUXBOT, AuxBotLogic.Instance().CloseLeftFunctionDialog);
			closeDialogFuncs.Add(DIALOG_QUEST_TRACE, QuestLogic.Instance().CloseQuestTraceDialog);
			closeDialogFuncs.Add(DIALOG_SYSTEM_PREDICT, SystemPredictLogic.Instance().CloseSystemPredictOnTrigger);
			closeDialogFuncs.Add(DIALOG_WEEK_GIFT, WeekGiftLogic.Instance().CloseWeekGiftDialog);
		}

		/// <summary>
		/// True while the dialog is closed by a CLOSE_DIALOG action and not yet reopened by
		/// OPEN_DIALOG.
		/// </summary>
		public bool IsDialogClose(int dialogID)
		{
			return closeDialogIDs.IndexOf(dialogID) != -1;
		}
     

		/// <summary>
		/// Clears the closed mark first, then calls the open callback if one is registered; an
		/// unknown ID only updates the mark.
		/// </summary>
		private void OpenFunctionDialog(int dialogID)
		{
			closeDialogIDs.Remove(dialogID);
			Callback tmpCB;
			openDialogFuncs.TryGetValue(dialogID, out tmpCB);
			if (tmpCB != null)
			{
				tmpCB();
			}			
		}

		/// <summary>
		/// Records the ID once, with no duplicates, then calls the close callback if one is
		/// registered.
		/// </summary>
		private void CloseFunctionDialog(int dialogID)
		{
			if (closeDialogIDs.IndexOf(dialogID) == -1)
			{
				closeDialogIDs.Add(dialogID);
			}
			Callback tmpCB;
			closeDialogFuncs.TryGetValue(dialogID, out tmpCB);
			if (tmpCB != null)
			{
				tmpCB();
			}
		}
	}
}
