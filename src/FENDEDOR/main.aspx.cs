/*
 * Booking page with a reservation calendar. The first load fills the shop and type dropdowns, sets
 * which controls are usable from the session level, colours calendar days from the booking list,
 * and shows lunar details and today's bookings. Every postback rebuilds the day map, because it is
 * a plain field that does not outlive a request. Selecting a grid row loads that booking into the
 * form and enables edit and delete, which both go through UpdateBookInfo, while adding runs
 * CheckValue before its insert. Whether ddlSelectShop is enabled doubles as the administrator
 * marker behind PageUserName.
 */
using FENDEDOR.common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FENDEDOR
{
    /// <summary>
    /// 预约系统
    /// </summary>
    public partial class main : System.Web.UI.Page
    {
        /// <summary>
        /// 预约日期类型
        /// </summary>
        private enum ReserveDateType
        {
            /// <summary>
            /// Calendar states built by SetCalendarDate: Disabled for a date with a confirmed
            /// booking, Enabled for a date with only intent bookings, None for a date with no
            /// booking.
            /// </summary>
            Disabled = 0,
            Enabled = 1,
            None = 2
        }

        /// <summary>
        /// Both colour maps cover every enum value, so the lookups in Calendar1_DayRender cannot
        /// miss.
        /// </summary>
        private Dictionary<ReserveDateType, Color> dicReserveDateColor = new Dictionary<ReserveDateType, Color>() { 
            {ReserveDateType.Disabled, Color.Red}, 
            {ReserveDateType.Enabled, Color.Blue},
            {ReserveDateType.None, Color.White}
        };

        private Dictionary<ReserveDateType, Color> dicReserveFontColor = new Dictionary<ReserveDateType, Color>() { 
            {ReserveDateType.Disabled, Color.White}, 
            {ReserveDateType.Enabled, Color.White},
            {ReserveDateType.None, Color.Black}
        };

        /// <summary>
        /// 日历控件用预约日期集合
        /// </summary>
        private Dictionary<DateTime, ReserveDateType> dicCalendarDate;

        /// <summary>
        /// 画面使用的用户名：普通会员为自己的用户名，管理员为空（全部用户）
        /// </summary>
        private string PageUserName
        {
            // Administrators get an empty user name, which the query helpers treat as no user
            // filter; members get their own session user name.
            get { return ddlSelectShop.Enabled ? string.Empty : Convert.ToString(Session[ProjectConst.SESSION_LOGIN_USERNAME]); }
        }

        #region 页面load
        /// <summary>
        /// 页面load
        /// </summary>
        /// <param name="sender">引发对象</param>
        /// <param name="e">事件消息</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                //初始化项目
                this.InitItems();

                // Null when no shop rows exist, in which case neither dropdown gets shop entries
                // here.
                DataTable dtShopList = this.GetShopList();
                if (dtShopList != null)
                {
                    ddlSelectShop.Items.Clear();
                    // The "--" item carries an empty value, which GetReserveList and
                    // GetBookingInfoList read as no shop filter, i.e. all shops.
                    ddlSelectShop.Items.Add(new ListItem("--", string.Empty));
                    ddlBookingShop.Items.Add(new ListItem("--", string.Empty));
                    foreach (DataRow row in dtShopList.Rows)
                    {
                        ddlSelectShop.Items.Add(new ListItem(Convert.ToString(row["SHOPNAME"]), Convert.ToString(row["SHOPID"])));
                        ddlBookingShop.Items.Add(new ListItem(Convert.ToString(row["SHOPNAME"]), Convert.ToString(row["SHOPID"])));
                    }
                }
                this.SetDropDownList();

                //默认列表绑定
                string userName = string.Empty;
                string userLevel = Convert.ToString(Session[ProjectConst.SESSION_LOGIN_LEVEL]);
                // Levels 0, 1 and 2 may pick any shop and see the user-name row, and only 0 and 1
                // see the extra notes row. Any other level, including the 9 given at registration,
                // is locked to the session's shop and filtered to its own user name.
                if (ProjectConst.LEVEL_0.Equals(userLevel) || ProjectConst.LEVEL_1.Equals(userLevel) || ProjectConst.LEVEL_2.Equals(userLevel))
                {
                    ddlSelectShop.Enabled = true;
                    btnSelect.Visible = true;
                    if (ProjectConst.LEVEL_0.Equals(userLevel) || ProjectConst.LEVEL_1.Equals(userLevel))
                    {
                        trNotesPS.Visible = true;
                    }
                    trUserName.Visible = true;
                    ddlBookingShop.Enabled = true;
                }
                else
                {
                    ddlSelectShop.Enabled = false;
                    btnSelect.Visible = false;
                    // The session shop ID must match one of the items added above or setting
                    // SelectedValue throws; the empty ID stored at registration matches the "--"
                    // item.
                    ddlSelectShop.SelectedValue = Convert.ToString(Session[ProjectConst.SESSION_LOGIN_SHOPID]);
                    userName = Convert.ToString(Session[ProjectConst.SESSION_LOGIN_USERNAME]);
                    ddlBookingShop.Enabled = false;
                    ddlBookingShop.SelectedValue = Convert.ToString(Session[ProjectConst.SESSION_LOGIN_SHOPID]);
                }
                this.SetCalendarDate(ddlSelectShop.SelectedValue, userName);
                DateTime selectDate = DateTime.Now;
                this.SetChineseCalendar(selectDate);
                // Today as yyyyMMdd, e.g. "20150310", the same form the booking date is stored and
                // compared in.
                this.ShowBookInfo(ddlSelectShop.SelectedValue, userName, selectDate.ToString(ProjectConst.DATETIME_FORMAT_YYYYMMDD));
            }
            else
            {
                //回发时也设置日历上的预约日期
                this.SetCalendarDate(ddlSelectShop.SelectedValue, this.PageUserName);
            }
        }
        #endregion

        #region 选择按钮
        /// <summary>
        /// 选择按钮
        /// </summary>
        /// <param name="sender">引发对象</param>
        /// <param name="e">事件消息</param>
        protected void btnSelect_Click(object sender, EventArgs e)
        {
            // Passes an empty user name directly; the button is only visible to administrators.
            // Only the calendar is refreshed here, not the grid.
            this.SetCalendarDate(ddlSelectShop.SelectedValue, string.Empty);
        }
        #endregion

        #region 日期更改
        /// <summary>
        /// 日期更改
        /// </summary>
        /// <param name="sender">引发对象</param>
        /// <param name="e">事件消息</param>
        protected void Calendar1_SelectionChanged(object sender, EventArgs e)
        {
            this.SetChineseCalendar(Calendar1.SelectedDate);
            // The grid follows the clicked day, using the same user filter as the calendar.
            this.ShowBookInfo(ddlSelectShop.SelectedValue, this.PageUserName, Calendar1.SelectedDate.ToString(ProjectConst.DATETIME_FORMAT_YYYYMMDD));
        }
        #endregion

        #region 更改时间
        /// <summary>
        /// 更改时间
        /// </summary>
        /// <param name="sender">引发对象</param>
        /// <param name="e">事件消息</param>
        protected void Calendar1_DayRender(object sender, DayRenderEventArgs e)
        {
            ReserveDateType reserveType;
            // Keys are midnight dates, matching e.Day.Date; Page_Load calls SetCalendarDate on
            // every request, so the map is normally set by render time.
            if (dicCalendarDate != null && dicCalendarDate.ContainsKey(e.Day.Date))
            {
                reserveType = dicCalendarDate[e.Day.Date];
            }
            else
            {
                reserveType = ReserveDateType.None;
            }
            e.Cell.BackColor = this.dicReserveDateColor[reserveType];
            e.Cell.ForeColor = this.dicReserveFontColor[reserveType];
            // Today's number is gold whatever its booking state.
            if (e.Day.IsToday)
            {
                e.Cell.ForeColor = Color.Gold;
            }
        }
        #endregion

        #region 编辑按钮
        /// <summary>
        /// 编辑按钮
        /// </summary>
        /// <param name="sender">引发对象</param>
        /// <param name="e">事件消息</param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            SortHashtable htParam = new SortHashtable();
            // Fields left empty are dropped by UpdateBookInfo, so clearing a box leaves the stored
            // value unchanged rather than blanking it.
            htParam.Add("TABLECOUNT", txtBookingTableCount.Text);
            htParam.Add("BACKTABLECOUNT", txtBackTableCount.Text);
            htParam.Add("BOOKINGTYPE", ddlBookingType.SelectedValue);
            htParam.Add("NOTES", txtNotes.Text);
            htParam.Add("NOTESPS", txtNotesPS.Text);
            this.UpdateBookInfo(htParam);
        }
        #endregion

        #region 删除按钮
        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender">引发对象</param>
        /// <param name="e">事件消息</param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            SortHashtable htParam = new SortHashtable();
            // Deleting is an update that sets the flag to "D", while GetReserveList always passes
            // flag "1".
            htParam.Add("DELFLG", ProjectConst.DELFLG_D);
            this.UpdateBookInfo(htParam);
        }
        #endregion

        #region 选择预约
        /// <summary>
        /// 选择预约：把选中的预约读入表单，可以编辑和删除
        /// </summary>
        /// <param name="sender">引发对象</param>
        /// <param name="e">事件消息</param>
        protected void gvBookInfo_SelectedIndexChanged(object sender, EventArgs e)
        {
            SortHashtable htParam = new SortHashtable();
            htParam.Add("ID", Convert.ToString(this.gvBookInfo.SelectedDataKey.Value));
            // Reads the first row returned by SQL00011 for the selected ID; the same SQL ID serves
            // GetReserveList with different parameters.
            DataRow row = AccessHelper.ExecuteDataSet(ProjectConst.SQL00011, htParam).Tables[0].Rows[0];

            // The hidden field keeps the raw yyyyMMdd date used by add and by the refresh after an
            // update; the text box shows it formatted.
            this.hdfSelectDate.Value = Convert.ToString(row["BOOKINGDATE"]);
            this.txtSelectDate.Text = ProjectUtil.FormatDateTime(this.hdfSelectDate.Value);
            // Each SelectedValue must match an existing dropdown item, or ASP.NET throws.
            this.ddlBookingShop.SelectedValue = Convert.ToString(row["SHOPID"]);
            this.ddlBookingDatetype.SelectedValue = Convert.ToString(row["BOOKINGDATETYPE"]);
            this.txtBookingTableCount.Text = Convert.ToString(row["TABLECOUNT"]);
            this.txtBackTableCount.Text = Convert.ToString(row["BACKTABLECOUNT"]);
            this.ddlBookingType.SelectedValue = Convert.ToString(row["BOOKINGTYPE"]);
            this.txtNotes.Text = Convert.ToString(row["NOTES"]);
            this.txtNotesPS.Text = Convert.ToString(row["NOTESPS"]);

            this.btnEdit.Enabled = true;
            this.btnDelete.Enabled = true;
        }
        #endregion

        #region 新规按钮
        /// <summary>
        /// 新规按钮
        /// </summary>
        /// <param name="sender">引发对象</param>
        /// <param name="e">事件消息</param>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // On missing fields the messages are already shown in pnlErrPlaceHolder and nothing is
            // written.
            if (!this.CheckValue()) return;

            DateTime execDatetime = DateTime.Now;
            string userName = Convert.ToString(Session[ProjectConst.SESSION_LOGIN_USERNAME]);
            SortHashtable htParam = new SortHashtable();
            // The date comes from the hidden field, not from the display text box.
            htParam.Add("BOOKINGDATE", this.hdfSelectDate.Value);
            htParam.Add("USERNAME", userName);
            htParam.Add("SHOPID", ddlBookingShop.SelectedValue);
            htParam.Add("HALLID", ProjectConst.HALLID_00);
            htParam.Add("BOOKINGDATETYPE", ddlBookingDatetype.SelectedValue);
            htParam.Add("TABLECOUNT", txtBookingTableCount.Text);
            htParam.Add("BACKTABLECOUNT", txtBackTableCount.Text);
            htParam.Add("BOOKINGTYPE", ddlBookingType.SelectedValue);
            htParam.Add("NOTES", txtNotes.Text);
            htParam.Add("NOTESPS", txtNotesPS.Text);
            // New bookings get flag "1", the value GetReserveList passes when marking the
            // calendar.
            htParam.Add("DELFLG", ProjectConst.DELFLG_1);
            htParam.Add("INSERTDATE", execDatetime.ToString(ProjectConst.DATETIME_FORMAT_YYYYMMDD));
            htParam.Add("INSERTTIME", execDatetime.ToString(ProjectConst.DATETIME_FORMAT_HHMMSS));
            htParam.Add("INSERTUSER", userName);
            htParam.Add("UPDATEDATE", execDatetime.ToString(ProjectConst.DATETIME_FORMAT_YYYYMMDD));
            htParam.Add("UPDATETIME", execDatetime.ToString(ProjectConst.DATETIME_FORMAT_HHMMSS));
            htParam.Add("UPDATEUSER", userName);

            int result = AccessHelper.ExecuteNonQuery(ProjectConst.SQL00012, htParam);
            // After exactly one inserted row the form is cleared and the calendar recoloured; the
            // grid is left as it was.
            if (result == 1)
            {
                this.InitItems();
                this.SetCalendarDate(ddlSelectShop.SelectedValue, this.PageUserName);
            }
        }
        #endregion

        #region 取消按钮
        /// <summary>
        /// 取消按钮
        /// </summary>
        /// <param name="sender">引发对象</param>
        /// <param name="e">事件消息</param>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            //取消时进行一下初始化
            if (btnAdd.Enabled)
            {
                // Resets the form only while the add button is enabled.
                this.InitItems();
            }
        }
        #endregion

        /// <summary>
        /// 更新选中的预约（SQL00013），然后初始化项目并刷新日历和预约一览
        /// </summary>
        /// <param name="setParam">要更新的项目，空值不更新</param>
        private void UpdateBookInfo(SortHashtable setParam)
        {
            // The audit fields go in first, then the caller's fields in their own order, then the
            // ID last, so parameters reach the command in that order.
            DateTime execDatetime = DateTime.Now;
            SortHashtable htParam = new SortHashtable();
            htParam.Add("UPDATEDATE", execDatetime.ToString(ProjectConst.DATETIME_FORMAT_YYYYMMDD));
            htParam.Add("UPDATETIME", execDatetime.ToString(ProjectConst.DATETIME_FORMAT_HHMMSS));
            htParam.Add("UPDATEUSER", Convert.ToString(Session[ProjectConst.SESSION_LOGIN_USERNAME]));
            foreach (string key in setParam.Keys)
            {
                // Empty or null values are skipped; e.g. delete passes only DELFLG, so only the
                // flag and the audit fields are sent.
                if (!string.IsNullOrEmpty(Convert.ToString(setParam[key])))
                {
                    htParam.Add(key, setParam[key]);
                }
            }
            htParam.Add("ID", Convert.ToString(this.gvBookInfo.SelectedDataKey.Value));
            AccessHelper.ExecuteNonQuery(ProjectConst.SQL00013, htParam);

            // Read before InitItems clears the hidden field, so the grid can be reloaded for the
            // same day.
            string bookDate = this.hdfSelectDate.Value;
            this.InitItems();
            // Clears the grid selection so a later edit or delete cannot act on the row just
            // changed.
            this.gvBookInfo.SelectedIndex = -1;
            this.SetCalendarDate(ddlSelectShop.SelectedValue, this.PageUserName);
            this.ShowBookInfo(ddlSelectShop.SelectedValue, this.PageUserName, bookDate);
        }

        /// <summary>
        /// 设置农历日历相关信息
        /// </summary>
        /// <param name="dateTime">当前选中日期</param>
        private void SetChineseCalendar(DateTime dateTime)
        {
            ChineseCalendar calendar = new ChineseCalendar(dateTime);
            lblDate.Text = calendar.DateString;
            lblChineseDate.Text = calendar.ChineseDateString;
            lblAnimal.Text = calendar.AnimalString;
        }
        
        /// <summary>
        /// 获取店铺列表
        /// </summary>
        /// <returns>店铺列表</returns>
        private DataTable GetShopList()
        {
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            SortHashtable htParam = new SortHashtable();
            htParam.Add("HALLID", ProjectConst.HALLID_00);
            htParam.Add("DELFLG", ProjectConst.DELFLG_1);
            ds = AccessHelper.ExecuteDataSet(ProjectConst.SQL00021, htParam);
            // An empty result gives null rather than an empty table, and callers test for null.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                dt = ds.Tables[0];
            }
            else
            {
                return null;
            }
            return dt;
        }

        /// <summary>
        /// 获取预约信息
        /// </summary>
        /// <param name="shopId">店铺ID</param>
        /// <param name="userName">用户姓名</param>
        /// <returns>预约信息</returns>
        private DataTable GetReserveList(string shopId, string userName)
        {
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            SortHashtable htParam = new SortHashtable();
            // Shop and user filters are added only when non-empty; the flag is always sent.
            if (!string.IsNullOrEmpty(userName))
            {
                htParam.Add("USERNAME", userName);
            }
            if (!string.IsNullOrEmpty(shopId))
            {
                htParam.Add("SHOPID", shopId);
            }
            htParam.Add("DELFLG", ProjectConst.DELFLG_1);
            ds = AccessHelper.ExecuteDataSet(ProjectConst.SQL00011, htParam);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                dt = ds.Tables[0];
            }
            else
            {
                return null;
            }
            return dt;
        }

        /// <summary>
        /// 设置日期控件上的日期对应类型
        /// </summary>
        private void SetCalendarDate(string shopId, string userName)
        {
            // A new map on each call, so dates from an earlier shop or user do not linger.
            this.dicCalendarDate = new Dictionary<DateTime, ReserveDateType>();
            DataTable resDt = this.GetReserveList(shopId, userName);
            if (resDt != null)
            {
                DateTime tempDate;
                foreach (DataRow row in resDt.Rows)
                {
                    // E.g. "20150310" becomes "2015/03/10" and then midnight of that day; a value
                    // that is not 8 characters gives null, and Convert.ToDateTime then returns
                    // DateTime.MinValue.
                    tempDate = Convert.ToDateTime(ProjectUtil.FormatDateTime(Convert.ToString(row["BOOKINGDATE"])));
                    // Confirmed outranks intent: an intent row only marks a date still absent,
                    // while a confirmed row replaces whatever is there. Intent then confirmed on
                    // one date gives Disabled, and so does confirmed then intent.
                    if (ProjectConst.BOOKINGTYPE_0.Equals(Convert.ToString(row["BOOKINGTYPE"])) && !dicCalendarDate.ContainsKey(tempDate))
                    {
                        dicCalendarDate.Add(tempDate, ReserveDateType.Enabled);
                    }
                    if (ProjectConst.BOOKINGTYPE_1.Equals(Convert.ToString(row["BOOKINGTYPE"])))
                    {
                        dicCalendarDate.Remove(tempDate);
                        dicCalendarDate.Add(tempDate, ReserveDateType.Disabled);
                    }
                }
            }
        }

        /// <summary>
        /// 设置下拉控件
        /// </summary>
        private void SetDropDownList()
        {
            this.ddlBookingDatetype.Items.Clear();
            // Each list starts with an empty-value "--" item, which InitItems selects and
            // CheckValue rejects as missing.
            this.ddlBookingDatetype.Items.Add(new ListItem("--", string.Empty));
            ddlBookingDatetype.Items.Add(new ListItem(ProjectConst.BOOKINGDATETYPE_NAME_1, ProjectConst.BOOKINGDATETYPE_1));
            ddlBookingDatetype.Items.Add(new ListItem(ProjectConst.BOOKINGDATETYPE_NAME_2, ProjectConst.BOOKINGDATETYPE_2));
            ddlBookingDatetype.Items.Add(new ListItem(ProjectConst.BOOKINGDATETYPE_NAME_0, ProjectConst.BOOKINGDATETYPE_0));

            this.ddlBookingType.Items.Clear();
            this.ddlBookingType.Items.Add(new ListItem("--", string.Empty));
            ddlBookingType.Items.Add(new ListItem(ProjectConst.BOOKINGTYPE_NAME_0, ProjectConst.BOOKINGTYPE_0));
            ddlBookingType.Items.Add(new ListItem(ProjectConst.BOOKINGTYPE_NAME_1, ProjectConst.BOOKINGTYPE_1));
        }

        /// <summary>
        /// 初始化项目
        /// </summary>
        private void InitItems()
        {
            this.txtUserName.Text = string.Empty;
            txtSelectDate.Text = string.Empty;
            this.hdfSelectDate.Value = string.Empty;
            this.txtBookingTableCount.Text = string.Empty;
            this.txtBackTableCount.Text = string.Empty;
            this.txtNotes.Text = string.Empty;
            this.txtNotesPS.Text = string.Empty;
            // Members keep their session shop, since their booking shop list is disabled.
            if (ddlBookingShop.Enabled)
            {
                this.ddlBookingShop.SelectedValue = string.Empty;
            }
            this.ddlBookingDatetype.SelectedValue = string.Empty;
            this.ddlBookingType.SelectedValue = string.Empty;

            // Edit and delete stay off until a grid row is selected again.
            this.btnEdit.Enabled = false;
            this.btnDelete.Enabled = false;
        }

        #region 检查项目是否不能为空
        /// <summary>
        /// 检查项目是否不能为空
        /// </summary>
        /// <returns>true：没有出错 false：至少有一个出错</returns>
        private bool CheckValue()
        {
            bool isPass = true;
            List<string> errList = new List<string>();

            // Five fields are required; the back-table count and both notes are optional, and
            // messages follow this check order.
            if (string.IsNullOrEmpty(this.hdfSelectDate.Value))
            {
                errList.Add(string.Format(ProjectConst.MESSAGE_ERROR_00003, "日期"));
            }
            if (string.IsNullOrEmpty(this.ddlBookingShop.SelectedValue))
            {
                errList.Add(string.Format(ProjectConst.MESSAGE_ERROR_00003, "店铺"));
            }
            if (string.IsNullOrEmpty(this.ddlBookingDatetype.SelectedValue))
            {
                errList.Add(string.Format(ProjectConst.MESSAGE_ERROR_00003, "预订时间"));
            }
            if (string.IsNullOrEmpty(this.txtBookingTableCount.Text))
            {
                errList.Add(string.Format(ProjectConst.MESSAGE_ERROR_00003, "宴会席数"));
            }
            if (string.IsNullOrEmpty(this.ddlBookingType.SelectedValue))
            {
                errList.Add(string.Format(ProjectConst.MESSAGE_ERROR_00003, "预订类型"));
            }

            if (errList.Count > 0)
            {
                isPass = false;
                // Each message becomes one wrapper panel, and since this panel's ID is
                // pnlErrPlaceHolder it gets the block style.
                ProjectUtil.SetErrListToPanel(this.pnlErrPlaceHolder, errList);
            }
            return isPass;
        }
        #endregion

        /// <summary>
        /// 显示订单信息
        /// </summary>
        /// <param name="shopId">店铺ID</param>
        /// <param name="userName">用户姓名</param>
        /// <param name="bookDate">宴会日期</param>
        private void ShowBookInfo(string shopId, string userName, string bookDate)
        {
            DataTable dt = this.GetBookingInfoList(shopId, userName, bookDate);
            if (dt == null)
            {
                // No rows hides the grid instead of binding an empty table.
                this.gvBookInfo.DataSource = null;
                this.gvBookInfo.Visible = false;
                return;
            }
            this.gvBookInfo.DataSource = dt;
            this.gvBookInfo.DataBind();
            this.gvBookInfo.Visible = true;
        }

        /// <summary>
        /// 获取预约信息列表
        /// </summary>
        /// <param name="shopId">店铺ID</param>
        /// <param name="userName">用户姓名</param>
        /// <param name="bookDate">宴会日期</param>
        /// <returns>预约信息一览</returns>
        private DataTable GetBookingInfoList(string shopId, string userName, string bookDate)
        {
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            SortHashtable htParam = new SortHashtable();
            if (!string.IsNullOrEmpty(shopId))
            {
                htParam.Add("SHOPID", shopId);
            }
            // The date is always sent, even when empty; shop and user only when set.
            htParam.Add("BOOKINGDATE", bookDate);
            if (!string.IsNullOrEmpty(userName))
            {
                htParam.Add("USERNAME", userName);
            }
            ds = AccessHelper.ExecuteDataSet(ProjectConst.SQL00014, htParam);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                dt = ds.Tables[0];
            }
            else
            {
                return null;
            }
            return dt;
        }
    }
}
