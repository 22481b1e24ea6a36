/*
 * Turns a SQL ID into SQL text by calling, through reflection, the SqlLogic method named GetSQLFor
 * plus that ID.
 */
using System;
using System.Reflection;
using FENDEDOR.common;

namespace FENDEDOR.sqlLogic
{
    /// <summary>
    /// SQLロジッククラスの共通メソッド
    /// </summary>
    public class SqlLogicCommon
    {
        /// <summary>
        /// 指定されたSQL IDよりSQLを取得する
        /// </summary>
        /// <param name="strSQLID">SQL ID</param>
        /// <param name="paramTable">パラメタ設定可否情報</param>
        /// <returns>SQL文</returns>
        public static string GetSQLBySqlID(string strSQLID, SortHashtable paramTable)
        {
            string strRet = string.Empty;

            // SqlLogicインスタンスを取得
            Type typSql = typeof(SqlLogic);
            Type[] param = new Type[] { typeof(SortHashtable) };
            // GetMethod with a parameter-type array matches only a public method taking exactly
            // one SortHashtable; "SQL00014" resolves to GetSQLForSQL00014, and an unknown ID
            // throws instead of returning empty text.
            MethodInfo objMethod = typSql.GetMethod("GetSQLFor" + strSQLID, param);

            if (null == objMethod)
            {
                throw new Exception("GetSQLFor" + strSQLID + "没有定义。");
            }

            strRet = Convert.ToString(objMethod.Invoke(null, new object[] { paramTable }));

            return strRet;
        }
    }
}
