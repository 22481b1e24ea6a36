namespace FENDEDOR.common
{
    /// <summary>
    /// Const项目
    /// </summary>
    public class ProjectConst
    {
        #region SQLID

        /// <summary>
        /// 查询用户一览
        /// </summary>
        public const string SQL00001 = "SQL00001";

        /// <summary>
        /// 注册用户
        /// </summary>
        public const string SQL00002 = "SQL00002";

        /// <summary>
        /// 更新用户信息
        /// </summary>
        public const string SQL00003 = "SQL00003";

        /// <summary>
        /// 获取预约订单
        /// </summary>
        public const string SQL00011 = "SQL00011";

        /// <summary>
        /// 新增预约订单
        /// </summary>
        public const string SQL00012 = "SQL00012";

        /// <summary>
        /// 获取预约订单已被占用的时间段
        /// </summary>
        public const string SQL00013 = "SQL00013";

        /// <summary>
        /// 获取预约订单的宴会信息
        /// </summary>
        public const string SQL00014 = "SQL00014";

        /// <summary>
        /// 查询店铺一览
        /// </summary>
        public const string SQL00021 = "SQL00021";

        /// <summary>
        /// SQL ID with no description. The value is the lookup key for the statement text, so it
        /// must match an ID the SQL lookup knows.
        /// </summary>
        public const string SQL00022 = "SQL00022";

        /// <summary>
        /// Same as above: the string must match the ID the statement is registered under.
        /// </summary>
        public const string SQL00023 = "SQL00023";

        #endregion

        #region SESSION

        /// <summary>
        /// 会话里的用户名
        /// </summary>
        public const string SESSION_LOGIN_USERNAME = "login.username";

        /// <summary>
        /// 会话里的昵称
        /// </summary>
        public const string SESSION_LOGIN_NICKNAME = "login.nickname";

        /// <summary>
        /// 会话里的级别
        /// </summary>
        public const string SESSION_LOGIN_LEVEL = "login.level";

        /// <summary>
        /// 会话里的店铺ID
        /// </summary>
        public const string SESSION_LOGIN_SHOPID = "login.shopId";

        #endregion

        #region PAGEID

        /// <summary>
        /// 主画面ID
        /// </summary>
        public const string PAGEID_MAIN = "/main.aspx";

        /// <summary>
        /// 登录画面ID
        /// </summary>
        public const string PAGEID_LOGIN = "/login.aspx";

        /// <summary>
        /// 注册画面ID
        /// </summary>
        public const string PAGEID_REGISTER = "/Register.aspx";

        #endregion

        #region MESSAGE

        /// <summary>
        /// 用户名或者密码错误
        /// </summary>
        public const string MESSAGE_ERROR_00001 = "用户名或者密码错误";

        /// <summary>
        /// 亲，您手脚慢了一步，该用户已经被注册了 ^-^
        /// </summary>
        public const string MESSAGE_ERROR_00002 = "亲，您手脚慢了一步，该用户已经被注册了 ^-^";

        /// <summary>
        /// 项目【{0}】不能为空
        /// </summary>
        public const string MESSAGE_ERROR_00003 = "项目【{0}】不能为空";

        #endregion 

        #region INPUT_SIZE

        #region 格式化时间
        /// <summary>
        /// 格式化时间：YYYYMMDD
        /// </summary>
        public const string DATETIME_FORMAT_YYYYMMDD = "yyyyMMdd";

        /// <summary>
        /// 格式化时间：HHMMSS
        /// </summary>
        public const string DATETIME_FORMAT_HHMMSS = "HHmmss";
        #endregion

        #region DELFLG
        /// <summary>
        /// 删除标识：0
        /// </summary>
        public const string DELFLG_0 = "0";

        /// <summary>
        /// 删除标识：1
        /// </summary>
        public const string DELFLG_1 = "1";

        /// <summary>
        /// 删除标识：D
        /// </summary>
        public const string DELFLG_D = "D";
        #endregion

        #region HALLID
        /// <summary>
        /// 分厅代号：00 默认分厅
        /// </summary>
        public const string HALLID_00 = "00";

        /// <summary>
        /// 分厅代号：99 未知分厅
        /// </summary>
        public const string HALLID_99 = "99";
        #endregion

        #region LEVEL
        /// <summary>
        /// 管理员级别：0 系统总管
        /// </summary>
        public const string LEVEL_0 = "0";

        /// <summary>
        /// 管理员级别：1 分公司总管
        /// </summary>
        public const string LEVEL_1 = "1";

        /// <summary>
        /// 管理员级别：2 分厅管理员
        /// </summary>
        public const string LEVEL_2 = "2";

        /// <summary>
        /// 管理员级别：9  普通会员
        /// </summary>
        public const string LEVEL_9 = "9";
        #endregion

        #region BOOKINGTYPE
        /// <summary>
        /// 预订类型：0
        /// </summary>
        public const string BOOKINGTYPE_0 = "0";

        /// <summary>
        /// 预订类型：1
        /// </summary>
        public const string BOOKINGTYPE_1 = "1";

        /// <summary>
        /// 预订类型：0
        /// </summary>
        public const string BOOKINGTYPE_NAME_0 = "意向";

        /// <summary>
        /// 预订类型：1
        /// </summary>
        public const string BOOKINGTYPE_NAME_1 = "已定";
        #endregion

        #region BOOKINGDATETYPE
        /// <summary>
        /// 预订时间类型:0
        /// </summary>
        public const string BOOKINGDATETYPE_0 = "0";

        /// <summary>
        /// 预订时间类型:1
        /// </summary>
        public const string BOOKINGDATETYPE_1 = "1";

        /// <summary>
        /// 预订时间类型:2
        /// </summary>
        public const string BOOKINGDATETYPE_2 = "2";

        /// <summary>
        /// 预订时间类型：0
        /// </summary>
        public const string BOOKINGDATETYPE_NAME_0 = "其他";

        /// <summary>
        /// 预订时间类型：1
        /// </summary>
        public const string BOOKINGDATETYPE_NAME_1 = "午宴";

        /// <summary>
        /// 预订时间类型：2
        /// </summary>
        public const string BOOKINGDATETYPE_NAME_2 = "晚宴";
        #endregion
        #endregion
    }
}
