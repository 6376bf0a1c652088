/*
 * Defines the exceptions raised for SQLite failures: a base type holding the result code, and a
 * subtype for NOT NULL violations that can name the offending columns. Constructors are protected,
 * so instances come only from the static New factories.
 */
#pragma warning disable 1591

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace SQLite4Unity3d
{
	    #region Exceptions

    public class SQLiteException : Exception
    {
        public SQLite3.Result Result { get; private set; }

        protected SQLiteException (SQLite3.Result r,string message) : base(message)
        {
            Result = r;
        }

        public static SQLiteException New (SQLite3.Result r, string message)
        {
            return new SQLiteException (r, message);
        }
    }

    public class NotNullConstraintViolationException : SQLiteException
    {
        public IEnumerable<TableMapping.Column> Columns { get; protected set; }

        protected NotNullConstraintViolationException (SQLite3.Result r, string message)
            : this (r, message, null, null)
        {

        }

        protected NotNullConstraintViolationException (SQLite3.Result r, string message, TableMapping mapping, object obj)
            : base (r, message)
        {
            if (mapping != null && obj != null) {
                // Deferred query of each non-nullable mapped column whose value on obj is null,
                // read when Columns is enumerated; without both a mapping and an object, Columns
                // stays null.
                this.Columns = from c in mapping.Columns
                    where !c.IsNullable && c.GetValue (obj) == null
                    select c;
            }
        }

        /// <summary>
        /// The new modifier hides the base New so this overload returns the subtype.
        /// </summary>
        public static new NotNullConstraintViolationException New (SQLite3.Result r, string message)
        {
            return new NotNullConstraintViolationException (r, message);
        }

        public static NotNullConstraintViolationException New (SQLite3.Result r, string message, TableMapping mapping, object obj)
        {
            return new NotNullConstraintViolationException (r, message, mapping, obj);
        }

        /// <summary>
        /// Keeps the result code and message of an existing exception while adding the column
        /// check.
        /// </summary>
        public static NotNullConstraintViolationException New (SQLiteException exception, TableMapping mapping, object obj)
        {
            return new NotNullConstraintViolationException (exception.Result, exception.Message, mapping, obj);
        }
    }

    #endregion
}
