/*
 * Runs raw SQL over the connection behind an EF Core DatabaseFacade and turns the results into
 * DataTables. It can then turn those tables into lists of objects whose public properties are
 * filled from same-named columns. CreateCommand opens the connection and builds the command.
 * SqlQuery fills a DataTable through MySqlDataAdapter, while SqlQuery2 reads every result set with
 * a data reader. The generic overloads pass the table to ToList, and the GetList family adds
 * in-memory paging and DefaultIfEmpty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using MySqlConnector;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Zentato.Inspection.Repository
{
    /// <summary>
    /// EF.Core 扩展方法（支持EF.Core2.0）
    /// </summary>
    public static class EntityFrameworkCoreExtensions
    {

        #region 原生实现方式

        /// <summary>
        /// Opens the facade's connection and returns a command on it; the caller is left holding
        /// the open connection and must close it, which SqlQuery and SqlQuery2 do in their finally
        /// blocks.
        /// </summary>
        private static DbCommand CreateCommand(DatabaseFacade facade, string sql, out DbConnection connection, params object[] parameters)
        {
            DbConnection conn = facade.GetDbConnection();
            // The out parameter is set before Open, so if Open throws the caller's variable
            // already holds the connection and its finally block can still close it.
            connection = conn;
            conn.Open();
            DbCommand cmd = conn.CreateCommand();

            // Command text and parameters are set only when the facade's provider is MySQL; for
            // any other provider the returned command carries neither.
            if (facade.IsMySql())
            {
                cmd.CommandText = sql;
                if (parameters != null) cmd.Parameters.AddRange(parameters);
            }
            return cmd;
        }

        /// <summary>
        /// 执行SQL返回 DataTable
        /// </summary>
        /// <param name="facade">Database Facade</param>
        /// <param name="sql">SQL</param>
        /// <param name="parameters">SQL 参数</param>
        /// <returns>DataTable</returns>
        public static DataTable SqlQuery(this DatabaseFacade facade, string sql, params object[] parameters)
        {
            DataTable dt = new DataTable();
            DbConnection conn = null;
            
            try
            {
                var command = CreateCommand(facade, sql,out conn, parameters);

                // The cast needs the command to be a MySqlConnector command, else an
                // InvalidCastException passes the catch below; Fill creates dt's columns and adds
                // its rows.
                new MySqlDataAdapter((MySqlCommand)command).Fill(dt);
                
            }
            catch(DataException ex)
            {
                // Only DataException is handled: errors recorded on dt's rows are gathered per
                // column into errorText and cleared, all of it is written to the console, and the
                // method then returns dt with whatever rows were filled.
                DataRow[] rows;
                StringBuilder errorText=new StringBuilder();
                string time;
                if (dt.HasErrors)
                {
                    rows = dt.GetErrors();
                    for (int i=0;i< rows.Length; i++)
                    {
                        foreach (DataColumn col in dt.Columns)
                        {
                            errorText.Append( col.ColumnName + " " + rows[i].GetColumnError(col));
                        }
                        rows[i].ClearErrors();
                    }
                }
                time = DateTime.Now.ToString();
                Console.WriteLine("======================");
                Console.WriteLine(time);
                Console.WriteLine("----------------------");
                Console.WriteLine(errorText.ToString());
                Console.WriteLine("----------------------");
                Console.WriteLine(ex.ToString());
                
            }
            finally
            {
                conn?.Close();
            }

            return dt;
            
        }
        /// <summary>
        /// Gives the same kind of table as SqlQuery but reads it by hand with a DbDataReader;
        /// nothing is caught, so failures reach the caller after the reader and connection are
        /// closed.
        /// </summary>
        public static DataTable SqlQuery2(this DatabaseFacade facade, string sql, params object[] parameters)
        {
            DbConnection conn = null;
            DbDataReader dr = null;
            DataTable Dt = new DataTable();
            try
            {
                var command = CreateCommand(facade, sql, out conn, parameters);

                dr = command.ExecuteReader();
                Dt.TableName = "Zentato";
                for (int i = 0; i < dr.FieldCount; i++)
                {
                    // Columns come only from the first result set's schema; values of later result
                    // sets are copied by position into these same columns, so those sets are
                    // expected to have the same shape.
                    Dt.Columns.Add(dr.GetName(i), dr.GetFieldType(i));
                }
                do
                {
                    while (dr.Read())
                    {
                        DataRow dataRow = Dt.NewRow();
                        for (int i = 0; i < dr.FieldCount; i++)
                        {
                            dataRow[i] = dr[i];

                        }
                        Dt.Rows.Add(dataRow);
                    }
                } while (dr.NextResult()); //用于处理每次sql中有多少select，外部的while是为了避免有很多select查询
            }
            finally
            {
                dr?.Close();
                conn?.Close();
            }



            return Dt;
        }

        /// <summary>
        /// 执行SQL返回 List 泛型集合（对应DataTable列名和属性名，必须一致，不区分大小写）
        /// </summary>
        /// <typeparam name="T">数据类型</typeparam>
        /// <param name="facade">Database Facade</param>
        /// <param name="sql">SQL</param>
        /// <param name="parameters">SQL 参数</param>
        /// <returns>泛型集合</returns>
        public static List<T> SqlQuery<T>(this DatabaseFacade facade, string sql, params object[] parameters)
            where T : class, new()
        {
            DataTable dt = SqlQuery(facade, sql, parameters);
            return dt.ToList<T>();
        }

        public static List<T> SqlQuery2<T>(this DatabaseFacade facade, string sql, params object[] parameters)
            where T : class, new()
        {
            DataTable dt = SqlQuery2(facade, sql, parameters);
            return dt.ToList<T>();
        }


        /// <summary>
        /// Creates one T per row and copies each cell into the public property whose name matches a
        /// column; properties with no such column or a DBNull cell keep their default. SetValue
        /// does no conversion, so a column's CLR type must be assignable to the property type or
        /// reflection throws.
        /// </summary>
        public static List<T> ToList<T>(this DataTable dt) where T : class, new()
        {
            var propertyInfos = typeof(T).GetProperties();
            var list = new List<T>();
            foreach (DataRow row in dt.Rows)
            {
                var t = new T();
                foreach (var p in propertyInfos)
                {
                    if (dt.Columns.IndexOf(p.Name) != -1 && row[p.Name] != DBNull.Value)
                        p.SetValue(t, row[p.Name], null);
                }
                list.Add(t);
            }
            return list;
        }

        #endregion


        #region 执行与查询方法
        /// <summary>
        /// 执行SQL语句返回受影响的行数。
        /// </summary>
        /// <param name="facade">DatabaseFacade</param>
        /// <param name="sql">SQL语句</param>
        /// <param name="sqlParams">DbParameter[]参数数组</param>
        /// <returns>int 受影响的行数</returns>
        public static int ExecuteSqlNoQuery( this DatabaseFacade facade,string sql, DbParameter[] sqlParams = null)
        {
            return ExecuteNoQuery(facade,sql, sqlParams);
        }

        /// <summary>
        /// 执行SQL语句返回受影响的行数。
        /// </summary>
        /// <param name="facade">EF DatabaseFacade.</param>
        /// <param name="sql">SQL语句</param>
        /// <param name="sqlParams">DbParameter[]参数数组</param>
        /// <returns>int 受影响的行数</returns>
        private static int ExecuteNoQuery(this DatabaseFacade facade, string sql,DbParameter[] sqlParams)
        {
            // Opens the connection only if it is closed, yet always disposes the command and
            // closes the connection in the finally block, so a connection the caller had opened is
            // left closed afterwards.
            var _conn = facade.GetDbConnection();
            DbCommand command = _conn.CreateCommand();
            if (_conn.State == ConnectionState.Closed) _conn.Open();

            command.CommandText = sql;
            command.CommandType = CommandType.Text;
            if (sqlParams != null)
            {
                //添加SQL参数
                command.Parameters.AddRange(sqlParams);
            }
            int result;
            try
            {
                result = command.ExecuteNonQuery();
            }
            finally
            {
                command.Dispose();
                _conn.Close();
            }

            return result;
        }

        /// <summary>
        /// Loads every row, then pages in memory with a 1-based pageIndex: pageIndex 3 and pageSize
        /// 10 skip 20 rows and take rows 21 to 30. Because of DefaultIfEmpty, an empty page comes
        /// back as a list holding one null rather than an empty list.
        /// </summary>
        public static IEnumerable<T> GetList<T>(this DatabaseFacade facade,string strsql, DbParameter[] sqlParams, int pageSize, int pageIndex) where T : class, new()
        {
            List<T> list = facade.SqlQuery<T>(strsql, sqlParams)
                               .Skip((pageIndex - 1) * pageSize)
                               .Take(pageSize).Select(u => u)
                               .DefaultIfEmpty().ToList();
            return list;
        }


        /// <summary>
        /// Returns every row; an empty result likewise becomes a one-element list containing null.
        /// </summary>
        public static IEnumerable<T> GetList<T>(this DatabaseFacade facade, string strsql, DbParameter[] sqlParams) where T : class, new()
        {
            List<T> list = facade.SqlQuery<T>(strsql, sqlParams)
                               .Select(u => u)
                               .DefaultIfEmpty().ToList();
            return list;
        }


        /// <summary>
        /// Unlike GetList, an empty result gives null instead of a list holding null.
        /// </summary>
        public static IEnumerable<T> GetLists<T>(this DatabaseFacade facade, string strsql, DbParameter[] sqlParams) where T : class, new()
        {
            List<T> list = facade.SqlQuery<T>(strsql, sqlParams);
            if (list.Count>0)
            {
                return list.Select(u => u).DefaultIfEmpty().ToList();
            }
            else
            {
                return null;
            }
          
        }
        /// <summary>
        /// Same as the unpaged GetList, but reads through SqlQuery2 and so takes rows from every
        /// result set.
        /// </summary>
        public static IEnumerable<T> GetList2<T>(this DatabaseFacade facade, string strsql, DbParameter[] sqlParams) where T : class, new()
        {
            List<T> list = facade.SqlQuery2<T>(strsql, sqlParams).Select(u => u)
                               .DefaultIfEmpty().ToList();
            return list;
        }


        #endregion


    }
}
