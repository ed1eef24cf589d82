// Stands in for the maker's framework PrineNex.Common (not available): expansion of the SQL macros the library writes its view, procedure and migration SQL with.
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace PrineNex.Common.Data.SQL
{
    /// <summary>
    /// The library writes SQL once for every DBMS, with macros that <see cref="ToSQLQuery(string)"/>
    /// expands for the database type in <see cref="AppConfig.DbType"/>:
    /// <list type="bullet">
    /// <item><c>$name$</c>: quoted identifier ([name] on SQL Server, `name` on MySQL, "name" on Oracle);
    /// a lone <c>$</c> is the quote character itself (" on SQL Server).</item>
    /// <item><c>#AS#</c>: the keyword before a table alias (nothing on Oracle).</item>
    /// <item><c>#SIGNED#</c>: integer type of a CAST.</item>
    /// <item><c>#CASE#a;b;name</c>: a when set, else b, as column name.</item>
    /// <item><c>#BOOLEANCASE#a;b;name</c>: true when a or b is set, as column name.</item>
    /// <item><c>#ORACLECASTVARCHAR2(x)#</c>: x cast to VARCHAR2 on Oracle, x elsewhere.</item>
    /// <item><c>#REFCURSOR#</c>: opens the next result cursor on Oracle, nothing elsewhere.</item>
    /// <item><c>#DATEDIFF(a, b)#</c>: the whole minutes from a to b.</item>
    /// <item><c>#@#</c>: the prefix of a procedure parameter (@ on SQL Server, none elsewhere).</item>
    /// </list>
    /// The callers lower-case names on MySQL themselves where needed.
    /// </summary>
    public static class SQLCommandExtensions
    {
        private static readonly Regex CaseMacro = new Regex(@"#(BOOLEANCASE|CASE)#([^,\r\n]*)", RegexOptions.Compiled);
        private static readonly Regex OracleCastMacro = new Regex(@"#ORACLECASTVARCHAR2\((.*?)\)#", RegexOptions.Compiled | RegexOptions.Singleline);
        private static readonly Regex DateDiffMacro = new Regex(@"#DATEDIFF\((.*?),(.*?)\)#", RegexOptions.Compiled);
        private static readonly Regex QuotedName = new Regex(@"\$([A-Za-z0-9_ ]+)\$", RegexOptions.Compiled);

        public static string ToSQLQuery(this string sql)
        {
            return Expand(sql, AppConfig.DbType);
        }

        public static string ToSQLQuery(this string sql, DBMSType dbType)
        {
            return Expand(sql, dbType);
        }

        /// <summary>
        /// The identifier quote of the given DBMS.
        /// </summary>
        public static string GetQuotationMark(DBMSType dbType)
        {
            return Expand("$", dbType);
        }

        private static string Expand(string sql, DBMSType dbType)
        {
            if (string.IsNullOrEmpty(sql))
                return sql;

            bool isOracle = dbType == DBMSType.ORACLE10G || dbType == DBMSType.ORACLE11G;
            bool isMySql = dbType == DBMSType.MYSQL;
            bool isSqlServer = dbType == DBMSType.MSSQL || dbType == DBMSType.Azure || dbType == DBMSType.MSSQLCE;

            string result = CaseMacro.Replace(sql, m => ExpandCase(m.Groups[1].Value == "BOOLEANCASE", m.Groups[2].Value, isSqlServer));

            result = OracleCastMacro.Replace(result, m => isOracle ? "CAST(" + m.Groups[1].Value + " AS VARCHAR2(4000))" : m.Groups[1].Value);

            result = DateDiffMacro.Replace(result, m => isMySql ? "TIMESTAMPDIFF(MINUTE, " + m.Groups[1].Value.Trim() + ", " + m.Groups[2].Value.Trim() + ")"
                : isOracle ? "ROUND((" + m.Groups[2].Value.Trim() + " - " + m.Groups[1].Value.Trim() + ") * 1440)"
                : "DATEDIFF(MINUTE, " + m.Groups[1].Value.Trim() + ", " + m.Groups[2].Value.Trim() + ")");

            result = result.Replace("#AS#", isOracle ? string.Empty : "AS");
            result = result.Replace("#SIGNED#", isMySql ? "SIGNED" : isOracle ? "NUMBER(10)" : "INT");
            result = result.Replace("#@#", isSqlServer ? "@" : string.Empty);

            if (result.Contains("#REFCURSOR#"))
            {
                int cursor = 0;
                result = Regex.Replace(result, "#REFCURSOR#", m => isOracle ? "OPEN cursor" + (cursor++) + " FOR" : string.Empty);
            }

            if (isMySql)
            {
                return result.Replace('$', '`');
            }
            if (isSqlServer)
            {
                result = QuotedName.Replace(result, "[$1]");
            }
            return result.Replace('$', '"');
        }

        /// <summary>
        /// "a;b;name" to a CASE expression with the column name.
        /// </summary>
        private static string ExpandCase(bool boolean, string arguments, bool isSqlServer)
        {
            string[] parts = arguments.Split(';');
            if (parts.Length != 3)
                throw new FormatException("The SQL macro #" + (boolean ? "BOOLEANCASE" : "CASE") + "# needs three arguments separated by ';': " + arguments);

            string first = parts[0].Trim();
            string second = parts[1].Trim();
            string name = parts[2].Trim();

            var expression = new StringBuilder();
            if (boolean)
            {
                expression.Append("CASE WHEN ").Append(first).Append(" IS NULL AND ").Append(second).Append(" IS NULL THEN 0 ELSE 1 END");
                if (isSqlServer)
                {
                    expression.Insert(0, "CAST(").Append(" AS BIT)");
                }
            }
            else
            {
                expression.Append("CASE WHEN ").Append(first).Append(" IS NULL THEN ").Append(second).Append(" ELSE ").Append(first).Append(" END");
            }

            return expression.Append(" AS ").Append(name).ToString();
        }
    }
}
