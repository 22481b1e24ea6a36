/*
 * Creates an account from the registration wizard. The click handler first queries SQL00001 for
 * the entered user name, and any returned row puts the already-registered message into the
 * wizard's error panel and stops. Otherwise it inserts the user through SQL00002 with a salted
 * password hash, the nickname, level 9, delete flag 0, an empty shop ID and audit stamps. It shows
 * a browser alert when exactly one row was inserted.
 */
using FENDEDOR.common;
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FENDEDOR
{
    public partial class Register : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        #region 创建按钮打下
        /// <summary>
        /// 创建按钮打下
        /// </summary>
        /// <param name="sender">引发对象</param>
        /// <param name="e">事件消息</param>
        protected void BtnCreateUser_Click(object sender, EventArgs e)
        {
            DataSet ds = new DataSet();
            SortHashtable htParam = new SortHashtable();
            htParam.Add("USERNAME", RegisterUser.UserName);
            ds = AccessHelper.ExecuteDataSet(ProjectConst.SQL00001, htParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The error panel and the nickname box live inside the wizard step's template, so
                // they are found through its container rather than as page fields.
                Panel pnlErrPlaceHolder = (Panel)this.RegisterUser.CreateUserStep.ContentTemplateContainer.FindControl("pnlErrPlaceHolder");
                //设置错误信息
                ProjectUtil.SetErrListToPanel(pnlErrPlaceHolder, ProjectConst.MESSAGE_ERROR_00002);
                return;
            }

            TextBox txtNickName = (TextBox)RegisterUser.CreateUserStep.ContentTemplateContainer.FindControl("NickName");
            // One captured time feeds both the insert and the update stamps, e.g. 2015-03-10
            // 14:05:09 gives "20150310" and "140509" for both pairs.
            DateTime execDatetime = DateTime.Now;
            htParam = new SortHashtable();
            htParam.Add("USERNAME", RegisterUser.UserName);
            // Stores "salt:hash" from ProjectUtil.HashPassword, with a fresh random salt for each
            // registration.
            htParam.Add("PASSWORD", ProjectUtil.HashPassword(RegisterUser.Password));
            htParam.Add("NICKNAME", txtNickName.Text);
            htParam.Add("DELFLG", ProjectConst.DELFLG_0);
            htParam.Add("LEVEL", ProjectConst.LEVEL_9);
            htParam.Add("SHOPID", string.Empty);
            htParam.Add("INSERTDATE", execDatetime.ToString(ProjectConst.DATETIME_FORMAT_YYYYMMDD));
            htParam.Add("INSERTTIME", execDatetime.ToString(ProjectConst.DATETIME_FORMAT_HHMMSS));
            htParam.Add("INSERTUSER", RegisterUser.UserName);
            htParam.Add("UPDATEDATE", execDatetime.ToString(ProjectConst.DATETIME_FORMAT_YYYYMMDD));
            htParam.Add("UPDATETIME", execDatetime.ToString(ProjectConst.DATETIME_FORMAT_HHMMSS));
            htParam.Add("UPDATEUSER", RegisterUser.UserName);

            int result = AccessHelper.ExecuteNonQuery(ProjectConst.SQL00002, htParam);
            if (result == 1)
            {
                //在脚本块输出相关信息并将脚本块绑定到页面上
                string script = "alert('注册成功，请联系管理员帮你激活账号！！！');";
                ClientScript.RegisterStartupScript(this.GetType(), "RegisterSuccess", script, true);
            }
        }
        #endregion
    }
}
