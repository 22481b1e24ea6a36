/*
 * Registers a new user name twice through the register page and checks the stored row and the
 * refusal of the duplicate. The new account is stored inactive at level 9 with no shop, and can
 * log in once activated by SQL.
 */
using System;
using System.Globalization;
using Xunit;

namespace FENDEDOR.Tests
{
    /// <summary>
    /// 注册
    /// </summary>
    [Collection("site")]
    public class RegisterTests
    {
        private readonly Site site;

        public RegisterTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void NewNameIsStoredInactiveAndATakenNameIsRefused()
        {
            string userName = "r" + Guid.NewGuid().ToString("N").Substring(0, 10);
            // Uses the invariant culture so the expected date matches the yyyyMMdd text stored by
            // the site.
            string today = DateTime.Now.ToString("yyyyMMdd", CultureInfo.InvariantCulture);

            Browser first = Site.Register(userName, "新人");
            Browser second = Site.Register(userName, "新人");

            Assert.Contains("alert('注册成功，请联系管理员帮你激活账号！！！');", first.Html);
            // Password "pw" is what Site.Register sends, so the column must hold something other
            // than the plain text.
            Assert.NotEqual("pw", site.Sql("SELECT PASSWORD FROM [USER] WHERE USERNAME = '" + userName + "';"));
            // The empty field between the pipes is the unset SHOPID. Insert and update user are
            // both the new user name.
            Assert.Equal("新人|0|9||" + today + "|" + userName + "|" + today + "|" + userName,
                site.Sql("SELECT NICKNAME, DELFLG, LEVEL, SHOPID, INSERTDATE, INSERTUSER, UPDATEDATE, UPDATEUSER FROM [USER] WHERE USERNAME = '" + userName + "';"));
            Assert.Equal("亲，您手脚慢了一步，该用户已经被注册了 ^-^", second.Text("pnlErrPlaceHolder"));
            Assert.DoesNotContain("alert(", second.Html);
            // The refused second attempt must not add a row.
            Assert.Equal("1", site.Sql("SELECT COUNT(*) FROM [USER] WHERE USERNAME = '" + userName + "';"));

            site.Sql("UPDATE [USER] SET DELFLG = '1', LEVEL = '9', SHOPID = '01' WHERE USERNAME = '" + userName + "';");
            Assert.Equal("/main.aspx", site.LogIn(userName).Path);
        }
    }
}
