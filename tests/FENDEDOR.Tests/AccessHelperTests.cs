/*
 * Runs every SQL ID under test through AccessHelper against a fresh database built from
 * schema.sql. The static constructor prepares that database once, and the helpers turn flat
 * key/value strings into the parameter table, appending audit columns for inserts. Each test
 * inserts rows, updates them and reads them back. This checks both the SQL text and the order of
 * its parameters.
 */
extern alias site;

using System;
using System.Data;
using System.IO;
using System.Linq;
using FENDEDOR.common;
using Xunit;
using OleDb = site::System.Data.OleDb;

namespace FENDEDOR.Tests
{
    /// <summary>
    /// AccessHelper：ProjectConst 的每个 SQL ID 在 schema.sql 建的新数据库上执行
    /// </summary>
    public class AccessHelperTests
    {
        /// <summary>
        /// A static constructor runs once before the class is first used, so every test in this
        /// class shares the one new database. A GUID folder keeps separate runs from clashing.
        /// </summary>
        static AccessHelperTests()
        {
            string dir = Path.Combine(Path.GetTempPath(), "fendedor-db-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Site.Sqlite(Path.Combine(dir, "BYYHDB.db"), File.ReadAllText(Path.Combine(Site.RepoRoot, "src", "FENDEDOR", "App_Data", "schema.sql")));
            // Sets the AppDomain DataDirectory value to the new folder, so it is in place before
            // any test calls AccessHelper.
            AppDomain.CurrentDomain.SetData("DataDirectory", dir);
        }

        /// <summary>
        /// 按 SQL 里的顺序组织参数：键、值、键、值……
        /// </summary>
        private static SortHashtable Params(params string[] keyValues)
        {
            SortHashtable table = new SortHashtable();
            // The strings are read in pairs, so an odd count fails on keyValues[i + 1]. The pairs
            // must follow the order in which the SQL names its parameters, because the command
            // binds values by position.
            for (int i = 0; i < keyValues.Length; i += 2) table.Add(keyValues[i], keyValues[i + 1]);
            return table;
        }

        private static DataRowCollection Rows(string sqlId, SortHashtable table)
        {
            // Only the first table of the returned DataSet is used.
            return AccessHelper.ExecuteDataSet(sqlId, table).Tables[0].Rows;
        }

        /// <summary>
        /// The six audit pairs always go last, after the business columns, so each insert statement
        /// under test must name its audit columns at the end.
        /// </summary>
        private static readonly string[] Audit = { "INSERTDATE", "20261213", "INSERTTIME", "120000", "INSERTUSER", "admin", "UPDATEDATE", "20261213", "UPDATETIME", "120000", "UPDATEUSER", "admin" };

        private static string[] WithAudit(params string[] keyValues)
        {
            // For example, two pairs (4 strings) plus the 12 audit strings give a 16-element
            // array.
            string[] all = new string[keyValues.Length + Audit.Length];
            keyValues.CopyTo(all, 0);
            Audit.CopyTo(all, keyValues.Length);
            return all;
        }

        [Fact]
        public void ShopStatementsInsertUpdateAndSelect()
        {
            // The return value 1 is the number of affected rows.
            Assert.Equal(1, AccessHelper.ExecuteNonQuery(ProjectConst.SQL00022, Params(WithAudit("SHOPID", "91", "HALLID", "00", "SHOPNAME", "新店", "HALLNAME", "大厅",
                "ADDRESS", "路1号", "PHONEM", "1", "PHONEB", "2", "MOBILEPHONEM", "3", "MOBILEPHONEB", "4", "FAX", "5", "SHOPMAXTABLE", "50", "HALLMAXTABLE", "30", "MAXTABLES", "80", "DELFLG", "1"))));

            Assert.Equal(1, AccessHelper.ExecuteNonQuery(ProjectConst.SQL00023, Params("UPDATEDATE", "20261214", "UPDATETIME", "090000", "UPDATEUSER", "admin",
                "SHOPNAME", "改名店", "MAXTABLES", "90", "SHOPID", "91", "HALLID", "00")));

            // ADDRESS was not part of the update and must keep its inserted value. This proves
            // SQL00023 touches only the columns it names.
            DataRowCollection rows = Rows(ProjectConst.SQL00021, Params("SHOPID", "91", "HALLID", "00", "DELFLG", "1"));
            Assert.Equal(1, rows.Count);
            Assert.Equal("改名店", rows[0]["SHOPNAME"]);
            Assert.Equal("90", rows[0]["MAXTABLES"]);
            Assert.Equal("路1号", rows[0]["ADDRESS"]);
        }

        [Fact]
        public void UserStatementsInsertSelectAndUpdateInATransaction()
        {
            Assert.Equal(1, AccessHelper.ExecuteNonQuery(ProjectConst.SQL00002, Params(WithAudit("USERNAME", "zhang", "PASSWORD", "secret", "NICKNAME", "老张",
                "DELFLG", "0", "LEVEL", "9", "SHOPID", ""))));
            // The user was inserted with DELFLG 0, so a lookup that requires DELFLG 1 must find
            // nothing.
            Assert.Equal(0, Rows(ProjectConst.SQL00001, Params("USERNAME", "zhang", "PASSWORD", "secret", "DELFLG", "1")).Count);
            // With only USERNAME given, the row is expected regardless of password and flag.
            // Single fails the test unless exactly one row matches.
            object id = Rows(ProjectConst.SQL00001, Params("USERNAME", "zhang")).Cast<DataRow>().Single()["ID"];

            // Uses the transaction overload of ExecuteNonQuery. Commit runs before the connection
            // is disposed, and the later read through a new connection proves the change was
            // saved.
            using (OleDb.OleDbConnection conn = new OleDb.OleDbConnection(AccessHelper.connectionString))
            {
                conn.Open();
                OleDb.OleDbTransaction trans = conn.BeginTransaction();
                Assert.Equal(1, AccessHelper.ExecuteNonQuery(trans, ProjectConst.SQL00003, Params("UPDATEDATE", "20261214", "UPDATETIME", "090000", "UPDATEUSER", "admin",
                    "DELFLG", "1", "LEVEL", "2", "SHOPID", "01", "ID", Convert.ToString(id))));
                trans.Commit();
            }

            // After the update set DELFLG to 1, the lookup by name, password and flag now finds
            // the user. NICKNAME, which the update did not name, is unchanged.
            DataRow user = Rows(ProjectConst.SQL00001, Params("USERNAME", "zhang", "PASSWORD", "secret", "DELFLG", "1")).Cast<DataRow>().Single();
            Assert.Equal("老张", user["NICKNAME"]);
            Assert.Equal("2", user["LEVEL"]);
            Assert.Equal("01", user["SHOPID"]);
        }

        [Fact]
        public void BookingStatementsInsertSelectJoinAndUpdate()
        {
            Assert.Equal(1, AccessHelper.ExecuteNonQuery(ProjectConst.SQL00012, Params(WithAudit("BOOKINGDATE", "20270105", "USERNAME", "li", "SHOPID", "01", "HALLID", "00",
                "BOOKINGDATETYPE", "2", "TABLECOUNT", "12", "BACKTABLECOUNT", "2", "BOOKINGTYPE", "0", "NOTES", "婚宴", "NOTESPS", "", "DELFLG", "1"))));
            // BOOKINGDATEAFTER 20270101 lies before the booking date 20270105, so the new booking
            // falls inside the queried range.
            DataRow booking = Rows(ProjectConst.SQL00011, Params("BOOKINGDATE", "20270105", "USERNAME", "li", "SHOPID", "01", "DELFLG", "1", "BOOKINGDATEAFTER", "20270101"))
                .Cast<DataRow>().Single();

            Assert.Equal(1, AccessHelper.ExecuteNonQuery(ProjectConst.SQL00013, Params("UPDATEDATE", "20261214", "UPDATETIME", "090000", "UPDATEUSER", "li",
                "TABLECOUNT", "15", "BOOKINGTYPE", "1", "ID", Convert.ToString(booking["ID"]))));

            // SHOPNAME was never inserted with the booking; "一号店" comes from the shop 01 row
            // created by schema.sql, joined in by SQL00014. BACKTABLECOUNT keeps its inserted 2
            // because the update left it alone.
            DataRow shown = Rows(ProjectConst.SQL00014, Params("SHOPID", "01", "BOOKINGDATE", "20270105", "USERNAME", "li")).Cast<DataRow>().Single();
            Assert.Equal("一号店", shown["SHOPNAME"]);
            Assert.Equal("15", shown["TABLECOUNT"]);
            Assert.Equal("1", shown["BOOKINGTYPE"]);
            Assert.Equal("2", shown["BACKTABLECOUNT"]);

            // Setting DELFLG to ProjectConst.DELFLG_D through the same update statement acts as a
            // delete: the joined query no longer returns the row.
            Assert.Equal(1, AccessHelper.ExecuteNonQuery(ProjectConst.SQL00013, Params("UPDATEDATE", "20261214", "UPDATETIME", "090000", "UPDATEUSER", "li",
                "DELFLG", ProjectConst.DELFLG_D, "ID", Convert.ToString(booking["ID"]))));
            Assert.Equal(0, Rows(ProjectConst.SQL00014, Params("SHOPID", "01", "BOOKINGDATE", "20270105", "USERNAME", "li")).Count);
        }
    }
}
