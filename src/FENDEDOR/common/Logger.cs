/*
 * Wraps one log4net logger in static methods that prefix each message with the class and method of
 * the calling page, found by walking the stack. Two flags read once from application settings gate
 * output: nothing is written unless TextLogOut is true, and Debug also needs DebugLogOut. The
 * caller's names sit in per-thread fields that each prefix build refreshes, so concurrent requests
 * keep separate values.
 */
using log4net;
using System;
using System.Reflection;
using System.Diagnostics;

[assembly: log4net.Config.XmlConfigurator(Watch = true)]

namespace FENDEDOR.common
{
    /// <summary>
    /// log處理類
    /// </summary>
    public class Logger
    {
        /// <summary>
        /// 本類的實例
        /// </summary>
        public static readonly Logger instance = new Logger();

        // ログ機能利用
        static ILog iLog = LogManager.GetLogger(LOGGER_APPENDER_NAME);
        /// <summary>
        /// TextLog出力判断フラグ
        /// </summary>
        static bool TextLogOutFlg = AppSetting.BoolValue("TextLogOut");

        /// <summary>
        /// DebugLog出力判断フラグ
        /// </summary>
        static bool DebugLogOutFlg = AppSetting.BoolValue("DebugLogOut");

        /// <summary>
        /// ThreadStatic initializers run only on the thread that first touches the type, so on any
        /// other thread these fields start as null until a stack walk succeeds.
        /// </summary>
        [ThreadStatic]
        static string strClassName = String.Empty;
        [ThreadStatic]
        static string strMethodName = String.Empty;

        /// <summary>
        /// 類名を取得
        /// </summary>
        private static string ClassName
        {
            get
            {
                // Each property access walks the stack again, so building one prefix walks it
                // twice: once for ClassName and once for MethodName.
                GetClassMethodName();

                return strClassName;
            }
        }

        /// <summary>
        /// メッソド名を取得
        /// </summary>
        private static string MethodName
        {
            get
            {
                GetClassMethodName();

                return strMethodName;
            }
        }

        const string LOGGER_APPENDER_NAME = "LocalFileLog";
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Logger()
        {
            
        }

        /// <summary>
        /// Debugログ
        /// </summary>
        /// <param name="message">ログメッセージ</param>
        public static void Debug(string message)
        {
            string strWriteMsg = String.Empty;

            // The prefix is built before the flag check, so the stack walk costs the same even
            // when nothing is written; Debug messages go out at log4net Info level.
            strWriteMsg = "DebugLog: [" + ClassName + "." + MethodName + "] " + message;

            if (DebugLogOutFlg && TextLogOutFlg)
            {
                iLog.Info(strWriteMsg);
            }
        }

        /// <summary>
        /// Information
        /// </summary>
        public static void WriteInformation(string format, params object[] args)
        {
            string strWriteMsg = String.Empty;

            strWriteMsg = "[" + ClassName + "." + MethodName + "] " + format;

            if (TextLogOutFlg)
            {
                iLog.InfoFormat(strWriteMsg, args);
            }
        }

        /// <summary>
        /// Information
        /// </summary>
        public static void WriteInformation(Exception ex)
        {
            string strWriteMsg = String.Empty;

            strWriteMsg = "[" + ClassName + "." + MethodName + "] ";

            if (TextLogOutFlg)
            {
                iLog.Info(strWriteMsg, ex);
            }
        }

        /// <summary>
        /// Warn
        /// </summary>
        public static void WriteWarning(Exception ex)
        {
            string strWriteMsg = String.Empty;

            strWriteMsg = "[" + ClassName + "." + MethodName + "] ";

            if (TextLogOutFlg)
            {
                iLog.Warn(strWriteMsg, ex);
            }
        }

        /// <summary>
        /// Error
        /// </summary>
        public static void WriteError(string format, params object[] args)
        {
            string strWriteMsg = String.Empty;

            strWriteMsg = "[" + ClassName + "." + MethodName + "] " + format;

            if (TextLogOutFlg)
            {
                iLog.ErrorFormat(strWriteMsg, args);
            }
        }

        /// <summary>
        /// 類名、メッソド名を取得
        /// </summary>
        private static void GetClassMethodName()
        {
            // Any exception, such as running past the last frame when no caller derives from Page,
            // is swallowed, and the names from this thread's previous walk remain.
            try
            {
                StackTrace objStackTrace = new StackTrace();

                StackFrame objStackFrame = null;

                MethodBase objMethodBase = null;

                string strBaseName = string.Empty;

                int iIndex = 0;

                // Walks outward from this frame until it reaches a method whose class derives
                // directly from System.Web.UI.Page; for a call made from login.BtnLogin_Click, the
                // result is class login and method BtnLogin_Click.
                while (!strBaseName.Equals("System.Web.UI.Page"))
                {
                    objStackFrame = objStackTrace.GetFrame(iIndex);

                    objMethodBase = objStackFrame.GetMethod();

                    strBaseName = objMethodBase.ReflectedType.BaseType.ToString();

                    iIndex++;
                }

                strClassName = objMethodBase.ReflectedType.Name;

                strMethodName = objMethodBase.Name;

            }
            catch (Exception)
            {

            }

        }
    }
}
