using Game.GameLogic;

namespace Game.UI
{
    /// <summary>
    /// Pages of the official login dialog, in the order OfficialLoginDialog adds them; the values
    /// are OfficialLoginLogic's page numbers.
    /// </summary>
    public enum EPageRender
    {
        LoginPage = OfficialLoginLogic.LOGIN,
        QuickLoginPage = OfficialLoginLogic.QUICK_LOGIN,
        SignPage = OfficialLoginLogic.SIGNIN,
        PinlessTelPage = OfficialLoginLogic.PINLESS_TEL,
        ResetPasswordPage = OfficialLoginLogic.RESET_PASSWORD,
        TreatyPage = OfficialLoginLogic.TREATY,
    }
}
