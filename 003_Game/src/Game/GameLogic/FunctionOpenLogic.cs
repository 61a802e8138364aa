/*
 * Singleton that drives the function-open presentation. OpenFunction records a kind and an id,
 * loads the tutorial panel on first use, and shows the dialog with its tutorial mask and effect.
 * It then hands the work to one of four kind handlers, indexed by type. The button flies either
 * when the player clicks it or when the auto-fly countdown in Update runs out, and both paths go
 * through OnTriggerFunctionButton, guarded by the click flag. OnTweenToTargetComplete closes the
 * mask, lets the handler finish, hides the button and resets kind, id and flag so the next request
 * is accepted.
 */
using Data;
using Game.UI;
using Module;
using UnityEngine;
using VFS;

namespace Game.GameLogic
{
	public class FunctionOpenLogic : LogicBase
	{
		public const int TYPE_SYSTEMBUTTON = 0;

		public const int TYPE_ACTIVITY = 1;

		public const int TYPE_TAB = 2;

		public const int TYPE_SKILL = 3;

		public const int TYPE_COUNT = 4;

		private static FunctionOpenLogic _instance;

		private int _type;

		private int _id;

		private bool _isClick;

		/// <summary>
		/// Seconds until the button flies by itself; any negative value means no countdown is
		/// running.
		/// </summary>
		private float _autoFlyTime = -1f;

		private FunctionOpen_SystemButton _funOpenLogic_SystemButton;

		private FunctionOpen_ActivityButton _funOpenLogic_Activity;

		private FunctionOpen_Tab _funOpenLogic_Tab;

		private FunctionOpen_Skill _funOpenLogic_Skill;

		private FunctionOpenDialog _openDialog;

		/// <summary>
		/// Indexed by the TYPE_ constants: 0 system button, 1 activity, 2 tab, 3 skill.
		/// GetCurFunctionLogic rejects anything outside 0 to 3.
		/// </summary>
		private FunctionOpenCore[] _curOpenLogicArray = new FunctionOpenCore[4];

		public FunctionOpenLogic()
		{
			_curOpenLogicArray[0] = (_funOpenLogic_SystemButton = new FunctionOpen_SystemButton());
			_curOpenLogicArray[1] = (_funOpenLogic_Activity = new FunctionOpen_ActivityButton());
			_curOpenLogicArray[2] = (_funOpenLogic_Tab = new FunctionOpen_Tab());
			_curOpenLogicArray[3] = (_funOpenLogic_Skill = new FunctionOpen_Skill());
		}

		public static FunctionOpenLogic Instance()
		{
			if (_instance == null)
			{
				_instance = new FunctionOpenLogic();
			}
			return _instance;
		}

		public override void Clear()
		{
			base.Clear();
			_type = -1;
			_id = 0;
			OnClearAutoTimeTrigger();
			SetClick(isClick: false);
			CloseDialog();
		}

		public override void Update(float timeDelta)
		{
			base.Update(timeDelta);
			// Example: with a start value of 3 and frames of 0.5 s, the sixth frame reaches
			// exactly 0 and does not fire. The seventh reaches -0.5 and triggers the button once,
			// after which the value stays negative.
			if (_autoFlyTime >= 0f)
			{
				_autoFlyTime -= timeDelta;
				if (_autoFlyTime < 0f)
				{
					OnTriggerFunctionButton();
				}
			}
		}

		private void SetClick(bool isClick)
		{
			_isClick = isClick;
		}

		private bool IsClick()
		{
			return _isClick;
		}

		public void RefreshAllTab()
		{
			_funOpenLogic_Tab.RefreshAllTab();
		}

		public void OpenFunction(int type, int id)
		{
			// A repeat of the request already in progress is ignored; the pair returns to -1 and 0
			// when the fly completes or Clear runs.
			if (_type == type && _id == id)
			{
				return;
			}
			_type = type;
			_id = id;
			SetClick(isClick: false);
			OnOpenFunction();
		}

		private void OnOpenFunction()
		{
			if (_openDialog == null)
			{
				UIAssets.LoadUIPanel("TutorialPanel.dat", OnLoadTutorialPanel);
			}
			else
			{
				LogicPrepare();
			}
		}

		private void OnLoadTutorialPanel(float progress)
		{
			// The loader reports progress, and only the completed load continues.
			if (progress >= 1f)
			{
				LogicPrepare();
			}
		}

		private void OnTriggerAutoTimeTrigger()
		{
			_autoFlyTime = GlobalValueData.FUNCTION_OPEN_AUTOFLY;
		}

		private void OnClearAutoTimeTrigger()
		{
			_autoFlyTime = -1f;
		}

		private void LogicPrepare()
		{
			bool orgCreateDialog = false;
			if (_openDialog == null)
			{
				_openDialog = UIAssets.CreateDialog<FunctionOpenDialog>("TutorialPanel.dat", "FunctionOpenDialog");
				orgCreateDialog = true;
			}
			TutorialLogic.Instance().OpenMaskDialog();
			_openDialog.Show();
			_openDialog.ResetTween();
			_openDialog.PlayEffect();
			OnTriggerAutoTimeTrigger();
			// The handlers receive the dialog only when it is first created, and before
			// UpdateOpenButton, because they fill and tween the button through it.
			if (orgCreateDialog)
			{
				FunctionOpenCore[] curOpenLogicArray = _curOpenLogicArray;
				foreach (FunctionOpenCore functionOpenCore in curOpenLogicArray)
				{
					functionOpenCore.SetFunctionDialog(_openDialog);
				}
			}
			UpdateOpenButton();
		}

		public void StopFunctionDialogEffect()
		{
			if (_openDialog != null)
			{
				_openDialog.StopEffect();
			}
		}

		private void CloseDialog()
		{
			if (_openDialog != null)
			{
				_openDialog.Close();
			}
		}

		public void OnTriggerFunctionButton()
		{
			// Blocks a second trigger, for example a click that arrives after the countdown has
			// already fired.
			if (_isClick)
			{
				Log.Info("FunctionOpenLogic.OnTriggerFunctionButton already click");
			}
			else
			{
				FunctionOpenCore curFunctionLogic = GetCurFunctionLogic();
				if (curFunctionLogic != null)
				{
					if (_openDialog != null)
					{
						_openDialog.StopEffect();
					}
					OnClearAutoTimeTrigger();
					SetClick(isClick: true);
					curFunctionLogic.OnTriggerFunctionButton();
				}
			}
		}

		private FunctionOpenCore GetCurFunctionLogic()
		{
			if (_type < 0 || _type >= 4)
			{
				Log.Error($"FunctionOpenLogic.GetCurCoreLogic index out of range:{_type}");
				return null;
			}
			return _curOpenLogicArray[_type];
		}

		public void OnTweenToTargetComplete()
		{
			TutorialLogic.Instance().CloseMaskDialog();
			FunctionOpenCore curFunctionLogic = GetCurFunctionLogic();
			if (curFunctionLogic != null)
			{
				curFunctionLogic.OnFlyTargetComplete();
			}
			if (_openDialog != null)
			{
				_openDialog.HideFunctionButton();
			}
			_type = -1;
			_id = 0;
			SetClick(isClick: false);
		}

		private void UpdateOpenButton()
		{
			FunctionOpenCore curFunctionLogic = GetCurFunctionLogic();
			if (curFunctionLogic == null)
			{
				TutorialLogic.Instance().CloseMaskDialog();
			}
			else
			{
				curFunctionLogic.SetFunctionID(_id);
				curFunctionLogic.UpdateFunctionButton();
			}
		}
	}
}
