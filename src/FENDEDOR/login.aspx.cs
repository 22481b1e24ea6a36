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
            paramTable.Add("DELFLG", "1");
            ds = AccessHelper.ExecuteDataSet("SQL00001", paramTable);            
            if (ds.Tables[0].Rows.Count > 0 && ProjectUtil.CheckPassword(loginUser.Password, Convert.ToString(ds.Tables[0].Rows[0]["PASSWORD"])))
            {
                this.Session["login.username"] = ds.Tables[0].Rows[0]["USERNAME"];
                this.Session["login.nickname"] = ds.Tables[0].Rows[0]["NICKNAME"];
                this.Session["login.level"] = ds.Tables[0].Rows[0]["LEVEL"];
                this.Session["login.shopId"] = ds.Tables[0].Rows[0]["SHOPID"];

                Response.Redirect("/main.aspx");
            }
            else
            {
                ProjectUtil.SetErrListToPanel(pnlErrPlaceHolder, "用户名或者密码错误", "form_errmsg", "form_err_blk");
            }
        }
    }
}
