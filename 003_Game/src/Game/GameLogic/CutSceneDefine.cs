/*
 * Holds the integer codes for cut-scene action types as named constants on one class, so other
 * code can compare and switch on readable names instead of bare numbers. The regular actions run
 * in an unbroken sequence from 1 to 39, and three further codes sit apart from that run at 997,
 * 998 and 999.
 */
namespace Game.GameLogic
{
	public class CutSceneDefine
	{
		/// <summary>
		/// Each value must be unique within the class, because a switch over these constants cannot
		/// have two case labels with the same value.
		/// </summary>
		public const int ACTION_SCREEN_FADE_IN = 1;
		public const int ACTION_SCREEN_FADE_OUT = 2;
		public const int ACTION_CAPTION	= 3;
		public const int ACTION_OPEN_UI = 4;
		public const int ACTION_CLOSE_UI = 5;
		public const int ACTION_SHOW_MAINUI = 6;
		public const int ACTION_HIDE_MAINUI = 7;
		public const int ACTION_BACKGROUND_FADE_IN = 8;
		public const int ACTION_BACKGROUND_FADE_OUT = 9;
		public const int ACTION_ACTIVE_TRIGGER = 10;
		public const int ACTION_PLAY_CUTSCENE = 11;
		public const int ACTION_FORBID_OP = 12;
		public const int ACTION_ENABLE_OP = 13;		
		public const int ACTION_CAMERA_JUMP = 14;
		public const int ACTION_CAMERA_TRANSLATE = 15;
		public const int ACTION_CAMERA_ROTATE = 16;
		public const int ACTION_CAMERA_SHAKE = 17;
		public const int ACTION_CAMERA_ANIMATION = 18;
		public const int ACTION_NPC_GENERATE = 19;
		public const int ACTION_UNIT_ROTATE = 20;
		public const int ACTION_UNIT_TRANSLATE = 21;
		public const int ACTION_UNIT_IDLE = 22;
		public const int ACTION_UNIT_PLAY_ACTION = 23;
		public const int ACTION_UNIT_PLAY_FX = 24;
		public const int ACTION_UNIT_FADE = 25;
		public const int ACTION_UNIT_REMOVE = 26;
		public const int ACTION_UNIT_CHAT = 27;
		public const int ACTION_UNIT_GENERATE = 28;
		public const int ACTION_UNIT_NAME_DESC = 29;
		public const int ACTION_COMPLETE_TRIGGER = 30;		
		public const int ACTION_UNIT_STATUS = 31;
		public const int ACTION_BULLET_TIME = 32;
		public const int ACTION_SHOW_MAINPLAYER = 33;
		public const int ACTION_HIDE_MAINPLAYER = 34;
		public const int ACTION_SHOW_COSTAR = 35;
		public const int ACTION_HIDE_COSTAR = 36;
		public const int ACTION_SHOW_NPC = 37		;
		public const int ACTION_HIDE_NPC = 38;
		public const int ACTION_PLAY_SOUND = 39;
		
		/// <summary>
		/// These three codes stand well above the sequential run, so further action codes can be
		/// added after 39 without meeting them.
		/// </summary>
		public const int ACTION_END_POINT = 997;
		public const int ACTION_OPEN_FUNCTION = 998;
		public const int ACTION_END = 999;
	}
}
