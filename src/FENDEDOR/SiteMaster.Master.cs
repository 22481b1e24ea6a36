using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace IxriTor
{
    public partial class SiteMaster : MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // URLチェック
            if ((HttpContext.Current.Request.RawUrl.Equals("/login.aspx") == false)
             && (HttpContext.Current.Request.RawUrl.Equals("/Register.aspx") == false)
             && (string.IsNullOrEmpty(Convert.ToString(Session["login.username"]))))
            {
                HttpContext.Current.Session.Abandon();
                HttpContext.Current.Request.Cookies.Clear();

                Response.Redirect("/login.aspx");
            }
            else
            {
                // 昵称をセット
                string loginNickname = Convert.ToString(Session["login.nickname"]);
                

                if (string.IsNullOrEmpty(loginNickname))
                {
                    // ログインユーザー名をセット
                    lblLoginName.Text = Convert.ToString(Session["login.username"]);
                }
                else
                {
                    // ログイン名称をセット
                    lblLoginName.Text = Convert.ToString(loginNickname);
                }
            }

            if (HttpContext.Current.Request.RawUrl.Equals("/login.aspx"))
            {
                divRegister.Visible = false;
                divLoginFailed.Visible = false;
            }
            else if (HttpContext.Current.Request.RawUrl.Equals("/Register.aspx"))
            {
                divRegister.Visible = true;
                divLoginFailed.Visible = false;
            }
            else
            {
                divRegister.Visible = false;
                divLoginFailed.Visible = true;
            }

        }

        protected void BtnLogout_Click(object sender, EventArgs e)
        {
            // セッションをクリアする
            HttpContext.Current.Session.Abandon();

            // クッキーをクリアする
            HttpContext.Current.Request.Cookies.Clear();

            // ログイン画面にリダイレクト
            Response.Redirect("/login.aspx");
        }

    }

}
