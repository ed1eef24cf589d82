// Stands in for the maker's framework PrineNex.Common (not available): writes SQL in the dialect of the DBMS in use.
using System;

namespace PrineNex.Common.Data.SQL
{
    public static class SQLCommandExtensions
    {
        /// <summary>
        /// Puts the current DBMS' identifier quote in place of each '$' and its parameter prefix in
        /// place of each '#@#'. Given "$" alone, the result is the quote character.
        /// </summary>
        public static string ToSQLQuery(string query)
        {
            return ToSQLQuery(query, SQLQueryGenerator.CurrentDbType);
        }

        public static string ToSQLQuery(string query, DBMSType dbType)
        {
            if (query == null)
                return null;

            return query.Replace("#@#", GetParameterPrefix(dbType)).Replace("$", GetQuotationMark(dbType));
        }

        public static string GetQuotationMark(DBMSType dbType)
        {
            return dbType == DBMSType.MYSQL ? "`" : "\"";
        }

        public static string GetParameterPrefix(DBMSType dbType)
        {
            switch (dbType)
            {
                case DBMSType.ORACLE:
                case DBMSType.ORACLE11G:
                    return ":";
                default:
                    return "@";
            }
        }
    }
}
