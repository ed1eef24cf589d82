/*
 * Reads and writes the stored settings that shape a client number: an optional prefix, an optional
 * zero-padded running number and an optional suffix. Each setting is a Configuration entry keyed
 * by one of the Guid fields and looked up in the inherited Configurations list. Values are kept as
 * strings, so enabled flags hold "1" or "0" and type settings hold the enum's integer. The static
 * Is...Valid methods check user input for each part against these settings, and the
 * Get...DefaultValue methods supply starting text. BuildClientNumber joins the parts, numbering
 * either from a supplied client list or from a counter stored in the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
	[Serializable]
	public class ClientNumberConfiguration : ConfigurationBase
	{
		/// <summary>
		/// Each Guid is the key of one Configuration entry. The accessors below index
		/// Configurations with these keys, and BuildClientNumber also loads the begin-number entry
		/// by its key.
		/// </summary>
		private static Guid ClientNumber_Prefix_FixText = new Guid("D6D6DFFE-2BB4-46c3-85A4-46338173FDA6");
		private static Guid ClientNumber_Suffix_FixText = new Guid("9691D3AB-0FBE-4170-A88B-A17376ED150E");
		private static Guid ClientNumber_Incremential_BeginNumber = new Guid("77971481-EF33-45be-81A7-E43AFA8F4229");
		private static Guid ClientNumber_Prefix_RegexDefault = new Guid("E9EA4038-2649-4c34-B0E5-9580949B08DF");
		private static Guid ClientNumber_Prefix_RegexRule = new Guid("FC9B769E-7583-48ee-9997-2348294D84D9");
		private static Guid ClientNumber_Suffix_Enabled = new Guid("FB97A703-FE24-45c5-949A-509F228533E7");
		private static Guid ClientNumber_Suffix_RegexDefault = new Guid("183BF5A0-310B-4a31-9EEF-EB7DEBB20FAB");
		private static Guid ClientNumber_Suffix_Type = new Guid("A8AAB127-DD89-417c-84C7-7EA17D8602E0");
		private static Guid ClientNumber_Prefix_Enabled = new Guid("DB4B58A5-DF55-4557-B89C-A93519988C42");
		private static Guid ClientNumber_Incremential_Digits = new Guid("45290960-C23E-4be2-9687-10CEEC974F7F");
		private static Guid ClientNumber_Suffix_RegexRule = new Guid("76EEC90B-1AE4-4a3e-9BB1-CB3FC24A77A2");
		private static Guid ClientNumber_Prefix_Type = new Guid("74E13C2D-077A-49ec-9956-D9AE1D95B947");
		private static Guid ClientNumber_Incremential_Enabled = new Guid("16ABE4AC-9447-453a-8AED-310657E94AC4");

		public ClientNumberConfiguration()
		{
		}

		#region prefix

		/// <summary>
		/// A missing entry, empty text or non-numeric text gives false. Any nonzero integer counts
		/// as enabled, so "2" or "-1" read as true even though the setter writes only "1" or "0".
		/// </summary>
		public bool GetPrefixIsEnabled()
		{
			Configuration configurationPrefixIsEnabled = Configurations[ClientNumber_Prefix_Enabled];
			int result;

			if ((configurationPrefixIsEnabled != null) &&
				(!string.IsNullOrEmpty(configurationPrefixIsEnabled.Value)) &&
				(int.TryParse(configurationPrefixIsEnabled.Value, out result)) && (result != 0)
				
				)
			{
				return true;
			}

			return false;
		}

		public void SetPrefixIsEnabled(bool value)
		{
			// The entry for the key must be present, because its Value is assigned directly.
			Configurations[ClientNumber_Prefix_Enabled].Value = value ? "1" : "0";
		}

		/// <summary>
		/// The stored text must parse as an integer that names a defined NumberPrefixType member.
		/// Anything else, including a missing entry, falls back to None, which the validator
		/// rejects and the default-value switch maps to empty text.
		/// </summary>
		public NumberPrefixType GetPrefixType()
		{
			Configuration configurationPrefixType = Configurations[ClientNumber_Prefix_Type];
			int result;

			if ((configurationPrefixType != null) &&
				(!string.IsNullOrEmpty(configurationPrefixType.Value)) &&
				(int.TryParse(configurationPrefixType.Value, out result)) && Enum.IsDefined(typeof(NumberPrefixType), result)
				)
			{
				return (NumberPrefixType)Enum.Parse(typeof(NumberPrefixType), configurationPrefixType.Value);
			}

			return NumberPrefixType.None;
		}

		public void SetPrefixType(NumberPrefixType value)
		{
			// Casting to int lets an undefined value such as (NumberPrefixType)99 be caught before
			// it is stored.
			if (!Enum.IsDefined(typeof(NumberPrefixType), (int)value))
			{
				throw new ArgumentOutOfRangeException("value");
			}
			Configurations[ClientNumber_Prefix_Type].Value = ((int)value).ToString();
		}

		public string GetPrefixFixText()
		{
			Configuration configurationPrefixFixText = Configurations[ClientNumber_Prefix_FixText];
			if (configurationPrefixFixText != null) return configurationPrefixFixText.Value;
			return null;
		}

		/// <summary>
		/// The value must not be null, because it is trimmed first. Whitespace-only input is stored
		/// as null and other input is stored trimmed, so "  AB- " becomes "AB-". If the entry is
		/// missing, the value is dropped without error. The other text setters follow the same
		/// rule.
		/// </summary>
		public void SetPrefixFixText(string value)
		{
			Configuration configurationPrefixFixText = Configurations[ClientNumber_Prefix_FixText];
			value = (string.Empty.Equals(value.Trim())) ? null : value.Trim();
			if (configurationPrefixFixText != null) configurationPrefixFixText.Value = value;
		}

		public string GetPrefixRegexRule()
		{
			Configuration configurationPrefixRegex = Configurations[ClientNumber_Prefix_RegexRule];
			if (configurationPrefixRegex != null) return configurationPrefixRegex.Value;
			return null;
		}
		public void SetPrefixRegexDefault(string value)
		{
			Configuration configurationPrefixRegex = Configurations[ClientNumber_Prefix_RegexDefault];
			value = (string.Empty.Equals(value.Trim())) ? null : value.Trim();
			if (configurationPrefixRegex != null) configurationPrefixRegex.Value = value;
		}

		public string GetPrefixRegexDefault()
		{
			Configuration configurationPrefixRegex = Configurations[ClientNumber_Prefix_RegexDefault];
			if (configurationPrefixRegex != null) return configurationPrefixRegex.Value;
			return null;
		}

		public void SetPrefixRegexRule(string value)
		{
			Configuration configurationPrefixRegex = Configurations[ClientNumber_Prefix_RegexRule];
			value = (string.Empty.Equals(value.Trim())) ? null : value.Trim();
			if (configurationPrefixRegex != null) configurationPrefixRegex.Value = value;
		}

		#endregion

		#region Incremential

		public bool GetIncrementialIsEnabled()
		{
			Configuration configurationPrefixIsEnabled = Configurations[ClientNumber_Incremential_Enabled];
			int result;

			if ((configurationPrefixIsEnabled != null) &&
				(!string.IsNullOrEmpty(configurationPrefixIsEnabled.Value)) &&
				(int.TryParse(configurationPrefixIsEnabled.Value, out result)) &&
				(result != 0)
				)
			{
				return true;
			}

			return false;
		}

		public void SetIncrementialIsEnabled(bool value)
		{
			Configurations[ClientNumber_Incremential_Enabled].Value = value ? "1" : "0";
		}

		/// <summary>
		/// Returns 0 when the entry is missing or its text is not an integer.
		/// </summary>
		public int GetIncremetialBeginNumber()
		{
			Configuration config = Configurations[ClientNumber_Incremential_BeginNumber];
			int result;

			if ((config != null) &&
				(!string.IsNullOrEmpty(config.Value)) &&
				(int.TryParse(config.Value, out result))
				)
			{
				return result;
			}

			return 0;
		}

		/// <summary>
		/// The setter takes a decimal but the getter reads an int. A stored value with a fraction
		/// or beyond int range therefore reads back as 0.
		/// </summary>
		public void SetIncremetialBeginNumber(decimal value)
		{
			Configurations[ClientNumber_Incremential_BeginNumber].Value = (value).ToString();
		}

		/// <summary>
		/// Missing or unparsable text gives 0 digits. With 0 digits, IsIncrementialValid rejects
		/// every input while the running number is enabled, and padding adds nothing.
		/// </summary>
		public decimal GetIncremetialDigits()
		{
			Configuration config = Configurations[ClientNumber_Incremential_Digits];
			decimal result;

			if ((config != null) &&
				(!string.IsNullOrEmpty(config.Value)) &&
				(decimal.TryParse(config.Value, out result))
				)
			{
				return result;
			}

			return 0;
		}

		public void SetIncremetialDigits(decimal value)
		{
			Configurations[ClientNumber_Incremential_Digits].Value = value.ToString();
		}

		#endregion

		#region Suffix

		public bool GetSuffixIsEnabled()
		{
			Configuration configurationPrefixIsEnabled = Configurations[ClientNumber_Suffix_Enabled];
			int result;

			if ((configurationPrefixIsEnabled != null) &&
				(!string.IsNullOrEmpty(configurationPrefixIsEnabled.Value)) &&
				(int.TryParse(configurationPrefixIsEnabled.Value, out result)) &&
				(result != 0)
				)
			{
				return true;
			}

			return false;
		}

		public void SetSuffixIsEnabled(bool value)
		{
			Configurations[ClientNumber_Suffix_Enabled].Value = value ? "1" : "0";
		}

		public NumberSuffixType GetSuffixType()
		{
			Configuration configurationPrefixType = Configurations[ClientNumber_Suffix_Type];
			int result;

			if ((configurationPrefixType != null) &&
				(!string.IsNullOrEmpty(configurationPrefixType.Value)) &&
				(int.TryParse(configurationPrefixType.Value, out result)) && Enum.IsDefined(typeof(NumberSuffixType), result)
				)
			{
				return (NumberSuffixType)Enum.Parse(typeof(NumberSuffixType), configurationPrefixType.Value);
			}

			return NumberSuffixType.None;
		}

		public void SetSuffixType(NumberSuffixType value)
		{
			if (!Enum.IsDefined(typeof(NumberSuffixType), (int)value))
			{
				throw new ArgumentOutOfRangeException("value");
			}
			Configurations[ClientNumber_Suffix_Type].Value = ((int)value).ToString();
		}

		public string GetSuffixFixText()
		{
			Configuration configurationPrefixFixText = Configurations[ClientNumber_Suffix_FixText];
			if (configurationPrefixFixText != null) return configurationPrefixFixText.Value;
			return null;
		}

		public void SetSuffixFixText(string value)
		{
			Configuration configurationPrefixFixText = Configurations[ClientNumber_Suffix_FixText];
			value = (string.Empty.Equals(value.Trim())) ? null : value.Trim();
			if (configurationPrefixFixText != null) configurationPrefixFixText.Value = value;
		}

		public string GetSuffixRegexRule()
		{
			Configuration configurationPrefixRegex = Configurations[ClientNumber_Suffix_RegexRule];
			if (configurationPrefixRegex != null) return configurationPrefixRegex.Value;
			return null;
		}

		public void SetSuffixRegexRule(string value)
		{
			Configuration configurationPrefixRegex = Configurations[ClientNumber_Suffix_RegexRule];
			value = (string.Empty.Equals(value.Trim())) ? null : value.Trim();
			if (configurationPrefixRegex != null) configurationPrefixRegex.Value = value;
		}

		public void SetSuffixRegexDefault(string value)
		{
			Configuration configurationPrefixRegex = Configurations[ClientNumber_Suffix_RegexDefault];
			value = (string.Empty.Equals(value.Trim())) ? null : value.Trim();
			if (configurationPrefixRegex != null) configurationPrefixRegex.Value = value;
		}

		public string GetSuffixRegexDefault()
		{
			Configuration configurationPrefixRegex = Configurations[ClientNumber_Suffix_RegexDefault];
			if (configurationPrefixRegex != null) return configurationPrefixRegex.Value;
			return null;
		}

		#endregion

		/// <summary>
		/// FixText yields the fixed text, Regex yields the stored default sample, and any other
		/// type yields an empty string. Both stored texts can still be null if the entry is missing
		/// or was cleared by a whitespace-only set.
		/// </summary>
		public string GetPrefixDefaultValue()
		{
			switch (GetPrefixType())
			{
				case NumberPrefixType.FixText:
					return GetPrefixFixText();
				case NumberPrefixType.Regex:
					return GetPrefixRegexDefault();
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// The running number has no editable default; the number itself is assigned in
		/// BuildClientNumber.
		/// </summary>
		public string GetIncrementialDefaultValue()
		{
			return "auto";
		}

		public string GetSuffixDefaultValue()
		{
			switch (GetSuffixType())
			{
				case NumberSuffixType.FixText:
					return GetSuffixFixText();
				case NumberSuffixType.Regex:
					return GetSuffixRegexDefault();
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// A disabled prefix accepts any non-null value. When the prefix is enabled, AnyText needs
		/// non-empty text and FixText needs an exact, case-sensitive match. None or an unknown type
		/// rejects everything.
		/// </summary>
		public static bool IsPrefixValid(ClientNumberConfiguration configuration, string value)
		{
			if (configuration == null) throw new ArgumentNullException("configuration");
			if (value == null) throw new ArgumentNullException("value");

			if (configuration.GetPrefixIsEnabled())
			{
				switch (configuration.GetPrefixType())
				{
					case NumberPrefixType.AnyText:
						if (value.Equals(string.Empty)) return false;
						return true;
					case NumberPrefixType.FixText:
						if ((configuration.GetPrefixFixText() == null) || (!configuration.GetPrefixFixText().Equals(value))) return false;
						return true;
					case NumberPrefixType.Regex:
						// The rule comes from the stored setting; without a rule the value fails.
						if (configuration.GetPrefixRegexRule() == null) return false;
						// IsMatch succeeds on a match anywhere in the value, so a rule such as
						// [0-9] accepts "AB1" unless it is anchored. An invalid pattern makes the
						// Regex constructor throw ArgumentException.
						System.Text.RegularExpressions.Regex regEx = new Regex(configuration.GetPrefixRegexRule());
						if (!regEx.IsMatch(value)) return false;
						return true;
					default:
						return false;
				}
			}

			return true;
		}

		/// <summary>
		/// When enabled, the value must have exactly the configured length and parse as an int.
		/// With 4 digits, "0042" passes while "42" and "00042" fail. int.TryParse also accepts a
		/// sign, so "-042" passes.
		/// </summary>
		public static bool IsIncrementialValid(ClientNumberConfiguration configuration, string value)
		{
			if (configuration == null) throw new ArgumentNullException("configuration");
			if (value == null) throw new ArgumentNullException("value");
			if (configuration.GetIncrementialIsEnabled())
			{
				if (value.Length != configuration.GetIncremetialDigits()) return false;
				int valueAsInt;
				if (!int.TryParse(value, out valueAsInt)) return false;
			}

			return true;
		}

		/// <summary>
		/// Works like IsPrefixValid, except that AnyText also accepts an empty suffix.
		/// </summary>
		public static bool IsSuffixValid(ClientNumberConfiguration configuration, string value)
		{
			if (configuration == null) throw new ArgumentNullException("configuration");
			if (value == null) throw new ArgumentNullException("value");

			if (configuration.GetSuffixIsEnabled())
			{
				switch (configuration.GetSuffixType())
				{
					case NumberSuffixType.AnyText:
						return true;
					case NumberSuffixType.FixText:
						if ((configuration.GetSuffixFixText() == null) || (!configuration.GetSuffixFixText().Equals(value))) return false;
						return true;
					case NumberSuffixType.Regex:
						if (configuration.GetSuffixRegexRule() == null) return false;
						System.Text.RegularExpressions.Regex regEx = new Regex(configuration.GetSuffixRegexRule());
						if (!regEx.IsMatch(value)) return false;
						return true;
					default:
						return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Prefix and suffix are appended unvalidated when their parts are enabled. When the
		/// running number is enabled, any incoming maxNumber is discarded and replaced by the
		/// number used, which the caller receives through ref. When it is disabled, maxNumber is
		/// left unchanged.
		/// </summary>
		public string BuildClientNumber(string prefix, string suffix, ref int maxNumber, IEnumerable<Client> clients = null)
		{
			StringBuilder sb = new StringBuilder();

			if (GetPrefixIsEnabled())
			{
				sb.Append(prefix);
			}

			if (GetIncrementialIsEnabled())
			{
				maxNumber = 0;
				if (clients != null)
				{
					// Max ignores clients whose number is null, and an empty list leaves 0. The
					// list is enumerated twice, by Count and by Max.
					if (clients.Count() > 0)
					{
						maxNumber = clients.Max(c => c.NumberIncremential) ?? 0;
					}

					// Numbering resumes after the higher of the highest client number and the
					// stored begin number. A highest number of 17 with a begin number of 10 gives
					// 18; with a begin number of 25 it gives 26. This path writes nothing back.
					Configuration configBeginNumber =
						Configurations[ClientNumber_Incremential_BeginNumber];
					if (configBeginNumber != null)
					{
						maxNumber = Math.Max(configBeginNumber.GetValue<int>(), maxNumber);
					}

					++maxNumber;
				}
				else
				{
					// Here the stored begin number works as a counter. It is loaded through a
					// separate model, incremented, written back and saved, so a stored 41 yields
					// 42 and leaves 42 stored. If the entry is missing, the number is 1 and no
					// value is written.
					using (var factory = new GarraToPMModel())
					{
						Configuration configBeginNumber =
							factory.GetLoader<Configuration>().LoadSingle(ClientNumber_Incremential_BeginNumber);
						if (configBeginNumber != null) maxNumber = configBeginNumber.GetValue<int>();
						++maxNumber;
						if (configBeginNumber != null) configBeginNumber.Value = maxNumber.ToString();
						factory.SaveChanges();
					}
				}

				// Pads with zeros to the digit count, which Convert.ToInt32 rounds to an int.
				// Longer numbers are not cut: with 5 digits, 42 gives "00042" and 123456 stays
				// "123456".
				string incremential = maxNumber.ToString().PadLeft(Convert.ToInt32(GetIncremetialDigits()), '0');
				sb.Append(incremential);
			}


			if (GetSuffixIsEnabled())
			{
				sb.Append(suffix);
			}

			return sb.ToString();
		}
	}
}
