/*
 * Shared page helpers for error display, random tokens, salted PBKDF2 password hashing, cookie
 * expiry and date formatting. Every SetErrListToPanel overload ends in the Panel-plus-list one
 * that builds the controls: the single-message overload wraps its text in a one-item list, and the
 * panel-list overload pairs panels with messages by index. HashPassword uses GetToken as its salt
 * and stores "salt:hash", and CheckPassword splits that string to recompute the hash with the same
 * salt.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Web;
using System.Web.UI.WebControls;

namespace FENDEDOR.common
{
    /// <summary>
    /// 通用类
    /// </summary>
    public class ProjectUtil
    {
        /// <summary>
        /// 错误信息换行符
        /// </summary>
        private static readonly string[] ERROR_MESSAGE_NEWLINE_MARK = new string[] { "<br>", "<BR>", "<br/>", "<BR/>", "<br />", "<BR />" };
        /// <summary>
        /// 错误信息控件ID
        /// </summary>
        private const string ERROR_PANEL_ID = "pnlErrPlaceHolder";
        /// <summary>
        /// 错误信息控件所用CSS样式
        /// </summary>
        private const string ERROR_PANEL_CSS_CLASS = "form_err_blk";
        /// <summary>
        /// 错误信息行所用CSS样式
        /// </summary>
        private const string ERROR_ROW_CSS_CLASS = "form_errmsg";
    
        #region 根据出错的项目数将错误信息显示在指定的PANEL里
        /// <summary>
        /// 根据出错的项目数将错误信息显示在指定的PANEL里
        /// </summary>
        /// <param name="errPlaceHolder">信息控件</param>
        /// <param name="errMsg">错误信息</param>
        /// <param name="errRowCssClass">错误内容CSS</param>
        /// <param name="errPanelCssClass">错误内容CSS</param>
        /// <returns>有错误信息的项目数</returns>
        public static int SetErrListToPanel(Panel errPlaceHolder, string errMsg, string errRowCssClass=ERROR_ROW_CSS_CLASS, string errPanelCssClass=ERROR_PANEL_CSS_CLASS)
        {
            // Delegates to the list overload, so it returns 1 when a panel is given and 0 when the
            // panel is null.
            List<string> errMsgList = new List<string>();
            errMsgList.Add(errMsg);
            return ProjectUtil.SetErrListToPanel(errPlaceHolder, errMsgList, errRowCssClass, errPanelCssClass);
        }

        /// <summary>
        /// 根据出错的项目数将错误信息显示在指定的PANEL里
        /// </summary>
        /// <param name="errPlaceHolder">信息控件列表</param>
        /// <param name="errMsgList">错误信息列表,控件和信息一一对应</param>
        /// <param name="errRowCssClass">错误内容CSS</param>
        /// <param name="errPanelCssClass">错误内容CSS</param>
        /// <returns>有错误信息的项目数</returns>
        public static int SetErrListToPanel(List<Panel> errPlaceHolder, List<string> errMsgList, string errRowCssClass=ERROR_ROW_CSS_CLASS, string errPanelCssClass=ERROR_PANEL_CSS_CLASS)
        {
            int errCount = 0;
            if (errPlaceHolder != null && errMsgList != null)
            {
                // Pairs each message with the panel at the same index, so the panel list needs at
                // least as many entries as there are messages or indexing throws; e.g. 3 panels
                // and 2 messages fill the first two and return 2.
                for (int i = 0; i < errMsgList.Count; i++)
                {
                    ProjectUtil.SetErrListToPanel(errPlaceHolder[i], errMsgList[i], errRowCssClass, errPanelCssClass);
                    errCount++;
                }
            }
            return errCount;
        }

        /// <summary>
        /// 根据出错的项目数将错误信息显示在指定的PANEL里
        /// </summary>
        /// <param name="errPlaceHolder">信息控件</param>
        /// <param name="errMsgList">错误信息列表</param>
        /// <returns>有错误信息的项目数</returns>
        public static int SetErrListToPanel(Panel errPlaceHolder, List<string> errMsgList, string errRowCssClass=ERROR_ROW_CSS_CLASS, string errPanelCssClass=ERROR_PANEL_CSS_CLASS)
        {
            int errCount = 0;

            if (errMsgList != null && errPlaceHolder != null)
            {
                // The result is the number of messages, not of rendered lines, and a null list or
                // panel returns 0 without touching the page.
                errCount = errMsgList.Count;
                if (errCount > 0)
                {
                    //错误信息设置
                    Panel pnlForm_errmsg;
                    string[] tmpArr;
                    Panel pnlMsg;
                    Label lblMsg;
                    foreach(string errMsg in errMsgList)
                    {
                        pnlForm_errmsg = new Panel();
                        // The wrapper's CSS depends on the placeholder's ID: the page-level error
                        // panel gets the block style, any other panel the row style.
                        if (ERROR_PANEL_ID.Equals(errPlaceHolder.ID))
                        {
                            pnlForm_errmsg.CssClass = errPanelCssClass;
                        }
                        else
                        {
                            pnlForm_errmsg.CssClass = errRowCssClass;
                        }
                        // Any of the six break spellings splits a message into rows, e.g.
                        // "A<br/>B" gives rows "A" and "B"; StringSplitOptions.None keeps empty
                        // pieces, so "A<br>" adds an empty second row.
                        tmpArr = errMsg.Split(ERROR_MESSAGE_NEWLINE_MARK, StringSplitOptions.None);
                        foreach (string errStr in tmpArr)
                        {
                            pnlMsg = new Panel();

                            lblMsg = new Label();
                            pnlMsg.Controls.Add(lblMsg);
                            pnlForm_errmsg.Controls.Add(pnlMsg);

                            errPlaceHolder.Controls.Add(pnlForm_errmsg);
                            // Text is HTML-encoded, so markup in a message shows literally; the
                            // break markers were already split out and never reach the label.
                            lblMsg.Text = HttpUtility.HtmlEncode(errStr);
                        }
                    }
                    errPlaceHolder.Visible = true;
                }
            }

            return errCount;
        }
        #endregion

        /// <summary>
        /// 组织随机验证码
        /// </summary>
        /// <returns>随机验证码</returns>
        public static string GetToken()
        {
            string token = string.Empty;

            RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
            // Sixteen bytes from the cryptographic generator encode to 24 Base64 characters ending
            // in "==", and these also serve as the password salt.
            byte[] tokenData = new byte[16];

            rng.GetBytes(tokenData);

            token = Convert.ToBase64String(tokenData);
            return token;
        }

        #region 密码散列
        /// <summary>
        /// 密码散列（PBKDF2）的迭代次数
        /// </summary>
        private const int PASSWORD_HASH_ITERATIONS = 10000;

        /// <summary>
        /// 生成保存到数据库的密码散列
        /// </summary>
        /// <param name="password">密码</param>
        /// <returns>随机盐:PBKDF2散列（Base64）</returns>
        public static string HashPassword(string password)
        {
            // Base64 never contains ':', so the stored value splits into exactly two parts: the
            // salt text and the hash.
            string salt = ProjectUtil.GetToken();
            return salt + ":" + ProjectUtil.HashPassword(password, Convert.FromBase64String(salt));
        }

        /// <summary>
        /// 检查密码是否与保存的密码散列一致
        /// </summary>
        /// <param name="password">密码</param>
        /// <param name="passwordHash">HashPassword生成的密码散列</param>
        /// <returns>true：一致 false：不一致</returns>
        public static bool CheckPassword(string password, string passwordHash)
        {
            string[] parts = passwordHash.Split(':');
            // A value without exactly one ':' returns false, e.g. "abc" gives one part; the salt
            // part must still be valid Base64 or decoding throws.
            return parts.Length == 2 && parts[1].Equals(ProjectUtil.HashPassword(password, Convert.FromBase64String(parts[0])));
        }

        /// <summary>
        /// 用指定的盐计算密码的PBKDF2散列
        /// </summary>
        /// <param name="password">密码</param>
        /// <param name="salt">盐</param>
        /// <returns>散列（Base64）</returns>
        private static string HashPassword(string password, byte[] salt)
        {
            // PBKDF2 with HMAC-SHA256 and 10000 iterations gives the same bytes for the same
            // password and salt, which is what lets CheckPassword recompute and compare; 32 bytes
            // encode to 44 Base64 characters.
            using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password, salt, PASSWORD_HASH_ITERATIONS, HashAlgorithmName.SHA256))
            {
                return Convert.ToBase64String(pbkdf2.GetBytes(32));
            }
        }
        #endregion

        /// <summary>
        /// 移除Cookie
        /// </summary>
        /// <param name="cookieName">Cookie名称</param>
        public static void AbandonCookie(string cookieName)
        {
            if (string.IsNullOrEmpty(cookieName))
                return;
            // Replacing the cookie with an empty one of the same name that expired yesterday makes
            // the browser drop it; this needs a current HTTP request.
            HttpCookie c = new HttpCookie(cookieName);
            c.HttpOnly = true;
            c.Expires = DateTime.Now.AddDays(-1);
            HttpContext.Current.Response.SetCookie(c);
        }

        /// <summary>
        /// 格式化日期
        /// 20150310 -> 2015/03/10
        /// </summary>
        /// <param name="datetime">8位日期字符串</param>
        /// <returns>格式化后的日期，不是8位时为null</returns>
        public static string FormatDateTime(string datetime)
        {
            if (string.IsNullOrEmpty(datetime))
                return null;
            // Only the length is checked, so any 8-character string is sliced, e.g. "20150310"
            // becomes "2015/03/10"; null, empty or other lengths give null.
            if (datetime.Length != 8)
                return null;
            return datetime.Substring(0, 4) + "/" + datetime.Substring(4, 2) + "/" + datetime.Substring(6);
        }


    }
}
