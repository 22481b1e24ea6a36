using System;
using System.Configuration;

namespace FENDEDOR.common
{
    /// <summary>
    /// 应用程序设置文件读取
    /// </summary>
    public class AppSetting
    {
        /// <summary>
        /// 读取字符串型数据
        /// </summary>
        /// <param name="key">键值</param>
        /// <returns>设置值</returns>
        public static string StringValue(string key)
        {
            // Returns null when the key is missing.
            return ConfigurationManager.AppSettings[key];
        }

        /// <summary>
        /// 读取布尔型数据
        /// </summary>
        /// <param name="key">键值</param>
        /// <returns>设置值</returns>
        public static bool BoolValue(string key)
        {
            // A missing key gives false. "true"/"false" match in any case; any other text throws
            // FormatException.
            return Convert.ToBoolean(ConfigurationManager.AppSettings[key]);
        }
    }
}
