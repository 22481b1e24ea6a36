/*
 * Builds parameterized SQL text for the USER, BOOKINGINFO and SHOP tables, with one static method
 * per statement ID, each taking a SortHashtable and returning a string. SqlLogicCommon finds these
 * methods by name through reflection, so each must stay public static, be named GetSQLFor plus its
 * ID, and take a single SortHashtable parameter. The table only decides which clauses appear: a
 * key whose value converts to a non-empty string adds its condition or SET item. The text holds
 * only @-named placeholders and never the values themselves. SELECTs start from WHERE 1 = 1 and
 * UPDATEs from three audit columns, so each optional piece can begin with AND or a comma.
 */
using System;
using System.Linq;
using System.Text;
using FENDEDOR.common;


namespace FENDEDOR.sqlLogic
{
    /// <summary>
    /// SQL处理类 
    /// </summary>
    public class SqlLogic
    {
        /// <summary>
        /// [UserInfo]情報を取得
        /// </summary>
        /// <param name="paramTable">Where条件</param>
        public static string GetSQLForSQL00001(SortHashtable paramTable)
        {
            // Returns every column of the matching USER rows. Example: USERNAME "taro" and DELFLG
            // "1" give SELECT * FROM [USER] WHERE 1 = 1 AND (USERNAME = @USERNAME) AND (DELFLG =
            // @DELFLG); a table with none of the three keys gives WHERE 1 = 1, which matches all
            // rows.
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("SELECT ");
            strSQL.Append(" * ");
            strSQL.Append("FROM ");
            strSQL.Append(" [USER] ");
            strSQL.Append("WHERE ");
            strSQL.Append(" 1 = 1 ");

            // A null value converts to an empty string, so a null and an empty string both drop
            // this filter.
            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["USERNAME"])))
            {
                strSQL.Append(" AND (USERNAME = @USERNAME) ");
            }

            // PASSWORD adds an exact match on the stored column; when it is absent, rows are
            // returned whatever their password.
            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["PASSWORD"])))
            {
                strSQL.Append(" AND ([PASSWORD] = @PASSWORD) ");
            }

            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["DELFLG"])))
            {
                strSQL.Append(" AND (DELFLG = @DELFLG) ");
            }
            return strSQL.ToString();
        }

        /// <summary>
        /// [USER]情報を登録
        /// </summary>
        /// <param name="paramTable">INSERT情報</param>
        public static string GetSQLForSQL00002(SortHashtable paramTable)
        {
            // paramTable is unused here, but the parameter keeps the signature the reflection
            // lookup requires; the statement always names all twelve columns and placeholders
            // regardless of the table's content.
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("INSERT INTO [USER] ");
            strSQL.Append(" ( ");
            strSQL.Append("   [USERNAME] ");
            strSQL.Append("  ,[PASSWORD] ");
            strSQL.Append("  ,[NICKNAME] ");
            strSQL.Append("  ,[DELFLG ] ");
            strSQL.Append("  ,[LEVEL] ");
            strSQL.Append("  ,[SHOPID] ");
            strSQL.Append("  ,[INSERTDATE] ");
            strSQL.Append("  ,[INSERTTIME] ");
            strSQL.Append("  ,[INSERTUSER] ");
            strSQL.Append("  ,[UPDATEDATE] ");
            strSQL.Append("  ,[UPDATETIME] ");
            strSQL.Append("  ,[UPDATEUSER] ");
            // Placeholder order matches the column list above one for one, so a new column has to
            // go in the same position in both lists.
            strSQL.Append(" ) VALUES ( ");
            strSQL.Append("   @USERNAME ");
            strSQL.Append("  ,@PASSWORD ");
            strSQL.Append("  ,@NICKNAME ");
            strSQL.Append("  ,@DELFLG ");
            strSQL.Append("  ,@LEVEL ");
            strSQL.Append("  ,@SHOPID ");
            strSQL.Append("  ,@INSERTDATE ");
            strSQL.Append("  ,@INSERTTIME ");
            strSQL.Append("  ,@INSERTUSER ");
            strSQL.Append("  ,@UPDATEDATE ");
            strSQL.Append("  ,@UPDATETIME ");
            strSQL.Append("  ,@UPDATEUSER ");
            strSQL.Append(" ) ");

            return strSQL.ToString();
        }

        /// <summary>
        /// [USER]情報を更新
        /// </summary>
        /// <param name="paramTable">UPDATE情報</param>
        public static string GetSQLForSQL00003(SortHashtable paramTable)
        {
            // Always sets the three UPDATE audit columns, so each optional column can be appended
            // with a leading comma; the row is chosen by @ID alone.
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("UPDATE [USER] SET ");
            strSQL.Append("   [UPDATEDATE] = @UPDATEDATE ");
            strSQL.Append("  ,[UPDATETIME] = @UPDATETIME ");
            strSQL.Append("  ,[UPDATEUSER] = @UPDATEUSER ");

            // An empty string means leave unchanged, so this statement cannot blank a column; a
            // numeric 0 for LEVEL converts to "0" and is still written.
            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["PASSWORD"])))
            {
                strSQL.Append("  ,[PASSWORD] = @PASSWORD ");
            }
            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["NICKNAME"])))
            {
                strSQL.Append("  ,[NICKNAME] = @NICKNAME ");
            }
            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["DELFLG"])))
            {
                strSQL.Append("  ,[DELFLG] = @DELFLG ");
            }
            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["LEVEL"])))
            {
                strSQL.Append("  ,[LEVEL] = @LEVEL ");
            }
            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["SHOPID"])))
            {
                strSQL.Append("  ,[SHOPID] = @SHOPID ");
            }

            // Unlike the BOOKINGINFO and SHOP updates, there is no DELFLG condition here, so a row
            // with any DELFLG value can be updated.
            strSQL.Append("WHERE ");
            strSQL.Append(" [ID] = @ID ");

            return strSQL.ToString();
        }

        /// <summary>
        /// [BookingInfo]情報を取得
        /// </summary>
        /// <param name="paramTable">Where条件</param>
        public static string GetSQLForSQL00011(SortHashtable paramTable)
        {
            // Filters BOOKINGINFO on any mix of ID, exact booking date, user name, shop, DELFLG
            // and a lower date bound; with no keys set it returns the whole table.
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("SELECT ");
            strSQL.Append(" * ");
            strSQL.Append("FROM ");
            strSQL.Append(" [BOOKINGINFO] ");
            strSQL.Append("WHERE ");
            strSQL.Append(" 1 = 1 ");

            // ID
            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["ID"])))
            {
                // ID combines with the other filters, so an ID paired with a USERNAME that does
                // not match that row returns nothing.
                strSQL.Append(" AND ([ID] = @ID) ");
            }
            // 預約日
            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["BOOKINGDATE"])))
            {
                strSQL.Append(" AND ([BOOKINGDATE] = @BOOKINGDATE) ");
            }
            // 予約者名ID
            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["USERNAME"])))
            {
                strSQL.Append(" AND ([USERNAME] = @USERNAME) ");
            }
            // ショップID
            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["SHOPID"])))
            {
                strSQL.Append(" AND ([SHOPID] = @SHOPID) ");
            }            
            // 削除フラグ
            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["DELFLG"])))
            {
                strSQL.Append(" AND ([DELFLG] = @DELFLG) ");
            }
            // 検索日(after)
            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["BOOKINGDATEAFTER"])))
            {
                // The lower bound is inclusive and applies together with BOOKINGDATE, so a
                // BOOKINGDATE earlier than BOOKINGDATEAFTER returns no rows.
                strSQL.Append(" AND ([BOOKINGDATE] >= @BOOKINGDATEAFTER) ");
            }
            
            return strSQL.ToString();
        }

        /// <summary>
        /// [BOOKINGINFO]情報を登録
        /// </summary>
        /// <param name="paramTable">INSERT情報</param>
        public static string GetSQLForSQL00012(SortHashtable paramTable)
        {
            // Like the USER insert, this ignores paramTable and always lists all seventeen
            // columns, from BOOKINGDATE through UPDATEUSER, with matching placeholders.
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("INSERT INTO [BOOKINGINFO] ");
            strSQL.Append(" ( ");
            strSQL.Append("   [BOOKINGDATE] ");
            strSQL.Append("  ,[USERNAME] ");
            strSQL.Append("  ,[SHOPID] ");
            strSQL.Append("  ,[HALLID] ");
            strSQL.Append("  ,[BOOKINGDATETYPE] ");
            strSQL.Append("  ,[TABLECOUNT] ");
            strSQL.Append("  ,[BACKTABLECOUNT] ");
            strSQL.Append("  ,[BOOKINGTYPE] ");
            strSQL.Append("  ,[NOTES] ");
            strSQL.Append("  ,[NOTESPS] ");
            strSQL.Append("  ,[DELFLG] ");
            strSQL.Append("  ,[INSERTDATE] ");
            strSQL.Append("  ,[INSERTTIME] ");
            strSQL.Append("  ,[INSERTUSER] ");
            strSQL.Append("  ,[UPDATEDATE] ");
            strSQL.Append("  ,[UPDATETIME] ");
            strSQL.Append("  ,[UPDATEUSER] ");
            strSQL.Append(" ) VALUES ( ");
            strSQL.Append("   @BOOKINGDATE ");
            strSQL.Append("  ,@USERNAME ");
            strSQL.Append("  ,@SHOPID ");
            strSQL.Append("  ,@HALLID ");
            strSQL.Append("  ,@BOOKINGDATETYPE ");
            strSQL.Append("  ,@TABLECOUNT ");
            strSQL.Append("  ,@BACKTABLECOUNT ");
            strSQL.Append("  ,@BOOKINGTYPE ");
            strSQL.Append("  ,@NOTES ");
            strSQL.Append("  ,@NOTESPS ");
            strSQL.Append("  ,@DELFLG ");
            strSQL.Append("  ,@INSERTDATE ");
            strSQL.Append("  ,@INSERTTIME ");
            strSQL.Append("  ,@INSERTUSER ");
            strSQL.Append("  ,@UPDATEDATE ");
            strSQL.Append("  ,@UPDATETIME ");
            strSQL.Append("  ,@UPDATEUSER ");
            strSQL.Append(" ) ");

            return strSQL.ToString();
        }

        /// <summary>
        /// [BOOKINGINFO]情報を更新
        /// </summary>
        /// <param name="paramTable">UPDATE情報</param>
        public static string GetSQLForSQL00013(SortHashtable paramTable)
        {
            // Only TABLECOUNT, BACKTABLECOUNT, BOOKINGTYPE, NOTES, NOTESPS and DELFLG can change;
            // booking date, user, shop, hall and BOOKINGDATETYPE stay as inserted.
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("UPDATE [BOOKINGINFO] SET ");
            strSQL.Append("   [UPDATEDATE] = @UPDATEDATE ");
            strSQL.Append("  ,[UPDATETIME] = @UPDATETIME ");
            strSQL.Append("  ,[UPDATEUSER] = @UPDATEUSER ");

            // TABLECOUNT 0 converts to "0" and is written, while an empty string or null leaves
            // the count as it was.
            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["TABLECOUNT"])))
            {
                strSQL.Append("  ,[TABLECOUNT] = @TABLECOUNT ");
            }
            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["BACKTABLECOUNT"])))
            {
                strSQL.Append("  ,[BACKTABLECOUNT] = @BACKTABLECOUNT ");
            }
            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["BOOKINGTYPE"])))
            {
                strSQL.Append("  ,[BOOKINGTYPE] = @BOOKINGTYPE ");
            }
            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["NOTES"])))
            {
                strSQL.Append("  ,[NOTES] = @NOTES ");
            }
            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["NOTESPS"])))
            {
                strSQL.Append("  ,[NOTESPS] = @NOTESPS ");
            }
            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["DELFLG"])))
            {
                strSQL.Append("  ,[DELFLG] = @DELFLG ");
            }

            strSQL.Append("WHERE ");
            strSQL.Append(" [ID] = @ID ");
            // Only rows whose DELFLG is currently '1' are touched; setting DELFLG to another value
            // moves the row out of that set, and a later update with the same ID then matches
            // nothing.
            strSQL.Append(" AND [DELFLG] = '1' ");

            return strSQL.ToString();
        }


        /// <summary>
        /// 檢索按日期檢索預訂單資訊
        /// </summary>
        /// <param name="paramTable">Where条件</param>
        public static string GetSQLForSQL00014(SortHashtable paramTable)
        {
            // Returns booking rows with DELFLG '1' plus the name of the shop row whose SHOPID and
            // HALLID both match, ordered by shop, hall and BOOKINGDATETYPE.
            StringBuilder strSQL = new StringBuilder();

            strSQL.Append("SELECT ");
            strSQL.Append("	 [BOOKINGINFO].* ");
            strSQL.Append("	,[SHOP].[SHOPNAME] ");
            strSQL.Append("FROM ");
            strSQL.Append("	[BOOKINGINFO] ");
            // The LEFT JOIN keeps a booking even when no SHOP row with DELFLG '1' matches both
            // IDs, leaving SHOPNAME NULL; if several shop rows match, the booking appears once per
            // match.
            strSQL.Append("	LEFT JOIN [SHOP] ");
            strSQL.Append("		ON (([BOOKINGINFO].[SHOPID] = [SHOP].[SHOPID]) ");
            strSQL.Append("		AND ([BOOKINGINFO].[HALLID] = [SHOP].[HALLID]) ");
            strSQL.Append("		AND ([SHOP].[DELFLG] = '1')) ");
            strSQL.Append("WHERE ");
            // This DELFLG test is fixed and not driven by paramTable, so a DELFLG key in the table
            // has no effect on this query.
            strSQL.Append("	([BOOKINGINFO].[DELFLG] = '1') ");

            // Columns are qualified with BOOKINGINFO because SHOP also has SHOPID, HALLID and
            // DELFLG.
            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["SHOPID"])))
            {
                strSQL.Append("  AND ([BOOKINGINFO].[SHOPID] = @SHOPID) ");
            }
            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["BOOKINGDATE"])))
            {
                strSQL.Append("  AND ([BOOKINGINFO].[BOOKINGDATE] = @BOOKINGDATE) ");
            }
            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["USERNAME"])))
            {
                strSQL.Append("  AND ([BOOKINGINFO].[USERNAME] = @USERNAME) ");
            }

            // Example: bookings for one shop in halls 1 and 2 come out as all of hall 1 ordered by
            // BOOKINGDATETYPE, then hall 2; the order among rows with equal keys is not fixed.
            strSQL.Append("ORDER BY ");
            strSQL.Append("	 [BOOKINGINFO].[SHOPID] ");
            strSQL.Append("	,[BOOKINGINFO].[HALLID] ");
            strSQL.Append("	,[BOOKINGINFO].[BOOKINGDATETYPE] ");

            return strSQL.ToString();
        }

        /// <summary>
        /// [SHOP]情報を取得
        /// </summary>
        /// <param name="paramTable">Where条件</param>
        public static string GetSQLForSQL00021(SortHashtable paramTable)
        {
            // Selects SHOP rows by optional shop, hall and DELFLG; giving SHOPID without HALLID
            // returns every row with that SHOPID, whatever its HALLID.
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("SELECT ");
            strSQL.Append(" * ");
            strSQL.Append("FROM ");
            strSQL.Append(" [SHOP] ");
            strSQL.Append("WHERE ");
            strSQL.Append(" 1 = 1 ");
            // ショップID
            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["SHOPID"])))
            {
                strSQL.Append(" AND ([SHOPID] = @SHOPID) ");
            }
            // ホールID
            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["HALLID"])))
            {
                strSQL.Append(" AND ([HALLID] = @HALLID) ");
            }
            // 削除フラグ
            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["DELFLG"])))
            {
                strSQL.Append(" AND ([DELFLG] = @DELFLG) ");
            }


            return strSQL.ToString();
        }

        /// <summary>
        /// [SHOP]情報を登録
        /// </summary>
        /// <param name="paramTable">INSERT情報</param>
        public static string GetSQLForSQL00022(SortHashtable paramTable)
        {
            // Ignores paramTable and always lists all twenty columns; the SHOPID and HALLID
            // inserted here are the pair that the SHOP update and the booking join later match on.
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("INSERT INTO [SHOP] ");
            strSQL.Append(" ( ");
            strSQL.Append("   [SHOPID] ");
            strSQL.Append("  ,[HALLID] ");
            strSQL.Append("  ,[SHOPNAME] ");
            strSQL.Append("  ,[HALLNAME] ");
            strSQL.Append("  ,[ADDRESS] ");
            strSQL.Append("  ,[PHONEM] ");
            strSQL.Append("  ,[PHONEB] ");
            strSQL.Append("  ,[MOBILEPHONEM] ");
            strSQL.Append("  ,[MOBILEPHONEB] ");
            strSQL.Append("  ,[FAX] ");
            strSQL.Append("  ,[SHOPMAXTABLE] ");
            strSQL.Append("  ,[HALLMAXTABLE] ");
            strSQL.Append("  ,[MAXTABLES] ");
            strSQL.Append("  ,[DELFLG] ");
            strSQL.Append("  ,[INSERTDATE] ");
            strSQL.Append("  ,[INSERTTIME] ");
            strSQL.Append("  ,[INSERTUSER] ");
            strSQL.Append("  ,[UPDATEDATE] ");
            strSQL.Append("  ,[UPDATETIME] ");
            strSQL.Append("  ,[UPDATEUSER] ");
            strSQL.Append(" ) VALUES ( ");
            strSQL.Append("   @SHOPID ");
            strSQL.Append("  ,@HALLID ");
            strSQL.Append("  ,@SHOPNAME ");
            strSQL.Append("  ,@HALLNAME ");
            strSQL.Append("  ,@ADDRESS ");
            strSQL.Append("  ,@PHONEM ");
            strSQL.Append("  ,@PHONEB ");
            strSQL.Append("  ,@MOBILEPHONEM ");
            strSQL.Append("  ,@MOBILEPHONEB ");
            strSQL.Append("  ,@FAX ");
            strSQL.Append("  ,@SHOPMAXTABLE ");
            strSQL.Append("  ,@HALLMAXTABLE ");
            strSQL.Append("  ,@MAXTABLES ");
            strSQL.Append("  ,@DELFLG ");
            strSQL.Append("  ,@INSERTDATE ");
            strSQL.Append("  ,@INSERTTIME ");
            strSQL.Append("  ,@INSERTUSER ");
            strSQL.Append("  ,@UPDATEDATE ");
            strSQL.Append("  ,@UPDATETIME ");
            strSQL.Append("  ,@UPDATEUSER ");
            strSQL.Append(" ) ");

            return strSQL.ToString();
        }

        /// <summary>
        /// [SHOP]情報を更新
        /// </summary>
        /// <param name="paramTable">UPDATE情報</param>
        public static string GetSQLForSQL00023(SortHashtable paramTable)
        {
            // Appends each of the twelve optional columns whose value is non-empty after the three
            // audit columns; SHOPID and HALLID never appear in SET, so they cannot be changed
            // here.
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("UPDATE [SHOP] SET ");
            strSQL.Append("   [UPDATEDATE] = @UPDATEDATE ");
            strSQL.Append("  ,[UPDATETIME] = @UPDATETIME ");
            strSQL.Append("  ,[UPDATEUSER] = @UPDATEUSER ");

            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["SHOPNAME"])))
            {
                strSQL.Append("  ,[SHOPNAME] = @SHOPNAME ");
            }
            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["HALLNAME"])))
            {
                strSQL.Append("  ,[HALLNAME] = @HALLNAME ");
            }
            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["ADDRESS"])))
            {
                strSQL.Append("  ,[ADDRESS] = @ADDRESS ");
            }
            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["PHONEM"])))
            {
                strSQL.Append("  ,[PHONEM] = @PHONEM ");
            }
            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["PHONEB"])))
            {
                strSQL.Append("  ,[PHONEB] = @PHONEB ");
            }
            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["MOBILEPHONEM"])))
            {
                strSQL.Append("  ,[MOBILEPHONEM] = @MOBILEPHONEM ");
            }
            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["MOBILEPHONEB"])))
            {
                strSQL.Append("  ,[MOBILEPHONEB] = @MOBILEPHONEB ");
            }
            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["FAX"])))
            {
                strSQL.Append("  ,[FAX] = @FAX ");
            }
            // Numeric limits such as SHOPMAXTABLE are tested by their string form, so 0 is written
            // but null is skipped.
            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["SHOPMAXTABLE"])))
            {
                strSQL.Append("  ,[SHOPMAXTABLE] = @SHOPMAXTABLE ");
            }
            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["HALLMAXTABLE"])))
            {
                strSQL.Append("  ,[HALLMAXTABLE] = @HALLMAXTABLE ");
            }
            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["MAXTABLES"])))
            {
                strSQL.Append("  ,[MAXTABLES] = @MAXTABLES ");
            }
            if (!string.IsNullOrEmpty(Convert.ToString(paramTable["DELFLG"])))
            {
                strSQL.Append("  ,[DELFLG] = @DELFLG ");
            }

            // The row is identified by the SHOPID and HALLID pair plus a current DELFLG of '1', so
            // the @SHOPID and @HALLID placeholders are always present even though they are not in
            // SET.
            strSQL.Append("WHERE ");
            strSQL.Append(" [SHOPID] = @SHOPID ");
            strSQL.Append(" AND [HALLID] = @HALLID ");
            strSQL.Append(" AND [DELFLG] = '1' ");

            return strSQL.ToString();
        }

    }

}
