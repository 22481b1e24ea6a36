using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace FENDEDOR.Tests
{
    /// <summary>
    /// 用 start.sh 在回环地址上启动的站点：站点目录的副本，数据库由 schema.sql 新建
    /// </summary>
    public sealed class Site : IDisposable
    {
        public const string BaseUrl = "http://127.0.0.1:18080";

        public static readonly string RepoRoot = FindRepoRoot();

        /// <summary>
        /// Each Site instance gets its own temporary root, so several runs do not share files.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "fendedor-site-" + Guid.NewGuid().ToString("N"));

        private readonly Process process;

        public Site()
        {
            CopyDirectory(Path.Combine(RepoRoot, "src", "FENDEDOR"), Root);
            // setsid starts start.sh in a new process group whose ID is the started process's ID.
            // Dispose relies on this to stop the script and everything it launched.
            ProcessStartInfo info = new ProcessStartInfo("setsid", "bash start.sh") { WorkingDirectory = RepoRoot, UseShellExecute = false };
            info.EnvironmentVariables["SITE_ROOT"] = Root;
            info.EnvironmentVariables["PORT"] = "18080";
            process = Process.Start(info);
            using (HttpClient client = new HttpClient())
            {
                // Polls up to 120 times at 500 ms intervals, about 60 seconds in all. A refused
                // connection surfaces as AggregateException from Result and is retried.
                for (int i = 0; i < 120; i++)
                {
                    try
                    {
                        if (client.GetAsync(BaseUrl + "/login.aspx").Result.IsSuccessStatusCode) return;
                    }
                    catch (AggregateException) { }
                    Thread.Sleep(500);
                }
            }
            throw new TimeoutException("site did not start");
        }

        /// <summary>
        /// 在站点数据库上执行 sqlite3，返回输出
        /// </summary>
        public string Sql(string sql)
        {
            return Sqlite(Path.Combine(Root, "App_Data", "BYYHDB.db"), sql);
        }

        public static string Sqlite(string db, string sql)
        {
            // The database path is passed quoted, and the SQL is fed on standard input.
            ProcessStartInfo info = new ProcessStartInfo("sqlite3", "\"" + db + "\"") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
            using (Process p = Process.Start(info))
            {
                p.StandardInput.Write(sql);
                // Standard input is closed so sqlite3 sees end of input and exits. Output is read
                // before WaitForExit, so a full output pipe cannot block the child.
                p.StandardInput.Close();
                string output = p.StandardOutput.ReadToEnd().Trim();
                p.WaitForExit();
                return output;
            }
        }

        /// <summary>
        /// 注册并激活一个用户，返回其用户名
        /// </summary>
        public string ActiveUser(string level, string shopId, string nickName = "")
        {
            // A "u" plus 10 hex characters from a GUID gives each test its own user in the shared
            // database.
            string userName = "u" + Guid.NewGuid().ToString("N").Substring(0, 10);
            Register(userName, nickName);
            // Format slots: {0} is the user name, {1} the level and {2} the shop. DELFLG 1 makes
            // the account active.
            Sql(string.Format("UPDATE [USER] SET DELFLG = '1', LEVEL = '{1}', SHOPID = '{2}' WHERE USERNAME = '{0}';", userName, level, shopId));
            return userName;
        }

        /// <summary>
        /// 在 Register.aspx 以密码 pw 注册
        /// </summary>
        public static Browser Register(string userName, string nickName)
        {
            return new Browser().Get("/Register.aspx").Post("CreateUserButton", ("UserName", userName), ("Password", "pw"), ("NickName", nickName));
        }

        public Browser LogIn(string userName)
        {
            Browser browser = new Browser().Get("/login.aspx");
            return browser.Post("LoginButton", ("UserName", userName), ("Password", "pw"));
        }

        public void Dispose()
        {
            // The negative ID after "--" makes kill signal the whole process group created by
            // setsid.
            Process.Start("kill", "-TERM -- -" + process.Id).WaitForExit();
            process.WaitForExit(10000);
            Directory.Delete(Root, true);
        }

        private static string FindRepoRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "start.sh"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }

        private static void CopyDirectory(string from, string to)
        {
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string relative = file.Substring(from.Length + 1);
                // Build output under obj/, database files and log files are left out of the copy.
                if (relative.StartsWith("obj/") || relative.EndsWith(".db") || relative.EndsWith(".log")) continue;
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(to, relative)));
                File.Copy(file, Path.Combine(to, relative));
            }
        }
    }

    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<Site>
    {
    }

    /// <summary>
    /// 带 Cookie 的浏览器：取页面，并像表单那样带着隐藏字段回发
    /// </summary>
    public sealed class Browser
    {
        /// <summary>
        /// The cookie container keeps the session cookie across all requests of one Browser.
        /// </summary>
        private readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });

        public string Html { get; private set; }

        public string Path { get; private set; }

        public Browser Get(string path)
        {
            return Read(client.GetAsync(Site.BaseUrl + path).Result);
        }

        /// <summary>
        /// 按下按钮回发；values 的键是控件 ID（name 的最后一段）
        /// </summary>
        public Browser Post(string button, params (string id, string value)[] values)
        {
            Dictionary<string, string> form = Fields();
            // Adding the button's full name with any value is how ASP.NET learns which submit
            // button was pressed.
            form[Name(button)] = "x";
            return Send(form, values);
        }

        /// <summary>
        /// 以 __doPostBack(控件, 参数) 回发
        /// </summary>
        public Browser PostBack(string target, string argument, params (string id, string value)[] values)
        {
            Dictionary<string, string> form = Fields();
            form["__EVENTTARGET"] = Name(target);
            form["__EVENTARGUMENT"] = argument;
            return Send(form, values);
        }

        /// <summary>
        /// 控件的显示文本（按 id 结尾查找的 span 或 div 里的文字）
        /// </summary>
        public string Text(string id)
        {
            // Balancing groups (o) count nested tags of the same kind, so the match ends at the
            // tag that closes the element, not the first one found. The id only has to end with
            // the given text, which matches ASP.NET prefixed IDs.
            Match m = Regex.Match(Html, "<(?<t>span|div|table)[^>]* id=\"[^\"]*" + id + "\"[^>]*>(?<c>(?><\\k<t>[ >](?<o>)|</\\k<t>>(?<-o>)|(?!</?\\k<t>[ >])[\\s\\S])*)(?(o)(?!))</\\k<t>>");
            // Returns null if no element is found. Otherwise tags and runs of whitespace collapse
            // to single spaces, giving text like "一号店 2 8 1 0 …".
            return m.Success ? Regex.Replace(m.Groups["c"].Value, "(<[^>]*>|\\s)+", " ").Trim() : null;
        }

        private Browser Send(Dictionary<string, string> form, (string id, string value)[] values)
        {
            // Given values overwrite what Fields read from the page, after resolving each short ID
            // to its full name.
            foreach ((string id, string value) in values) form[Name(id)] = value;
            // Posts back to the path of the current page, as a form without an action URL would.
            return Read(client.PostAsync(Site.BaseUrl + Path, new FormUrlEncodedContent(form)).Result);
        }

        private Browser Read(HttpResponseMessage response)
        {
            Html = WebUtility.HtmlDecode(response.Content.ReadAsStringAsync().Result);
            // RequestMessage holds the URI after redirects, so Path shows the page actually
            // reached, such as /login.aspx after a refusal.
            Path = response.RequestMessage.RequestUri.AbsolutePath;
            Assert.True(response.IsSuccessStatusCode, Html);
            return this;
        }

        private string Name(string id)
        {
            // Finds the full name ending in "$" plus the ID, either in a name attribute or in a
            // __doPostBack call. It yields an empty string if neither is found.
            return Regex.Match(Html, "(?:name=\"|__doPostBack\\(')([^\"']*\\$" + id + ")[\"']").Groups[1].Value;
        }

        private Dictionary<string, string> Fields()
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, "<input [^>]*>"))
            {
                // Submit buttons, checkboxes and radios are skipped, because a browser sends them
                // only when clicked or checked.
                if (Regex.IsMatch(m.Value, "type=\"(submit|checkbox|radio)\"")) continue;
                form[Regex.Match(m.Value, "name=\"([^\"]*)\"").Groups[1].Value] = Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value;
            }
            foreach (Match m in Regex.Matches(Html, "<select name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                Match option = Regex.Match(m.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
                // Without a selected option, the first option is used, which is what a browser
                // sends for an untouched drop-down.
                if (!option.Success) option = Regex.Match(m.Groups[2].Value, "<option value=\"([^\"]*)\"");
                form[m.Groups[1].Value] = option.Groups[1].Value;
            }
            return form;
        }
    }
}
