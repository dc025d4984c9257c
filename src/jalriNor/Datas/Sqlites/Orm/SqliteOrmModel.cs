using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Data.Sqlite;
using jalriNor.Datas.Sqlites.Orm.Attributes;

namespace jalriNor.Datas.Sqlites.Orm
{
    /// <summary>
    /// Keeps data classes in an SQLite file under Application.persistentDataPath: a table per
    /// class, named after it, with a column per public instance field, unless marked
    /// [Column(Ignore = true)]. Values always travel as parameters. The
    /// first call lets the generator create or refresh the tables, in one transaction. Every call
    /// opens its own unpooled connection and closes it, so the file is never held open between
    /// calls.
    /// </summary>
    public abstract class SqliteOrmModel
    {
        private class Column
        {
            public string Name;
            public Type Type;
            public bool IsPrimaryKey;
            public bool Upgrade;
            public FieldInfo Field;

            public object Get(object item)
            {
                return Field.GetValue(item);
            }

            public void Set(object item, object value)
            {
                Field.SetValue(item, value);
            }
        }

        private static readonly Dictionary<Type, List<Column>> columnsByType = new Dictionary<Type, List<Column>>();
        /// <summary>
        /// Each table's rows, read once: the game changes these objects and then saves them.
        /// </summary>
        private readonly Dictionary<Type, object> rowsByType = new Dictionary<Type, object>();

        private bool prepared;
        /// <summary>
        /// Set only while the generator runs, so all its statements share one transaction.
        /// </summary>
        private SqliteConnection batchConnection;
        private SqliteTransaction batchTransaction;

        protected abstract string GetDbName();

        protected abstract Generator NewGenerator();

        /// <summary>
        /// Every row of T's table, in insertion order. NULL columns keep the field's default. The first
        /// call reads them; every call hands out the same row objects in a new list.
        /// </summary>
        public List<T> SelectAll<T>() where T : class, new()
        {
            object rows;
            if (rowsByType.TryGetValue(typeof(T), out rows))
                return new List<T>((List<T>)rows);
            List<Column> columns = GetColumns(typeof(T));
            string sql = "SELECT " + string.Join(", ", columns.Select(c => Quote(c.Name))) + " FROM " + Quote(typeof(T).Name) + " ORDER BY rowid";
            return Execute(command =>
            {
                List<T> list = new List<T>();
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        T item = new T();
                        for (int i = 0; i < columns.Count; i++)
                        {
                            if (!reader.IsDBNull(i))
                                columns[i].Set(item, Convert.ChangeType(reader.GetValue(i), columns[i].Type));
                        }
                        list.Add(item);
                    }
                }
                rowsByType[typeof(T)] = list;
                return new List<T>(list);
            }, sql);
        }

        /// <summary>
        /// Writes every column of the row whose primary key equals t's; nothing happens if there is
        /// no such row.
        /// </summary>
        public void Update<T>(T t) where T : class
        {
            UpdateColumns(t, column => true);
        }

        /// <summary>
        /// Writes only the Upgrade columns of the row with item's primary key.
        /// Returns false if there is no such row.
        /// </summary>
        public bool Upgrade(object item)
        {
            return UpdateColumns(item, column => column.IsPrimaryKey || column.Upgrade) > 0;
        }

        public void Insert(object item)
        {
            List<Column> columns = GetColumns(item.GetType());
            List<object> values = new List<object>();
            string names = string.Join(", ", columns.Select(c => Quote(c.Name)));
            string parameters = string.Join(", ", columns.Select(c => Parameter(values, c.Get(item))));
            NonQuery("INSERT INTO " + Quote(item.GetType().Name) + " (" + names + ") VALUES (" + parameters + ")", values.ToArray());
        }

        public bool IsTableExist(Type type)
        {
            return Execute(command => command.ExecuteScalar() != null, "SELECT name FROM sqlite_master WHERE type = 'table' AND name = $p0", type.Name);
        }

        public void CreateTable(Type type)
        {
            IEnumerable<string> definitions = GetColumns(type).Select(c => Quote(c.Name) + " " + SqlType(c.Type) + (c.IsPrimaryKey ? " PRIMARY KEY" : ""));
            NonQuery("CREATE TABLE " + Quote(type.Name) + " (" + string.Join(", ", definitions) + ")");
        }

        private int UpdateColumns(object item, Func<Column, bool> match)
        {
            Type type = item.GetType();
            Column key = GetColumns(type).Find(c => c.IsPrimaryKey);
            if (key == null)
                throw new InvalidOperationException(type.Name + " has no [Column(IsPrimaryKey = true)] member");
            List<object> values = new List<object>();
            string sets = string.Join(", ", GetColumns(type).Where(match).Select(c => Quote(c.Name) + " = " + Parameter(values, c.Get(item))));
            return NonQuery("UPDATE " + Quote(type.Name) + " SET " + sets + " WHERE " + Quote(key.Name) + " = " + Parameter(values, key.Get(item)), values.ToArray());
        }

        private int NonQuery(string sql, params object[] values)
        {
            return Execute(command => command.ExecuteNonQuery(), sql, values);
        }

        /// <summary>
        /// Runs sql with values bound to $p0, $p1, ... in order.
        /// </summary>
        private TResult Execute<TResult>(Func<SqliteCommand, TResult> run, string sql, params object[] values)
        {
            Prepare();
            SqliteConnection connection = batchConnection ?? Open();
            try
            {
                using (SqliteCommand command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    command.Transaction = batchTransaction;
                    for (int i = 0; i < values.Length; i++)
                        command.Parameters.AddWithValue("$p" + i, values[i] ?? DBNull.Value);
                    return run(command);
                }
            }
            finally
            {
                if (connection != batchConnection)
                    connection.Dispose();
            }
        }

        private void Prepare()
        {
            if (prepared)
                return;
            prepared = true;
            try
            {
                batchConnection = Open();
                batchTransaction = batchConnection.BeginTransaction();
                NewGenerator().Generate(this);
                batchTransaction.Commit();
            }
            finally
            {
                batchTransaction?.Dispose();
                batchConnection?.Dispose();
                batchTransaction = null;
                batchConnection = null;
            }
        }

        private SqliteConnection Open()
        {
            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
            builder.DataSource = Path.Combine(UnityEngine.Application.persistentDataPath, GetDbName());
            builder.Pooling = false;
            SqliteConnection connection = new SqliteConnection(builder.ToString());
            connection.Open();
            return connection;
        }

        private static List<Column> GetColumns(Type type)
        {
            List<Column> columns;
            if (columnsByType.TryGetValue(type, out columns))
                return columns;
            columns = new List<Column>();
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                ColumnAttribute attribute = field.GetCustomAttribute<ColumnAttribute>() ?? new ColumnAttribute();
                if (attribute.Ignore)
                    continue;
                columns.Add(new Column
                {
                    Name = field.Name,
                    Type = field.FieldType,
                    IsPrimaryKey = attribute.IsPrimaryKey,
                    Upgrade = attribute.Upgrade,
                    Field = field
                });
            }
            columnsByType[type] = columns;
            return columns;
        }

        private static string SqlType(Type type)
        {
            if (type == typeof(string))
                return "TEXT";
            if (type == typeof(int) || type == typeof(long) || type == typeof(bool))
                return "INTEGER";
            if (type == typeof(float) || type == typeof(double))
                return "REAL";
            throw new NotSupportedException("No column type for " + type);
        }

        private static string Quote(string identifier)
        {
            return "\"" + identifier + "\"";
        }

        /// <summary>
        /// Adds value to values and returns its parameter name.
        /// </summary>
        private static string Parameter(List<object> values, object value)
        {
            values.Add(value);
            return "$p" + (values.Count - 1);
        }
    }
}
