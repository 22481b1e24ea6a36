/*
 * Converts a Gregorian date into Chinese lunisolar display strings. It keeps only the date part
 * and asks the shared .NET ChineseLunisolarCalendar for the lunar year, month, day, leap month and
 * sexagenary year. It then maps those numbers onto the fixed character tables: stem and branch for
 * the year name, month names that allow for a leap month, day names built from a tens and a units
 * character, and the zodiac animal from the branch.
 */
using System;
using System.Globalization;

namespace FENDEDOR.common
{
    /// <summary>
    /// 农历日历
    /// </summary>
    public class ChineseCalendar
    {
        /// <summary>
        /// 农历计算用日历
        /// </summary>
        private static readonly ChineseLunisolarCalendar lunisolarCalendar = new ChineseLunisolarCalendar();

        /// <summary>
        /// 天干
        /// </summary>
        private const string CELESTIAL_STEMS = "甲乙丙丁戊己庚辛壬癸";

        /// <summary>
        /// 地支
        /// </summary>
        private const string TERRESTRIAL_BRANCHES = "子丑寅卯辰巳午未申酉戌亥";

        /// <summary>
        /// 生肖
        /// </summary>
        private const string ANIMALS = "鼠牛虎兔龙蛇马羊猴鸡狗猪";

        /// <summary>
        /// 农历月名
        /// </summary>
        private static readonly string[] MONTH_NAMES = { "正", "二", "三", "四", "五", "六", "七", "八", "九", "十", "冬", "腊" };

        /// <summary>
        /// 农历日名的十位
        /// </summary>
        private const string DAY_TENS = "初十廿";

        /// <summary>
        /// 农历日名的个位
        /// </summary>
        private const string DAY_UNITS = "一二三四五六七八九十";

        /// <summary>
        /// 公历日期
        /// </summary>
        private readonly DateTime date;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dateTime">公历日期</param>
        public ChineseCalendar(DateTime dateTime)
        {
            // The time of day is dropped, so two DateTimes on the same day give identical results.
            this.date = dateTime.Date;
        }

        /// <summary>
        /// 公历日期：yyyy年M月d日
        /// </summary>
        public string DateString
        {
            get { return this.date.ToString("yyyy年M月d日"); }
        }

        /// <summary>
        /// 农历日期：干支年、月、日（闰月前加"闰"）
        /// </summary>
        public string ChineseDateString
        {
            get
            {
                int year = lunisolarCalendar.GetYear(this.date);
                int month = lunisolarCalendar.GetMonth(this.date);
                int day = lunisolarCalendar.GetDayOfMonth(this.date);
                int leapMonth = lunisolarCalendar.GetLeapMonth(year);
                int sexagenaryYear = lunisolarCalendar.GetSexagenaryYear(this.date);

                // GetCelestialStem returns 1 to 10 and GetTerrestrialBranch returns 1 to 12, so
                // one is subtracted to index the zero-based strings.
                string yearName = CELESTIAL_STEMS[lunisolarCalendar.GetCelestialStem(sexagenaryYear) - 1].ToString()
                    + TERRESTRIAL_BRANCHES[lunisolarCalendar.GetTerrestrialBranch(sexagenaryYear) - 1] + "年";
                // 闰月及其后的月份序号比月名多一
                string monthName = (month == leapMonth ? "闰" : string.Empty)
                    + MONTH_NAMES[(leapMonth > 0 && month >= leapMonth ? month - 1 : month) - 1] + "月";
                // Multiples of ten are special-cased because day % 10 - 1 would be -1 for them.
                // For the others, 1 gives 初一, 15 gives 十五 and 23 gives 廿三.
                string dayName = day == 10 ? "初十" : day == 20 ? "二十" : day == 30 ? "三十"
                    : DAY_TENS[day / 10].ToString() + DAY_UNITS[day % 10 - 1];

                return yearName + monthName + dayName;
            }
        }

        /// <summary>
        /// 生肖
        /// </summary>
        public string AnimalString
        {
            get
            {
                int sexagenaryYear = lunisolarCalendar.GetSexagenaryYear(this.date);
                // The animal shares the branch index, so the animal follows the lunar year and not
                // the Gregorian year.
                return ANIMALS[lunisolarCalendar.GetTerrestrialBranch(sexagenaryYear) - 1].ToString();
            }
        }
    }
}
