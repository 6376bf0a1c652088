// Stand-in for SQLite4Unity3d's table mapping, attributes and result codes, written from what src/ calls.
using System;
using System.Linq;
using System.Reflection;

namespace SQLite4Unity3d
{
    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryKeyAttribute : Attribute
    {
    }

    /// <summary>
    /// A marker only: the bundled tables already declare their key AUTOINCREMENT.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AutoIncrementAttribute : Attribute
    {
    }

    public static class SQLite3
    {
        /// <summary>
        /// SQLite's primary result codes.
        /// </summary>
        public enum Result
        {
            OK = 0,
            Error = 1,
            Busy = 5,
            Constraint = 19
        }
    }

    /// <summary>
    /// A class mapped to a table: the table is named after the class, one column per public
    /// readable and writable instance property, named after it.
    /// </summary>
    public class TableMapping
    {
        public TableMapping(Type type)
        {
            MappedType = type;
            TableName = type.Name;
            Columns = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite)
                .Select(p => new Column(p))
                .ToArray();
        }

        public Type MappedType { get; private set; }
        public string TableName { get; private set; }
        public Column[] Columns { get; private set; }

        public class Column
        {
            private readonly PropertyInfo _property;

            public Column(PropertyInfo property)
            {
                _property = property;
                Name = property.Name;
                IsPK = property.IsDefined(typeof(PrimaryKeyAttribute), true);
                // A primary key column may not hold null.
                IsNullable = !IsPK;
            }

            public string Name { get; private set; }
            public bool IsPK { get; private set; }
            public bool IsNullable { get; private set; }

            public object GetValue(object obj)
            {
                return _property.GetValue(obj);
            }

            /// <summary>
            /// Sets the property from a value read from SQLite (long, double, string, byte[] or
            /// DBNull); INTEGER 0/1 becomes a bool.
            /// </summary>
            public void SetValue(object obj, object value)
            {
                if (value == null || value is DBNull)
                {
                    return;
                }
                Type type = Nullable.GetUnderlyingType(_property.PropertyType) ?? _property.PropertyType;
                object converted = type == typeof(bool)
                    ? Convert.ToInt64(value) != 0
                    : Convert.ChangeType(value, type);
                _property.SetValue(obj, converted);
            }
        }
    }
}
