/*
 * Handles the login form. It looks up the entered user name with DELFLG set to
 * ProjectConst.DELFLG_1 and checks the entered password against the stored one through
 * ProjectUtil.CheckPassword. On success it stores the user's name, nickname, level and shop ID in
 * session and redirects to the main page; otherwise it shows an error in the panel.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FENDEDOR.common;
using System.Data;

namespace FENDEDOR
{
    public partial class login : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            RegisterHyperLink.NavigateUrl = "Register.aspx";

        }

        protected void BtnLogin_Click(object sender, EventArgs e)
        {
            DataSet ds = new DataSet();
            SortHashtable paramTable = new SortHashtable();
            paramTable.Add("USERNAME", loginUser.UserName);
            paramTable.Add("DELFLG", ProjectConst.DELFLG_1);
            ds = AccessHelper.ExecuteDataSet(ProjectConst.SQL00001, paramTable);            
            // Only the first matching row is used; an empty result fails the same way as a wrong
            // password.
            if (ds.Tables[0].Rows.Count > 0 && ProjectUtil.CheckPassword(loginUser.Password, Convert.ToString(ds.Tables[0].Rows[0]["PASSWORD"])))
            {
                this.Session[ProjectConst.SESSION_LOGIN_USERNAME] = ds.Tables[0].Rows[0]["USERNAME"];
                this.Session[ProjectConst.SESSION_LOGIN_NICKNAME] = ds.Tables[0].Rows[0]["NICKNAME"];
                this.Session[ProjectConst.SESSION_LOGIN_LEVEL] = ds.Tables[0].Rows[0]["LEVEL"];
                this.Session[ProjectConst.SESSION_LOGIN_SHOPID] = ds.Tables[0].Rows[0]["SHOPID"];

                Response.Redirect(ProjectConst.PAGEID_MAIN);
            }
            else
            {
                ProjectUtil.SetErrListToPanel(pnlErrPlaceHolder, ProjectConst.MESSAGE_ERROR_00001, "form_errmsg", "form_err_blk");
            }
        }
    }
}
