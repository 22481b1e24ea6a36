/*
 * Drives main.aspx: the calendar, the shop filter, and adding, picking, editing, deleting and
 * cancelling bookings. It runs against the shared site. Helpers compute the ASP.NET Calendar
 * postback argument for a date and read a day cell's colour from the HTML. Bookings are posted
 * through the booking form, and results are checked in the page and, by direct SQL, in the
 * database. In the tests, intention bookings (type 0) show Blue, confirmed ones (type 1) show Red,
 * and days without bookings show White.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace FENDEDOR.Tests
{
    /// <summary>
    /// 主画面：一览、选择店铺、选择日期、新增预约、取消
    /// </summary>
    [Collection("site")]
    public class MainTests
    {
        private readonly Site site;

        public MainTests(Site site)
        {
            this.site = site;
        }

        /// <summary>
        /// 日历回发参数：自 2000-01-01 起的天数
        /// </summary>
        public static string Day(DateTime date)
        {
            // ASP.NET Calendar identifies a day by its day count from 2000-01-01; for example,
            // 2000-01-11 gives "10".
            return ((int)(date.Date - new DateTime(2000, 1, 1)).TotalDays).ToString();
        }

        /// <summary>
        /// 日历上某天格子的背景色
        /// </summary>
        public static string Colour(Browser browser, DateTime date)
        {
            // Takes the background colour of the cell whose link posts back that day's number. It
            // returns an empty string if the day is not on the displayed month.
            return Regex.Match(browser.Html, "background-color:(\\w+);[^>]*><a href=\"javascript:__doPostBack\\('[^']*Calendar1','" + Day(date) + "'\\)").Groups[1].Value;
        }

        /// <summary>
        /// 本月的某一天（总在日历上显示）
        /// </summary>
        public static DateTime ThisMonth(int day)
        {
            // Only small day numbers (at most 21) are used, so the date exists in every month.
            return new DateTime(DateTime.Today.Year, DateTime.Today.Month, day);
        }

        public static Browser Book(Browser browser, DateTime date, string shopId, string tables, string bookingType)
        {
            // Both the visible text box and the hidden yyyyMMdd field are sent. Day type "2" and
            // back table count "1" are fixed. The notes carry the table count, so rows can be told
            // apart in the list.
            return browser.Post("btnAdd", ("txtSelectDate", date.ToString("yyyy-MM-dd")), ("hdfSelectDate", date.ToString("yyyyMMdd")), ("ddlBookingShop", shopId),
                ("ddlBookingDatetype", "2"), ("txtBookingTableCount", tables), ("txtBackTableCount", "1"), ("ddlBookingType", bookingType), ("txtNotes", "备注" + tables));
        }

        [Fact]
        public void MemberAddsBookingsAndSeesThemByDayAndMonth()
        {
            string member = site.ActiveUser("9", "01");
            string other = site.ActiveUser("9", "01");
            DateTime today = DateTime.Today;
            // Takes the first of this month, adds one month and then 11 days, which gives the 12th
            // of next month. This keeps that booking off the current calendar page.
            DateTime nextMonth = new DateTime(today.Year, today.Month, 1).AddMonths(1).AddDays(11);
            Browser browser = Book(site.LogIn(member), nextMonth, "01", "21", "1");
            Book(browser, today, "01", "8", "0");
            Book(site.LogIn(other), today, "01", "5", "0");

            browser.Get("/main.aspx");
            Assert.Contains("<option selected=\"selected\" value=\"01\">一号店</option>", browser.Html);
            Assert.Contains("<option value=\"02\">二号店</option>", browser.Html);
            // An ordinary member (level 9) gets neither the shop-select button nor the user-name
            // row.
            Assert.DoesNotContain("btnSelect", browser.Html);
            Assert.DoesNotContain("trUserName", browser.Html);
            Assert.Equal("Blue", Colour(browser, today));
            Assert.Equal(new FENDEDOR.common.ChineseCalendar(today).ChineseDateString, browser.Text("lblChineseDate"));
            // The list's text reads shop, day type, tables, back tables, booking type, notes and
            // user. The other user's booking on the same day must not appear.
            Assert.Contains("一号店 2 8 1 0 备注8 " + member, browser.Text("gvBookInfo"));
            Assert.DoesNotContain(other, browser.Text("gvBookInfo"));

            // "V" plus the day number of the 1st of next month is the Calendar's argument for
            // moving to that month.
            browser.PostBack("Calendar1", "V" + Day(nextMonth.AddDays(-11)));
            Assert.Equal("Red", Colour(browser, nextMonth));

            browser.PostBack("Calendar1", Day(nextMonth));
            Assert.Equal(nextMonth.ToString("yyyy年M月d日"), browser.Text("lblDate"));
            Assert.Equal(new FENDEDOR.common.ChineseCalendar(nextMonth).AnimalString, browser.Text("lblAnimal"));
            Assert.Contains("一号店 2 21 1 1 备注21 " + member, browser.Text("gvBookInfo"));
        }

        [Fact]
        public void AdministratorSeesEveryUsersDaysUntilAnotherShopIsSelected()
        {
            DateTime booked = ThisMonth(3);
            Book(site.LogIn(site.ActiveUser("9", "01")), booked, "01", "10", "1");

            Browser admin = site.LogIn(site.ActiveUser("0", "01"));
            // An administrator (level 0) sees another user's confirmed booking in red, and booking
            // in shop 02 does not change the shop being shown.
            Assert.Equal("Red", Colour(admin, booked));
            Assert.Contains("trNotesPS", admin.Html);
            Assert.Contains("trUserName", admin.Html);
            Book(admin, ThisMonth(4), "02", "4", "0");
            Assert.Equal("Red", Colour(admin, booked));

            admin.Post("btnSelect", ("ddlSelectShop", "02"));
            // After shop 02 is selected, the day booked only in shop 01 is shown without a colour.
            Assert.Equal("White", Colour(admin, booked));

            Browser hallAdmin = site.LogIn(site.ActiveUser("2", "01"));
            Assert.Contains("trUserName", hallAdmin.Html);
            // A hall administrator (level 2) sees the user-name row but not the extra notes row.
            Assert.DoesNotContain("trNotesPS", hallAdmin.Html);
        }

        [Fact]
        public void AddRefusesEachEmptyFieldAndAddsWhenAllAreGiven()
        {
            string member = site.ActiveUser("9", "02");
            DateTime date = ThisMonth(5);
            Browser browser = site.LogIn(member);

            // Posting with every booking field empty yields all five required-field messages in
            // one panel.
            browser.Post("btnAdd", ("ddlBookingShop", ""));
            Assert.Equal("项目【日期】不能为空 项目【店铺】不能为空 项目【预订时间】不能为空 项目【宴会席数】不能为空 项目【预订类型】不能为空", browser.Text("pnlErrPlaceHolder"));
            Book(browser, date, "02", "", "0");
            Assert.Equal("项目【宴会席数】不能为空", browser.Text("pnlErrPlaceHolder"));
            // sqlite3 prints the count as text, so a refused add leaves "0".
            Assert.Equal("0", site.Sql("SELECT COUNT(*) FROM BOOKINGINFO WHERE USERNAME = '" + member + "';"));

            Book(browser, date, "02", "6", "0");
            // sqlite3 separates columns with "|". The stored row also has hall "00" and DELFLG
            // "1", which the form never sent.
            Assert.Equal(date.ToString("yyyyMMdd") + "|02|00|2|6|1|0|备注6|1",
                site.Sql("SELECT BOOKINGDATE, SHOPID, HALLID, BOOKINGDATETYPE, TABLECOUNT, BACKTABLECOUNT, BOOKINGTYPE, NOTES, DELFLG FROM BOOKINGINFO WHERE USERNAME = '" + member + "';"));
            Assert.Equal("Blue", Colour(browser, date));
            Assert.DoesNotContain("不能为空", browser.Html);
            // After a successful add, the form is cleared, so the table count 6 is no longer in
            // any input.
            Assert.DoesNotContain("value=\"6\"", browser.Html);
        }

        [Fact]
        public void CancelClearsTheForm()
        {
            Browser browser = site.LogIn(site.ActiveUser("9", "01"));

            browser.Post("btnCancel", ("txtSelectDate", "2027-01-01"), ("hdfSelectDate", "20270101"), ("txtBookingTableCount", "7"), ("ddlBookingType", "1"));

            Assert.DoesNotContain("20270101", browser.Html);
            Assert.DoesNotContain("value=\"7\"", browser.Html);
            // Cancel must reset the booking type to its non-"已定" choice.
            Assert.DoesNotContain("<option selected=\"selected\" value=\"1\">已定</option>", browser.Html);
        }

        /// <summary>
        /// 普通会员新增一个意向预约，选择那一天，在一览里选中它
        /// </summary>
        private Browser PickNewBooking(DateTime date, out string member)
        {
            member = site.ActiveUser("9", "01");
            Browser browser = Book(site.LogIn(member), date, "01", "9", "0");
            browser.PostBack("Calendar1", Day(date));
            // "Select$0" is the GridView argument that selects the first row of the list for the
            // chosen day.
            return browser.PostBack("gvBookInfo", "Select$0");
        }

        [Fact]
        public void PickedBookingFillsTheFormAndEditSavesIt()
        {
            DateTime date = ThisMonth(20);
            Browser browser = PickNewBooking(date, out string member);
            Assert.Contains("value=\"9\"", browser.Html);
            Assert.Contains("value=\"备注9\"", browser.Html);
            Assert.Contains("<option selected=\"selected\" value=\"0\">意向</option>", browser.Html);
            // The edit button becomes enabled only once a booking is picked.
            Assert.DoesNotContain("disabled=\"disabled\" id=\"ctl00_MainContent_btnEdit\"", browser.Html);

            browser.Post("btnEdit", ("txtBookingTableCount", "30"), ("ddlBookingType", "1"), ("txtNotes", "改"));

            Assert.Contains("一号店 2 30 1 1 改 " + member, browser.Text("gvBookInfo"));
            Assert.Contains("disabled=\"disabled\" id=\"ctl00_MainContent_btnEdit\"", browser.Html);
            // Moving to the next day redraws the calendar, so the edited booking's day now shows
            // Red for type 1.
            Assert.Equal("Red", Colour(browser.PostBack("Calendar1", Day(date.AddDays(1))), date));
            Assert.Equal("30|1|改|1|" + member, site.Sql("SELECT TABLECOUNT, BOOKINGTYPE, NOTES, DELFLG, UPDATEUSER FROM BOOKINGINFO WHERE USERNAME = '" + member + "';"));
        }

        [Fact]
        public void DeleteMarksThePickedBookingDeleted()
        {
            DateTime date = ThisMonth(21);
            Browser browser = PickNewBooking(date, out string member);

            browser.Post("btnDelete");

            // The deleted booking leaves the day's list empty, so the grid is not rendered.
            Assert.Null(browser.Text("gvBookInfo"));
            Assert.Equal("White", Colour(browser.PostBack("Calendar1", Day(date.AddDays(1))), date));
            // Delete only sets DELFLG to "D"; the row stays in the table.
            Assert.Equal("D", site.Sql("SELECT DELFLG FROM BOOKINGINFO WHERE USERNAME = '" + member + "';"));
        }
    }
}
