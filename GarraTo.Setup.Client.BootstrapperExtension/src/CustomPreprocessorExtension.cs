/*
 * Supplies WiX preprocessor functions under the garrato prefix that build registry key paths from
 * a version argument. The preprocessor calls EvaluateFunction with the prefix, function name and
 * arguments, and the private dispatcher picks the key builder by function name. Unknown prefixes
 * or function names yield an empty string.
 */
using Microsoft.Tools.WindowsInstallerXml;

namespace GarraTo.Setup.Client.BootstrapperExtension
{
	public class CustomPreprocessorExtension : PreprocessorExtension
	{
		static string[] PREFIXES = { "garrato" };

		public override string[] Prefixes
		{
			get
			{
				return PREFIXES;
			}
		}

		public override string EvaluateFunction(string prefix, string function, string[] args)
		{
			if (prefix == "garrato")
				return EvaluateFuntion(function, args);

			return string.Empty;
		}

		private static string EvaluateFuntion(string function, string[] args)
		{
			// Function names are matched case-sensitively, and each builder reads args[0], so a
			// call with no arguments throws IndexOutOfRangeException.
			switch (function)
			{
				case "GetOutlookRegistryKey":
					return GetOutlookRegistryKey(args);
				case "GetSQLServerLocalDbRegistryKey":
					return GetSQLServerLocalDbRegistryKey(args);
				default:
					return string.Empty;
			}
		}

		private static string GetSQLServerLocalDbRegistryKey(string[] args)
		{
			// For args[0] "13" this yields SOFTWARE\Microsoft\Microsoft SQL
			// Server\MSSQL13E.LOCALDB\MSSQLServer\CurrentVersion.
			return @"SOFTWARE\Microsoft\Microsoft SQL Server\MSSQL" + args[0] + @"E.LOCALDB\MSSQLServer\CurrentVersion";
		}

		private static string GetOutlookRegistryKey(string[] args)
		{
			string officeVersion = null;

			// For example, "2013" maps to "15.0", giving SOFTWARE\Microsoft\Office\15.0\Outlook.
			switch (args[0])
			{
				case "2016":
					officeVersion = "16.0";
					break;
				case "2013":
					officeVersion = "15.0";
					break;
				case "2010":
					officeVersion = "14.0";
					break;
				case "2007":
					officeVersion = "12.0";
					break;
				case "2003":
					officeVersion = "11.0";
					break;
				case "2002":
					officeVersion = "10.0";
					break;
				default:
					break;
			}

			// An unlisted year leaves officeVersion null, which concatenates as empty and gives
			// SOFTWARE\Microsoft\Office\\Outlook.
			return @"SOFTWARE\Microsoft\Office\" + officeVersion + @"\Outlook";
		}
	}
}
