// Stands in for Devart dotConnect for MySQL (not available): the canonical EF functions
// (string, date, math, bitwise) as MariaDB functions, and store functions.
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;

namespace Devart.Data.MySql.Entity
{
	internal sealed partial class SqlGenerator
	{
		private string Function(DbFunctionExpression e)
		{
			var args = e.Arguments.Select(Visit).ToList();
			var function = e.Function;
			if (function.NamespaceName != "Edm")
			{
				string name = function.Name;
				MetadataProperty storeName;
				if (function.MetadataProperties.TryGetValue("StoreFunctionNameAttribute", false, out storeName) && storeName.Value is string)
					name = (string)storeName.Value;
				return (function.BuiltInAttribute ? name : Quote(name)) + "(" + string.Join(", ", args) + ")";
			}
			switch (function.Name)
			{
				// Strings
				case "Concat": return "CONCAT(" + args[0] + ", " + args[1] + ")";
				case "Contains": return "(LOCATE(" + args[1] + ", " + args[0] + ") > 0)";
				case "StartsWith": return "(LEFT(" + args[0] + ", CHAR_LENGTH(" + args[1] + ")) = " + args[1] + ")";
				case "EndsWith": return "(RIGHT(" + args[0] + ", CHAR_LENGTH(" + args[1] + ")) = " + args[1] + ")";
				case "IndexOf": return "LOCATE(" + args[0] + ", " + args[1] + ")";
				case "Length": return "CHAR_LENGTH(" + args[0] + ")";
				case "Left": return "LEFT(" + args[0] + ", " + args[1] + ")";
				case "Right": return "RIGHT(" + args[0] + ", " + args[1] + ")";
				case "Substring": return "SUBSTRING(" + args[0] + ", " + args[1] + ", " + args[2] + ")";
				case "ToLower": return "LOWER(" + args[0] + ")";
				case "ToUpper": return "UPPER(" + args[0] + ")";
				case "Trim": return "TRIM(" + args[0] + ")";
				case "LTrim": return "LTRIM(" + args[0] + ")";
				case "RTrim": return "RTRIM(" + args[0] + ")";
				case "Replace": return "REPLACE(" + args[0] + ", " + args[1] + ", " + args[2] + ")";
				case "Reverse": return "REVERSE(" + args[0] + ")";
				// Dates and times
				case "Year": return "YEAR(" + args[0] + ")";
				case "Month": return "MONTH(" + args[0] + ")";
				case "Day": return "DAYOFMONTH(" + args[0] + ")";
				case "DayOfYear": return "DAYOFYEAR(" + args[0] + ")";
				case "Hour": return "HOUR(" + args[0] + ")";
				case "Minute": return "MINUTE(" + args[0] + ")";
				case "Second": return "SECOND(" + args[0] + ")";
				case "Millisecond": return "(MICROSECOND(" + args[0] + ") DIV 1000)";
				case "CurrentDateTime": return "NOW(6)";
				case "CurrentUtcDateTime": return "UTC_TIMESTAMP(6)";
				case "TruncateTime": return "CAST(DATE(" + args[0] + ") AS DATETIME(6))";
				case "CreateDateTime":
					return "TIMESTAMP(MAKEDATE(" + args[0] + ", 1) + INTERVAL (" + args[1] + " - 1) MONTH + INTERVAL (" + args[2] + " - 1) DAY, MAKETIME(" + args[3] + ", " + args[4] + ", " + args[5] + "))";
				case "CreateTime": return "MAKETIME(" + args[0] + ", " + args[1] + ", " + args[2] + ")";
				case "AddYears": return "DATE_ADD(" + args[0] + ", INTERVAL " + args[1] + " YEAR)";
				case "AddMonths": return "DATE_ADD(" + args[0] + ", INTERVAL " + args[1] + " MONTH)";
				case "AddDays": return "DATE_ADD(" + args[0] + ", INTERVAL " + args[1] + " DAY)";
				case "AddHours": return "DATE_ADD(" + args[0] + ", INTERVAL " + args[1] + " HOUR)";
				case "AddMinutes": return "DATE_ADD(" + args[0] + ", INTERVAL " + args[1] + " MINUTE)";
				case "AddSeconds": return "DATE_ADD(" + args[0] + ", INTERVAL " + args[1] + " SECOND)";
				case "AddMilliseconds": return "DATE_ADD(" + args[0] + ", INTERVAL (" + args[1] + ") * 1000 MICROSECOND)";
				case "AddMicroseconds": return "DATE_ADD(" + args[0] + ", INTERVAL " + args[1] + " MICROSECOND)";
				case "DiffYears": return "TIMESTAMPDIFF(YEAR, " + args[0] + ", " + args[1] + ")";
				case "DiffMonths": return "TIMESTAMPDIFF(MONTH, " + args[0] + ", " + args[1] + ")";
				case "DiffDays": return "TIMESTAMPDIFF(DAY, " + args[0] + ", " + args[1] + ")";
				case "DiffHours": return "TIMESTAMPDIFF(HOUR, " + args[0] + ", " + args[1] + ")";
				case "DiffMinutes": return "TIMESTAMPDIFF(MINUTE, " + args[0] + ", " + args[1] + ")";
				case "DiffSeconds": return "TIMESTAMPDIFF(SECOND, " + args[0] + ", " + args[1] + ")";
				case "DiffMilliseconds": return "(TIMESTAMPDIFF(MICROSECOND, " + args[0] + ", " + args[1] + ") DIV 1000)";
				case "DiffMicroseconds": return "TIMESTAMPDIFF(MICROSECOND, " + args[0] + ", " + args[1] + ")";
				// Math
				case "Abs": return "ABS(" + args[0] + ")";
				case "Ceiling": return "CEILING(" + args[0] + ")";
				case "Floor": return "FLOOR(" + args[0] + ")";
				case "Round": return args.Count == 1 ? "ROUND(" + args[0] + ")" : "ROUND(" + args[0] + ", " + args[1] + ")";
				case "Truncate": return "TRUNCATE(" + args[0] + ", " + args[1] + ")";
				case "Power": return "POWER(" + args[0] + ", " + args[1] + ")";
				// Bitwise
				case "BitwiseAnd": return "(" + args[0] + " & " + args[1] + ")";
				case "BitwiseOr": return "(" + args[0] + " | " + args[1] + ")";
				case "BitwiseXor": return "(" + args[0] + " ^ " + args[1] + ")";
				case "BitwiseNot": return "(~" + args[0] + ")";
				case "NewGuid": return "UUID()";
				default:
					throw new NotSupportedException("The MariaDB provider does not support the function '" + function.FullName + "'.");
			}
		}
	}
}
