/*
 * Shows a cost as either a currency icon with an amount or plain free text. A numeric type maps
 * through a static table to an icon sprite name. Type 0 or an empty name falls back to the
 * free-text display.
 */
namespace Engine.UI
{
	using UnityEngine;
	
	public class UIMoneyCtrl : UIComponent
	{
		public const string MONEY_ICON			= "money";
		public const string SMONEY_ICON			= "smoney";	
		public const string BIND_SMONEY_ICON	= "bind_smoney";	
		public const string WOOD_ICON			= "wood";	
		public const string STONE_ICON			= "stone";	
		public const string JADE_ICON			= "jade";
		public const string FUND_ICON			= "fund";
		
		public const int TYPE_INVALID	= 0;
		public const int TYPE_MONEY		= 1;
		public const int TYPE_SMONEY	= 2;
		public const int TYPE_BIND_SMONEY = 3;
		public const int TYPE_WOOD		= 4;
		public const int TYPE_STONE		= 5;	
		public const int TYPE_JADE		= 6;
		public const int TYPE_FUND		= 7;
	
		public const int TYPE_COUNT		= 8;
		
		private UISprite _typeIcon;
		
		private UILabel _consumeText;
		
		private UILabel _freeText;
		/// <summary>
		/// Sprite name for each TYPE_ constant, with 8 slots; slot 0 (TYPE_INVALID) is never
		/// filled.
		/// </summary>
		private static readonly string[] gDescForType;
		
		public UIMoneyCtrl ()
		{
		}
		
		static UIMoneyCtrl()
		{
			gDescForType				= new string[TYPE_COUNT];
			gDescForType[TYPE_MONEY]	= MONEY_ICON;
			gDescForType[TYPE_SMONEY]	= SMONEY_ICON;
			gDescForType[TYPE_BIND_SMONEY]	= BIND_SMONEY_ICON;
			gDescForType[TYPE_WOOD]		= WOOD_ICON;
			gDescForType[TYPE_STONE]	= STONE_ICON;
			gDescForType[TYPE_JADE]		= JADE_ICON;
			gDescForType[TYPE_FUND]		= FUND_ICON;
		}
		
		protected override void Awake ()
		{
			base.Awake ();
			_typeIcon = GetChild<UISprite>("TypeIcon", true);
			_consumeText = GetChild<UILabel>("ConsumeLabel", true);
			_freeText = GetChild<UILabel>("FreeLabel", true);
		}
		
		public void SetFreeConsume(string consume)
		{
			// Free mode shows only the free label and hides the icon and the amount label.
			_SetFreeTextVisible(true);
			_SetConsumeTextVisible(false);
			_SetIconVisible(false);
			if(_freeText != null)
			{
				_freeText.isVisible = true;
				_freeText.text = consume;
			}
		}
		
		private void _SetIconVisible(bool visible)
		{
			if(_typeIcon != null)
			{
				_typeIcon.isVisible = visible;
			}
		}
		
		private void _SetFreeTextVisible(bool visible)
		{
			if(_freeText != null)
			{
				_freeText.isVisible = visible;
			}
		}
		
		private void _SetConsumeTextVisible(bool visible)
		{
			if(_consumeText != null)
			{
				_consumeText.isVisible = visible;
			}
		}
		
		public void SetMoney(string consume)
		{
			SetAnyConsume(MONEY_ICON, consume);
		}
		
		public void SetSMoney(string consume)
		{
			SetAnyConsume(SMONEY_ICON, consume);
		}
		
		public void SetBindSMoney(string consume)
		{
			SetAnyConsume(BIND_SMONEY_ICON, consume);
		}
		
		public void SetJade(string consume)
		{
			SetAnyConsume(JADE_ICON, consume);
		}
	
		public void SetWood(string consume)
		{
			SetAnyConsume(WOOD_ICON, consume);
		}
		
		public void SetFund(string consume)
		{
			SetAnyConsume(FUND_ICON, consume);
		}
		
		public void SetStone(string consume)
		{
			SetAnyConsume(STONE_ICON, consume);
		}
		
		public void SetAnyConsume(int type, string consume)
		{
			// TYPE_INVALID is not looked up in the table; it shows the text as free text.
			if(type == TYPE_INVALID)
			{
				SetFreeConsume(consume);
				return;
			}
			// Types at or above TYPE_COUNT log an error and leave the display unchanged.
			if(type >= TYPE_COUNT)
			{
				Module.Log.Error ("UIMoneyCtrl.SetAnyConsume index out of range:" + type);
				return;
			}
			SetAnyConsume(gDescForType[type], consume);
		}
		
		public void SetAnyConsume(string type, string consume)
		{
			// An empty or null sprite name shows the text as free text.
			if(string.IsNullOrEmpty(type))
			{
				SetFreeConsume(consume);
				return;
			}
			
			_SetFreeTextVisible(false);
			
			_SetIconVisible(true);
			_SetConsumeTextVisible(true);
			
			if(_typeIcon != null)
			{
				// The type string is used directly as the sprite name, so any sprite in the atlas
				// can be shown this way.
				_typeIcon.spriteName = type;	
			}
			if(_consumeText != null)
			{
				_consumeText.text = consume;
			}
		}
	}
}
