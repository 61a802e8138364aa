/*
 * Singleton that plays tutorial scenario dialogue. ShowScenario looks up a scenario template,
 * loads the scenario panel on first use, and shows a line of text, a speaker name, an optional
 * sound and a left and right avatar. Templates chain through NextID: OnTriggerNextScenario steps
 * one link and SkipScenario jumps to the end. Either way, reaching the end closes the dialog and
 * marks the last template's completion trigger in TutorialLogic. Closing the dialog hides both
 * avatars.
 */
using Data;
using Engine;
using Engine.Audio;
using Game.Control;
using Game.External;
using Game.UI;
using UnityEngine;
using VFS;
using World;
using World.AoI;

namespace Game.GameLogic
{
	public class ScenarioLogic : LogicBase
	{
		private static ScenarioLogic _instance;

		private ScenarioDialog _dialog;

		private ScenarioTemplate _curScenarioTemplate;

		private GameObject _avatarLeftUIPores;

		private GameObject _avatarRightUIPores;

		private RoleAvatarShow _avatarLeftShow = new RoleAvatarShow();

		private RoleAvatarShow _avatarRightShow = new RoleAvatarShow();

		public ScenarioLogic()
		{
		}

		public static ScenarioLogic Instance()
		{
			if (_instance == null)
			{
				_instance = new ScenarioLogic();
			}
			return _instance;
		}

		public override void Clear()
		{
			base.Clear();
			if (_avatarLeftShow != null)
			{
				_avatarLeftShow.DestroyAvatar();
			}
			if (_avatarRightShow != null)
			{
				_avatarRightShow.DestroyAvatar();
			}
			WorldSingleton<ScenarioObjectManager>.Instance().RemoveAllScenarioObject();
		}

		public void ShowScenario(int id)
		{
			ScenarioTemplate scenarioTemplate = ScenarioTemplateData.Instance().GetScenarioTemplate(id);
			if (scenarioTemplate != null)
			{
				ExtSDK.Analytics().startTutorial(id, 1004);
				_curScenarioTemplate = scenarioTemplate;
				OnShowScenario();
			}
		}

		private void OnShowScenario()
		{
			if (_dialog == null)
			{
				UIAssets.LoadUIPanel("ScenarioPanel.dat", OnShowScenarioLoaded);
			}
			else
			{
				FinalShowScaenrio();
			}
		}

		private void OnShowScenarioLoaded(float progress)
		{
			if (progress >= 1f)
			{
				FinalShowScaenrio();
			}
		}

		private void FinalShowScaenrio()
		{
			DialogLogic.Instance().CloseNPCOptionDialog();
			QuestLogic.Instance().CloseQuestAcceptDialog();
			bool orgCreateDialog = false;
			// The dialog is created, registered and given its close handler only once; later
			// scenarios reuse it, which keeps the handler from being added twice.
			if (_dialog == null)
			{
				_dialog = UIAssets.CreateDialog<ScenarioDialog>("ScenarioPanel.dat", "ScenarioDialog");
				AddDialog(_dialog);
				orgCreateDialog = true;
				_dialog.closeDialogHandle += OnCloseScenarioDialog;
			}
			// Show must come before UpdateShowScenario because UpdateAvatarTransform positions
			// avatars only while the dialog is shown.
			_dialog.Show();
			if (orgCreateDialog)
			{
				_avatarLeftUIPores = _dialog.leftAvatar;
				_avatarRightUIPores = _dialog.rightAvatar;
				_avatarLeftShow.SetCanDrag(canDrag: false);
				_avatarRightShow.SetCanDrag(canDrag: false);
			}
			UpdateShowScenario();
		}

		private void OnCloseScenarioDialog()
		{
			HideAvatar();
		}

		private void UpdateShowScenario()
		{
			if (_curScenarioTemplate == null)
			{
				return;
			}
			string sound = _curScenarioTemplate.Sound;
			// A sound of "NULL" in any letter case means silence, the same as an empty one.
			if (!string.IsNullOrEmpty(sound) && !sound.ToUpperInvariant().Equals("NULL"))
			{
				AudioSystem.Instance().PlayMutexSound(sound);
			}
			TouchController.Instance().ResetJoyStick();
			_dialog.SetLeftName(_curScenarioTemplate.Name);
			_dialog.SetScenarioText(_curScenarioTemplate.Text);
			UpdateAvatar(_curScenarioTemplate.ModelLeft, _avatarLeftShow, _avatarLeftUIPores);
			UpdateAvatar(_curScenarioTemplate.ModelRight, _avatarRightShow, _avatarRightUIPores);
		}

		private void UpdateAvatar(string modelStr, RoleAvatarShow avatar, GameObject avatarUIPores)
		{
			// Model strings work as follows: empty or "NULL" hides this side, "MAINPLAYER" uses
			// the player's look, digits are an NPC display id, and anything else is a resource
			// name.
			if (string.IsNullOrEmpty(modelStr) || modelStr.ToUpperInvariant().Equals("NULL"))
			{
				avatar?.HideAvatar();
				return;
			}
			if (modelStr.ToUpperInvariant().Equals("MAINPLAYER"))
			{
				avatar.CreateMainPlayerAvatar();
			}
			else
			{
				// Example: "1203" loads NPC display 1203, while "70000" overflows ushort and
				// "Guard" fails to parse, so both fall back to CreateAvatar with the raw string.
				// Any exception raised inside the try, including from avatar creation, takes the
				// same fallback.
				try
				{
					ushort npcIDint = ushort.Parse(modelStr);
					NPCDisplay nPCDisplay = NPCDisplayData.Instance().GetNPCDisplay(npcIDint);
					// An unknown display id creates nothing, but the transform update still runs.
					if (nPCDisplay != null)
					{
						avatar.CreateAvatar(nPCDisplay.ResourceName);
						avatar.PlayAnimation(nPCDisplay.UI_ACT);
					}
				}
				catch (System.Exception)
				{
					avatar.CreateAvatar(modelStr);
				}
			}
			UpdateAvatarTransform(avatar, avatarUIPores);
		}

		public void HideAvatar()
		{
			if (_avatarLeftShow != null)
			{
				_avatarLeftShow.HideAvatar();
			}
			if (_avatarRightShow != null)
			{
				_avatarRightShow.HideAvatar();
			}
		}

		private void UpdateAvatarTransform(AvatarShow avatarShow, GameObject avatarUIPores)
		{
			if (!(_dialog == null) && _dialog.IsShow() && !(avatarUIPores == null) && avatarShow != null)
			{
				avatarShow.SetTransformByUI(avatarUIPores, 1f);
			}
		}

		public void OnScenarioTextEnd()
		{
		}

		public void OnTriggerNextScenario()
		{
			if (_curScenarioTemplate != null)
			{
				// NextID 0 marks the end of a chain; otherwise the next template is shown in the
				// same dialog.
				if (_curScenarioTemplate.NextID == 0)
				{
					HideScenarioDialog();
					TutorialLogic.Instance().SetTriggerComplete(_curScenarioTemplate.CompleteTrigger, isComplete: true);
				}
				else
				{
					ShowScenario(_curScenarioTemplate.NextID);
				}
			}
		}

		public void SkipScenario()
		{
			ScenarioTemplate curScenarioTemplate = _curScenarioTemplate;
			if (curScenarioTemplate == null)
			{
				return;
			}
			int nextID = curScenarioTemplate.NextID;
			// Example: starting at 10 with links from 10 to 11 to 12, and 12's NextID set to 0,
			// the loop stops on 12 and completes its trigger. If 12 has no template, the loop
			// stops on 11 instead.
			while (nextID != 0)
			{
				ScenarioTemplate nextTemplate = ScenarioTemplateData.Instance().GetScenarioTemplate(nextID);
				if (nextTemplate == null)
				{
					break;
				}
				curScenarioTemplate = nextTemplate;
				nextID = curScenarioTemplate.NextID;
			}
			// HideScenarioDialog runs before the field is cleared because it reports the finish
			// for the template still held there, which is the one being skipped from.
			HideScenarioDialog();
			_curScenarioTemplate = null;
			TutorialLogic.Instance().SetTriggerComplete(curScenarioTemplate.CompleteTrigger, isComplete: true);
		}

		private void HideScenarioDialog()
		{
			if (_curScenarioTemplate != null)
			{
				ExtSDK.Analytics().finishTutorial(_curScenarioTemplate.ID, 1004);
			}
			if (!(_dialog == null))
			{
				_dialog.Clear();
				_dialog.Close();
			}
		}

		public void AddScenarioObject(ulong entityID, string prefab, ref Vector3 position)
		{
			NPC npc = WorldSingleton<ScenarioObjectManager>.Instance().CreateScenarioObject<NPC>(entityID);
			if (npc == null)
			{
				return;
			}
		}
	}
}
