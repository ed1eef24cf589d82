// Stands in for Devart dotConnect for MySQL (not available): the provider manifest, mapping the
// MariaDB store types (Resources/MySqlProviderManifest.xml) to and from EDM types.
using System;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.Xml;

namespace Devart.Data.MySql.Entity
{
	public class MySqlProviderManifest : DbXmlEnabledProviderManifest
	{
		public const string Token = "MySQL";

		/// <summary>Longest VARCHAR kept as VARCHAR (rows are limited to 65535 bytes); longer or unbounded strings are LONGTEXT.</summary>
		internal const int MaxVarcharLength = 16383;

		public static readonly MySqlProviderManifest Instance = new MySqlProviderManifest();

		public MySqlProviderManifest()
			: base(GetManifestReader())
		{
		}

		private static XmlReader GetManifestReader()
		{
			var stream = typeof(MySqlProviderManifest).Assembly.GetManifestResourceStream("Devart.Data.MySql.MySqlProviderManifest.xml");
			return XmlReader.Create(stream);
		}

		/// <summary>
		/// Every information type throws here, so no store schema definition or mapping is ever
		/// supplied; the library's manifest returns them, and reading a model from an existing
		/// database relies on them.
		/// </summary>
		protected override XmlReader GetDbInformation(string informationType)
		{
			throw new ProviderIncompatibleException("The MariaDB provider offers no store schema definition or mapping (" + informationType + "); reading a model from the database is not supported.");
		}

		public override bool SupportsEscapingLikeArgument(out char escapeCharacter)
		{
			escapeCharacter = '\\';
			return true;
		}

		public override string EscapeLikeArgument(string argument)
		{
			return argument.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_");
		}

		public override bool SupportsInExpression()
		{
			return true;
		}

		private PrimitiveType Store(string name)
		{
			return StoreTypeNameToStorePrimitiveType[name];
		}

		private static PrimitiveType Edm(PrimitiveTypeKind kind)
		{
			return PrimitiveType.GetEdmPrimitiveType(kind);
		}

		internal static bool TryGetInt(TypeUsage type, string facetName, out int value)
		{
			Facet facet;
			value = 0;
			if (type.Facets.TryGetValue(facetName, false, out facet) && !facet.IsUnbounded && facet.Value is int)
			{
				value = (int)facet.Value;
				return true;
			}
			if (type.Facets.TryGetValue(facetName, false, out facet) && facet.Value is byte)
			{
				value = (byte)facet.Value;
				return true;
			}
			return false;
		}

		public override TypeUsage GetEdmType(TypeUsage storeType)
		{
			if (storeType == null)
				throw new ArgumentNullException("storeType");
			string name = storeType.EdmType.Name.ToLowerInvariant();
			int maxLength, precision, scale;
			switch (name)
			{
				case "guid": return TypeUsage.CreateDefaultTypeUsage(Edm(PrimitiveTypeKind.Guid));
				case "bool": return TypeUsage.CreateDefaultTypeUsage(Edm(PrimitiveTypeKind.Boolean));
				case "tinyint": return TypeUsage.CreateDefaultTypeUsage(Edm(PrimitiveTypeKind.Byte));
				case "smallint": return TypeUsage.CreateDefaultTypeUsage(Edm(PrimitiveTypeKind.Int16));
				case "int": return TypeUsage.CreateDefaultTypeUsage(Edm(PrimitiveTypeKind.Int32));
				case "bigint": return TypeUsage.CreateDefaultTypeUsage(Edm(PrimitiveTypeKind.Int64));
				case "float": return TypeUsage.CreateDefaultTypeUsage(Edm(PrimitiveTypeKind.Single));
				case "double": return TypeUsage.CreateDefaultTypeUsage(Edm(PrimitiveTypeKind.Double));
				case "decimal":
					if (TryGetInt(storeType, "Precision", out precision) && TryGetInt(storeType, "Scale", out scale))
						return TypeUsage.CreateDecimalTypeUsage(Edm(PrimitiveTypeKind.Decimal), (byte)precision, (byte)scale);
					return TypeUsage.CreateDecimalTypeUsage(Edm(PrimitiveTypeKind.Decimal));
				case "datetime":
					return TryGetInt(storeType, "Precision", out precision)
						? TypeUsage.CreateDateTimeTypeUsage(Edm(PrimitiveTypeKind.DateTime), (byte)precision)
						: TypeUsage.CreateDateTimeTypeUsage(Edm(PrimitiveTypeKind.DateTime), null);
				case "time":
					return TryGetInt(storeType, "Precision", out precision)
						? TypeUsage.CreateTimeTypeUsage(Edm(PrimitiveTypeKind.Time), (byte)precision)
						: TypeUsage.CreateTimeTypeUsage(Edm(PrimitiveTypeKind.Time), null);
				case "varchar":
					return TryGetInt(storeType, "MaxLength", out maxLength)
						? TypeUsage.CreateStringTypeUsage(Edm(PrimitiveTypeKind.String), true, false, maxLength)
						: TypeUsage.CreateStringTypeUsage(Edm(PrimitiveTypeKind.String), true, false);
				case "longtext":
					return TypeUsage.CreateStringTypeUsage(Edm(PrimitiveTypeKind.String), true, false);
				case "longblob":
					return TypeUsage.CreateBinaryTypeUsage(Edm(PrimitiveTypeKind.Binary), false);
				// Store types outside this list throw; the library's manifest also maps other
				// MySQL column types, such as CHAR, TEXT and TIMESTAMP.
				default:
					throw new NotSupportedException("The MariaDB provider does not know the store type '" + storeType.EdmType.Name + "'.");
			}
		}

		public override TypeUsage GetStoreType(TypeUsage edmType)
		{
			if (edmType == null)
				throw new ArgumentNullException("edmType");
			var primitive = edmType.EdmType as PrimitiveType;
			if (primitive == null)
				throw new NotSupportedException("The MariaDB provider maps primitive types only, not '" + edmType.EdmType.FullName + "'.");
			int maxLength, precision, scale;
			switch (primitive.PrimitiveTypeKind)
			{
				case PrimitiveTypeKind.Guid: return TypeUsage.CreateDefaultTypeUsage(Store("guid"));
				case PrimitiveTypeKind.Boolean: return TypeUsage.CreateDefaultTypeUsage(Store("bool"));
				case PrimitiveTypeKind.Byte: return TypeUsage.CreateDefaultTypeUsage(Store("tinyint"));
				case PrimitiveTypeKind.Int16: return TypeUsage.CreateDefaultTypeUsage(Store("smallint"));
				case PrimitiveTypeKind.Int32: return TypeUsage.CreateDefaultTypeUsage(Store("int"));
				case PrimitiveTypeKind.Int64: return TypeUsage.CreateDefaultTypeUsage(Store("bigint"));
				case PrimitiveTypeKind.Single: return TypeUsage.CreateDefaultTypeUsage(Store("float"));
				case PrimitiveTypeKind.Double: return TypeUsage.CreateDefaultTypeUsage(Store("double"));
				case PrimitiveTypeKind.Decimal:
					if (!TryGetInt(edmType, "Precision", out precision))
						precision = 18;
					if (!TryGetInt(edmType, "Scale", out scale))
						scale = 4;
					return TypeUsage.CreateDecimalTypeUsage(Store("decimal"), (byte)precision, (byte)scale);
				case PrimitiveTypeKind.DateTime:
					return TypeUsage.CreateDateTimeTypeUsage(Store("datetime"), TryGetInt(edmType, "Precision", out precision) ? (byte?)Math.Min(precision, 6) : 6);
				case PrimitiveTypeKind.Time:
					return TypeUsage.CreateTimeTypeUsage(Store("time"), TryGetInt(edmType, "Precision", out precision) ? (byte?)Math.Min(precision, 6) : 6);
				case PrimitiveTypeKind.String:
					if (TryGetInt(edmType, "MaxLength", out maxLength) && maxLength <= MaxVarcharLength)
						return TypeUsage.CreateStringTypeUsage(Store("varchar"), true, false, maxLength);
					return TypeUsage.CreateStringTypeUsage(Store("longtext"), true, false);
				case PrimitiveTypeKind.Binary:
					return TypeUsage.CreateBinaryTypeUsage(Store("longblob"), false);
				default:
					throw new NotSupportedException("The MariaDB provider has no store type for EDM type '" + primitive.PrimitiveTypeKind + "'.");
			}
		}

		/// <summary>The column type for CREATE/ALTER TABLE of a store type usage.</summary>
		internal static string GetDdlType(TypeUsage storeType)
		{
			int maxLength, precision, scale;
			switch (storeType.EdmType.Name.ToLowerInvariant())
			{
				case "guid": return "CHAR(36)";
				case "bool": return "TINYINT(1)";
				case "tinyint": return "TINYINT UNSIGNED";
				case "smallint": return "SMALLINT";
				case "int": return "INT";
				case "bigint": return "BIGINT";
				case "float": return "FLOAT";
				case "double": return "DOUBLE";
				case "decimal":
					if (!TryGetInt(storeType, "Precision", out precision))
						precision = 18;
					if (!TryGetInt(storeType, "Scale", out scale))
						scale = 4;
					return "DECIMAL(" + precision + "," + scale + ")";
				case "datetime": return "DATETIME(" + (TryGetInt(storeType, "Precision", out precision) ? Math.Min(precision, 6) : 6) + ")";
				case "time": return "TIME(" + (TryGetInt(storeType, "Precision", out precision) ? Math.Min(precision, 6) : 6) + ")";
				case "varchar": return "VARCHAR(" + (TryGetInt(storeType, "MaxLength", out maxLength) ? maxLength : 255) + ")";
				case "longtext": return "LONGTEXT";
				case "longblob": return "LONGBLOB";
				default: throw new NotSupportedException("The MariaDB provider does not know the store type '" + storeType.EdmType.Name + "'.");
			}
		}
	}
}
