/*
 * Shared per-tab behaviour for the tab kind of the function-open flow; subclasses override only
 * DoExecute, to enable or disable a tab in their own screen. The template's ButtonType picks where
 * the new tab's icon comes from and flies to: 1 is a system button and 2 is an activity notice
 * button, each located by the template's ButtonID. SetTabTemplate and SetFunctionOpenDialog must
 * be called before the button and fly methods, which read both.
 */
using Data;
using Game.UI;
using UnityEngine;

namespace Game.GameLogic
{
	public class TabOpenCoreBase
	{
		private const int TAB_BUTTON_TYPE_SYSTEMBUTTON = 1;

		private const int TAB_BUTTON_TYPE_ACTIVITY = 2;

		/// <summary>
		/// Scratch vector shared by all tab handlers for converting the target position.
		/// </summary>
		private static Vector3 _cachePosition = Vector3.one;

		protected TabOpenTemplate _tabTemplate;

		private FunctionOpenDialog _openDialog;

		public TabOpenCoreBase()
		{
		}

		public void SetFunctionOpenDialog(FunctionOpenDialog dialog)
		{
			_openDialog = dialog;
		}

		public void SetTabTemplate(TabOpenTemplate template)
		{
			_tabTemplate = template;
		}

		public void UpdateFunctionButton()
		{
			switch (_tabTemplate.ButtonType)
			{
			case 1:
				TabUpdateButton_SystemButton();
				break;
			case 2:
				TabUpdateButton_Activity();
				break;
			default:
				Module.Log.Error("TabOpenCoreBase.UpdateFunctionButton unhandle type:" + _tabTemplate.ButtonType);
				break;
			}
		}

		public void OnFlyTargetTemplate()
		{
			TutorialLogic.Instance().OnTriggerNewTabFlyEnd(_tabTemplate.ID);
		}

		public virtual void DoExecute(int tagID, bool canOpen)
		{
		}

		protected void FlyToTarget(GameObject target)
		{
			// A null target only logs and returns, without tweening or reporting completion.
			if (target == null)
			{
				Module.Log.Error("TabOpenCoreBase.FlyToTarget null target");
				return;
			}
			// The target's origin is converted to world space and then into the dialog's local
			// space, where the tween runs.
			_cachePosition.Set(0f, 0f, 0f);
			_cachePosition = target.transform.TransformPoint(_cachePosition);
			_cachePosition = _openDialog.transform.InverseTransformPoint(_cachePosition);
			_openDialog.TweenToTarget(ref _cachePosition);
		}

		public void HandleButtonFly()
		{
			switch (_tabTemplate.ButtonType)
			{
			case 1:
				TabOpenCoreFlyButton_SystemButton();
				break;
			case 2:
				TabOpenCoreFlyButton_Activity();
				break;
			default:
				Module.Log.Error("TabOpenCoreBase.HandleButtonFly unhandle type:" + _tabTemplate.ButtonType);
				break;
			}
			// The tab is enabled as soon as the fly starts, whatever the button type, including an
			// unhandled one.
			DoExecute(_tabTemplate.TagID, canOpen: true);
		}

		private void TabOpenCoreFlyButton_SystemButton()
		{
			GameObject systemButton = SystemButtonLogic.Instance().GetSystemButton(_tabTemplate.ButtonID);
			FlyToTarget(systemButton);
		}

		private void TabOpenCoreFlyButton_Activity()
		{
			GameObject noticeButton = ActivityNoticeLogic.Instance().GetNoticeButton(_tabTemplate.ButtonID);
			FlyToTarget(noticeButton);
		}

		private void TabUpdateButton_SystemButton()
		{
			RoleDataLogic.Instance().ForceShowSimpleRoleFace(bForceSimple: true);
			SystemButtonTemplate systemButton = SystemButtonData.Instance().GetSystemButton(_tabTemplate.ButtonID);
			if (systemButton == null)
			{
				return;
			}
			UIAtlas systemButtonAtlas = SystemButtonLogic.Instance().GetSystemButtonAtlas();
			if (systemButtonAtlas == null)
			{
				return;
			}
			// The button background comes from the system button, and the icon comes from the tab
			// template.
			_openDialog.SetButtonRes(systemButtonAtlas, systemButton.Resource, _tabTemplate.Icon);
		}

		private void TabUpdateButton_Activity()
		{
			ActivityNoticeLogic.Instance().ForceTriggerShowNotice(show: true);
			ActivityNoticeTemplate activityNotice = ActivityNoticeData.Instance().GetActivityNotice(_tabTemplate.ButtonID);
			if (activityNotice == null)
			{
				return;
			}
			UIAtlas noticeButtonAtlas = ActivityNoticeLogic.Instance().GetNoticeButtonAtlas();
			if (noticeButtonAtlas == null)
			{
				return;
			}
			_openDialog.SetButtonRes(noticeButtonAtlas, activityNotice.ResourceName, _tabTemplate.Icon);
		}
	}
}
