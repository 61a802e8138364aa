using Game.GameLogic;

namespace Game.UI
{
    /// <summary>
    /// Which page asks OfficialLoginLogic.OnGainAuthCode for an auth code: the page's number.
    /// </summary>
    public enum EPromptType
    {
        SignInAuthCode = OfficialLoginLogic.SIGNIN,
        PinlessTelAuthCode = OfficialLoginLogic.PINLESS_TEL,
        ResetPasswordAuthCode = OfficialLoginLogic.RESET_PASSWORD,
    }
}
