/*
 * Hosts the pages of the official account login flow inside one dialog and shows one page at a
 * time. The pages are login, quick login, sign-in, PinlessTel, password reset and terms. Awake
 * attaches each page component, registers them in a fixed order and starts on the login page.
 * ShowPage is then called with EPageRender values, which it uses as positions in that registration
 * order. The properties expose each page so other code can read and fill its fields.
 */
using UnityEngine;
using Engine.UI;
using System.Collections.Generic;


/// <summary>
/// 官方登录头
/// </summary>
namespace Game.UI
{
    public class OfficialLoginDialog : Dialog
    { 
        // 页面
        private List<UIPage> _pages;
        private LoginPage _loginPage;
        private SignInPage _signInPage;
        private QuickLoginPage _quickLoginPage;
        private PinlessTelPage _pinlessTelPage;
        private ResetPasswordPage _resetPasswordPage;
        private TreatyPage _treatyPage;
        protected override void Awake()
        {
            base.Awake();
            _pages = new List<UIPage>();
            // 初始化页面
            _loginPage = AddComponentToChild<LoginPage>("LoginPage", true);
            _signInPage = AddComponentToChild<SignInPage>("SignInPage", true);
            _quickLoginPage = AddComponentToChild<QuickLoginPage>("QuickLoginPage", true);
            _pinlessTelPage = AddComponentToChild<PinlessTelPage>("PinlessTelPage", true);
            _resetPasswordPage = AddComponentToChild<ResetPasswordPage>("ResetPasswordPage", true);
            _treatyPage = AddComponentToChild<TreatyPage>("TreatyPage", true);

            // The order of these calls is the index ShowPage uses, so reordering them changes
            // which page an EPageRender value shows. A null page is skipped, which moves every
            // later page down one position.
            AddPage(_loginPage);
            AddPage(_quickLoginPage);
            AddPage(_signInPage);
            AddPage(_pinlessTelPage);
            AddPage(_resetPasswordPage);
            AddPage(_treatyPage);

            ShowPage((int)EPageRender.LoginPage);
        }

        // 获取UI组件
        public LoginPage loginPage
        {
            get
            {
                return _loginPage;
            }
        }

        public SignInPage signInPage
        {
            get
            {
                return _signInPage;
            }
        }

        public QuickLoginPage quickLoginPage
        {
            get
            {
                return _quickLoginPage;
            }
        }

        public PinlessTelPage pinlessTelPage
        {
            get
            {
                return _pinlessTelPage;
            }
        }

        public ResetPasswordPage resetPasswordPage
        {
            get
            {
                return _resetPasswordPage;
            }
        }

        public TreatyPage treatyPage
        {
            get
            {
                return _treatyPage;
            }
        }

        // 添加页面
        private void AddPage(UIPage page)
        {
            if (page == null)
            {
                return;
            }
            // Each page is made visible and cleared when registered. The ShowPage call at the end
            // of Awake then hides every page except the login page.
            page.isVisible = true;
            page.Clear();
            _pages.Add(page);
        }

        // 设置渲染页面
        public void ShowPage(int pageIndex)
        {
            int pageCount = _pages.Count;
            // 点击协议不关闭原界面
            if (pageIndex < pageCount && pageIndex == (int)EPageRender.TreatyPage)
            {
                _pages[pageIndex].isVisible = true;  // 协议页面
                return; 
            }

            // An index inside the list leaves exactly one page visible. An index that matches no
            // page, such as -1 or a value past the end, hides them all.
            for (int tmpIndex = 0; tmpIndex < pageCount; ++tmpIndex)
            {
                _pages[tmpIndex].isVisible = tmpIndex == pageIndex;
            }
        }

        // 关闭协议界面
        public void HideTreatyPage()
        {
            _treatyPage.isVisible = false;
        }
    }
}
