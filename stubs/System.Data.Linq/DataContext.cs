// Stand-in for DataContext and Table of LINQ to SQL (System.Data.Linq), which exists only in .NET Framework
// on Windows: only the members the library calls. Rows are read over ADO.NET (Npgsql for a connection
// string) into the fields that the [Column] attributes name; foreign-key associations load on first access.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Npgsql;

namespace System.Data.Linq
{
    public interface IExecuteResult
    {
        object ReturnValue { get; }
    }

    public class DataContext
    {
        private readonly IDbConnection connection;

        /// <summary>
        /// Here the string always becomes an Npgsql connection to PostgreSQL. Real LINQ to SQL
        /// treats it as a SQL Server connection string or database file.
        /// </summary>
        public DataContext(string connection, MappingSource mapping)
            : this(new NpgsqlConnection(connection), mapping)
        {
        }

        public DataContext(IDbConnection connection, MappingSource mapping)
        {
            // The mapping argument is ignored. Attributes are read by reflection whenever needed,
            // whereas the real class builds its mapping from the source given.
            this.connection = connection;
            CommandTimeout = 30;
        }

        public int CommandTimeout { get; set; }

        public Table<T> GetTable<T>() where T : class
        {
            // The real Table translates queries to SQL. Here every row is read and filtering runs
            // in memory.
            return new Table<T>(Query<T>(Select(typeof(T)), new object[0]));
        }

        protected internal IExecuteResult ExecuteMethodCall(object instance, MethodInfo methodInfo, params object[] parameters)
        {
            object value = null;
            Run("SELECT " + Call(methodInfo, parameters), parameters, reader =>
            {
                if (reader.Read())
                {
                    value = ToType(reader.GetValue(0), methodInfo.ReturnType);
                }
            });
            return new ExecuteResult(value);
        }

        protected internal IQueryable<T> CreateMethodCallQuery<T>(object instance, MethodInfo methodInfo, params object[] parameters)
        {
            return Query<T>("SELECT * FROM " + Call(methodInfo, parameters), parameters).AsQueryable();
        }

        private static string Call(MethodInfo methodInfo, object[] parameters)
        {
            string[] names = Enumerable.Range(0, parameters.Length).Select(i => "@p" + i).ToArray();
            return methodInfo.GetCustomAttribute<FunctionAttribute>().Name + "(" + string.Join(", ", names) + ")";
        }

        private static string Select(Type type)
        {
            return "SELECT " + string.Join(", ", Columns(type).Select(p => p.Name)) + " FROM " + type.GetCustomAttribute<TableAttribute>().Name;
        }

        private static IEnumerable<PropertyInfo> Columns(Type type)
        {
            return type.GetProperties().Where(p => p.GetCustomAttribute<ColumnAttribute>() != null);
        }

        private static FieldInfo Storage(Type type, string name)
        {
            return type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        }

        private static object ToType(object value, Type type)
        {
            if (value == null || value is DBNull)
            {
                return null;
            }
            return Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type);
        }

        // The rows are read whole before the first is handed on, so that associations
        // loaded while they are enumerated find the connection free.
        private IEnumerable<T> Query<T>(string sql, object[] parameters)
        {
            List<T> rows = new List<T>();
            Run(sql, parameters, reader =>
            {
                while (reader.Read())
                {
                    rows.Add(Materialize<T>(reader));
                }
            });
            foreach (T row in rows)
            {
                yield return row;
            }
        }

        private T Materialize<T>(IDataRecord record)
        {
            T entity = Activator.CreateInstance<T>();
            for (int i = 0; i < record.FieldCount; i++)
            {
                PropertyInfo property = Columns(typeof(T)).FirstOrDefault(p => string.Equals(p.Name, record.GetName(i), StringComparison.OrdinalIgnoreCase));
                if (property != null)
                {
                    FieldInfo field = Storage(typeof(T), property.GetCustomAttribute<ColumnAttribute>().Storage);
                    field.SetValue(entity, ToType(record.GetValue(i), field.FieldType));
                }
            }
            foreach (PropertyInfo property in typeof(T).GetProperties())
            {
                AssociationAttribute association = property.GetCustomAttribute<AssociationAttribute>();
                // Only the foreign-key side gets a lazy EntityRef. EntitySet associations stay
                // empty, unlike the real class, which loads them deferred.
                if (association != null && association.IsForeignKey)
                {
                    object key = typeof(T).GetProperty(association.ThisKey).GetValue(entity);
                    MethodInfo reference = typeof(DataContext).GetMethod("Reference", BindingFlags.Instance | BindingFlags.NonPublic).MakeGenericMethod(property.PropertyType);
                    Storage(typeof(T), association.Storage).SetValue(entity, reference.Invoke(this, new object[] { association.OtherKey, key }));
                }
            }
            return entity;
        }

        private EntityRef<T> Reference<T>(string otherKey, object key) where T : class
        {
            if (key == null)
            {
                return new EntityRef<T>(Enumerable.Empty<T>());
            }
            return new EntityRef<T>(Query<T>(Select(typeof(T)) + " WHERE " + otherKey + " = @p0", new object[] { key }));
        }

        private void Run(string sql, object[] parameters, Action<IDataReader> read)
        {
            bool opened = connection.State != ConnectionState.Open;
            if (opened)
            {
                connection.Open();
            }
            try
            {
                using (IDbCommand command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    command.CommandTimeout = CommandTimeout;
                    for (int i = 0; i < parameters.Length; i++)
                    {
                        IDbDataParameter parameter = command.CreateParameter();
                        parameter.ParameterName = "p" + i;
                        parameter.Value = parameters[i] ?? DBNull.Value;
                        command.Parameters.Add(parameter);
                    }
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        read(reader);
                    }
                }
            }
            finally
            {
                if (opened)
                {
                    connection.Close();
                }
            }
        }

        private sealed class ExecuteResult : IExecuteResult
        {
            public ExecuteResult(object returnValue)
            {
                ReturnValue = returnValue;
            }

            public object ReturnValue { get; private set; }
        }
    }

    /// <summary>
    /// The rows of one table; each enumeration reads them anew, and LINQ runs over them in memory.
    /// </summary>
    public sealed class Table<T> : IQueryable<T>
    {
        private readonly IQueryable<T> rows;

        internal Table(IEnumerable<T> rows)
        {
            this.rows = rows.AsQueryable();
        }

        public Type ElementType
        {
            get { return rows.ElementType; }
        }

        public Expression Expression
        {
            get { return rows.Expression; }
        }

        public IQueryProvider Provider
        {
            get { return rows.Provider; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return rows.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
