/*
 * Runs the login page and the master page checks against the shared running site, through a
 * cookie-keeping Browser. The "site" collection gives these tests the same Site fixture as the
 * other page tests. Each test registers its own activated user, so the tests do not depend on each
 * other.
 */
using Xunit;

namespace FENDEDOR.Tests
{
    /// <summary>
    /// 登录、母版页的检查与表头、退出
    /// </summary>
    [Collection("site")]
    public class LoginTests
    {
        private readonly Site site;

        public LoginTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void ActiveUserWithRightPasswordReachesMainPageShowingNickname()
        {
            string userName = site.ActiveUser("9", "01", "小王");

            Browser browser = site.LogIn(userName);

            Assert.Equal("/main.aspx", browser.Path);
            Assert.Equal("小王", browser.Text("lblLoginName"));
        }

        [Fact]
        public void WrongPasswordOrInactiveUserIsRefused()
        {
            string userName = site.ActiveUser("9", "01");
            string inactive = site.ActiveUser("9", "01");
            // Direct SQL sets DELFLG to 0, which turns the registered user back into an inactive
            // one.
            site.Sql("UPDATE [USER] SET DELFLG = '0' WHERE USERNAME = '" + inactive + "';");

            Browser wrongPassword = new Browser().Get("/login.aspx").Post("LoginButton", ("UserName", userName), ("Password", "bad"));
            Browser notActivated = site.LogIn(inactive);

            Assert.Equal("/login.aspx", wrongPassword.Path);
            // A wrong password and an inactive account get the same message.
            Assert.Equal("用户名或者密码错误", wrongPassword.Text("pnlErrPlaceHolder"));
            Assert.Equal("用户名或者密码错误", notActivated.Text("pnlErrPlaceHolder"));
            Assert.Contains("href=\"Register.aspx\"", wrongPassword.Html);
        }

        [Fact]
        public void MainPageWithoutSessionRedirectsToLogin()
        {
            Browser browser = new Browser().Get("/main.aspx");

            Assert.Equal("/login.aspx", browser.Path);
            // divRegister appears only on the register page, and divLoginFailed only on pages
            // behind login, so the login page after redirect shows neither.
            Assert.Null(browser.Text("divRegister"));
            Assert.Null(browser.Text("divLoginFailed"));
            Assert.NotNull(new Browser().Get("/Register.aspx").Text("divRegister"));
        }

        [Fact]
        public void HeaderShowsUserNameWhenThereIsNoNickname()
        {
            string userName = site.ActiveUser("9", "01");

            Browser browser = site.LogIn(userName);

            // With an empty nickname, the header in divLoginFailed falls back to the user name.
            Assert.Contains(userName, browser.Text("divLoginFailed"));
            Assert.Null(browser.Text("divRegister"));
        }

        [Fact]
        public void LogoutEndsTheSession()
        {
            Browser browser = site.LogIn(site.ActiveUser("9", "01"));

            browser.Post("btnLogout");

            Assert.Equal("/login.aspx", browser.Path);
            // A new request to main.aspx is sent back to login, which shows the session cookie no
            // longer grants access.
            Assert.Equal("/login.aspx", browser.Get("/main.aspx").Path);
        }
    }
}
