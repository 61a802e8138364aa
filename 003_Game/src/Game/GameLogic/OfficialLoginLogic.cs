/*
 * Runs the official phone-account login. It first tries an automatic login with a saved uid and
 * token, and otherwise loads and shows a login dialog whose pages are chosen by the integer page
 * constants. Button handlers check the page inputs, salt and MD5-hash passwords, and start
 * coroutines that send GET queries to the login service. Each JSON reply is reduced to an errno
 * plus account fields and checked by _GetResult; on success the fields go into AccountSaveHelper,
 * and the callback stored by OfficialLogin receives the uid and sign. A one-second countdown in
 * Update, held in _reqCount, keeps the auth-code button disabled on the sign-in style pages, so
 * OfficialLogin must run first to set the callback.
 */
using System;
using UnityEngine;
using System.Collections;
using Module;
using LitJson;
using VFS;
using System.Text;
using System.Security.Cryptography;
using Game.UI;
using Data;
using Game.External;
using Game.Operation;
using World;
using SystemInfo = UnityEngine.SystemInfo;

namespace Game.GameLogic
{
    /// <summary>
    /// Kept as a single instance through Instance(); all page state, the countdown and the
    /// saved-account helper live on that one object.
    /// </summary>
    public class OfficialLoginLogic : LogicBase
    {
        /// <summary>
        /// Called by OnLogin with the uid as decimal text and the sign string taken from the server
        /// reply.
        /// </summary>
        public delegate void GetLoginResult(string uid, string sign);
        /// <summary>
        /// Created on the first call to Instance() and reused afterwards; nothing in this class
        /// ever clears it.
        /// </summary>
        private static OfficialLoginLogic _instance = null;
 
        /// <summary>
        /// Page ids passed to SetCurPage and on to the dialog's ShowPage; _OnForwardCurPage picks a
        /// page-specific setup from them.
        /// </summary>
        public const int LOGIN = 0;
        public const int QUICK_LOGIN = 1;
        public const int SIGNIN = 2;
        /// <summary>
        /// SIGNIN, PINLESS_TEL and RESET_PASSWORD (2 to 4) are the pages backed by SignInBasePage,
        /// which share the phone, password and auth-code fields.
        /// </summary>
        public const int PINLESS_TEL = 3;
        public const int RESET_PASSWORD = 4;
        /// <summary>
        /// TREATY has no case in _OnForwardCurPage, so selecting it shows the page without any
        /// field setup.
        /// </summary>
        public const int TREATY = 5;

        /// <summary>
        /// Collects frame time for the countdown; every time it passes one second, _reqCount drops
        /// by one.
        /// </summary>
        private float _timer = 0f;
        /// <summary>
        /// Seconds left before another auth code may be requested, set from
        /// GlobalValueData.GAIN_AUTH_CODE_CD; 0 means the button may be enabled.
        /// </summary>
        private int _reqCount = 0;

        /// <summary>
        /// Holds -1 until the first SetCurPage call.
        /// </summary>
        public int _curPage = -1;

        /// <summary>
        /// Base prefix for every request; each request coroutine appends its own script name to it.
        /// </summary>
        private string _userID = "https://login.example/user/";
        /// <summary>
        /// Phone number from the last sign-up submit, held until the reply so AccoutSignInResult
        /// can store it with the account.
        /// </summary>
        private string m_postPhoneNum = string.Empty;
        /// <summary>
        /// Null until InitLoginDialog creates it, and set back to null by CloseDialogCb when the
        /// dialog is disposed.
        /// </summary>
        private OfficialLoginDialog _officaierLoginDialog;

        private LoginPage _LoginPage;
        private SignInPage _SignInPage;
        private ResetPasswordPage _ResetPasswordPage;
        private PinlessTelPage _PinlessTelPage;
        private TreatyPage _TreatyPage;
        private QuickLoginPage _QuickLoginPage;

        private bool _showTreaty = false;

        /// <summary>
        /// Page to show once the dialog reports it has opened; LoadPageSuccess uses it and then
        /// resets it to LOGIN.
        /// </summary>
        private int _pendingPage = LOGIN;

        /// <summary>
        /// Whichever sign-in style page is being updated right now; SetCurPage, the _Init_ methods,
        /// OnGainAuthCode and _UpdateTimeInfo all reassign it.
        /// </summary>
        private SignInBasePage _currSiginPage;

        private AccountSaveHelper m_accountSaveHelper;

        /// <summary>
        /// Stored by OfficialLogin and called by OnLogin after every successful login-type reply.
        /// </summary>
        private GetLoginResult m_LoginCb;
        public OfficialLoginLogic()
        {
            // The helper is created before ResetAccountInfo runs, so the clear really happens;
            // Load then fills it with any saved account.
            m_accountSaveHelper = new AccountSaveHelper();
            ResetAccountInfo();
            m_accountSaveHelper.Load();
        }

        /// <summary>
        /// Lazy accessor; the first call runs the constructor, which loads the saved account.
        /// </summary>
        public static OfficialLoginLogic Instance()
        {
            if (_instance == null)
            {
                _instance = new OfficialLoginLogic();
            }
            return _instance;
        }

        /// <summary>
        /// Does nothing while no countdown is active. For example, with _reqCount at 60 the count
        /// drops once per second of frames; the pages are refreshed only when it reaches 0, which
        /// turns the auth-code button back on.
        /// </summary>
        public override void Update(float delta)
        {
            base.Update(delta);

            if (_reqCount == 0)
            {
                return;
            }

            _timer += delta;
            if (_timer > 1.0f)
            {
                // Resetting to zero instead of subtracting one second discards the overshoot, so
                // each step lasts a little over a second.
                _timer = 0.0f;
                --_reqCount;
                if (_reqCount <= 0)
                {
                    // Clamps the count so a later check of _reqCount == 0 in Update stops the
                    // ticking.
                    _reqCount = 0;
                    _UpdateTimeInfo();
                }
            }
        }

        /// <summary>
        /// Clears the held account through the helper; the null check covers calls made before the
        /// helper exists.
        /// </summary>
        public void ResetAccountInfo()
        {
            if (m_accountSaveHelper != null)
            {
                m_accountSaveHelper.ClearAccount();
            }
        }

        /// <summary>
        /// Persists the current account through the helper; OnLogin does the same after each
        /// successful login.
        /// </summary>
        public void SaveAccount()
        {
            if (m_accountSaveHelper != null)
            {
                m_accountSaveHelper.Save();
            }
        }



        //---------------程序-----------------
        private void OpenDialogLoadPanel()
        {
            if(_officaierLoginDialog == null)
            {
                UIAssets.LoadUIPanel("LoginPanel.dat", OfiiLoginPanelLoadCb);
                return;
            }
             
            InitLoginDialog();
        }

        /// <summary>
        /// Progress callback for the panel load; the dialog is built only when progress reaches 1,
        /// so partial progress reports are ignored.
        /// </summary>
        private void OfiiLoginPanelLoadCb(float a)
        {
            if (a >= 1.0f)
            {
                InitLoginDialog();
            }
        }



        /// <summary>
        /// Builds the dialog only once, registers it and hooks its open and dispose events. Every
        /// call adds it to GUIDialogManager and shows it, whether it is new or reused.
        /// </summary>
        private void InitLoginDialog()
        {
            if(_officaierLoginDialog == null)
            {
                _officaierLoginDialog = UIAssets.CreateDialog<OfficialLoginDialog>("LoginPanel.dat", "OfficialLoginDialog");
                if (_officaierLoginDialog == null)
                {
                    // If creation fails, nothing is shown and the next OpenDialogLoadPanel call
                    // tries again.
                    return;
                }
                AddDialog(_officaierLoginDialog);
                _officaierLoginDialog.openDialogHandle += LoadPageSuccess;
                _officaierLoginDialog.disposeHandle += CloseDialogCb;
            }

            GUIDialogManager.Instance().AddDialog(_officaierLoginDialog, true);
            _officaierLoginDialog.Show();
        }

        /// <summary>
        /// Open handler. On the first open it caches the page objects from the dialog, then shows
        /// whatever page was pending.
        /// </summary>
        private void LoadPageSuccess()
        {
            if (_officaierLoginDialog.IsFirstOpen)
            {
                if(_officaierLoginDialog == null)
                {
                    return;
                }
                _LoginPage = _officaierLoginDialog.loginPage;
                _SignInPage = _officaierLoginDialog.signInPage;
                _QuickLoginPage = _officaierLoginDialog.quickLoginPage;
                _PinlessTelPage = _officaierLoginDialog.pinlessTelPage;
                _ResetPasswordPage = _officaierLoginDialog.resetPasswordPage;
                _TreatyPage = _officaierLoginDialog.treatyPage;
            }
            int page = _pendingPage;
            // Resetting before SetCurPage means any later open falls back to the login page unless
            // a caller sets _pendingPage again.
            _pendingPage = LOGIN;
            SetCurPage(page);
        }
        
        /// <summary>
        /// Dispose handler. Dropping every page reference and the dialog makes the next
        /// OpenDialogLoadPanel load and build a fresh panel instead of touching disposed objects.
        /// </summary>
        private void CloseDialogCb()
        {
            _LoginPage = null;
            _SignInPage = null;
            _QuickLoginPage = null;
            _PinlessTelPage = null;
            _ResetPasswordPage = null;
            _TreatyPage = null;
            _officaierLoginDialog = null;
            _pendingPage = LOGIN;
        }

        /// <summary>
        /// Entry point for a login attempt. The callback is stored before anything else, so every
        /// later success path can report to it.
        /// </summary>
        public void OfficialLogin(GetLoginResult cb)
        {
            m_LoginCb = cb;
            if(m_accountSaveHelper == null)
            {
                // Without a helper it returns quietly: no request is sent and no dialog is shown.
                return;
            }
            bool isHasAccount = m_accountSaveHelper.HasAccount();
            if (isHasAccount)
            {
                int uid = m_accountSaveHelper.GetUserID();
                string session = m_accountSaveHelper.GetSession();
                // Auto-login reuses the stored uid and session token; the coroutine runs on
                // DebugLogic's instance, and AutoLoginResult falls back to the dialog if the
                // server refuses it.
                DebugLogic.Instance().StartCoroutine(ReqestAutoLogin(uid, session));
            }
            else
            {
                OpenDialogLoadPanel();
            }
        }

        /// <summary>
        /// Clears and closes the dialog and stops the countdown. When no dialog exists the call
        /// does nothing, and _reqCount is left as it was.
        /// </summary>
        public void CloseOfficialLogin()
        {
            if (_officaierLoginDialog != null)
            {
                _officaierLoginDialog.Clear();
                _officaierLoginDialog.Close();
                _reqCount = 0;
            }
        }

        /// <summary>
        /// _curPage is set before GetSigInPage is called, because that lookup reads _curPage.
        /// </summary>
        public void SetCurPage(int value)
        {
            _curPage = value;
            _currSiginPage = GetSigInPage(_curPage);

            if (_officaierLoginDialog != null)
            {
                // The page id is passed on to the dialog only when the dialog exists; the page
                // setup below still runs, and its null checks cover page references that are not
                // set yet.
                _officaierLoginDialog.ShowPage(value);
            }
            _OnForwardCurPage();
        }

        /// <summary>
        /// Sends the current page to its setup method; TREATY and unknown ids get no setup.
        /// </summary>
        private void _OnForwardCurPage()
        {
            switch(_curPage)
            {
               case LOGIN: _Init_Login();break;
               case SIGNIN: _Init_SignIn();break;
               case PINLESS_TEL: _Init_PinlessTel(); break;
               case RESET_PASSWORD: _Init_ResetPassword(); break;
               case QUICK_LOGIN: _Init_QuickLogin(); break;
            }
        }


        /// <summary>
        /// Switches on _curPage. It returns the sign-in style page for SIGNIN, PINLESS_TEL or
        /// RESET_PASSWORD, and null for any other page.
        /// </summary>
        private SignInBasePage GetSigInPage(int page)
        {
            switch(_curPage)
            {
                case SIGNIN: return _SignInPage;
                case PINLESS_TEL: return _PinlessTelPage;
                case RESET_PASSWORD: return _ResetPasswordPage;
                default: return null;
            }
        }

        /// <summary>
        /// Fills in the saved phone number and clears the password. With no saved number, both
        /// fields are left as they are.
        /// </summary>
        private void _Init_Login()
        {
            if (_curPage != LOGIN)
            {
                return;
            }
            if (_LoginPage != null)
            {
                string tel = m_accountSaveHelper.GetPhoneNum();
                if (!string.IsNullOrEmpty(tel))
                {
                    _LoginPage.SetAccount(tel);
                    _LoginPage.SetPassword(string.Empty);
                }
            }
        }

        /// <summary>
        /// Each _Init_ method returns early unless its page is current, then points _currSiginPage
        /// at its page and resets the shared fields.
        /// </summary>
        private void _Init_SignIn()
        {
            if (_curPage != SIGNIN)
            {
                return;
            }
            _currSiginPage = _SignInPage;
            _SetInfoAndButton();
        }

        private void _Init_ResetPassword()
        {
            if (_curPage != RESET_PASSWORD)
            {
                return;
            }
            _currSiginPage = _ResetPasswordPage;
            // Only the reset page has a confirm field; it is cleared here because
            // _SetInfoAndButton clears only the shared fields.
            _ResetPasswordPage.SetConfirmPassword(string.Empty);
            _SetInfoAndButton();
        }

        private void _Init_PinlessTel()
        {
            if (_curPage != PINLESS_TEL)
            {
                return;
            }
            _currSiginPage = _PinlessTelPage;
            _SetInfoAndButton();
        }

        /// <summary>
        /// Shows the fixed quick-login text from GlobalStringData in the account field instead of a
        /// phone number.
        /// </summary>
        private void _Init_QuickLogin()
        {
            if (_curPage != QUICK_LOGIN)
            {
                return;
            }
            if(_QuickLoginPage != null)
            {
                string info = GlobalStringData.LOGIN_QUICK_INFO;
                _QuickLoginPage.SetAccount(info);
            }

        }


        /// <summary>
        /// Clears phone, password and code, and shows the current countdown. The request button is
        /// enabled only when _reqCount is 0: at 0 the flag below is false, so enabled is true.
        /// </summary>
        private void _SetInfoAndButton()
        {
            if (_currSiginPage != null)
            {
                _currSiginPage.SetTelNumber(string.Empty);
                _currSiginPage.SetPassword(string.Empty);
                _currSiginPage.SetAuthCode(string.Empty);
                _currSiginPage.SetAutoCodeCD(_reqCount);
                // True while a countdown is still running, despite the name; the button is enabled
                // with its negation.
                bool cdZero = (_reqCount > 0);
                _currSiginPage.SetGainAutnCodeEnabled(!cdZero);
            }
        }

        /// <summary>
        /// Sends the current countdown and button state to the sign-in style page found by
        /// GetSigInPage, leaving _currSiginPage set to the last lookup result.
        /// </summary>
        private void _UpdateTimeInfo()
        {
            for(int i = 0; i < 3; ++i)
            {
                _currSiginPage = GetSigInPage(i + 2);
                if (_currSiginPage != null)
                {
                    _currSiginPage.SetAutoCodeCD(_reqCount);
                    bool cdZero = (_reqCount > 0);
                    _currSiginPage.SetGainAutnCodeEnabled(!cdZero);
                }
            }
        }

        /// <summary>
        /// Shared success step. An empty sign ends it with no save and no callback; otherwise the
        /// account is saved and the callback gets the uid as text, for example uid 1024 becomes
        /// "1024".
        /// </summary>
        public void OnLogin(string sign)
        {
            if (string.IsNullOrEmpty(sign))
            {
                return;
            }
            m_accountSaveHelper.Save();
            if(m_LoginCb != null)
            {
                m_LoginCb(string.Format("{0}", m_accountSaveHelper.GetUserID()), sign); 
            }
        }

        /// <summary>
        /// Ignored while a countdown runs. The phone must be exactly 11 characters, otherwise
        /// message 13001 is shown and nothing is sent.
        /// </summary>
        public void OnGainAuthCode(int type)
        {
             if(_reqCount > 0)
            {
                return;
            }
            _currSiginPage = GetSigInPage(type);
            if(_currSiginPage == null)
            {
                return;
            }
            string phoneNum = _currSiginPage.GetAccountInput();
            if(phoneNum.Length != 11)
            {
                SystemInfoManager.Instance().ShowSystemInfo(13001);
                return;
            }
            DebugLogic.Instance().StartCoroutine(RequestGainAuthCode(phoneNum));
            // The countdown starts as soon as the request goes out, without waiting for the reply,
            // so the button stays off even if that request fails.
            _reqCount = GlobalValueData.GAIN_AUTH_CODE_CD;
            _UpdateTimeInfo();
        }

        /// <summary>
        /// Adds "&amp;" and a fixed salt to the text before hashing, so passwords leave this class
        /// only as this 32-character digest.
        /// </summary>
        private string CalStrMD5(string strValue)
        {
            const string pass = "YOUR_PASSWORD_SALT";
            string phoneMD5 = CalcMD5(strValue + "&" + pass);
            return phoneMD5;
        }

        /// <summary>
        /// Hashes the UTF-8 bytes into a 16-byte digest and writes each byte as two lowercase hex
        /// digits, for example 0x0A becomes "0a", giving 32 characters.
        /// </summary>
        private static string CalcMD5(string password)
        {
            byte[] textBytes = UnicodeEncoding.UTF8.GetBytes(password);
            MD5CryptoServiceProvider cryptHandler = new MD5CryptoServiceProvider();
            byte[] hash = cryptHandler.ComputeHash(textBytes);
            string ret = "";
            for (int i = 0; i < hash.Length; ++i)
            {
                ret += hash[i].ToString("x02");
            }
            return ret;
        }


        /// <summary>
        /// Sign-up goes ahead only if the treaty box is ticked; otherwise message 13005 is shown.
        /// </summary>
        public void OnSignInBtn()
        {
            if(_SignInPage != null)
            {
                if(_SignInPage.IsAgreeTreaty())
                {
                    string account = string.Empty;
                    string authCode = string.Empty;
                    string password = string.Empty;
                    if(!AccountAndPasswordIsLegal(ref account, ref authCode, ref password, _SignInPage))
                    {
                        return;
                    }
                    // The raw phone is saved before the request, because the reply handler needs
                    // it and the reply does not supply it.
                    m_postPhoneNum = account;
                    password = this.CalStrMD5(password);
                    DebugLogic.Instance().StartCoroutine(RequestSignIn(account, authCode, password));
                }
                else
                {
                    SystemInfoManager.Instance().ShowSystemInfo(13005);
                }
            }
        }

        /// <summary>
        /// Password reset uses the same checks as sign-up, and also requires the confirm field to
        /// match the raw password before hashing.
        /// </summary>
        public void ResetPasswordBtn()
        {
            if (_ResetPasswordPage != null)
            {
                string account = string.Empty;
                string authCode = string.Empty;
                string password = string.Empty;
                if (!AccountAndPasswordIsLegal(ref account, ref authCode, ref password, _ResetPasswordPage))
                {
                    return;
                }
                string confirmPassword = _ResetPasswordPage.GetConfirmrPassword();
                // The comparison uses the plain text; the hash is computed only after the two
                // entries match.
                if(!password.Equals(confirmPassword))
                {
                    SystemInfoManager.Instance().ShowSystemInfo(13010);
                    return;
                }
                password = this.CalStrMD5(password);
                DebugLogic.Instance().StartCoroutine(RequestResetPassword(account, authCode, password));
            }
        }

        /// <summary>
        /// Binds a phone to this device; with the treaty box unticked, nothing happens and no
        /// message is shown.
        /// </summary>
        public void PinlessTelBtn()
        {
            if(_PinlessTelPage != null)
            {
                if(_PinlessTelPage.IsAgreeTreaty())
                {
                    string account = string.Empty;
                    string authCode = string.Empty;
                    string password = string.Empty;
                    if(!AccountAndPasswordIsLegal(ref account, ref authCode, ref password, _PinlessTelPage))
                    {
                        return;
                    }

                    password = this.CalStrMD5(password);
                    DebugLogic.Instance().StartCoroutine(RequestpinlessTel(account, authCode, password));
                    

                }
            }
        }

        /// <summary>
        /// Fills the ref outputs in order and stops at the first bad field with its message: the
        /// phone must be exactly 11 characters, the code exactly 6, and the password 6 to 18. For
        /// example, a 5-character password fails with 13004 after phone and code are already
        /// filled.
        /// </summary>
        private bool AccountAndPasswordIsLegal(ref string account, ref string authCode, ref string password, SignInBasePage page)
        {
            if(page == null)
            {
                return false;
            }
            account = page.GetAccountInput();
            if (account == null || account.Length != 11)
            {
                SystemInfoManager.Instance().ShowSystemInfo(13001);
                return false;
            }

            authCode = page.GetAuthCode();
            if (authCode == null || authCode.Length != 6)
            {
                SystemInfoManager.Instance().ShowSystemInfo(13003);
                return false;
            }
            password = page.GetPassword();
            if (password == null || password.Length < 6 || password.Length > 18)
            {
                SystemInfoManager.Instance().ShowSystemInfo(13004);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Login with phone and password only; it uses the same length rules as the sign-up check,
        /// but reads the account through GetAccount and needs no auth code.
        /// </summary>
        public void AccountLogin()
        {
            if(_LoginPage != null)
            {
                string account = string.Empty;
                string password = string.Empty;
                account = _LoginPage.GetAccount();
                if (account == null || account.Length != 11)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(13001);
                    return;
                }
                password = _LoginPage.GetPassword();
                if (password == null || password.Length < 6 || password.Length > 18)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(13004);
                    return;
                }
                password = this.CalStrMD5(password);
                DebugLogic.Instance().StartCoroutine(RequestAccountLogin(account, password));
            }
        }


         //-------------------请求----------------------
        private IEnumerator RequestAccountLogin(string phone, string password)
        {
            // The yield break only makes this an iterator; the request is started by
            // ExtHelper.GetURL with a callback, so the coroutine ends straight away.
            if(phone == null || password == null)
            {
                yield break;
            }
            // Sends the phone, the hashed password and the channel id; the reply goes to
            // AccountLoginResult.
            HttpQueryBuilder builder = new HttpQueryBuilder();
            builder.SetBase(_userID + "phone_login.php");
            builder.AddParam("phone", phone);
            builder.AddParam("passwd", password);
            builder.AddParam("channel", ExtSDK.GetChannelID());
            ExtHelper.GetURL(builder.Build(), false, AccountLoginResult);
            
        }

        /// <summary>
        /// Reads errno, and reads the data fields only when errno is SUCC. Any parse or cast error
        /// is logged and turned into errno -1, which then goes through _GetResult like any other
        /// code.
        /// </summary>
        void AccountLoginResult(object obj)
        {

            int errno = -1;
            int userId = -1;
            int isBind = -1;
            string token = string.Empty;
            string sign = string.Empty;
            try
            {
                JsonData json = JsonMapper.ToObject((string)obj);
                errno = (int)json["errno"];
                if (errno == (int)ResultCode.SUCC)
                {
                    JsonData dataJson = json["data"];
                    userId = (int)dataJson["uid"];
                    token = (string)dataJson["token"];
                    isBind = (int)dataJson["bind"];
                    sign = (string)dataJson["sign"];
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogException(e);
                errno = -1;
                userId = -1;
                token = null;
                isBind = -1;
            }
            AccoutLoginResult(errno, userId, token, isBind, sign);
        }

        /// <summary>
        /// SetSaveInfo must run before OnLogin, because OnLogin saves the helper and reads the uid
        /// from it for the callback.
        /// </summary>
        void AccoutLoginResult(int result, int userID, string token, int bind, string sign)
        {

            if (_GetResult(result))
            {
                m_accountSaveHelper.SetSaveInfo(userID, token, bind);
                OnLogin(sign);
                CloseOfficialLogin();
            }
        }

        /// <summary>
        /// Quick login is keyed on Unity's device unique identifier; if that is empty, no request
        /// is sent.
        /// </summary>
        public void RequestQuickLogin()
        {
            string deviceID = SystemInfo.deviceUniqueIdentifier;
            if (string.IsNullOrEmpty(deviceID))
            {
                return;
            }
           DebugLogic.Instance().StartCoroutine(RequestQuickLogin(deviceID));
        }

        /// <summary>
        /// Hides only the treaty page; the dialog itself stays open.
        /// </summary>
        public void CloseTreatyPage()
        {
            if(_officaierLoginDialog != null)
            {
                _officaierLoginDialog.HideTreatyPage();
            }
        }

        //-------------------请求----------------------
        public IEnumerator RequestQuickLogin(string userID)
        {
            // The argument is the device id, sent as the "device" parameter along with the channel
            // id.
            if (userID == null)
            {
                yield break;
            }

            HttpQueryBuilder builder = new HttpQueryBuilder();
            builder.SetBase(_userID + "quick_login.php");
            builder.AddParam("device", userID);
            builder.AddParam("channel", ExtSDK.GetChannelID());
            ExtHelper.GetURL(builder.Build(), false, QuickLoginResult);

        }
        /// <summary>
        /// The same parsing as AccountLoginResult, but on an error only errno is reset; the other
        /// values are used only after a success anyway.
        /// </summary>
        void QuickLoginResult(object obj)
        {
            int errno = -1;
            int userId = -1;
            int isBind = -1;
            string token = string.Empty;
            string sign = string.Empty;
            try
            {
                JsonData json = JsonMapper.ToObject((string)obj);
                errno = (int)json["errno"];
                if (errno == (int)ResultCode.SUCC)
                {
                    JsonData dataJson = json["data"];
                    userId = (int)dataJson["uid"];
                    token = (string)dataJson["token"];
                    isBind = (int)dataJson["bind"];
                    sign = (string)dataJson["sign"];
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogException(e);
                errno = -1;
            }
            QuickLoginResult(errno, userId, token, isBind, sign);
        }

        /// <summary>
        /// OnLogin runs before the bind check, so the callback fires even when the dialog stays
        /// open. With bind 0 the dialog moves to the quick-login page; otherwise it closes.
        /// </summary>
        void QuickLoginResult(int result, int userID, string token, int bind, string sign)
        {
            if (_GetResult(result))
            {
                m_accountSaveHelper.SetSaveInfo(userID, token, bind);
                OnLogin(sign);
                if (bind == 0)
                {
                    SetCurPage(QUICK_LOGIN);
                }
                else
                {
                    CloseOfficialLogin();
                }
            }
        }

        /// <summary>
        /// Registration sends the phone, the hashed password, the six-digit code and the channel to
        /// phone_reg; SigInLoginResult handles the reply.
        /// </summary>
        public IEnumerator RequestSignIn(string account, string authCode, string password)
        {
            if (account == null || authCode == null || password == null)
            {
                yield break;
            }
            HttpQueryBuilder builder = new HttpQueryBuilder();
            builder.SetBase(_userID + "phone_reg.php");
            builder.AddParam("phone", account);
            builder.AddParam("passwd", password);
            builder.AddParam("code", authCode);
            builder.AddParam("channel", ExtSDK.GetChannelID());
            ExtHelper.GetURL(builder.Build(), false, SigInLoginResult);
        }

        /// <summary>
        /// On a parse error the held phone is cleared as well, along with the other fields.
        /// </summary>
        void SigInLoginResult(object obj)
        {
           
            int errno = -1;
            int userId = -1;
            int isBind = -1;
            string token = string.Empty;
            string sign = string.Empty;
            try
            {
                JsonData json = JsonMapper.ToObject((string)obj);
                errno = (int)json["errno"];
                if (errno == (int)ResultCode.SUCC)
                {
                    JsonData dataJson = json["data"];
                    userId = (int)dataJson["uid"];
                    token = (string)dataJson["token"];
                    isBind = (int)dataJson["bind"];
                    sign = (string)dataJson["sign"];
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogException(e);
                errno = -1;
                userId = -1;
                token = null;
                isBind = -1;
                m_postPhoneNum = string.Empty;
            }
            AccoutSignInResult(errno, userId, token, isBind, sign);
        }

        /// <summary>
        /// Besides the uid and token, the phone held from the submit is stored, so the login page
        /// can fill it in next time.
        /// </summary>
        void AccoutSignInResult(int result, int userID, string token, int bind, string sign)
        {
            if (_GetResult(result))
            {
                m_accountSaveHelper.SetSaveInfo(userID, token, bind);
                m_accountSaveHelper.SetPhoneNum(m_postPhoneNum);
                OnLogin(sign);
                CloseOfficialLogin();
            }
        }

        //-------------------请求----------------------
        public IEnumerator RequestGainAuthCode(string phone)
        {
            // Asks for a verification code for the phone; unlike the login requests, no channel id
            // is sent.
            if (phone == null)
            {
                yield break;
            }
            HttpQueryBuilder builder = new HttpQueryBuilder();
            builder.SetBase(_userID + "get_verify.php");
            builder.AddParam("phone", phone);
            ExtHelper.GetURL(builder.Build(), false, RequestGainAuthCodeResult);
            
        }
        /// <summary>
        /// Only errno matters here. Success needs no action, and on failure _GetResult shows the
        /// message or, for ERR_VERFICATION, restarts the countdown.
        /// </summary>
        void RequestGainAuthCodeResult(object obj)
        {
            int errno = -1;
            try
            {
                JsonData json = JsonMapper.ToObject((string)obj);
                errno = (int)json["errno"];
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogException(e);
                errno = -1;
            }
            _GetResult(errno);
        }


        //-------------------请求----------------------
        public IEnumerator RequestResetPassword(string account, string authCode, string password)
        {
            // Sends the phone, the new hashed password and the code to reset_passwd; no channel id
            // is sent.
            if (account == null || authCode == null || password == null)
            {
                yield break;
            }
            HttpQueryBuilder builder = new HttpQueryBuilder();
            builder.SetBase(_userID + "reset_passwd.php");
            builder.AddParam("phone", account);
            builder.AddParam("passwd", password);
            builder.AddParam("code", authCode);
            ExtHelper.GetURL(builder.Build(), false, RequestResetPasswordResult);
           
        }
       /// <summary>
       /// After a successful reset the dialog goes back to the login page, where _Init_Login fills
       /// in any saved phone.
       /// </summary>
       void RequestResetPasswordResult(object obj)
        {
           
            int errno = -1;
            try
            {
                JsonData json = JsonMapper.ToObject((string)obj);
                errno = (int)json["errno"];
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogException(e);
                errno = -1;
            }
            if(_GetResult(errno))
            {
                SetCurPage(LOGIN);
            }
         }

        //-------------------请求----------------------
        public IEnumerator ReqestAutoLogin(int userID, string session)
        {
            // Only a null session stops the request; the uid is sent as saved, along with the
            // token and the channel.
            if(session == null)
            {
                yield break;
            }
            HttpQueryBuilder builder = new HttpQueryBuilder();
            builder.SetBase(_userID + "auto_login.php");
            builder.AddParam("uid", userID);
            builder.AddParam("token", session);
            builder.AddParam("channel", ExtSDK.GetChannelID());
            ExtHelper.GetURL(builder.Build(), false, AutoLoginResult);
        }
       /// <summary>
       /// Reads bind, uid, token and sign only when errno is SUCC; a parse error leaves errno at
       /// -1.
       /// </summary>
       void AutoLoginResult(object obj)
        {
           int errno = -1;
           int uid = -1;
           int bind = -1;
           string token = string.Empty;
           string sign = string.Empty;
            try
            {
                JsonData json = JsonMapper.ToObject((string)obj);
                errno = (int)json["errno"];
                if (errno == (int)ResultCode.SUCC)
                {
                    JsonData dataJson = json["data"];
                    bind = (int)dataJson["bind"];
                    uid = (int)dataJson["uid"];
                    token = (string)dataJson["token"];
                    sign = (string)dataJson["sign"];
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogException(e);
                errno = -1;
            }
            AutoLoginResult(errno, uid, token, bind, sign);
        }

        /// <summary>
        /// On success the account is stored and reported before the bind check. An unbound account
        /// (bind 0) opens the dialog on the quick-login page; any failure opens the dialog for
        /// manual login.
        /// </summary>
        public void AutoLoginResult(int errno, int userID, string session, int bind, string sign)
        {
            if (_GetResult(errno))
            {
                m_accountSaveHelper.SetSaveInfo(userID, session, bind);
                OnLogin(sign);
                if (bind == 0)
                {
                    // Set before opening, because when the panel still has to load,
                    // LoadPageSuccess applies the page later; the direct SetCurPage covers a
                    // dialog that already exists.
                    _pendingPage = QUICK_LOGIN;
                    OpenDialogLoadPanel();
                    SetCurPage(QUICK_LOGIN);
                }
                else
                {
                    CloseOfficialLogin();
                }
            }
            else
            {
                OpenDialogLoadPanel();
            }
        }

        //-------------------请求----------------------
        public IEnumerator RequestpinlessTel(string account, string authCode, string password)
        {
            // Links this device's identifier to the phone, code and hashed password; the reply is
            // handled by RequestpinlessTelResult.
            if (account == null || authCode == null || password == null)
            {
                yield break;
            }
            HttpQueryBuilder builder = new HttpQueryBuilder();
            builder.SetBase(_userID + "phone_bind.php");
            builder.AddParam("device", SystemInfo.deviceUniqueIdentifier);
            builder.AddParam("phone", account);
            builder.AddParam("passwd", password);
            builder.AddParam("code", authCode);
            ExtHelper.GetURL(builder.Build(), false, RequestpinlessTelResult);
           

        }
        /// <summary>
        /// On success it shows a confirmation, stores the phone returned by the server and closes
        /// the dialog; it does not call OnLogin, so the login callback is not invoked.
        /// </summary>
        void RequestpinlessTelResult(object obj)
        {
            int errno = -1;
            int userId = -1;
            int isBind = -1;
            string phone = string.Empty;
            try
            {
                JsonData json = JsonMapper.ToObject((string)obj);
                errno = (int)json["errno"];
                if (errno == (int)ResultCode.SUCC)
                {
                    JsonData dataJson = json["data"];
                    userId = (int)dataJson["uid"];
                    phone = (string)dataJson["phone"];
                    isBind = (int)dataJson["bind"];
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogException(e);
                errno = -1;
            }
            if(_GetResult(errno))
            {
                SystemInfoManager.Instance().ShowSystemInfo(13006);
                m_accountSaveHelper.SetPhoneNum(phone);
                CloseOfficialLogin();
            }
            
        }

        //-------------------验证是否成功----------------------
        private bool _GetResult(int reslut)
        {
            // Turns an errno into success or failure; only SUCC returns true. Each known failure
            // shows its message, and ERR_PHONE_ENIST and ERR_TEL_ALREADY_EXIST share message
            // 13002.
            switch (reslut)
            {
                case (int)ResultCode.SUCC:
                    {

                        return true;
                    }
                case (int)ResultCode.ERR_OP:
                    {
                        SystemInfoManager.Instance().ShowSystemInfo(13014);
                        return false;
                    }
                case (int)ResultCode.ERR_PHONE_ENIST:
                    {
                        SystemInfoManager.Instance().ShowSystemInfo(13002);
                        return false;
                    }
                case (int)ResultCode.ERR_PHONE:
                    {
                        SystemInfoManager.Instance().ShowSystemInfo(13001);
                        return false;
                    }
                case (int)ResultCode.ERR_PASSWD:
                    {
                        SystemInfoManager.Instance().ShowSystemInfo(13004);
                        return false;
                    }
                case (int)ResultCode.ERR_VERIFY_CODE:
                    {
                        SystemInfoManager.Instance().ShowSystemInfo(13003);
                        return false;
                    }
                case (int)ResultCode.ERR_TEL_ALREADY_EXIST:
                    {
                        SystemInfoManager.Instance().ShowSystemInfo(13002);
                        return false;
                    }
                case (int)ResultCode.ERR_VERFICATION:
                    {
                        // This code shows no message; instead it restarts the full countdown and
                        // disables the auth-code button.
                        _reqCount = GlobalValueData.GAIN_AUTH_CODE_CD;
                        _UpdateTimeInfo();
                        return false;
                    }
                default:
                    {
                        // Codes not listed above are only logged, with no message shown to the
                        // player.
                        Log.Error("OfficialLoginLogic.GetResult result:" + reslut);
                        return false;
                    }
            }
        }
    }
}
