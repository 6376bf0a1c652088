// Stand-in for SQLite4Unity3d's connection and table query, written from what src/ calls, over Microsoft.Data.Sqlite.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.Data.Sqlite;

namespace SQLite4Unity3d
{
    [Flags]
    public enum SQLiteOpenFlags
    {
        ReadWrite = 2,
        Create = 4
    }

    /// <summary>
    /// A database file. Each operation opens its own unpooled connection and closes it, so the
    /// file is never left open and what one operation writes the next one reads.
    /// </summary>
    public class SQLiteConnection
    {
        private readonly string _connectionString;

        /// <summary>
        /// storeDateTimeAsTicks is accepted for the callers; no mapped class has a DateTime column.
        /// </summary>
        public SQLiteConnection(string databasePath, SQLiteOpenFlags openFlags, bool storeDateTimeAsTicks)
        {
            DatabasePath = databasePath;
            _connectionString = new SqliteConnectionStringBuilder
            {
                DataSource = databasePath,
                Mode = (openFlags & SQLiteOpenFlags.Create) != 0
                    ? SqliteOpenMode.ReadWriteCreate
                    : SqliteOpenMode.ReadWrite,
                Pooling = false
            }.ToString();
        }

        public string DatabasePath { get; private set; }

        public TableQuery<T> Table<T>() where T : new()
        {
            return new TableQuery<T>(this, null);
        }

        /// <summary>
        /// Inserts the object's row, replacing any row with the same primary key. Returns the
        /// number of rows changed.
        /// </summary>
        public int InsertOrReplace(object obj)
        {
            var mapping = new TableMapping(obj.GetType());
            string names = string.Join(", ", mapping.Columns.Select(c => Quote(c.Name)));
            string values = string.Join(", ", mapping.Columns.Select((c, i) => "@p" + i));
            using (var connection = Open())
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "INSERT OR REPLACE INTO " + Quote(mapping.TableName)
                    + " (" + names + ") VALUES (" + values + ")";
                for (int i = 0; i < mapping.Columns.Length; i++)
                {
                    object value = mapping.Columns[i].GetValue(obj);
                    if (value is bool b)
                    {
                        value = b ? 1 : 0;
                    }
                    command.Parameters.AddWithValue("@p" + i, value ?? DBNull.Value);
                }
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Reads every row of T's table.
        /// </summary>
        internal List<T> ReadAll<T>() where T : new()
        {
            var mapping = new TableMapping(typeof(T));
            var rows = new List<T>();
            using (var connection = Open())
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT " + string.Join(", ", mapping.Columns.Select(c => Quote(c.Name)))
                    + " FROM " + Quote(mapping.TableName);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var row = new T();
                        for (int i = 0; i < mapping.Columns.Length; i++)
                        {
                            mapping.Columns[i].SetValue(row, reader.GetValue(i));
                        }
                        rows.Add(row);
                    }
                }
            }
            return rows;
        }

        private SqliteConnection Open()
        {
            var connection = new SqliteConnection(_connectionString);
            connection.Open();
            return connection;
        }

        private static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }
    }

    /// <summary>
    /// The rows of T's table that pass every Where. Deferred: each enumeration reads the table
    /// anew and filters in memory.
    /// </summary>
    public class TableQuery<T> : IEnumerable<T> where T : new()
    {
        private readonly SQLiteConnection _connection;
        private readonly Func<T, bool> _filter;

        internal TableQuery(SQLiteConnection connection, Func<T, bool> filter)
        {
            _connection = connection;
            _filter = filter;
        }

        public TableQuery<T> Where(Expression<Func<T, bool>> predicate)
        {
            Func<T, bool> test = predicate.Compile();
            Func<T, bool> previous = _filter;
            return new TableQuery<T>(_connection, previous == null ? test : row => previous(row) && test(row));
        }

        public IEnumerator<T> GetEnumerator()
        {
            IEnumerable<T> rows = _connection.ReadAll<T>();
            return (_filter == null ? rows : rows.Where(_filter)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
