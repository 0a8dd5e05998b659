// Stand-in for System.Data.SQLite (SQLiteConnection, SQLiteCommand, SQLiteParameter, SQLiteDataReader, SQLiteException,
// SQLiteErrorCode), the members the client's BravinixDatabase calls. Each type hands on to Mono's Mono.Data.Sqlite
// (Debian libmono-sqlite4.0-cil over libsqlite3).
using System.Collections;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SQLite
{
    public class SQLiteConnection
    {
        internal SqliteConnection connection;

        public SQLiteConnection(string connectionString)
        {
            connection = new SqliteConnection(connectionString);
        }

        public void Open()
        {
            try
            {
                connection.Open();
            }
            catch (SqliteException e)
            {
                throw new SQLiteException(e);
            }
        }

        public void Close()
        {
            connection.Close();
        }
    }

    public class SQLiteCommand
    {
        private SqliteCommand command;
        private SQLiteParameterCollection parameters;

        public SQLiteCommand(SQLiteConnection connection)
        {
            command = new SqliteCommand(connection.connection);
            parameters = new SQLiteParameterCollection(command);
        }

        public string CommandText
        {
            get { return command.CommandText; }
            set { command.CommandText = value; }
        }

        public SQLiteParameterCollection Parameters
        {
            get { return parameters; }
        }

        public int ExecuteNonQuery()
        {
            try
            {
                return command.ExecuteNonQuery();
            }
            catch (SqliteException e)
            {
                throw new SQLiteException(e);
            }
        }

        public SQLiteDataReader ExecuteReader()
        {
            try
            {
                return new SQLiteDataReader(command.ExecuteReader());
            }
            catch (SqliteException e)
            {
                throw new SQLiteException(e);
            }
        }

        public object ExecuteScalar()
        {
            try
            {
                return command.ExecuteScalar();
            }
            catch (SqliteException e)
            {
                throw new SQLiteException(e);
            }
        }
    }

    public class SQLiteParameter
    {
        internal SqliteParameter parameter;

        public SQLiteParameter(string parameterName, object value)
        {
            parameter = new SqliteParameter(parameterName, value);
        }

        public string ParameterName
        {
            get { return parameter.ParameterName; }
        }

        public string SourceColumn
        {
            get { return parameter.SourceColumn; }
            set { parameter.SourceColumn = value; }
        }
    }

    public class SQLiteParameterCollection
    {
        private SqliteCommand command;

        internal SQLiteParameterCollection(SqliteCommand command)
        {
            this.command = command;
        }

        public int Add(SQLiteParameter parameter)
        {
            return command.Parameters.Add(parameter.parameter);
        }

        public int Add(object parameter)
        {
            return Add((SQLiteParameter)parameter);
        }
    }

    public enum SQLiteErrorCode
    {
        Constraint = 19
    }

    public class SQLiteException : DbException
    {
        private SQLiteErrorCode errorCode;

        internal SQLiteException(SqliteException e) : base(e.Message, e)
        {
            // Only code 19 has a name here, so other codes come through as bare numbers;
            // System.Data.SQLite names every result code.
            errorCode = (SQLiteErrorCode)(int)e.ErrorCode;
        }

        public new SQLiteErrorCode ErrorCode
        {
            get { return errorCode; }
        }
    }

    /// <summary>
    /// Read through IDataReader (DataTable.Load): every member hands on to Mono's reader.
    /// </summary>
    public class SQLiteDataReader : DbDataReader
    {
        private SqliteDataReader reader;

        internal SQLiteDataReader(SqliteDataReader reader)
        {
            this.reader = reader;
        }

        public override void Close() { reader.Close(); }
        public override DataTable GetSchemaTable() { return reader.GetSchemaTable(); }
        public override int Depth { get { return reader.Depth; } }
        public override int FieldCount { get { return reader.FieldCount; } }
        public override bool HasRows { get { return reader.HasRows; } }
        public override bool IsClosed { get { return reader.IsClosed; } }
        public override int RecordsAffected { get { return reader.RecordsAffected; } }
        public override object this[int ordinal] { get { return reader[ordinal]; } }
        public override object this[string name] { get { return reader[name]; } }
        public override bool GetBoolean(int ordinal) { return reader.GetBoolean(ordinal); }
        public override byte GetByte(int ordinal) { return reader.GetByte(ordinal); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return reader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override char GetChar(int ordinal) { return reader.GetChar(ordinal); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return reader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override string GetDataTypeName(int ordinal) { return reader.GetDataTypeName(ordinal); }
        public override DateTime GetDateTime(int ordinal) { return reader.GetDateTime(ordinal); }
        public override decimal GetDecimal(int ordinal) { return reader.GetDecimal(ordinal); }
        public override double GetDouble(int ordinal) { return reader.GetDouble(ordinal); }
        public override IEnumerator GetEnumerator() { return reader.GetEnumerator(); }
        public override Type GetFieldType(int ordinal) { return reader.GetFieldType(ordinal); }
        public override float GetFloat(int ordinal) { return reader.GetFloat(ordinal); }
        public override Guid GetGuid(int ordinal) { return reader.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return reader.GetInt16(ordinal); }
        public override int GetInt32(int ordinal) { return reader.GetInt32(ordinal); }
        public override long GetInt64(int ordinal) { return reader.GetInt64(ordinal); }
        public override string GetName(int ordinal) { return reader.GetName(ordinal); }
        public override int GetOrdinal(string name) { return reader.GetOrdinal(name); }
        public override string GetString(int ordinal) { return reader.GetString(ordinal); }
        public override object GetValue(int ordinal) { return reader.GetValue(ordinal); }
        public override int GetValues(object[] values) { return reader.GetValues(values); }
        public override bool IsDBNull(int ordinal) { return reader.IsDBNull(ordinal); }
        public override bool NextResult() { return reader.NextResult(); }
        /// <summary>
        /// Errors raised while reading reach the caller as Mono's SqliteException, not wrapped as
        /// SQLiteException the way the library throws them.
        /// </summary>
        public override bool Read() { return reader.Read(); }
    }
}
