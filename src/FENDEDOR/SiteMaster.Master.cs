/*
 * Guards every page built on this master: a request whose raw URL is neither the login nor the
 * register page, and whose session has no user name, has its session abandoned and is redirected
 * to login. Otherwise the header label shows the session nickname, or the user name when the
 * nickname is empty. The raw URL then picks which header block is visible, and logout repeats the
 * abandon-and-redirect steps.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FENDEDOR.common;

namespace IxriTor
{
    public partial class SiteMaster : MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // URLチェック
            if ((HttpContext.Current.Request.RawUrl.Equals(ProjectConst.PAGEID_LOGIN) == false)
             && (HttpContext.Current.Request.RawUrl.Equals(ProjectConst.PAGEID_REGISTER) == false)
             && (string.IsNullOrEmpty(Convert.ToString(Session[ProjectConst.SESSION_LOGIN_USERNAME]))))
            {
                HttpContext.Current.Session.Abandon();
                HttpContext.Current.Request.Cookies.Clear();

                // Response.Redirect with only a URL ends the response, so the visibility code
                // below does not run on this path.
                Response.Redirect(ProjectConst.PAGEID_LOGIN);
            }
            else
            {
                // 昵称をセット
                string loginNickname = Convert.ToString(Session[ProjectConst.SESSION_LOGIN_NICKNAME]);
                

                if (string.IsNullOrEmpty(loginNickname))
                {
                    // ログインユーザー名をセット
                    lblLoginName.Text = Convert.ToString(Session[ProjectConst.SESSION_LOGIN_USERNAME]);
                }
                else
                {
                    // ログイン名称をセット
                    lblLoginName.Text = loginNickname;
                }
            }

            // Login hides both blocks, register shows only divRegister, and every other page shows
            // only divLoginFailed.
            if (HttpContext.Current.Request.RawUrl.Equals(ProjectConst.PAGEID_LOGIN))
            {
                divRegister.Visible = false;
                divLoginFailed.Visible = false;
            }
            else if (HttpContext.Current.Request.RawUrl.Equals(ProjectConst.PAGEID_REGISTER))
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
            Response.Redirect(ProjectConst.PAGEID_LOGIN);
        }

    }

}
