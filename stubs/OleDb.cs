// 替身：Access 引擎（OleDb/Jet）的替代品。
// 本机没有 Access 引擎，Mono 的 OleDbConnection 也未实现，因此这里只提供 AccessHelper 调用的成员，
// 实际工作交给 Mono.Data.Sqlite（SQLite）。与 Access 引擎一样按位置绑定参数：
// SQL 里的每个 @名称 依次取下一个按添加顺序排列的参数，参数不足时报错；方括号里名称中的空格被忽略。
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// 数据库连接
    /// </summary>
    public class OleDbConnection : IDisposable
    {
        internal readonly SqliteConnection Inner;

        public OleDbConnection(string connectionString)
        {
            this.Inner = new SqliteConnection(connectionString);
        }

        public ConnectionState State
        {
            get { return this.Inner.State; }
        }

        public void Open()
        {
            this.Inner.Open();
        }

        public void Close()
        {
            this.Inner.Close();
        }

        public void Dispose()
        {
            this.Inner.Dispose();
        }

        public OleDbTransaction BeginTransaction()
        {
            return new OleDbTransaction(this);
        }
    }

    /// <summary>
    /// 事务
    /// </summary>
    public class OleDbTransaction
    {
        internal readonly SqliteTransaction Inner;

        internal OleDbTransaction(OleDbConnection connection)
        {
            this.Connection = connection;
            this.Inner = connection.Inner.BeginTransaction();
        }

        public OleDbConnection Connection { get; private set; }

        public void Commit()
        {
            this.Inner.Commit();
        }
    }

    /// <summary>
    /// 参数
    /// </summary>
    public class OleDbParameter
    {
        internal readonly object Value;

        /// <summary>
        /// The name is dropped here, so an OleDbParameter built by this stub has no ParameterName,
        /// unlike the real class, which keeps it.
        /// </summary>
        public OleDbParameter(string name, object value)
        {
            this.Value = value;
        }
    }

    /// <summary>
    /// 参数集合（保持添加顺序）
    /// </summary>
    public class OleDbParameterCollection : List<OleDbParameter>
    {
    }

    /// <summary>
    /// 命令
    /// </summary>
    public class OleDbCommand
    {
        private static readonly Regex PARAMETER_NAME = new Regex(@"@\w+");

        private static readonly Regex BRACKETED_NAME = new Regex(@"\[[^\]]*\]");

        public OleDbConnection Connection { get; set; }

        public string CommandText { get; set; }

        public OleDbTransaction Transaction { get; set; }

        /// <summary>
        /// CommandType is stored but never read, so CommandType.StoredProcedure changes nothing
        /// here, unlike OleDb, which uses it when executing.
        /// </summary>
        public CommandType CommandType { get; set; }

        private readonly OleDbParameterCollection parameters = new OleDbParameterCollection();

        public OleDbParameterCollection Parameters
        {
            get { return this.parameters; }
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = this.ToSqliteCommand())
            {
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 转换为 SQLite 命令：按出现顺序把第 i 个 @名称 绑定到第 i 个参数
        /// </summary>
        internal SqliteCommand ToSqliteCommand()
        {
            SqliteCommand cmd = this.Connection.Inner.CreateCommand();
            if (this.Transaction != null)
                cmd.Transaction = this.Transaction.Inner;

            int index = 0;
            string sql = BRACKETED_NAME.Replace(this.CommandText, m => m.Value.Replace(" ", string.Empty));
            cmd.CommandText = PARAMETER_NAME.Replace(sql, m =>
            {
                // A missing value throws InvalidOperationException here, whereas the Access engine
                // reports it as an OleDbException.
                if (index >= this.parameters.Count)
                    throw new InvalidOperationException("No value given for one or more required parameters.");
                string name = "@p" + index;
                cmd.Parameters.Add(new SqliteParameter(name, this.parameters[index++].Value));
                return name;
            });
            return cmd;
        }
    }

    /// <summary>
    /// 数据适配器
    /// </summary>
    public class OleDbDataAdapter
    {
        private readonly OleDbCommand command;

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            this.command = selectCommand;
        }

        public int Fill(DataSet dataSet)
        {
            using (SqliteCommand cmd = this.command.ToSqliteCommand())
            using (SqliteDataAdapter adapter = new SqliteDataAdapter(cmd))
            {
                return adapter.Fill(dataSet);
            }
        }
    }
}
