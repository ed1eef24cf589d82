// Stands in for the maker's framework PrineNex.Common (not available): registers and finds ADO.NET provider factories.
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;

namespace PrineNex.Common.Data.SQL
{
    public static class DatabaseProviderFactories
    {
        private static readonly object _lock = new object();

        // Invariant name, display name, factory type. Types whose assembly is not present are skipped.
        private static readonly string[][] _knownProviders =
        {
            new[] { DatabaseProviderNames.MYSQL, "MySQL / MariaDB provider", "Devart.Data.MySql.MySqlProviderFactory, Devart.Data.MySql" },
            new[] { DatabaseProviderNames.ORACLE, "Oracle provider", "Devart.Data.Oracle.OracleProviderFactory, Devart.Data.Oracle" },
            new[] { DatabaseProviderNames.MSSQLCE, "SQL Server Compact provider", "System.Data.SqlServerCe.SqlCeProviderFactory, System.Data.SqlServerCe" },
        };

        /// <summary>
        /// Adds the known providers whose assemblies can be loaded to the process' DbProviderFactories
        /// table, so that DbProviderFactories.GetFactory finds them by invariant name.
        /// </summary>
        public static void RegisterDBProviders()
        {
            lock (_lock)
            {
                var table = GetFactoryTable();
                if (table == null)
                    return;

                foreach (var provider in _knownProviders)
                {
                    if (table.Rows.Cast<DataRow>().Any(r => string.Equals(r["InvariantName"] as string, provider[0], StringComparison.OrdinalIgnoreCase)))
                        continue;

                    var type = Type.GetType(provider[2], false);
                    if (type == null)
                        continue;

                    table.Rows.Add(provider[1], provider[1], provider[0], type.AssemblyQualifiedName);
                }
            }
        }

        public static DbProviderFactory GetFactory(string providerName)
        {
            try
            {
                return DbProviderFactories.GetFactory(providerName);
            }
            catch (ArgumentException)
            {
                RegisterDBProviders();
                return DbProviderFactories.GetFactory(providerName);
            }
        }

        /// <summary>
        /// The table DbProviderFactories.GetFactory reads. System.Data keeps the table it read from the
        /// "system.data" section (Mono reads the section anew on each GetSection call, so rows added to
        /// that copy would be lost); where that kept table cannot be reached, the section's DataSet.
        /// </summary>
        private static DataTable GetFactoryTable()
        {
            var getProviderTable = typeof(DbProviderFactories).GetMethod("GetProviderTable", BindingFlags.NonPublic | BindingFlags.Static, null, Type.EmptyTypes, null);
            var table = getProviderTable == null ? null : getProviderTable.Invoke(null, null) as DataTable;
            if (table != null)
                return table;

            var section = ConfigurationManager.GetSection("system.data") as DataSet;
            if (section == null || section.Tables.Count == 0)
                return DbProviderFactories.GetFactoryClasses();

            return section.Tables[0];
        }
    }
}
