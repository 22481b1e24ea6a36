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

        private static Browser Register(string userName)
        {
            return new Browser().Get("/Register.aspx").Post("CreateUserButton", ("UserName", userName), ("Password", "pw"), ("NickName", "新人"));
        }

        [Fact]
        public void NewNameIsStoredInactiveAndATakenNameIsRefused()
        {
            string userName = "r" + Guid.NewGuid().ToString("N").Substring(0, 10);
            string today = DateTime.Now.ToString("yyyyMMdd", CultureInfo.InvariantCulture);

            Browser first = Register(userName);
            Browser second = Register(userName);

            Assert.Contains("alert('注册成功，请联系管理员帮你激活账号！！！');", first.Html);
            Assert.Equal("pw|新人|0|9||" + today + "|" + userName + "|" + today + "|" + userName,
                site.Sql("SELECT PASSWORD, NICKNAME, DELFLG, LEVEL, SHOPID, INSERTDATE, INSERTUSER, UPDATEDATE, UPDATEUSER FROM [USER] WHERE USERNAME = '" + userName + "';"));
            Assert.Equal("亲，您手脚慢了一步，该用户已经被注册了 ^-^", second.Text("pnlErrPlaceHolder"));
            Assert.DoesNotContain("alert(", second.Html);
            Assert.Equal("1", site.Sql("SELECT COUNT(*) FROM [USER] WHERE USERNAME = '" + userName + "';"));

            site.Sql("UPDATE [USER] SET DELFLG = '1', LEVEL = '9', SHOPID = '01' WHERE USERNAME = '" + userName + "';");
            Assert.Equal("/main.aspx", site.LogIn(userName).Path);
        }
    }
}
