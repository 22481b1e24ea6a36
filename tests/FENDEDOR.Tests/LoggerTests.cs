/*
 * Checks that Logger writes information, warning and error messages, and debug messages only when
 * debug output is on. It also checks that nothing is written when text output is off. The private
 * static switches are flipped by reflection, and the shared log file is read back. A GUID in every
 * message keeps the search from matching earlier runs.
 */
using System;
using System.IO;
using System.Reflection;
using FENDEDOR.common;
using Xunit;

namespace FENDEDOR.Tests
{
    /// <summary>
    /// Logger：按 Web.config 的 log4net 设置写入 LocalFileLog 的文件
    /// </summary>
    public class LoggerTests
    {
        private static readonly string LogFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", "FENDEDOR.log");

        private static void SetFlag(string name, bool value)
        {
            // GetField returns null if the private static field name does not match, so a renamed
            // field makes SetValue throw NullReferenceException.
            typeof(Logger).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
        }

        private static string Read()
        {
            // FileShare.ReadWrite lets the file be read while the logger may still hold it open
            // for writing.
            using (FileStream stream = new FileStream(LogFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        [Fact]
        public void WritesEveryKindOfMessageOnlyWhenTextLogOutIsOn()
        {
            string id = Guid.NewGuid().ToString("N");
            Logger.WriteInformation("info {0} {1}", id, 1);
            Logger.WriteWarning(new InvalidOperationException("warning " + id));
            Logger.WriteError("error {0}", id);
            Logger.Debug("debug off " + id);
            SetFlag("DebugLogOutFlg", true);
            Logger.Debug("debug on " + id);
            SetFlag("TextLogOutFlg", false);
            Logger.WriteError("silent {0}", id);
            Logger.Debug("silent " + id);
            // Both switches are restored, because they are static and would otherwise change
            // logging for later tests.
            SetFlag("TextLogOutFlg", true);
            SetFlag("DebugLogOutFlg", false);

            string log = Read();
            Assert.Contains("info " + id + " 1", log);
            Assert.Contains("warning " + id, log);
            Assert.Contains("error " + id, log);
            Assert.Contains("debug on " + id, log);
            Assert.DoesNotContain("debug off " + id, log);
            Assert.DoesNotContain("silent " + id, log);
        }
    }
}
