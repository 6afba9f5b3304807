/*
 * Stand-in for Access's OLE DB provider, which Mono leaves unimplemented: OleDb's types over SQLite,
 * which takes Access's connection strings and ? parameters as they are. They shadow Mono's own.
 */
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbFactory : DbProviderFactory
    {
        public static readonly OleDbFactory Instance = new OleDbFactory();

        public override DbConnection CreateConnection() => new OleDbConnection();
        public override DbCommand CreateCommand() => new OleDbCommand();
        public override DbParameter CreateParameter() => new SqliteParameter();
        public override DbDataAdapter CreateDataAdapter() => new OleDbDataAdapter();
    }

    /// <summary>
    /// OleDbDataAdapter adds nothing to DbDataAdapter here, so it lacks the OLE DB class's
    /// constructors that take a command or a connection.
    /// </summary>
    public class OleDbDataAdapter : DbDataAdapter
    {
    }

    public class OleDbConnection : DbConnection
    {
        internal readonly SqliteConnection Inner = new SqliteConnection();

        public OleDbConnection() { }
        public OleDbConnection(string connectionString) { ConnectionString = connectionString; }

        public override string ConnectionString { get => Inner.ConnectionString; set => Inner.ConnectionString = value; }
        public override string Database => Inner.Database;
        public override string DataSource => Inner.DataSource;
        public override string ServerVersion => Inner.ServerVersion;
        public override ConnectionState State => Inner.State;
        public override void ChangeDatabase(string databaseName) => Inner.ChangeDatabase(databaseName);
        public override void Open() => Inner.Open();
        public override void Close() => Inner.Close();
        protected override DbTransaction BeginDbTransaction(IsolationLevel level) => Inner.BeginTransaction(level);
        protected override DbCommand CreateDbCommand() => new OleDbCommand(null, this);
    }

    public class OleDbCommand : DbCommand
    {
        readonly SqliteCommand inner = new SqliteCommand();
        OleDbConnection connection;

        public OleDbCommand() { }
        public OleDbCommand(string commandText, OleDbConnection con)
        {
            CommandText = commandText;
            DbConnection = con;
        }

        // Access's @@IDENTITY is the connection's last autonumber, read back as an Int32.
        public override string CommandText
        {
            get => inner.CommandText;
            set => inner.CommandText = value == "SELECT @@IDENTITY" ? "SELECT last_insert_rowid()" : value;
        }
        public override object ExecuteScalar()
        {
            object result = inner.ExecuteScalar();
            return CommandText == "SELECT last_insert_rowid()" ? Convert.ToInt32(result) : result;
        }
        /// <summary>
        /// Parameters gives the SQLite collection, not an OleDbParameterCollection, so AddWithValue
        /// creates SqliteParameter objects.
        /// </summary>
        public new SqliteParameterCollection Parameters => inner.Parameters;
        public override int CommandTimeout { get => inner.CommandTimeout; set => inner.CommandTimeout = value; }
        public override CommandType CommandType { get => inner.CommandType; set => inner.CommandType = value; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get => inner.UpdatedRowSource; set => inner.UpdatedRowSource = value; }
        protected override DbParameterCollection DbParameterCollection => inner.Parameters;
        protected override DbTransaction DbTransaction { get => inner.Transaction; set => inner.Transaction = (SqliteTransaction)value; }
        protected override DbConnection DbConnection
        {
            get => connection;
            set => inner.Connection = (connection = (OleDbConnection)value)?.Inner;
        }
        public override void Cancel() => inner.Cancel();
        public override void Prepare() => inner.Prepare();
        protected override DbParameter CreateDbParameter() => inner.CreateParameter();
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => inner.ExecuteReader(behavior);
        public override int ExecuteNonQuery() => inner.ExecuteNonQuery();
    }
}
